/*
 * Stores the snowflake screen saver's appearance settings (background gradient, text color and
 * font, particle count, size, speed and color, wind, and a list of dates) and converts them to and
 * from a key/value Options store. Loading runs FromXmlString, then Options.FromXmlString, then
 * FromOptions, which parses each key with ToInt or ToDateList and falls back to a default when a
 * key is missing or bad. ToOptions writes numbers in invariant culture and colors as signed ARGB
 * integers, so the values round-trip through FromOptions. Every constructor chains to the
 * parameterless one, so Dates always starts with one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace MELSALIO.ScreenSavers.Snowflakes.Classes
{
	public class ColorSettings
	{

		#region variables

			// background
			public Color                ColorBack1       = Color.Black;
			public Color                ColorBack2       = Color.FromArgb(255, 0, 72, 145);
			public LinearGradientMode   BackMode         = LinearGradientMode.Vertical;
			/// <summary>
			/// False here, but FromOptions reads a missing BackAutomatic key as "1", so a loaded
			/// instance defaults to true.
			/// </summary>
			public bool                 BackAutomatic    = false;

			// text
			public string               FontName         = "";
			/// <summary>
			/// Alpha 192 white, about 75% opaque.
			/// </summary>
			public Color                ColorText1       = Color.FromArgb(192, Color.White);

			// particles
			public int                  ParticleCount    = 1000;
			/// <summary>
			/// The field default is 0, but FromOptions falls back to 1 for a missing or bad key;
			/// ParticleSpeedX likewise starts at 0 here and falls back to 1 there.
			/// </summary>
			public int                  ParticleSizeMin  = 0;
			public int                  ParticleSizeMax  = 7;
			public int                  ParticleSpeedX   = 0;
			public int                  ParticleSpeedY   = 5;
			public bool                 ParticleSinglecolor = true;
			public Color                ParticleColor    = Color.FromArgb(192, Color.White);

			// wind
			public int                  WindX            = 0;
			public int                  WindY            = 0;

			// dates
			public List<DateTime>       Dates            = new List<DateTime>();

		#endregion


		#region public methods


			public ColorSettings()
			{
				// Seeds Dates with January 1 of the year after the current local year: built
				// during year N, it holds January 1 of year N+1.
				Dates.Add(new DateTime(DateTime.Now.Year+1, 1, 1));
			}

			public ColorSettings(Color oBackColor, Color oForeColor, string sFontName) : this()
			{
				ColorBack1 = oBackColor;
				// This overload takes one background color and fixes the second gradient color to
				// black.
				ColorBack2 = Color.Black;
				FontName   = sFontName;
				ColorText1 = oForeColor;
			}

			public ColorSettings(Color oColorBack1, Color oColorBack2, Color oForeColor, string sFontName) : this()
			{
				ColorBack1 = oColorBack1;
				ColorBack2 = oColorBack2;
				FontName   = sFontName;
				ColorText1 = oForeColor;
			}

			public ColorSettings(string sXml) : this()
			{
				// Parse failures are silent; with bad XML the instance keeps the defaults set by
				// this().
				FromXmlString(sXml);
			}

			//--------------------------------------------

			public void FromSettings(ColorSettings oSettings)
			{
				ColorBack1       = oSettings.ColorBack1;
				ColorBack2       = oSettings.ColorBack2;
				BackMode         = oSettings.BackMode;
				BackAutomatic    = oSettings.BackAutomatic;
				FontName         = oSettings.FontName;
				ColorText1       = oSettings.ColorText1;
				ParticleCount    = oSettings.ParticleCount;
				ParticleSizeMin  = oSettings.ParticleSizeMin;
				ParticleSizeMax  = oSettings.ParticleSizeMax;
				ParticleSpeedX   = oSettings.ParticleSpeedX;
				ParticleSpeedY   = oSettings.ParticleSpeedY;
				ParticleSinglecolor = oSettings.ParticleSinglecolor;
				ParticleColor    = oSettings.ParticleColor;
				WindX            = oSettings.WindX;
				WindY            = oSettings.WindY;

				// Clears and refills its own list instead of sharing oSettings' list, so later
				// changes to oSettings.Dates do not reach this instance.
				Dates.Clear();
				Dates.AddRange(oSettings.Dates);
			}

			//--------------------------------------------

			public bool FromXmlString(string sXml)
			{
				try
				{
					MELSALIO.Classes.Options oOptions = new MELSALIO.Classes.Options();
					// Returns false when the Options parser rejects the string or when anything
					// throws; FromOptions itself always returns true.
					if(oOptions.FromXmlString(sXml)==true)
					{
						return FromOptions(oOptions);
					}
				}
				catch{}
				return false;
			}

			public bool FromOptions(MELSALIO.Classes.Options oOptions)
			{
				// An empty default makes ToInt fail and return the current ARGB value, so a
				// missing color key leaves that color unchanged; opaque white, for example, is
				// stored as -1.
				ColorBack1       = Color.FromArgb(ToInt(oOptions.GetValue("ColorBack1",       ""), ColorBack1.ToArgb()));
				ColorBack2       = Color.FromArgb(ToInt(oOptions.GetValue("ColorBack2",       ""), ColorBack2.ToArgb()));
				BackMode         = (LinearGradientMode)ToInt(oOptions.GetValue("BackGradient", ""), (int)BackMode);
				BackAutomatic    = ("1"==oOptions.GetValue("BackAutomatic", "1"));
				// Unlike the colors, FontName becomes empty when the key is missing.
				FontName         = oOptions.GetValue("FontName", "");
				ColorText1       = Color.FromArgb(ToInt(oOptions.GetValue("ColorText1",       ""), ColorText1.ToArgb()));
				// A missing or bad numeric key resets the field to a fixed default, not to its
				// current value.
				ParticleCount    = ToInt(oOptions.GetValue("ParticleCount",                "1000"), 1000);
				ParticleSizeMin  = ToInt(oOptions.GetValue("ParticleSizeMin",                 "1"),    1);
				ParticleSizeMax  = ToInt(oOptions.GetValue("ParticleSizeMax",                 "7"),    7);
				ParticleSpeedX   = ToInt(oOptions.GetValue("ParticleSpeedX",                  "1"),    1);
				ParticleSpeedY   = ToInt(oOptions.GetValue("ParticleSpeedY",                  "5"),    5);
				ParticleSinglecolor = ("1"==oOptions.GetValue("ParticleSinglecolor", "1"));
				ParticleColor    = Color.FromArgb(ToInt(oOptions.GetValue("ParticleColor",    ""), ParticleColor.ToArgb()));
				WindX            = ToInt(oOptions.GetValue("WindX",                           "0"), 0);
				WindY            = ToInt(oOptions.GetValue("WindY",                           "0"), 0);
				Dates            = ToDateList(oOptions.GetValue("Dates",                      ""));

				// An empty or fully unparsable Dates value falls back to next year's January 1, so
				// Dates is never empty after a load.
				if(Dates.Count<1)
				{
					Dates.Add(new DateTime(DateTime.Now.Year+1, 1, 1));
				}

				return true;
			}

			public bool ToOptions(MELSALIO.Classes.Options oOptions)
			{
				// Invariant formatting matches the invariant parsing in ToInt, so stored values
				// read back the same under any culture.
				oOptions.SetValue("ColorBack1",       ColorBack1.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ColorBack2",       ColorBack2.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("BackGradient",     ((int)BackMode).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("BackAutomatic",    BackAutomatic?"1":"0");
				oOptions.SetValue("FontName",         FontName);
				oOptions.SetValue("ColorText1",       ColorText1.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ParticleCount",    ParticleCount   .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ParticleSizeMin",  ParticleSizeMin .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ParticleSizeMax",  ParticleSizeMax .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ParticleSpeedX",   ParticleSpeedX  .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ParticleSpeedY",   ParticleSpeedY  .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("ParticleSinglecolor", ParticleSinglecolor?"1":"0");
				oOptions.SetValue("ParticleColor",       ParticleColor.ToArgb().ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("WindX",            WindX           .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("WindY",            WindY           .ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
				oOptions.SetValue("Dates",            FromDateList(Dates));
				return true;
			}

		#endregion


		#region private methods


			/// <summary>
			/// NumberStyles.Integer allows an optional sign and surrounding whitespace; anything
			/// else, including null or values outside Int32, returns nDefValue: " -12 " gives -12,
			/// "12.5" gives the default.
			/// </summary>
			private int ToInt(string sValue, int nDefValue)
			{
				try	
				{
					int n = nDefValue;
					if( Int32.TryParse(sValue, System.Globalization.NumberStyles.Integer, 
						               System.Globalization.NumberFormatInfo.InvariantInfo, out n)==true )
					{
						return n;
					}
				}
				catch{}
				return nDefValue;
			}

			private List<DateTime> ToDateList(string sValue)
			{
				List<DateTime> arDates = new List<DateTime>();

				try	
				{
					Int64 nDate = 0;
					// Entries are DateTime tick counts separated by '|'; pieces that do not parse
					// are skipped, so "" or "x|y" yields an empty list.
					foreach(string sDate in sValue.Split('|'))
					{
						if( Int64.TryParse(sDate, 
							System.Globalization.NumberStyles.Integer, 
							System.Globalization.NumberFormatInfo.InvariantInfo, 
							out nDate)==true )
						{
							// new DateTime throws for tick counts outside DateTime's range, such
							// as negatives; the catch then ends the loop and returns the dates
							// parsed so far.
							arDates.Add(new DateTime(nDate));
						}
					}
				}
				catch{}
				return arDates;
			}

			private string FromDateList(List<DateTime> arDates)
			{
				string sDates = "";
				foreach(DateTime oDate in arDates)
				{
					// The separator goes only between entries: tick counts a and b give "a|b", and
					// an empty list gives "".
					if(sDates.Length>0)
					{
						sDates += "|";
					}
					// Only Ticks is written, so DateTimeKind is not kept; dates read back by
					// ToDateList have an Unspecified kind.
					sDates += oDate.Ticks.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				return sDates;
			}


		#endregion


	}//end of class
}//end of file
