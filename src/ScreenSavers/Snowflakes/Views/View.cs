/*
 * A WinForms control that draws an animated snowfall scene. A 25 ms timer requests a repaint, and
 * each Render call paints a gradient background, a clock and date caption, and the snow layer and
 * flakes, then moves the flakes and tops them up. The background follows a daylight palette
 * indexed by the position within the current hour, or else uses the two preset colours. The
 * caption alternates between today's date and the days left to the nearest preset date, sliding in
 * and out over 400 ms each time. A flake's X is kept as a fraction of the control width and its Y
 * in pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELSALIO.ScreenSavers.Snowflakes.Classes;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace MELSALIO.ScreenSavers.Snowflakes.Views
{
	public class View : MELSALIO.Classes.ControlBitBlit
	{
		// ******************************************************************
		private enum TextTypes
		{
			DateTime,
			TimeTillNewYear
		}

		private Particles				m_oParticles = new Particles();
		private SnowLevel				m_oSnowLevel = new SnowLevel();
		private Random					m_oRandom = new Random();
		private Timer					m_oTimerRender = new Timer();

		/// <summary>
		/// When the current caption state began. TextDraw measures elapsed time from here to
		/// animate and switch the caption.
		/// </summary>
		private DateTime				m_oTextChangeTime = DateTime.Now;
		private TextTypes				m_eTextType;
		private ColorPalette			m_oPaletteBack = new ColorPalette();

		private ColorSettings			m_oPreset = new ColorSettings();

		public ColorSettings Preset { get { return m_oPreset; } }

		// ******************************************************************
		private class DateSorter : IComparer<DateTime>
		{
			public int Compare(DateTime oTime1, DateTime oTime2)
			{
				int		nTime1;
				int		nTime2;

				nTime1 = GetDaysLeft(oTime1);
				nTime2 = GetDaysLeft(oTime2);

				if(nTime1 < nTime2)
					return -1;
				if(nTime1 > nTime2)
					return 1;

				return 0;
			}

			/// <summary>
			/// Moves the date into the current year and, if that day has already passed, into the
			/// next year. For example, today 10 Dec 2023 and a date of 1 Jan 2000 give 1 Jan 2023,
			/// which is past, then 1 Jan 2024, so the result is 22.
			/// </summary>
			public static int GetDaysLeft(DateTime oTime)
			{
				DateTime	oTimeNow;
				DateTime	oTimeBirthday;

				// get today (without hours, etc.)
				oTimeNow = DateTime.Now;
				oTimeNow = new DateTime(oTimeNow.Year, oTimeNow.Month, oTimeNow.Day);

				// get next date, set to follow today date (29 February is the 28th in other years)
				oTimeBirthday = oTime.Date.AddYears(oTimeNow.Year - oTime.Year);
				// A date falling on today counts as 0 days rather than a year away.
				if(oTimeNow <= oTimeBirthday)
					return (int)new TimeSpan(oTimeBirthday.Ticks - oTimeNow.Ticks).TotalDays;

				oTimeBirthday = oTime.Date.AddYears(oTimeNow.Year + 1 - oTime.Year);
				return (int)new TimeSpan(oTimeBirthday.Ticks - oTimeNow.Ticks).TotalDays;
			}
		}

		// ******************************************************************
		public View()
		{
			// --- setup palette
			m_oPaletteBack.CreateDaylight();
			
			// --- setup timer
			m_oTimerRender.Interval = 25;
			// At 25 ms the timer asks for roughly 40 repaints per second. The tick only
			// invalidates the control; no drawing happens in the handler.
			m_oTimerRender.Tick += new EventHandler(TimerRender_Tick);
			m_oTimerRender.Enabled = true;
		}

		// ******************************************************************
		private void TimerRender_Tick(object sender, EventArgs e)
		{
			Invalidate();
		}

		// ******************************************************************
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Flakes are dropped on resize, so the next ParticlesCreate sees an empty list and
			// scatters a full set over the new height.
			m_oParticles.Clear();
		}

		// ******************************************************************
		public override bool Render(Graphics oGraphics)
		{
			// Nothing is drawn in the designer.
			if(DesignMode)
				return true;

			oGraphics.SmoothingMode = SmoothingMode.AntiAlias;

			// --- draw back
			if(Preset.BackAutomatic == true)
			{
				int		nLimitMS;
				int		nPosition;
				ColorPalette.ColorValue		oColorRange;
				LinearGradientBrush			oBrush;

				// One hour in milliseconds. nPosition is the time elapsed within the current hour,
				// so the palette cycles once an hour; for example, minute 30 gives 0.5.
				nLimitMS = 3600000;
				nPosition = DateTime.Now.Millisecond + 1000 * (DateTime.Now.Second + 60 * DateTime.Now.Minute);

				oColorRange = m_oPaletteBack.Get((double)nPosition / nLimitMS);

				// The gradient needs exactly two colours; any other palette result falls back to
				// black.
				if(oColorRange == null || oColorRange.Colors.Count != 2)
				{
					oGraphics.Clear(Color.Black);
				}
				else
				{
					oBrush = new LinearGradientBrush(ClientRectangle, oColorRange.Colors[0], oColorRange.Colors[1], LinearGradientMode.Vertical);
					oGraphics.FillRectangle(oBrush, ClientRectangle);
					oBrush.Dispose();
				}
			}
			else
			{
				LinearGradientBrush oBrush = new LinearGradientBrush(ClientRectangle, Preset.ColorBack1, Preset.ColorBack2, Preset.BackMode);
				oGraphics.FillRectangle(oBrush, ClientRectangle);
				oBrush.Dispose();
			}

			// --- draw text
			TextDraw(oGraphics, Preset.ColorText1);

			// --- draw particles
			ParticlesDraw(oGraphics);
			ParticlesUpdate();

			return true;
		}

		// ******************************************************************
		private void TextDraw(Graphics oGraphics, Color oBaseTextColor)
		{
			// A three-letter language name; the value "rus" switches the day counts and connecting
			// words to Russian.
			string		strCulture = CultureInfo.CurrentCulture.ThreeLetterISOLanguageName.ToLower();
			int			nStateDelayIn = 400;
			int			nStateDelayNormal = 10000;
			int			nStateDelayOut = 400;
			int			nStateTime;
			string		strTextTime;
			string		strTextDate;
			int			nAlpha;
			int			nFontSize;
			int			nRectangleSize;
			int			nRectangleVert;
			Rectangle	oRectangle;
			Color		oColor;
			Font		oFont;
			SolidBrush	oBrush;
			StringFormat	oFormat;		// Contains text layout information (such as alignment, orientation and tab stops) display manipulations (such as ellipsis insertion and national digit substitution) and OpenType features.

			// --- get the latency time in the current state
			nStateTime = (int)Math.Floor(new TimeSpan(DateTime.Now.Ticks - m_oTextChangeTime.Ticks).TotalMilliseconds);

			// --- time to change state?
			if(nStateTime > nStateDelayIn + nStateDelayNormal + nStateDelayOut)
			{
				// Each state lasts 400 + 10000 + 400 = 10800 ms before the caption flips, and the
				// timer then restarts at 0.
				if(m_eTextType == TextTypes.TimeTillNewYear)
					m_eTextType = TextTypes.DateTime;
				else
					m_eTextType = TextTypes.TimeTillNewYear;

				// --- change the current state time
				m_oTextChangeTime = DateTime.Now;

				// --- get the new state
				nStateTime = (int)Math.Floor(new TimeSpan(DateTime.Now.Ticks - m_oTextChangeTime.Ticks).TotalMilliseconds);
			}

			// --- get text
			strTextTime = DateTime.Now.ToString("HH:mm:ss");
			strTextDate = "";
			// With no preset dates, this state shows an empty caption; only the clock remains.
			if(m_eTextType == TextTypes.TimeTillNewYear && Preset.Dates.Count > 0)
			{
				// --- sort dates
				Preset.Dates.Sort(new DateSorter());

				// --- prepare it
				int	nTotalDays = DateSorter.GetDaysLeft(Preset.Dates[0]);

				// --- prepare it (count of days)
				strTextDate = DaysToString(nTotalDays, strCulture, false);
				// Preset.Dates is sorted in place just above, so index 0 is the nearest date.
				if(strCulture == "rus")
					strTextDate += " до ";
				else
					strTextDate += " to ";

				// --- prepare it (name)
				strTextDate += Preset.Dates[0].ToString("d MMMM");
			}
			else if(m_eTextType == TextTypes.DateTime)
			{
				strTextDate = DateTime.Now.ToString("d MMMM yyyy (dddd)");
			}

			nFontSize = 24;
			nAlpha = oBaseTextColor.A;
			// With a 24 px font the half-height is 16, giving a band 32 px tall centred 16 px
			// above the bottom edge.
			nRectangleSize = (nFontSize + 8) / 2;
			nRectangleVert = ClientRectangle.Bottom - nRectangleSize;

			// The band begins 1000 px to the left, so its right edge is ClientRectangle.Width and
			// far-aligned text ends at the right side of the control.
			oRectangle = new Rectangle(-1000, nRectangleVert - nRectangleSize, ClientRectangle.Width + 1000, 2 * nRectangleSize);
			oColor = Color.FromArgb(nAlpha, oBaseTextColor);

			// --- state 1 - slide from the bottom
			if(nStateTime < nStateDelayIn)
			{
				// During the first 400 ms the alpha and band height grow from the centre line. At
				// 200 ms, for example, alpha is half, Y is 8 px above the centre and the height is
				// 16. The height never goes below 2.
				oColor = Color.FromArgb(nAlpha * nStateTime / nStateDelayIn, oBaseTextColor);
				oRectangle.Y = nRectangleVert - nRectangleSize * nStateTime / nStateDelayIn;
				oRectangle.Height = Math.Max(2, 2 * nRectangleSize * nStateTime / nStateDelayIn);
			}
			// --- state 3 - slide to the bottom
			else if(nStateTime > nStateDelayIn + nStateDelayNormal)
			{
				// This mirrors the fade-in using the time remaining in the state, so the caption
				// shrinks and fades out over its last 400 ms.
				oColor = Color.FromArgb(nAlpha * (nStateDelayIn + nStateDelayNormal + nStateDelayOut - nStateTime) / nStateDelayOut, oBaseTextColor);
				oRectangle.Y = nRectangleVert - nRectangleSize * (nStateDelayIn + nStateDelayNormal + nStateDelayOut - nStateTime) / nStateDelayOut;
				oRectangle.Height = Math.Max(2, 2 * nRectangleSize * (nStateDelayIn + nStateDelayNormal + nStateDelayOut - nStateTime) / nStateDelayOut);
			}

			// --- create the font
			try
			{
				// If the preset font cannot be created, the control's own font family is used at
				// the same size.
				oFont = new Font(Preset.FontName, nFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
			}
			catch
			{
				oFont = new Font(Font.FontFamily, nFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
			}

			oBrush = new SolidBrush(oColor);
			oFormat = new StringFormat();

			// --- draw date!
			oFormat.LineAlignment = StringAlignment.Center;
			oFormat.Alignment = StringAlignment.Far;
			oGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			oGraphics.DrawString(strTextDate, oFont, oBrush, oRectangle, oFormat);

			// --- draw time!
			oFormat.Alignment = StringAlignment.Near;
			oFormat.LineAlignment = StringAlignment.Far;
			// The clock is drawn in the unfaded base colour at the bottom-left corner, so it stays
			// steady while the caption animates.
			oBrush.Color = oBaseTextColor;
			oGraphics.DrawString(strTextTime, oFont, oBrush, ClientRectangle, oFormat);

			oGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			oFont.Dispose();
			oBrush.Dispose();
			oFormat.Dispose();
		}

		// ******************************************************************
		private void ParticlesDraw(Graphics oGraphics)
		{
			// The snow layer is drawn before the flakes, so falling flakes appear in front of it.
			m_oSnowLevel.Draw(oGraphics);

			// X times Width converts the fractional position into pixels before each flake is
			// drawn.
			foreach(Particle oParticle in m_oParticles)
				// --- draw it
				oGraphics.FillEllipse(oParticle.Brush, (float)(this.Width * oParticle.X - oParticle.Size), (float)(oParticle.Y - oParticle.Size), (float)oParticle.Size, (float)oParticle.Size);
		}

		// ******************************************************************
		private void ParticlesCreate()
		{
			bool		bUseRandomY;

			// A full refill, at startup or after a resize, spreads flakes over the whole height.
			// Flakes added later to replace removed ones start at the top.
			bUseRandomY = (m_oParticles.Count == 0);

			while(m_oParticles.Count < this.Preset.ParticleCount)
			{
				Particle	oParticle = new Particle();

				double		dRandomSize;
				double		dRandomParam;
				double		dKoeff;

				// --- calc it
				if(bUseRandomY == false)
					m_oRandom.Next();

				// When the list is not empty, the branch above draws one random value and discards
				// it before these are taken.
				dRandomSize = m_oRandom.NextDouble();
				dRandomParam = m_oRandom.NextDouble();

				// X starts upwind. For WindX 10 it ranges over [−0.05, 1.0), and for negative wind
				// it ranges from 0 past 1, so flakes blown sideways still cover the screen.
				dKoeff = 0.005;

				// --- set particles base props
				oParticle.X = dKoeff * Math.Min(0, -this.Preset.WindX) + m_oRandom.NextDouble() * (1.0 + dKoeff * Math.Abs(this.Preset.WindX));
				oParticle.Y = (bUseRandomY) ? m_oRandom.NextDouble() * this.ClientSize.Height : 0;
				// Squaring the random value biases flakes toward small sizes. For example, 0.5
				// with min 2 and max 10 gives 2 + 0.25·8 = 4. The size is never below 1.
				oParticle.Size = Math.Max(1, this.Preset.ParticleSizeMin + dRandomSize * dRandomSize * (this.Preset.ParticleSizeMax - this.Preset.ParticleSizeMin));

				// --- set particle's speeds
				oParticle.SpeedY = 0.1 + (1.0 + 0.4 * this.Preset.ParticleSpeedY + 0.3 * dRandomParam) * dRandomSize;
				// Fall speed grows with size, so larger flakes fall faster. The whole speed is
				// then scaled by 0.3.
				oParticle.SpeedY *= 0.3;
				// Sideways jitter is centred on zero and shrinks as size grows, reaching none at
				// dRandomSize 1.
				oParticle.SpeedX = (-0.5 + m_oRandom.NextDouble()) * (0.0005 * this.Preset.ParticleSpeedX) * Math.Max(0.0, Math.Min(1.0, 1.0 - dRandomSize));

				// --- create it's color
				if(this.Preset.ParticleSinglecolor)
				{
					// Alpha scales with size relative to the maximum, so small flakes are fainter.
					// For example, alpha 255, size 5 and max 10 give 127.
					int nAlpha = (int)(Preset.ParticleColor.A * oParticle.Size / this.Preset.ParticleSizeMax);
					oParticle.Brush = new SolidBrush(Color.FromArgb(nAlpha, Preset.ParticleColor));
				}
				else
				{
					// In multicolour mode, each channel, alpha included, is drawn independently
					// from 0..255.
					int nAlpha = m_oRandom.Next(256);
					int nRed = m_oRandom.Next(256);
					int nGreen = m_oRandom.Next(256);
					int nBlue = m_oRandom.Next(256);

					// --- create it's brush
					oParticle.Brush = new SolidBrush(Color.FromArgb(nAlpha, nRed, nGreen, nBlue));
				}

				// --- add it!
				m_oParticles.Add(oParticle);
			}
		}

		// ******************************************************************
		private void ParticlesUpdate()
		{
			double		dParticleSizeMax;

			dParticleSizeMax = this.Preset.ParticleSizeMax;

			// --- update all particles
			for(int n=0; n<m_oParticles.Count; n++)
			{
				// X is a fraction of the width, so wind is scaled far down here, while Y is in
				// pixels and uses a much larger wind share.
				m_oParticles[n].X += m_oParticles[n].SpeedX + this.Preset.WindX / 50000.0;
				m_oParticles[n].Y += m_oParticles[n].SpeedY + this.Preset.WindY / 20.0;

				// A flake is removed when it leaves the padded bounds or when m_oSnowLevel.Update
				// returns true for its pixel position.
				if(m_oParticles[n].X + m_oParticles[n].Size < -dParticleSizeMax || m_oParticles[n].Y + m_oParticles[n].Size < -dParticleSizeMax || m_oParticles[n].X - m_oParticles[n].Size >= this.Width + dParticleSizeMax || m_oParticles[n].Y - m_oParticles[n].Size >= this.Height + dParticleSizeMax || m_oSnowLevel.Update(this.Width, this.Height, (int)(this.Width * m_oParticles[n].X), (int)m_oParticles[n].Y, (float)m_oParticles[n].Size))
				{
					m_oParticles.RemoveAt(n);
					// Stepping back keeps the element that moved into slot n from being skipped.
					n --;
				}
			}

			// The list is refilled up to Preset.ParticleCount, replacing every flake removed
			// above.
			ParticlesCreate();
		}

		// ******************************************************************
		private string DaysToString(int nTotalDays, string strCulture, bool bAppendAnd)
		{
			string		strDaysString = "";

			// A negative count yields an empty string, and then no conjunction is appended either.
			if(nTotalDays >= 0)
			{
				strDaysString += nTotalDays.ToString();

				if(strCulture == "rus")
				{
					// Russian plural choice. Counts ending in 1 take the singular form, except
					// those ending in 11 (1, 21 and 101 do; 11 and 111 do not). Remainders 10..20
					// modulo 100 take the genitive plural, endings 2..4 take the paucal form (22
					// gives дня), and all other counts take the genitive plural.
					if((nTotalDays % 100 > 20 && nTotalDays % 10 == 1) || nTotalDays % 100 == 1)
						strDaysString += " день";
					else if(nTotalDays % 100 >= 10 && nTotalDays % 100 <= 20)
						strDaysString += " дней";
					else if(nTotalDays % 10 == 2 || nTotalDays % 10 == 3 || nTotalDays % 10 == 4)
						strDaysString += " дня";
					else
						strDaysString += " дней";
				}
				else
				{
					if(nTotalDays == 1)
						strDaysString += " day";
					else
						strDaysString += " days";
				}
			}

			if(strDaysString.Length > 0)
			{
				if(bAppendAnd)
				{
					if(strCulture == "rus")
						strDaysString += " и ";
					else
						strDaysString += " and ";
				}
			}

			return strDaysString;
		}
	}
}
