/*
 * Declares the native OpenGL, GLU and GLX entry points that the views call as static methods. The
 * GL and GLU functions work on whichever context is current on the calling thread, and under GLX
 * that context is made current with glXMakeCurrent. Every GL call therefore has to follow a
 * successful glXMakeCurrent, or an equivalent platform call, on that thread.
 */
using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Classes.OpenGL
{
	/// <summary>
	/// The OpenGL (opengl32.dll), GLU (glu32.dll) and GLX (libGL.so.1) functions that the views
	/// call. Under Mono the program's .config maps opengl32.dll and glu32.dll to libGL.so.1 and
	/// libGLU.so.1.
	/// </summary>
	public class Imports : Constants
	{
		private const string c_sGL = "opengl32.dll";
		private const string c_sGLU = "glu32.dll";
		/// <summary>
		/// The GLX functions are bound straight to libGL.so.1, with no opengl32.dll name that a
		/// mapping would redirect.
		/// </summary>
		private const string c_sGLX = "libGL.so.1";

		/// <summary>
		/// Between glBegin and the matching glEnd, OpenGL accepts only per-vertex calls such as
		/// glVertex, glColor and glTexCoord. State changes such as glBindTexture or glEnable belong
		/// outside the pair.
		/// </summary>
		[DllImport(c_sGL)] public static extern void glBegin(uint nMode);
		[DllImport(c_sGL)] public static extern void glEnd();
		[DllImport(c_sGL)] public static extern void glBindTexture(uint nTarget, uint nTexture);
		[DllImport(c_sGL)] public static extern void glBlendFunc(uint nSource, uint nDestination);
		[DllImport(c_sGL)] public static extern void glClear(uint nMask);
		[DllImport(c_sGL)] public static extern void glColor3d(double dRed, double dGreen, double dBlue);
		[DllImport(c_sGL)] public static extern void glColor3f(float fRed, float fGreen, float fBlue);
		[DllImport(c_sGL)] public static extern void glColor4f(float fRed, float fGreen, float fBlue, float fAlpha);
		/// <summary>
		/// Only the first nCount entries of the array are read.
		/// </summary>
		[DllImport(c_sGL)] public static extern void glDeleteTextures(int nCount, uint[] arTextures);
		[DllImport(c_sGL)] public static extern void glDisable(uint nCapability);
		[DllImport(c_sGL)] public static extern void glEnable(uint nCapability);
		[DllImport(c_sGL)] public static extern void glFogf(uint nName, float fValue);
		[DllImport(c_sGL)] public static extern void glFogfv(uint nName, float[] arValues);
		/// <summary>
		/// The native side writes nCount new texture names into the caller's array, so the array
		/// must be allocated with at least nCount elements.
		/// </summary>
		[DllImport(c_sGL)] public static extern void glGenTextures(int nCount, uint[] arTextures);
		[DllImport(c_sGL)] public static extern void glLoadIdentity();
		[DllImport(c_sGL)] public static extern void glMatrixMode(uint nMode);
		/// <summary>
		/// For example, setting the unpack alignment to 1 lets tightly packed byte rows be uploaded
		/// when their width in bytes is not a multiple of 4.
		/// </summary>
		[DllImport(c_sGL)] public static extern void glPixelStorei(uint nName, int nValue);
		[DllImport(c_sGL)] public static extern void glRotatef(float fAngle, float fX, float fY, float fZ);
		[DllImport(c_sGL)] public static extern void glShadeModel(uint nMode);
		[DllImport(c_sGL)] public static extern void glTexCoord2d(double dS, double dT);
		[DllImport(c_sGL)] public static extern void glTexCoord2f(float fS, float fT);
		[DllImport(c_sGL)] public static extern void glTexEnvf(uint nTarget, uint nName, float fValue);
		[DllImport(c_sGL)] public static extern void glTexParameteri(uint nTarget, uint nName, int nValue);
		[DllImport(c_sGL)] public static extern void glTranslated(double dX, double dY, double dZ);
		[DllImport(c_sGL)] public static extern void glTranslatef(float fX, float fY, float fZ);
		[DllImport(c_sGL)] public static extern void glVertex3d(double dX, double dY, double dZ);
		[DllImport(c_sGL)] public static extern void glVertex3f(float fX, float fY, float fZ);
		[DllImport(c_sGL)] public static extern void glViewport(int nX, int nY, int nWidth, int nHeight);

		/// <summary>
		/// The int[] and byte[] overloads pass the same pixel buffer at different element sizes. A
		/// 64x64 RGBA image of unsigned bytes needs 16384 bytes, or 4096 ints. The call returns 0
		/// on success and a GLU error code otherwise.
		/// </summary>
		[DllImport(c_sGLU)] public static extern int gluBuild2DMipmaps(uint nTarget, int nComponents, int nWidth, int nHeight, uint nFormat, uint nType, int[] arData);
		[DllImport(c_sGLU)] public static extern int gluBuild2DMipmaps(uint nTarget, int nComponents, int nWidth, int nHeight, uint nFormat, uint nType, byte[] arData);
		[DllImport(c_sGLU)] public static extern void gluLookAt(double dEyeX, double dEyeY, double dEyeZ, double dCenterX, double dCenterY, double dCenterZ, double dUpX, double dUpY, double dUpZ);
		[DllImport(c_sGLU)] public static extern void gluOrtho2D(double dLeft, double dRight, double dBottom, double dTop);
		/// <summary>
		/// dNear must be greater than 0, and depth precision falls as dFar/dNear grows.
		/// </summary>
		[DllImport(c_sGLU)] public static extern void gluPerspective(double dFov, double dAspect, double dNear, double dFar);

		/// <summary>
		/// The attribute list must end with 0. The result points to an XVisualInfo, or is
		/// IntPtr.Zero when no visual matches.
		/// </summary>
		[DllImport(c_sGLX)] public static extern IntPtr glXChooseVisual(IntPtr pDisplay, int nScreen, int[] arAttributes);
		/// <summary>
		/// Passing IntPtr.Zero as pShareList creates a context that shares no textures or display
		/// lists.
		/// </summary>
		[DllImport(c_sGLX)] public static extern IntPtr glXCreateContext(IntPtr pDisplay, IntPtr pVisual, IntPtr pShareList, bool bDirect);
		[DllImport(c_sGLX)] public static extern void glXDestroyContext(IntPtr pDisplay, IntPtr pContext);
		[DllImport(c_sGLX)] public static extern bool glXMakeCurrent(IntPtr pDisplay, IntPtr pDrawable, IntPtr pContext);
		/// <summary>
		/// Swaps only for a double-buffered visual. It applies to the drawable, so it is called
		/// once per frame after drawing.
		/// </summary>
		[DllImport(c_sGLX)] public static extern void glXSwapBuffers(IntPtr pDisplay, IntPtr pDrawable);
	}
}
