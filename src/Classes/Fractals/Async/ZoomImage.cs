using System;
using System.Drawing;

namespace MELSALIO.Classes.Fractals.Async
{
	/// <summary>
	/// Represents single image that is used for zooming
	/// </summary>
	public class ZoomImage
	{
		#region asigned bitmap
		private Bitmap m_oBitmap = null;
		/// <summary>
		/// Gets and sets built bitmap
		/// </summary>
		public Bitmap Bitmap
		{
			get
			{
				return m_oBitmap;
			}
			set
			{
				m_oBitmap = value;
			}
		}
		#endregion

		#region asigned data
		private MELSALIO.Classes.Fractals.Core.Image m_oDataImage = null;
		/// <summary>
		/// Gets and sets built data image
		/// </summary>
		public MELSALIO.Classes.Fractals.Core.Image DataImage
		{
			get
			{
				return m_oDataImage;
			}
			set
			{
				m_oDataImage = value;
			}
		}

		/// <summary>
		/// Starts non-null, so the property can be read before it is assigned. After Clear it is
		/// null.
		/// </summary>
		private MELSALIO.Classes.Fractals.Core.Rectangle m_oDataRectangle = new MELSALIO.Classes.Fractals.Core.Rectangle();
		/// <summary>
		/// Gets and sets source diagram rectangle
		/// </summary>
		public MELSALIO.Classes.Fractals.Core.Rectangle DataRectangle
		{
			get
			{
				return m_oDataRectangle;
			}
			set
			{
				m_oDataRectangle = value;
			}
		}

		private MELSALIO.Classes.Fractals.Core.Position m_oDataPosition = new MELSALIO.Classes.Fractals.Core.Position();
		/// <summary>
		/// Gets and sets source diagram position
		/// </summary>
		public MELSALIO.Classes.Fractals.Core.Position DataPosition
		{
			get
			{
				return m_oDataPosition;
			}
			set
			{
				m_oDataPosition = value;
			}
		}
		#endregion

		#region operations
		/// <summary>
		/// Clears image object
		/// </summary>
		public void Clear()
		{
			// Disposes the bitmap and the data image and nulls every member, so the object is
			// unusable afterwards. Exceptions are swallowed.
			try
			{
				if (m_oBitmap != null)
				{
					m_oBitmap.Dispose();
					GC.SuppressFinalize(m_oBitmap);
					m_oBitmap = null;
				}
				// A null DataImage throws here, so DataRectangle and DataPosition then keep their
				// values.
				m_oDataImage.Clear();
				GC.SuppressFinalize(m_oDataImage);
				m_oDataImage = null;
				m_oDataRectangle = null;
				m_oDataPosition = null;
			}
			catch
			{
			}
		}
		#endregion
	}
}
