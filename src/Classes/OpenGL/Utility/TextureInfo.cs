using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Classes.OpenGL.Utility
{
    /// <summary>
    /// TextureInfo - аннотация текстуры OpenGL
    /// </summary>
    public class TextureInfo
    {
        /// <summary>
        /// -1 means no texture name is assigned. IsValid and the failure paths rely on this value.
        /// </summary>
        private int m_nID = -1; // Идентификатор текстуры

        private bool m_bTextureCreated; // Флаг того, что текстура уже создана или не создана
        private int[] m_arrBitmapDataPixels; // Пиксели, сконвертированные в системное представление
        private int m_nBitmapWidth; // Ширина битмапа, из которого получена текстура
        private int m_nBitmapHeight; // Высота битмапа

        /// <summary>
        /// IsValid - закачена ли текстура или её не удалось закачать
        /// </summary>
        public bool IsValid
        {
            // Checks only that a name is held, not that the pixels were uploaded. Reading ID is
            // what triggers the upload.
            get { return (m_nID >= 0); }
        }

        /// <summary>
        /// ID - идентификатор текстуры
        /// </summary>
        public int ID
        {
            // The first read uploads the cached pixels. It returns -1 until the upload has
            // succeeded, so a non-negative m_nID alone does not mean a ready texture.
            get 
            {
                // Создаём если надо
                CreateTexture();

                // Проверки
                if (!m_bTextureCreated) return -1;
                
                // Возвращаем
                return m_nID; 
            }
        }

        /// <summary>
        /// Clear - очищает неиспользованные данные в памяти
        /// </summary>
        /// <param name="bClearID">очистить ли идентификатор</param>
        public void Clear(bool bClearID)
        {
            // Пробуем всё сделать
            try
            {
                // Освобождаем связанные с битмапом данные (если они были). Pixels not yet uploaded
                // are kept unless the ID goes too, as the texture is still to be made from them.
                if (m_arrBitmapDataPixels != null && (bClearID || m_bTextureCreated))
                {
                    GC.SuppressFinalize(m_arrBitmapDataPixels);
                    // Dropping the reference frees the pixel copy. CreateTexture treats null as
                    // nothing to upload.
                    m_arrBitmapDataPixels = null;
                }

                // Если надо и ID используется
                if (bClearID && (m_nID >= 0))
                {
                    // Сбрасываем ID текстуры
                    uint[] arrTextures = { (uint)m_nID };
                    Imports.glDeleteTextures(1, arrTextures);
                    // Reset so that a second Clear(true) does not delete the same name again.
                    m_nID = -1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// FromBitmap - задаёт текстуру из битмапа
        /// </summary>
        /// <param name="nID">уникальный идентификатор для использования OpenGL</param>
        /// <param name="oBitmap">битмап с текстурой</param>
        /// <param name="eFormat">формат битмапа</param>
        /// <param name="bCreate">флаг того, что надо сразу выполнить создание текстуры</param>
        /// <returns>false - не удалось получить ID текстуры</returns>
        public bool FromBitmap(int nID,
                               System.Drawing.Bitmap oBitmap,
                               System.Drawing.Imaging.PixelFormat eFormat,
                               bool bCreate)
        {
            // Всё делаем в блоке try
            try
            {
                // Проверки
                if (oBitmap == null) return false;
                if (oBitmap.Width < 1) return false;
                if (oBitmap.Height < 1) return false;

                // Кеширование
                m_nID = nID;
                // The size is cached because the upload may happen later, after the bitmap is
                // gone.
                m_nBitmapWidth = oBitmap.Width;
                m_nBitmapHeight = oBitmap.Height;

                // Собираем информацию о картинке
                System.Drawing.Rectangle oLockRectangle = new System.Drawing.Rectangle(0, 0, m_nBitmapWidth, m_nBitmapHeight);
                // Marshal.Copy below moves one int per pixel, so eFormat must be a 32-bit format.
                // For example, 256 x 128 copies 32768 ints.
                System.Drawing.Imaging.BitmapData oLockData = oBitmap.LockBits(oLockRectangle,
                                                                               System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                                                               eFormat);
                IntPtr pScan0 = oLockData.Scan0;

                // Создаём массив, подходящий для OpenGL
                m_arrBitmapDataPixels = new int[m_nBitmapWidth * m_nBitmapHeight];

                // Копируем данные в OpenGL
                try
                {
                    Marshal.Copy(pScan0, m_arrBitmapDataPixels, 0, m_nBitmapWidth * m_nBitmapHeight);
                }
                finally
                {
                    oBitmap.UnlockBits(oLockData);
                }

                // Создаём, если надо
                if (bCreate) CreateTexture();

                // Успешное завершение
                return true;
            }
            catch
            {
            }

            // Провал
            m_nID = -1;
            // Any exception ends here and drops the name, so IsValid reports false.
            return false;
        }

        /// <summary>
        /// FromBitmap - задаёт текстуру из битмапа (в формате Format32bppRgb)
        /// </summary>
        /// <param name="nID">уникальный идентификатор для использования OpenGL</param>
        /// <param name="oBitmap">битмап с текстурой</param>
        /// <param name="bCreate">флаг того, что надо сразу выполнить создание текстуры</param>
        /// <returns>false - не удалось получить ID текстуры</returns>
        public bool FromBitmap(int nID,
                               System.Drawing.Bitmap oBitmap,
                               bool bCreate)
        {
            // Format32bppRgb lies in memory as B, G, R, X bytes, which matches the GL_BGRA_EXT
            // upload.
            return FromBitmap(nID, oBitmap, System.Drawing.Imaging.PixelFormat.Format32bppRgb, bCreate);
        }

        /// <summary>
        /// CreateTexture - создаёт текстуру OpenGL
        /// </summary>
        private void CreateTexture()
        {
            // Проверки
            if (m_bTextureCreated) return;

            // Пробуем всё сделать
            try
            {
                // Проверки
                if (m_nBitmapWidth <= 0) return;
                if (m_nBitmapHeight <= 0) return;
                // An early return leaves m_bTextureCreated false, so a later ID read tries again.
                if (m_arrBitmapDataPixels == null) return;

                // Выделяем ID для текстуры
                Imports.glBindTexture(Imports.GL_TEXTURE_2D, (uint)m_nID);
                
                // Задаём параметы отображения
                Imports.glTexParameteri(Imports.GL_TEXTURE_2D, Imports.GL_TEXTURE_MIN_FILTER, Imports.GL_LINEAR_MIPMAP_LINEAR);
                // The mipmapped minifying filter needs the full mipmap chain, which
                // gluBuild2DMipmaps builds. It also rescales sizes that are not powers of two.
                // After the upload only the pixel copy is dropped, and the name is kept.
                Imports.glTexParameteri(Imports.GL_TEXTURE_2D, Imports.GL_TEXTURE_MAG_FILTER, Imports.GL_LINEAR);
                Imports.gluBuild2DMipmaps(Imports.GL_TEXTURE_2D,
                                          4,
                                          m_nBitmapWidth,
                                          m_nBitmapHeight,
                                          Imports.GL_BGRA_EXT,
                                          Imports.GL_UNSIGNED_BYTE,
                                          m_arrBitmapDataPixels);
                
                // Флаг
                m_bTextureCreated = true;

                // Больше не нуждаемся в данных
                Clear(false);
            }
            catch
            {
            }
        }
    }
}
