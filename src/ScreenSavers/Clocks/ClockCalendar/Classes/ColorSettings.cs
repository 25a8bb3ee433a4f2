/*
 * Holds the colors, font name and background gradient mode for a clock-and-calendar display, and
 * moves them in and out of the MELSALIO Options key/value store. Colors are saved as their ToArgb
 * integer in invariant-culture text and read back with Color.FromArgb. FromOptions and ToOptions
 * use the same key names, so a saved set reads back to equal values. Reading from XML goes through
 * an Options object first, and any value that fails to parse keeps the field's current value.
 */
using System.Drawing;
using System.Xml;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Clocks.ClockCalendar.Classes
{
    /** color settings */
    public class ColorSettings
    {
        /** font name */
        public string FontName = "";

        /** background color */
        public Color ColorBack1 = Color.Black;

        /** background color 2 */
        public Color ColorBack2 = Color.Black;

        /** background mode */
        public System.Drawing.Drawing2D.LinearGradientMode BackMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;

        /** clock ticks color */
        public Color ColorClockTicks = Color.FromArgb(128, 255, 255, 255);

        /** clock digits color */
        public Color ColorClockDigits = Color.FromArgb(128, 255, 255, 255);

        /** clock hour arrow color */
        public Color ColorClockArrowHour = Color.FromArgb(128, 255, 255, 255);

        /** clock minute arrow color */
        public Color ColorClockArrowMinute = Color.FromArgb(128, 255, 255, 255);

        /** clock second arrow color */
        public Color ColorClockArrowSecond = Color.FromArgb(128, 255, 255, 255);

        /** date/time text color */
        public Color ColorDateTime = Color.FromArgb(128, 225, 225, 225);

        /** calendar day color */
        public Color ColorCalendarDays = Color.FromArgb(128, 225, 225, 225);

        /** calendar number color */
        public Color ColorCalendarNumbers = Color.FromArgb(32, 225, 225, 225);

        /** current date color */
        public Color ColorCalendarCurrent = Color.FromArgb(128, 225, 225, 225);

        /** constructor */
        public ColorSettings()
        {
        }
        /** constructor */
        public ColorSettings(Color oBackColor, Color oForeColor, string sFontName)
        {
            // GetBrightness gives HSL lightness from 0 to 1. A light foreground such as white
            // (1.0) gets alpha 32 for digits and calendar numbers, and black (0.0) gets 64. Every
            // other element uses alpha 128.
            int digitAlpha = (oForeColor.GetBrightness() > 0.5 ? 32 : 64);

            // A single background color fills both gradient ends, so the gradient looks flat.
            // BackMode keeps its initializer value, Vertical.
            ColorBack1 = ColorBack2 = oBackColor;
            // Color.FromArgb(alpha, color) keeps the RGB of oForeColor and replaces only its
            // alpha.
            ColorClockTicks = Color.FromArgb(128, oForeColor);
            ColorClockDigits = Color.FromArgb(digitAlpha, oForeColor);
            ColorClockArrowHour = Color.FromArgb(128, oForeColor);
            ColorClockArrowMinute = Color.FromArgb(128, oForeColor);
            ColorClockArrowSecond = Color.FromArgb(128, oForeColor);
            ColorDateTime = Color.FromArgb(128, oForeColor);
            ColorCalendarDays = Color.FromArgb(128, oForeColor);
            ColorCalendarNumbers = Color.FromArgb(digitAlpha, oForeColor);
            ColorCalendarCurrent = Color.FromArgb(128, oForeColor);
            FontName = sFontName;
        }
        /** constructor */
        public ColorSettings(Color oColorBack1, Color oColorBack2, Color oForeColor, string sFontName)
        {
            // Same alpha rule as the three-argument constructor: brightness above 0.5 gives 32,
            // otherwise 64.
            int digitAlpha = (oForeColor.GetBrightness() > 0.5 ? 32 : 64);


            ColorBack1 = oColorBack1; 
            ColorBack2 = oColorBack2;
            // Sets the gradient direction explicitly, since this overload takes two distinct end
            // colors.
            BackMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            ColorClockTicks = Color.FromArgb(128, oForeColor);
            ColorClockDigits = Color.FromArgb(digitAlpha, oForeColor);
            ColorClockArrowHour = Color.FromArgb(128, oForeColor);
            ColorClockArrowMinute = Color.FromArgb(128, oForeColor);
            ColorClockArrowSecond = Color.FromArgb(128, oForeColor);
            ColorDateTime = Color.FromArgb(128, oForeColor);
            ColorCalendarDays = Color.FromArgb(128, oForeColor);
            ColorCalendarNumbers = Color.FromArgb(digitAlpha, oForeColor);
            ColorCalendarCurrent = Color.FromArgb(128, oForeColor);
            FontName = sFontName;
        }

        /** constructor for Xml string */
        public ColorSettings(string sXml)
        {
            // The bool result is ignored. If parsing fails, fields that were not assigned keep
            // their initializer defaults.
            FromXmlString(sXml);
        }
        /** assign values */
        public void FromSettings(ColorSettings oSettings)
        {
            // Copies every field, including FontName and BackMode. oSettings must not be null, or
            // the first access throws.
            FontName = oSettings.FontName;
            ColorBack1 = oSettings.ColorBack1;
            ColorBack2 = oSettings.ColorBack2;
            BackMode = oSettings.BackMode;
            ColorClockTicks = oSettings.ColorClockTicks;
            ColorClockDigits = oSettings.ColorClockDigits;
            ColorClockArrowHour = oSettings.ColorClockArrowHour;
            ColorClockArrowMinute = oSettings.ColorClockArrowMinute;
            ColorClockArrowSecond = oSettings.ColorClockArrowSecond;
            ColorDateTime = oSettings.ColorDateTime;
            ColorCalendarDays = oSettings.ColorCalendarDays;
            ColorCalendarNumbers = oSettings.ColorCalendarNumbers;
            ColorCalendarCurrent = oSettings.ColorCalendarCurrent;
        }
        /** returns true on success */
        public bool FromXmlString(string sXml)
        {
            // Any exception from parsing or from FromOptions is swallowed and turns into false.
            // Fields assigned before the throw keep their new values.
            try
            {
                // The XML is parsed by Options, not by this class. Only the key names below are
                // read from the result.
                Options oOptions = new Options();
                if (oOptions.FromXmlString(sXml))
                    return FromOptions(oOptions);
            }
            catch { }
            // Reached both when Options rejects the XML and when an exception was caught.
            return false;
        }
        /** assigns values from options */
       public bool FromOptions(MELSALIO.Classes.Options oOptions)
        {
            // Unlike the colors, FontName does not fall back to its current value. It takes
            // whatever GetValue returns, with "" passed as the fallback.
            FontName = oOptions.GetValue("FontName", "");
            // The current value's ARGB is the fallback, so an empty or non-numeric entry leaves
            // the color unchanged. For example, "-2130706433" is 0x80FFFFFF, which is white at
            // alpha 128.
            ColorBack1 = Color.FromArgb(ToInt(oOptions.GetValue("ColorBack1", ""), ColorBack1.ToArgb()));
            ColorBack2 = Color.FromArgb(ToInt(oOptions.GetValue("ColorBack2", ""), ColorBack2.ToArgb()));
            // The stored integer is cast straight to the enum under the key "BackGradient", which
            // differs from the field name BackMode.
            BackMode = (System.Drawing.Drawing2D.LinearGradientMode)ToInt(oOptions.GetValue("BackGradient",""),(int)BackMode);
            ColorClockTicks = Color.FromArgb(ToInt(oOptions.GetValue("ColorClockTicks", ""), ColorClockTicks.ToArgb()));
            ColorClockDigits = Color.FromArgb(ToInt(oOptions.GetValue("ColorClockDigits", ""), ColorClockDigits.ToArgb()));
            ColorClockArrowHour = Color.FromArgb(ToInt(oOptions.GetValue("ColorClockArrowHour", ""), ColorClockArrowHour.ToArgb()));
            ColorClockArrowMinute = Color.FromArgb(ToInt(oOptions.GetValue("ColorClockArrowMinute", ""), ColorClockArrowMinute.ToArgb()));
            ColorClockArrowSecond = Color.FromArgb(ToInt(oOptions.GetValue("ColorClockArrowSecond", ""), ColorClockArrowSecond.ToArgb()));

            ColorDateTime = Color.FromArgb(ToInt(oOptions.GetValue("ColorDateTime", ""), ColorDateTime.ToArgb()));
            ColorCalendarDays = Color.FromArgb(ToInt(oOptions.GetValue("ColorCalendarDays", ""), ColorCalendarDays.ToArgb()));
            ColorCalendarNumbers = Color.FromArgb(ToInt(oOptions.GetValue("ColorCalendarNumbers", ""), ColorCalendarNumbers.ToArgb()));
            ColorCalendarCurrent = Color.FromArgb(ToInt(oOptions.GetValue("ColorCalendarCurrent", ""), ColorCalendarCurrent.ToArgb()));

            // Always reports success. Unparsable values simply keep their previous contents.
            return true; 
        }

        /** writes values to options */
        public bool ToOptions(MELSALIO.Classes.Options oOptions)
        {
            // The key names must match those read in FromOptions, or values will not round-trip.
            oOptions.SetValue("FontName", FontName);
            // ToArgb packs alpha into the high byte. Colors with alpha 128 or more come out
            // negative, which ToInt accepts through NumberStyles.Integer's leading sign.
            oOptions.SetValue("ColorBack1", ColorBack1.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorBack2", ColorBack2.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            // The enum is written as its underlying integer, matching the cast in FromOptions.
            oOptions.SetValue("BackGradient", ((int)BackMode).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorClockTicks", ColorClockTicks.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorClockDigits", ColorClockDigits.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorClockArrowHour", ColorClockArrowHour.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorClockArrowMinute", ColorClockArrowMinute.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorClockArrowSecond", ColorClockArrowSecond.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorDateTime", ColorDateTime.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorCalendarDays", ColorCalendarDays.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorCalendarNumbers", ColorCalendarNumbers.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("ColorCalendarCurrent", ColorCalendarCurrent.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            
            // Always returns true. Nothing here checks whether SetValue succeeded.
            return true;
        }
        /** convert int */
        int ToInt(string sValue, int nDefValue)
        {
            // Converts stored text back to an int for the color and enum fields, with a fallback
            // when the text is not a valid number.
            try
            {

                // This preset is overwritten by TryParse, which sets the out value to 0 on
                // failure. The fallback therefore comes only from the final return.
                int iValue = nDefValue;
                // Invariant culture matches the format used in ToOptions. Integer style allows
                // surrounding whitespace and a leading sign but no thousands separators, so
                // "1,000" fails.
                if (int.TryParse(sValue, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out iValue))
                    return iValue;
            }
            catch
            {
            }
            // Empty, null, out-of-range or malformed text all end here, returning nDefValue.
            return nDefValue;
        }
    }
}
