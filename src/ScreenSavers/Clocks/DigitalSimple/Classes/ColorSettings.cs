/*
 * Holds a font name plus two color pairs and their gradient directions, one set for the clock's
 * text and one for its background, and moves them between instances and a key-value options store.
 * FromOptions and ToOptions use the same six keys, so what one writes the other reads back.
 */
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using MELSALIO.ScreenSavers.Classes;

namespace MELSALIO.ScreenSavers.Clocks.DigitalSimple.Classes
{
	using Common = MELSALIO.ScreenSavers.Classes.Common;
	public class ColorSettings
	{
		public string FontName = "";
		/// <summary>
		/// Color.FromArgb takes alpha first, so both default pairs are partly transparent except
		/// ForeColor1.
		/// </summary>
		public Color ForeColor1 = Color.FromArgb( 255, 255, 255, 255 );
		public Color ForeColor2 = Color.FromArgb( 192, 225, 225, 225 );
		public LinearGradientMode ForeMode = LinearGradientMode.Vertical;
		public Color BackColor1 = Color.FromArgb( 164, 16, 16, 16 );
		public Color BackColor2 = Color.FromArgb( 220, 0, 0, 0 );
		public LinearGradientMode BackMode = LinearGradientMode.Vertical;

		public ColorSettings()
		{
		}

		/// <summary>
		/// Color.FromArgb(int, Color) swaps each color's alpha for the given value, which must lie
		/// between 0 and 255.
		/// </summary>
		public ColorSettings
			(
			Color oBackColor1,
			int nBackAlpha1,
			Color oBackColor2,
			int nBackAlpha2,
			LinearGradientMode eBackMode,
			Color oForeColor1,
			int nForeAlpha1,
			Color oForeColor2,
			int nForeAlpha2,
			LinearGradientMode eForeMode,
			string sFontName
			)
		{
			BackColor1 = Color.FromArgb( nBackAlpha1, oBackColor1 );
			BackColor2 = Color.FromArgb( nBackAlpha2, oBackColor2 );
			BackMode = eBackMode;
			ForeColor1 = Color.FromArgb( nForeAlpha1, oForeColor1 );
			ForeColor2 = Color.FromArgb( nForeAlpha2, oForeColor2 );
			ForeMode = eForeMode;
			FontName = sFontName;
		}

		/// <summary>
		/// Each color is kept as given, including its own alpha.
		/// </summary>
		public ColorSettings
			(
			Color oBackColor1,
			Color oBackColor2,
			LinearGradientMode eBackMode,
			Color oForeColor1,
			Color oForeColor2,
			LinearGradientMode eForeMode,
			string sFontName
			)
		{
			BackColor1 = oBackColor1;
			BackColor2 = oBackColor2;
			BackMode = eBackMode;
			ForeColor1 = oForeColor1;
			ForeColor2 = oForeColor2;
			ForeMode = eForeMode;
			FontName = sFontName;
		}

		public void FromSettings( ColorSettings oSettings )
		{
			FontName = oSettings.FontName;
			ForeColor1 = oSettings.ForeColor1;
			ForeColor2 = oSettings.ForeColor2;
			ForeMode = oSettings.ForeMode;
			BackColor1 = oSettings.BackColor1;
			BackColor2 = oSettings.BackColor2;
			BackMode = oSettings.BackMode;
		}

		public bool FromOptions( MELSALIO.Classes.Options oOptions )
		{
			// Unlike the other values, FontName has no fallback to its current value.
			FontName = oOptions.GetValue( "FontName", "" );
			// ToArgb packs alpha into the top byte, so transparency survives the round trip; for
			// example, the ForeColor2 default (192, 225, 225, 225) is 0xC0E1E1E1, stored as
			// -1058938399.
			ForeColor1 = Color.FromArgb( Common.ToInt( oOptions.GetValue( "TextColor1", "" ), ForeColor1.ToArgb() ) );
			ForeColor2 = Color.FromArgb( Common.ToInt( oOptions.GetValue( "TextColor2", "" ), ForeColor2.ToArgb() ) );
			// The enum is stored as its underlying integer, the same form ToOptions writes.
			ForeMode = (LinearGradientMode) Common.ToInt( oOptions.GetValue( "TextGradient", "" ), (int) ForeMode );
			BackColor1 = Color.FromArgb( Common.ToInt( oOptions.GetValue( "BackColor1", "" ), BackColor1.ToArgb() ) );
			BackColor2 = Color.FromArgb( Common.ToInt( oOptions.GetValue( "BackColor2", "" ), BackColor2.ToArgb() ) );
			BackMode = (LinearGradientMode) Common.ToInt( oOptions.GetValue( "BackGradient", "" ), (int) BackMode );
			// Returns true on every path.
			return true;
		}
		public bool ToOptions( MELSALIO.Classes.Options oOptions )
		{
			oOptions.SetValue( "FontName", FontName );
			// Invariant culture keeps the digits and minus sign the same under any system locale.
			oOptions.SetValue( "TextColor1", ForeColor1.ToArgb().ToString( NumberFormatInfo.InvariantInfo ) );
			oOptions.SetValue( "TextColor2", ForeColor2.ToArgb().ToString( NumberFormatInfo.InvariantInfo ) );
			oOptions.SetValue( "TextGradient", ((int) ForeMode).ToString( NumberFormatInfo.InvariantInfo ) );
			oOptions.SetValue( "BackColor1", BackColor1.ToArgb().ToString( NumberFormatInfo.InvariantInfo ) );
			oOptions.SetValue( "BackColor2", BackColor2.ToArgb().ToString( NumberFormatInfo.InvariantInfo ) );
			oOptions.SetValue( "BackGradient", ((int) BackMode).ToString( NumberFormatInfo.InvariantInfo ) );
			return true;
		}
	}
}
