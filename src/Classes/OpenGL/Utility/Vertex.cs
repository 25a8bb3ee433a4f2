namespace MELSALIO.Classes.OpenGL.Utility
{
	/// <summary>
	/// A point or vector in 3D. A class, so that a camera's Eye, Center and Normal can be changed
	/// in place through their properties.
	/// </summary>
	public class Vertex
	{
		public float X = 0.0f;
		public float Y = 0.0f;
		public float Z = 0.0f;

		public Vertex()
		{
		}

		public Vertex(float fX, float fY, float fZ)
		{
			Set(fX, fY, fZ);
		}

		public void Set(float fX, float fY, float fZ)
		{
			X = fX;
			Y = fY;
			Z = fZ;
		}

		public void Set(Vertex oVertex)
		{
			Set(oVertex.X, oVertex.Y, oVertex.Z);
		}
	}
}
