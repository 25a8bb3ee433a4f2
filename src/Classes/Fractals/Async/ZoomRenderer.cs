/*
 * Renders a chain of zoom frames on a background thread, each frame twice as deep as the one
 * before and centred on the same point. Start takes a ThreadInfo whose Images list already holds a
 * first frame, gives the run a new named event, and starts ThreadMethod. ThreadMethod then runs
 * ThreadMethod_Work, which keeps adding frames through ThreadMethod_Build while fewer than
 * ImagesCount are queued. Each new frame reuses the middle of the last one, and
 * ThreadMethod_UpdateImage calls the renderer only near edges of equal values. Stop signals the
 * named event, and every loop checks it between steps.
 */
using System;
using System.IO;
using System.Threading;

using System.Drawing;

namespace MELSALIO.Classes.Fractals.Async
{
  public class ZoomRenderer
  {
    
    /// <summary>
    /// Wraps a named manual-reset EventWaitHandle used as a stop flag. Once set it stays set, so
    /// every later poll sees it, from any thread that opened the same name. A failed open or create
    /// leaves the handle null, and then IsSignaled and Signal just return false.
    /// </summary>
    public class AsyncStop
    {
      private string m_strName = "";
      private System.Threading.EventWaitHandle m_oEvent = null;
    
      public bool Open(string strEventName)
      {
        if (null == strEventName || 1 > strEventName.Length) return false;
        m_strName = strEventName;
        try
        {
          m_oEvent = System.Threading.EventWaitHandle.OpenExisting(m_strName);
          if (null != m_oEvent) return true;
        }
        catch { m_oEvent = null; }
        return false;
      }
      public bool Create(string strEventName)
      {
        if (null == strEventName || 1 > strEventName.Length) return false;
        m_strName = strEventName;
        try
        {
          // Created unsignaled; Open on another instance with the same name gets this same event.
          m_oEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, m_strName);
          if (null != m_oEvent) return true;
        }
        catch { m_oEvent = null; }
        return false;
      }
      public bool OpenOrCreate(string strEventName)
      {
        if (Open(strEventName)) return true;
        return Create(strEventName);
      }
    
      public bool IsSignaled()
      {
        if (null == m_oEvent) return false;

			  try
			  {
          // A zero timeout polls the state without blocking the render loop.
          return m_oEvent.WaitOne(0, false);
			  }
			  catch { }
		    return false;
      }
      public bool Signal()
		  {
			  if (null == m_oEvent) return false;
		
			  try
			  {
          return m_oEvent.Set();
			  }
			  catch { }
		    return false;
      }

    }

    /// <summary>
    /// Shared between the thread that calls Start and Stop and the worker thread; Images is the
    /// frame queue that a consumer drains while the worker fills it.
    /// </summary>
    public class ThreadInfo
    {
      /// <summary>
      /// Upper bound on queued frames: at this count the worker sleeps instead of rendering.
      /// </summary>
      private int m_nImagesCount = 4;
      private Core.Renderer m_oRenderer = null;
      private ZoomImages m_oImages = null;
      private string m_strEventName = "";
      /// <summary>
      /// Set by the worker when its loop ends, so that a later Stop does nothing.
      /// </summary>
      private bool m_bThreadStop = false;

      public Core.Renderer Renderer
      {
        set { m_oRenderer = value; }
        get { return m_oRenderer; }
      }
      public ZoomImages Images
      {
        set { m_oImages = value; }
        get { return m_oImages; }
      }
      public int ImagesCount
      {
        set { m_nImagesCount = value; }
        get { return m_nImagesCount; }
      }
      public string EventName
      {
        set { m_strEventName = value; }
        get { return m_strEventName; }
      }
      public bool ThreadStop
      {
        set { m_bThreadStop = value; }
        get { return m_bThreadStop; }
      }

      public ThreadInfo()
      {
        m_strEventName = System.Guid.NewGuid().ToString();
      }
    }

