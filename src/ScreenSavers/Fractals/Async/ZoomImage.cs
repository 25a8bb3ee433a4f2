using System;
using MELSALIO.ScreenSavers.Fractals.Core;

namespace MELSALIO.ScreenSavers.Fractals.Async
{
    /// <summary>
    /// ZoomImage - данные об изображении, в котором одна точка заменяет квадрат зума
    /// </summary>
    public class ZoomImage
    {
        /// <summary>
        /// Bitmap is the drawable form of DataImage. ZoomRenderer derives DataRectangle from
        /// DataPosition.
        /// </summary>
        private System.Drawing.Bitmap m_oBitmap; // Битмап, представляющий данные
        private Image m_oDataImage; // Массив данных
        private Position m_oDataPosition = new Position(); // Позиция, в которой находится битмап
        private Rectangle m_oDataRectangle = new Rectangle(); // Прямоугольник, в котором находится битмап

        /// <summary>
        /// Bitmap - битмап
        /// </summary>
        public System.Drawing.Bitmap Bitmap {
            get { return m_oBitmap; }
            set { m_oBitmap = value; }
        }

        /// <summary>
        /// DataImage - массив данных
        /// </summary>
        public Image DataImage {
            get { return m_oDataImage; }
            set { m_oDataImage = value; }
        }

        /// <summary>
        /// DataRectangle - прямоугольник
        /// </summary>
        public Rectangle DataRectangle {
            get { return m_oDataRectangle; }
            set { m_oDataRectangle = value; }
        }

        /// <summary>
        /// DataPosition - позиция
        /// </summary>
        public Position DataPosition {
            get { return m_oDataPosition; }
            set { m_oDataPosition = value; }
        }

        /// <summary>
        /// Clear - очищает все данные и ресурсы
        /// </summary>
        public void Clear()
        {
            try
            {
                // Очищаем битмап
                if (m_oBitmap != null)
                {
                    // Dispose releases the GDI+ handle before the reference is dropped.
                    m_oBitmap.Dispose();
                    GC.SuppressFinalize(m_oBitmap);
                    m_oBitmap = null;
                }

                // Очищаем данные
                m_oDataImage.Clear();
                GC.SuppressFinalize(m_oDataImage);
                m_oDataImage = null;

                // Очищаем позиции
                m_oDataRectangle = null;
                // One try covers every step, so a failure skips the rest. Afterwards the object
                // holds nothing and needs every property set again before reuse.
                m_oDataPosition = null;
            }
            catch {
            }
        }
    }
}
