using System;
using System.Drawing;
using System.Windows.Forms;

using MELSALIO.Classes.OpenGL.Utility;

namespace MELSALIO.ScreenSavers.Trees
{
  /// <summary>
  /// Draws finished trees from a cached bitmap and grows one current tree on top of it. A strip
  /// m_nTimeHeight pixels high at the bottom holds the clock and date.
  /// </summary>
  public class ViewTrees : Control
  {
    /// <summary>
    /// Create view
    /// </summary>
    public ViewTrees()
    {
      // Set styles
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      SetStyle(ControlStyles.ResizeRedraw, true);

      // Create objects
      m_oFontClock = new Font(this.Font.FontFamily, 30.0f, FontStyle.Regular, GraphicsUnit.Pixel);
      m_oBrushClock = new SolidBrush(Color.FromArgb(192, 255, 255, 255));

      // Prepare timer
      m_oTimer = new Timer();
      // At 150 ms per tick with a step of 0.2, the animation passes 1.0 on about the sixth tick,
      // so each tree takes roughly 0.9 s to grow.
      m_oTimer.Interval = 150;
      m_oTimer.Tick += new EventHandler(Timer_Tick);
      m_oTimer.Enabled = true;
    }

    /// <summary>
    /// Draw the clock and date in the strip below the forest
    /// </summary>
    public bool ShowTime
    {
      get { return m_bShowTime; }
      set { m_bShowTime = value; }
    }

