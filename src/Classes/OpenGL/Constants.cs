namespace MELSALIO.Classes.OpenGL
{
	/// <summary>
	/// The OpenGL constants, with their standard numbers. The files name them as Constants.GL_*,
	/// Imports.GL_* and GL.GL_*; the two others derive from this class, so each value stands here
	/// once. They are int, so they pass both as GLenum (uint) and as GLint arguments.
	/// </summary>
	public class Constants
	{
		public const int GL_LINES = 0x0001;
		public const int GL_LINE_STRIP = 0x0003;
		public const int GL_TRIANGLES = 0x0004;
		public const int GL_TRIANGLE_STRIP = 0x0005;
		public const int GL_TRIANGLE_FAN = 0x0006;
		public const int GL_QUADS = 0x0007;
		public const int GL_DEPTH_BUFFER_BIT = 0x0100;
		public const int GL_COLOR_BUFFER_BIT = 0x4000;
		public const int GL_SRC_ALPHA = 0x0302;
		public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
		public const int GL_FOG = 0x0B60;
		public const int GL_FOG_START = 0x0B63;
		public const int GL_FOG_END = 0x0B64;
		public const int GL_FOG_MODE = 0x0B65;
		public const int GL_FOG_COLOR = 0x0B66;
		public const int GL_DEPTH_TEST = 0x0B71;
		public const int GL_BLEND = 0x0BE2;
		public const int GL_UNPACK_ALIGNMENT = 0x0CF5;
		public const int GL_TEXTURE_2D = 0x0DE1;
		public const int GL_UNSIGNED_BYTE = 0x1401;
		public const int GL_MODELVIEW = 0x1700;
		public const int GL_PROJECTION = 0x1701;
		public const int GL_LUMINANCE_ALPHA = 0x190A;
		public const int GL_MODULATE = 0x2100;
		public const int GL_TEXTURE_ENV_MODE = 0x2200;
		public const int GL_TEXTURE_ENV = 0x2300;
		public const int GL_LINEAR = 0x2601;
		public const int GL_LINEAR_MIPMAP_NEAREST = 0x2701;
		public const int GL_LINEAR_MIPMAP_LINEAR = 0x2703;
		public const int GL_TEXTURE_MAG_FILTER = 0x2800;
		public const int GL_TEXTURE_MIN_FILTER = 0x2801;
		public const int GL_TEXTURE_WRAP_S = 0x2802;
		public const int GL_TEXTURE_WRAP_T = 0x2803;
		public const int GL_REPEAT = 0x2901;
		public const int GL_BGRA_EXT = 0x80E1;
	}

	/// <summary>The constants under the name that the Matrix view uses.</summary>
	public class GL : Constants
	{
	}
}
