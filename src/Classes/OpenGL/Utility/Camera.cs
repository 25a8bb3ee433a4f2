/*
 * Holds perspective settings and a fixed eye, center and up vector, and applies them through
 * OpenGL. Every projection setter and SetAspect mark the projection dirty. Render rebuilds the
 * projection matrix only when it is dirty and then multiplies the look-at transform into the
 * current matrix. gluLookAt does not reset that matrix, so repeated calls accumulate unless the
 * model-view matrix is reset between them.
 */
namespace MELSALIO.Classes.OpenGL.Utility
{
    public class Camera
  {
        public double Fov
    {
      get
      {
        return (m_dFov);
      }
      set
      {
        m_dFov = value;
        m_bRefresh = true;
      }
    }
        public double Near
    {
      get
      {
        return (m_dNear);
      }
      set
      {
        m_dNear = value;
        m_bRefresh = true;
      }
    }
        public double Far
    {
      get
      {
        return (m_dFar);
      }
      set
      {
        m_dFar = value;
        m_bRefresh = true;
      }
    }
        public double Aspect
    {
      get
      {
        return (m_dAspect);
      }
      set
      {
        m_dAspect = value;
				m_bRefresh = true;
      }
    }
		
        public Vertex Eye
		{
			get
			{
				return (m_oEye);
			}
		}
        public Vertex Center
		{
			get
			{
				return (m_oCenter);
			}
		}
        public Vertex Normal
		{
			get
			{
				return (m_oNormal);
			}
		}

		public void Render()
		{
			if(m_bRefresh)
			{
				Imports.glMatrixMode(Imports.GL_PROJECTION);
				Imports.glLoadIdentity();
				Imports.gluPerspective(m_dFov, m_dAspect, m_dNear, m_dFar);
				Imports.glMatrixMode(Imports.GL_MODELVIEW);
				// The mode is left at GL_MODELVIEW only on this path; otherwise gluLookAt applies
				// to whatever matrix the caller made current.
				m_bRefresh = false;
			}
			Imports.gluLookAt(m_oEye.X, m_oEye.Y, m_oEye.Z,
				m_oCenter.X, m_oCenter.Y, m_oCenter.Z,
				m_oNormal.X, m_oNormal.Y, m_oNormal.Z);
		}
		public void SetAspect(int nWidth, int nHeight)
		{
			// A zero or negative width or height leaves the previous aspect in place and avoids
			// dividing by zero.
			if(nWidth < 1 || nHeight < 1)	return;

			// Multiplying by 1.0 forces floating-point division: 800 by 600 gives 1.333, where
			// integer division would give 1.
			m_dAspect = 1.0 * nWidth / nHeight;
			m_bRefresh = true;
		}
		
		private Vertex m_oEye = new Vertex(0.0f, 0.0f, 0.0f);
		private Vertex m_oCenter = new Vertex(0.0f, 0.0f, -1.0f);
		private Vertex m_oNormal = new Vertex(0.0f, 1.0f, 0.0f);
		private double m_dFov = 45.0;
		private double m_dNear = 1.0;
		private double m_dFar = 400.0;
		private double m_dAspect = 1.0;
		/// <summary>
		/// Starting true makes the first Render set up the projection.
		/// </summary>
		private bool m_bRefresh = true;
	}

}