    /// <summary>
    /// Fills oImageResult, a frame of the same width but half the span, from the middle half of
    /// oImageSource. Each source pixel becomes a 2x2 block, so one row pass fills two result rows.
    /// With nWidth 400, the block at result (0,0) comes from source pixel (100,100), index
    /// 100*400+100.
    /// </summary>
    static bool ThreadMethod_UpdateImage(Core.Renderer oRenderer, ZoomImage oImageSource, ZoomImage oImageResult, AsyncStop oEventStop)
    {
      int nWidth = oImageResult.DataImage.Width;
      // With one pixel per step in result space, pixels are assumed square: the width is taken to
      // equal the height.
      double dPixelSize = oImageResult.DataRectangle.Height / nWidth;
      double dPixel2Size = 2 * dPixelSize;

      // Source row of the current block: it starts a quarter down and moves one row for every two
      // result rows.
      int nI1 = nWidth / 4, nI2, i;
      int j = 0;
      int nS;
      int nV;
      double rI, rJ1;
      rI = oImageResult.DataRectangle.Top;
      while (j < nWidth)
      {
        if (oEventStop.IsSignaled()) return false;

        // Source index of the first block in this row, a quarter in from the left.
        nI2 = nI1 * nWidth + nWidth / 4;
        nS = j * nWidth;
        i = 0;
        rJ1 = oImageResult.DataRectangle.Left;
        while (i < nWidth)
        {
          nV = oImageSource.DataImage[nI2];
          // In the outer quarter of the result the source pixel is copied without testing, which
          // also keeps the neighbour reads below inside the source.
          if ((i < nWidth / 4) || (j < nWidth / 4) || (i > 3 * nWidth / 4) || (j > 3 * nWidth / 4))
          {
            oImageResult.DataImage[nS] = nV;
            oImageResult.DataImage[nS + 1] = nV;
            oImageResult.DataImage[nS + nWidth] = nV;
            oImageResult.DataImage[nS + nWidth + 1] = nV;
          }
          else if ((nV != oImageSource.DataImage[nI2 - 1]) ||
                   (nV != oImageSource.DataImage[nI2 + 1]) ||
                   (nV != oImageSource.DataImage[nI2 - nWidth]) ||
                   (nV != oImageSource.DataImage[nI2 + nWidth]))
          {
            // The source pixel differs from a neighbour, so the block may cross a boundary and all
            // four pixels are computed again at full resolution.
            oImageResult.DataImage[nS] = oRenderer.Compute(rJ1, rI);
            oImageResult.DataImage[nS + 1] = oRenderer.Compute(rJ1 + dPixelSize, rI);
            oImageResult.DataImage[nS + nWidth] = oRenderer.Compute(rJ1, rI + dPixelSize);
            oImageResult.DataImage[nS + nWidth + 1] = oRenderer.Compute(rJ1 + dPixelSize, rI + dPixelSize);
          }
          else
          {
            // All four neighbours match, so the block is taken as uniform and copied.
            oImageResult.DataImage[nS] = nV;
            oImageResult.DataImage[nS + 1] = nV;
            oImageResult.DataImage[nS + nWidth] = nV;
            oImageResult.DataImage[nS + nWidth + 1] = nV;
          }
          i += 2;
          rJ1 += dPixel2Size;
          nI2++;
          nS += 2;
        }
        nI1++;
        j += 2;
        rI += dPixel2Size;
      }
      return true;
    }

