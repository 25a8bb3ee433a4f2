using System.Collections.Generic;

namespace MELSALIO.ScreenSavers.Fractals.Async
{
    /// <summary>
    /// ZoomImages - множество изображений, закодированных в зуме
    /// </summary>
    public class ZoomImages : List<ZoomImage>
    {
    }
}