    /// <summary>
    /// Timer tick event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Timer_Tick(object sender, EventArgs e)
    {
      m_dAnimationCurrent += m_dAnimationStep;
      // A finished tree joins the cached forest, and the bitmap is redrawn with it. Setting the
      // current tree to null makes DrawView start a new one on the next paint.
      if(m_dAnimationCurrent > 1.0)
      {
        m_dAnimationCurrent = 0.0;

        // Current tree finished
        if(m_oTreeCurrent != null)
        {
          m_oTrees.Add(m_oTreeCurrent);
          DrawForest(true);
        }

        // Prepare new tree
        m_oTreeCurrent = null;
      }

      // Start redraw
      Invalidate();
    }
    /// <summary>
    /// Ignore background
    /// </summary>
    /// <param name="pevent"></param>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      // Don't do anything, do it in OnPaint
    }
    /// <summary>
    /// Draw
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // Update
      DrawScreen(e.Graphics);
    }

    /// <summary>
    /// Draw forest below
    /// </summary>
    private void DrawForest(bool bRefresh)
    {
      // Check
      if(bRefresh)
      {
        // Full refresh
        if(m_oBitmapTrees != null)
        {
          // A forced refresh drops the bitmap so UpdateBitmap rebuilds it even at the same size.
          // Without refresh, the forest is redrawn only when the size changed.
          m_oBitmapTrees.Dispose();
          GC.SuppressFinalize(m_oBitmapTrees);
          m_oBitmapTrees = null;
        }
        // Update
        UpdateBitmap(ref m_oBitmapTrees,
          ClientRectangle.Width, ClientRectangle.Height - m_nTimeHeight);
      }
      else
      {
        // Check
        if(!UpdateBitmap(ref m_oBitmapTrees,
          ClientRectangle.Width, ClientRectangle.Height - m_nTimeHeight)) return;
      }

      // Check
      if(m_oBitmapTrees == null) return;

      // Refresh view
      Graphics oG = Graphics.FromImage(m_oBitmapTrees);
      // The whole forest is redrawn from scratch on a cleared bitmap.
      UpdateGraphics(oG);
      oG.Clear(m_oColorBackground);

      // Remove extra trees
      while(m_oTrees.Count > 20) m_oTrees.RemoveAt(0);

      // Redraw trees
      int nI;
      double dAge;
      // Only the 20 newest trees are kept, and index 0 is the oldest.
      for(nI = 0; nI < m_oTrees.Count; nI++)
      {
        // Get age factor: grows from the oldest tree to the youngest tree
        dAge = 0.9 * (nI + 1) / m_oTrees.Count;
        // The factor rises with index and is squared, so it never exceeds 0.81. With 4 trees the
        // factors are 0.05, 0.20, 0.46 and 0.81.
        dAge *= dAge;

        // Draw
        m_oTrees[nI].SetDrawSettings(dAge);
        // Cached trees are drawn fully grown (1.0), standing on the bitmap's bottom edge.
        m_oTrees[nI].Draw(oG, m_oTrees[nI].X, m_oBitmapTrees.Height, true, 1.0);
      }
      oG.Dispose();
    }
    /// <summary>
    /// Redraw main view and/or clocks only
    /// </summary>
    /// <param name="oGraphics"></param>
    private void DrawScreen(Graphics oGraphics)
    {
      // Protect
      try
      {
        // Check
        if(oGraphics == null) oGraphics = CreateGraphics();

        // Draw
        DrawView(oGraphics, this.ClientRectangle);
      }
      catch
      {
      }
    }
    /// <summary>
    /// Draw view
    /// </summary>
    /// <param name="oGraphics">Object to draw</param>
    /// <param name="oRectangle">Rectangle to draw in</param>
    private void DrawView(Graphics oGraphics, Rectangle oRectangle)
    {
      // Draw all trees
      DrawForest(false);

      // Check
      if(m_oBitmapTrees == null) return;

      // Refresh drawing settings
      UpdateGraphics(oGraphics);

      // Refresh forst
      oGraphics.DrawImage(m_oBitmapTrees, oRectangle.Left, oRectangle.Top,
        m_oBitmapTrees.Width, m_oBitmapTrees.Height);

      // Current tree absent
      if(m_oTreeCurrent == null)
      {
        // A new tree starts on the forest's bottom edge at a random x, pointing straight up (-π/2,
        // because y grows downward). Its second argument is random in [0, height/2).
        m_oTreeCurrent = new Twig();

        m_oTreeCurrent.Y = m_oBitmapTrees.Height;
        m_oTreeCurrent.X = oRectangle.Left + m_oRandom.Next(oRectangle.Width);
        m_oTreeCurrent.CreateTwig(-Math.PI / 2.0, m_oRandom.Next(m_oBitmapTrees.Height / 2), 5);
        m_oTreeCurrent.CreateChild(m_oTreeGenerator);

				Color oColorLeafs = m_oColorLeafs;
				// Per-tree random leaf colors apply only when the base color is not near black.
				// The default green of 192 always qualifies.
				if(oColorLeafs.R > 8 || oColorLeafs.G > 8 || oColorLeafs.B > 8)
				{
					int nPower = m_oRandom.Next(191);
          // The values stay within 255: nPower is at most 190, so green is at most 254. nPower2 is
          // capped at 191, so red is at most 254. Alpha is 64–191 and blue is 0–63.
          int nPower2 = Math.Min(nPower + 32, 191);

					oColorLeafs = Color.FromArgb(64 + m_oRandom.Next(128),
						64 + m_oRandom.Next(nPower2), 64 + nPower, m_oRandom.Next(64));
				}
				m_oTreeCurrent.SetDrawSettings(m_oColorTree, oColorLeafs, m_dLeafsWidth, m_dLeafsLength);
      }

      // Check
      if(m_oTreeCurrent != null)
      {
        // Draw current tree at its x and full view's bottom bitmap height
        m_oTreeCurrent.Draw(oGraphics, m_oTreeCurrent.X, m_oBitmapTrees.Height, true,
          m_dAnimationCurrent);
      }

      // Draw line under forest
      using(Pen oPenLine = new Pen(m_oColorTree, 3.0f))
        oGraphics.DrawLine(oPenLine, oRectangle.Left, m_oBitmapTrees.Height,
          oRectangle.Right, m_oBitmapTrees.Height);

      // Draw background
      using(SolidBrush oBrushBackground = new SolidBrush(m_oColorBackground))
        oGraphics.FillRectangle(oBrushBackground,
          oRectangle.Left, m_oBitmapTrees.Height + 1,
          oRectangle.Width, oRectangle.Height - m_oBitmapTrees.Height - 1);

      // Clock
      if(m_bShowTime)
      {
      Rectangle oRectTime = new Rectangle(oRectangle.Left + oRectangle.Width / 10,
        m_oBitmapTrees.Height + 1,
        9 * oRectangle.Width / 10, oRectangle.Bottom - m_oBitmapTrees.Height - 1);
      // The clock is left-aligned from one tenth of the width, and the date is right-aligned
      // ending at nine tenths. Both sit in the strip below the forest.
      StringFormat oStringFormatLeft = new StringFormat();
      oStringFormatLeft.Alignment = StringAlignment.Near;
      oStringFormatLeft.LineAlignment = StringAlignment.Near;
      // "HH" gives 24-hour time. The date uses the current culture's month and day names.
      string szText = DateTime.Now.ToString("HH:mm:ss");
      // Draw clock
      oGraphics.DrawString(szText, m_oFontClock, m_oBrushClock, oRectTime, oStringFormatLeft);
      oStringFormatLeft.Dispose();

      // Date
      Rectangle oRectDate = new Rectangle(oRectangle.Left,
        m_oBitmapTrees.Height + 1,
        9 * oRectangle.Width / 10, oRectangle.Bottom - m_oBitmapTrees.Height - 1);
      StringFormat oStringFormatRight = new StringFormat();
      oStringFormatRight.Alignment = StringAlignment.Far;
      oStringFormatRight.LineAlignment = StringAlignment.Near;
      string szDate = DateTime.Now.ToString("d MMMM yyyy (dddd)");
      // Draw date
      oGraphics.DrawString(szDate, m_oFontClock, m_oBrushClock, oRectDate, oStringFormatRight);
      oStringFormatRight.Dispose();
      }

      // Signature
      oGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      using(Font oFontSignature = new Font(this.Font.FontFamily, 12.0f, FontStyle.Regular, GraphicsUnit.Pixel))
        oGraphics.DrawString("http://www.example-studio.example",
          oFontSignature, Brushes.White,
          2.0f, Height - 18);
    }

    /// <summary>
    /// Update bitmap
    /// </summary>
    /// <param name="oBitmap"></param>
    /// <param name="nWidth"></param>
    /// <param name="nHeight"></param>
    /// <returns></returns>
    private bool UpdateBitmap(ref Bitmap oBitmap, int nWidth, int nHeight)
    {
      // Check
      if(oBitmap != null && oBitmap.Width == nWidth && oBitmap.Height == nHeight) return (false);

      // Update bitmap
      if(oBitmap != null)
      {
        oBitmap.Dispose();
        GC.SuppressFinalize(oBitmap);
        oBitmap = null;
      }

      // Returns true whenever the old bitmap was discarded, even if none replaces it. Sizes below
      // 2 leave it null, and callers check for that.
      if(nWidth < 2 || nHeight < 2) return (true);

      oBitmap = new Bitmap(nWidth, nHeight);

      return (true);
    }
    /// <summary>
    /// Update drawing
    /// </summary>
    /// <param name="oGraphics"></param>
    private void UpdateGraphics(Graphics oGraphics)
    {
      // Check
      if(oGraphics == null) return;

      // Set modes
      oGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      oGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
      oGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
      oGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
    }

    /// <summary>
    /// Timer
    /// </summary>
    private Timer m_oTimer;

    /// <summary>
    /// Drawing colors
    /// </summary>
    private Color m_oColorBackground = Color.Black;
    /// <summary>
    /// Half-transparent white, also used for the line under the forest.
    /// </summary>
    private Color m_oColorTree = Color.FromArgb(128, 255, 255, 255);
    private Color m_oColorLeafs = Color.FromArgb(64, 0, 128 + 64, 0);

		/// <summary>
    /// Drawing parameters
    /// </summary>
    private int m_nTimeHeight = 100;
    private bool m_bShowTime = true;
    private double m_dLeafsWidth = 6.0, m_dLeafsLength = 3.0;

    /// <summary>
    /// Drawing objects
    /// </summary>
    private Bitmap m_oBitmapTrees = null;
    private Font m_oFontClock;
    private Brush m_oBrushClock;

    /// <summary>
    /// Tree data & generator
    /// </summary>
    private Random m_oRandom = new Random();
    private TwigGenerator m_oTreeGenerator = new TwigGenerator();

    /// <summary>
    /// Current twig
    /// </summary>
    private Twig m_oTreeCurrent = null;
    /// <summary>
    /// Growth fraction of the current tree, 0 to just over 1, passed to Draw.
    /// </summary>
    private double m_dAnimationCurrent = 0.0;

    private Twigs m_oTrees = new Twigs();
    private double m_dAnimationStep = 0.2;
  }
}
