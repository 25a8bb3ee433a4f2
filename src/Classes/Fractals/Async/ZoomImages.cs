namespace MELSALIO.Classes.Fractals.Async
{
	/// <summary>
	/// Collection of images that are used for zooming
	/// </summary>
	public class ZoomImages : System.Collections.Generic.List<ZoomImage>
	{
	}
}
