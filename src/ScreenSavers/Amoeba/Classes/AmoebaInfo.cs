/*
 * Settings holder for an amoeba: complexity, color mode, speed, size and alpha, each exposed
 * through a get/set property that stores the value without any range check. Each constructor takes
 * a longer leading run of these values, and any field not passed keeps its initializer default
 * (size 100, alpha 1, speed 0).
 */
using System.Drawing;
using MELSALIO.ScreenSavers.Amoeba.Views.High;


namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
	public class AmoebaInfo
	{
		#region variables

			/// <summary>
			/// Complexity and color are always overwritten, because every constructor requires
			/// them; their initializers are never what a caller sees.
			/// </summary>
			private int        m_nComplexity = 1;
			private ColorModes m_eColor      = ColorModes.Tiedye;
			private float      m_fSpeed;
			private float      m_fSize       = 100.0f;
			private float      m_fAlpha      = 1.0f;

		#endregion


		#region properties

			public int Complexity
			{
				get{return m_nComplexity;}
				set{m_nComplexity=value;}
			}

			public ColorModes Color
			{
				get{return m_eColor;}
				set{m_eColor=value;}
			}

			public float Speed
			{
				get{return m_fSpeed;}
				set{m_fSpeed=value;}
			}

			public float Size
			{
				get{return m_fSize;}
				set{m_fSize=value;}
			}

			public float Alpha
			{
				get{return m_fAlpha;}
				set{m_fAlpha=value;}
			}

		#endregion


		#region public methods


			/// <summary>
			/// Speed stays 0, size stays 100 and alpha stays 1 with this overload.
			/// </summary>
			public AmoebaInfo(int nComplexity, ColorModes eColor)
			{
				m_nComplexity = nComplexity;
				m_eColor      = eColor;
			}

			public AmoebaInfo(int nComplexity, ColorModes eColor, float fSpeed)
			{
				m_nComplexity = nComplexity;
				m_eColor      = eColor;
				m_fSpeed      = fSpeed;
			}

			public AmoebaInfo(int nComplexity, ColorModes eColor, float fSpeed, float fSize)
			{
				m_nComplexity = nComplexity;
				m_eColor      = eColor;
				m_fSpeed      = fSpeed;
				m_fSize       = fSize;
			}

			/// <summary>
			/// Only this overload sets every field; e.g. (3, mode, 2, 50, 0.5) leaves no default in
			/// place.
			/// </summary>
			public AmoebaInfo(int nComplexity, ColorModes eColor, float fSpeed, float fSize, float fAlpha)
			{
				m_nComplexity = nComplexity;
				m_eColor      = eColor;
				m_fSpeed      = fSpeed;
				m_fSize       = fSize;
				m_fAlpha      = fAlpha;
			}


		#endregion


	}//end of class

}//endo of file