    /// <summary>
    /// Makes one frame from the last frame in the queue and appends it. It returns false when
    /// stopped, when the image is missing or invalid, when the half size falls below 1e-11, or when
    /// any step fails.
    /// </summary>
    static bool ThreadMethod_Build(ThreadInfo oInfo, AsyncStop oEventStop)
    {
      if (oEventStop.IsSignaled()) return false;
      ZoomImage oImageSource = null;
      // The list is locked, as the consumer takes frames from it on its own thread.
      lock (oInfo.Images) oImageSource = oInfo.Images[oInfo.Images.Count - 1];
      int nWidth = oImageSource.DataImage.Width;
      if (null == oImageSource.DataImage || !oImageSource.DataImage.IsValid) return false;
      Core.Position oImagePosition = oImageSource.DataPosition;
      // Halving Size halves the span on each side, so each frame shows a quarter of the area of
      // the one before, around the same centre.
      oImagePosition.Size *= 0.5;
      if (1e-11 > oImagePosition.Size) return false;
      Core.Rectangle oImageRectangle = new Core.Rectangle();
      if (!oImagePosition.ToRectangle(oImageRectangle)) return false;
      Core.Image oImage = new Core.Image();
      // A square image of the source width; Create refuses widths outside 1 to 3000.
      if (!oImage.Create(nWidth, nWidth)) return false;
      oImage.ColorType = oImageSource.DataImage.ColorType;
      oImage.ColorOffset = oImageSource.DataImage.ColorOffset;

      ZoomImage oImageResult = new ZoomImage();
      oImageResult.DataImage = oImage;
      oImageResult.DataPosition = oImagePosition;
      oImageResult.DataRectangle = oImageRectangle;
      
      // A false result here means a stop arrived during the render, and the partial frame is
      // dropped.
      if (!ThreadMethod_UpdateImage(oInfo.Renderer, oImageSource, oImageResult, oEventStop)) return false;

      Bitmap oBitmap = null;
      if (!oImage.ToBitmap(ref oBitmap)) return false;
      oImageResult.Bitmap = oBitmap;
      // Appended only after its bitmap exists, so the consumer never takes a frame it cannot show.
      lock (oInfo.Images) oInfo.Images.Add(oImageResult);
      
      return true;
    }

    static void ThreadMethod_Work(ThreadInfo oInfo)
    {
      AsyncStop oEventStop = new AsyncStop();
      oEventStop.OpenOrCreate(oInfo.EventName);
      while (true)
      {
        if (oEventStop.IsSignaled()) return;
        // At the cap the worker polls every 40 ms until the consumer removes frames or a stop is
        // signaled.
        if (oInfo.Images.Count >= oInfo.ImagesCount)
        {
          System.Threading.Thread.Sleep(40);
        }
        else
        {
          try
          {
            // A failed build ends the loop, and so does one that throws: tried again, it would
            // only fail again.
            if (!ThreadMethod_Build(oInfo, oEventStop)) break;
          }
          catch { break; }
        }
      }
    }

    static void ThreadMethod(object oParam)
    {
      try
      {
        // The type check is exact, so a subclass of ThreadInfo is ignored.
        if (null == oParam || oParam.GetType() != typeof(ThreadInfo)) return;

        ThreadInfo oThreadInfo = oParam as ThreadInfo;

        // Build always reads the last frame, so the queue must already hold a first frame.
        if (null == oThreadInfo.Images || 1 > oThreadInfo.Images.Count || null == oThreadInfo.Renderer) return;

        ThreadMethod_Work(oThreadInfo);
        // Marks the run finished, after a stop signal or a failed build.
        oThreadInfo.ThreadStop = true;
      }
      catch { }
    }

    private ThreadInfo m_oInfo = new ThreadInfo();
    private AsyncStop m_oEventStop = new AsyncStop();

    /// <summary>
    /// Any earlier run is signaled first; the info passed in then belongs to this run.
    /// </summary>
    public void Start(ThreadInfo oInfo)
    {
      Stop();

      m_oInfo = oInfo;
      m_oInfo.ThreadStop = false;
      // Each run gets a new event, made before the worker starts: a Stop right after Start then
      // finds it, and the signal of an earlier run with the same info does not end this one.
      m_oInfo.EventName = System.Guid.NewGuid().ToString();
      // Created here rather than in the worker, so the name can be opened as soon as Start
      // returns.
      m_oEventStop.Create(m_oInfo.EventName);

      System.Threading.Thread oThread = new Thread(new ParameterizedThreadStart(ThreadMethod));
      oThread.Start(m_oInfo);
    }
    public void Stop()
    {
      // Nothing to signal when no run was started or the worker has already finished.
      if (null == m_oInfo || m_oInfo.ThreadStop) return;
     
      AsyncStop oEventStop = new AsyncStop();
      // Start made the event of the run, so Open finds it.
      if (oEventStop.Open(m_oInfo.EventName))
      {
        oEventStop.Signal();
      }
    }

  }

}
