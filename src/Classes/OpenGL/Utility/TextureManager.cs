using System;
using System.Collections.Generic;

namespace MELSALIO.Classes.OpenGL.Utility
{
    /// <summary>
    /// TextureManager - класс, отвечающий за загрузку текстур и их применение
    /// </summary>
    public class TextureManager
    {
        /// <summary>
        /// Incremented before use, so the first name handed out is 2. Names are never reused, even
        /// after RemoveAt or a failed Add.
        /// </summary>
        private Int32 m_nLastID = 1;
        private List<TextureInfo> m_arrTextures = new List<TextureInfo>();

        /// <summary>
        /// Count - количество текстур
        /// </summary>
        public int Count
        {
            get { return m_arrTextures.Count; }
        }

        /// <summary>
        /// this - возвращает описание текстуры по индексу
        /// </summary>
        public TextureInfo this[int nIndex]
        {
            // This is an index into the list, not a texture name. An invalid index throws here,
            // whereas RemoveAt ignores it.
            get { return m_arrTextures[nIndex]; }
        }

        /// <summary>
        /// RemoveAt - удаляет текстуру
        /// </summary>
        /// <param name="nIndex">индекс в массиве</param>
        public void RemoveAt(int nIndex)
        {
            // Проверки
            if (nIndex < 0) return;
            // Out-of-range indices are ignored.
            if (nIndex >= m_arrTextures.Count) return;

            // Очищаем ресурс
            m_arrTextures[nIndex].Clear(true);

            // Удаляем из массива
            m_arrTextures.RemoveAt(nIndex);
        }

        /// <summary>
        /// Clear - очищает как текстуру, так и используемые ей данные
        /// </summary>
        /// <param name="bClearID">очистить ли и ID текстуры</param>
        public void Clear(bool bClearID)
        {
            // Освобождаем всю графику
            for (int nIndex = 0; nIndex < m_arrTextures.Count; nIndex++)
            {
                // With false, only the pixel copies of uploaded textures are released and the
                // textures stay in the list. With true, they are deleted in OpenGL and the list is
                // emptied.
                m_arrTextures[nIndex].Clear(bClearID);
            }

            // Очищаем, если надо
            if (bClearID)
            {
                m_arrTextures.Clear();
            }
        }

        /// <summary>
        /// Add - добавляет ещё одну текстуру
        /// </summary>
        /// <param name="oBitmap">битмап с данными для текстуры</param>
        /// <param name="eFormat">формат битмапа</param>
        /// <param name="bCreate">создать ли текстуру</param>
        /// <returns>добавлена ли текстура</returns>
        public bool Add(System.Drawing.Bitmap oBitmap,
                        System.Drawing.Imaging.PixelFormat eFormat,
                        bool bCreate)
        {
            // Пробуем всё сделать
            try
            {
                // Увеличиваем ID
                m_nLastID++;

                // Создаём детальное описание
                TextureInfo oNewTexture = new TextureInfo();
                // On failure the incremented name is spent and nothing is added.
                if (oNewTexture.FromBitmap(m_nLastID, oBitmap, eFormat, bCreate))
                {
                    // Добавляем текстуру в массив
                    m_arrTextures.Add(oNewTexture);
                    return true;
                }
            }
            catch
            {
            }

            // Провал
            return false;
        }

        /// <summary>
        /// Add - добавляет ещё одну текстуру (в формате Format32bppRgb)
        /// </summary>
        /// <param name="oBitmap">битмап с данными для текстуры</param>
        /// <param name="bCreate">создавать ли текстуру</param>
        /// <returns>добавлена ли текстура</returns>
        public bool Add(System.Drawing.Bitmap oBitmap,
                        bool bCreate)
        {
            // Uses the same default format as TextureInfo.FromBitmap.
            return Add(oBitmap, System.Drawing.Imaging.PixelFormat.Format32bppRgb, bCreate);
        }

        /// <summary>
        /// Add - добавляет ещё одну текстуру
        /// </summary>
        /// <param name="strImageFilePath">путь до файла с данными для текстуры</param>
        /// <param name="eFormat">формат битмапа</param>
        /// <param name="bCreate">создать ли текстуру</param>
        /// <returns>успешно ли загружена текстура</returns>
        public bool Add(string strImageFilePath,
                        System.Drawing.Imaging.PixelFormat eFormat,
                        bool bCreate)
        {
            // Пробуем всё сделать
            try
            {
                // Хак, что бы у нас появилось несколько секунд на закачку картинок и т.п.
                System.Windows.Forms.Application.DoEvents();

                // Загружаем изображение
                System.Drawing.Bitmap oBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(strImageFilePath);
                // A missing or unreadable file throws in Image.FromFile, and the method returns
                // false.
                if (oBitmap != null)
                {
                    // Добавляем как битмап
                    bool bAdded = Add(oBitmap, eFormat, bCreate);

                    // Освобождаем ресурсы изображения
                    try
                    {
                        GC.SuppressFinalize(oBitmap);
                        // The bitmap can be disposed right after Add because TextureInfo holds its
                        // own copy of the pixels.
                        oBitmap.Dispose();
                        oBitmap = null;
                    }
                    catch
                    {
                    }

                    // Статус
                    return bAdded;
                }
            }
            catch
            {
            }

            // Провал
            return false;
        }

        /// <summary>
        /// Add - добавляет ещё одну текстуру (в формате Format32bppRgb)
        /// </summary>
        /// <param name="strImageFilePath">путь до файла с данными</param>
        /// <param name="bCreate">создавать ли текстуру</param>
        /// <returns>добавлена ли текстура</returns>
        public bool Add(string strImageFilePath, bool bCreate)
        {
            return Add(strImageFilePath, System.Drawing.Imaging.PixelFormat.Format32bppRgb, bCreate);
        }
    }
}
