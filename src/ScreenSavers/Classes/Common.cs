using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System;

namespace MELSALIO.ScreenSavers.Classes
{
    /// <summary>
    /// Common - вспомогательные функции всего проекта
    /// </summary>
    public class Common
    {
        /// <summary>
        /// GetOptionsPaths - возвращает список путей до файла с настройками
        /// </summary>
        private static List<string> GetOptionsPaths()
        {
            // Список путей
            List<string> arrOut = new List<string>();

            // Упрощаем конкатенацию
            string strRootName = "\\" + Application.CompanyName + "\\" + Application.ProductName;

            // Заполняем массив
            arrOut.Add(Application.StartupPath + "\\MELSALIO-ScreenSavers.scr.Options");
            // The order of candidates matters, because the load fallback tries them in this order.
            arrOut.Add(Path.GetTempPath() + "\\MELSALIO-ScreenSavers\\MELSALIO-ScreenSavers.scr.Options");
            arrOut.Add(Path.GetTempPath() + "\\MELSALIO-ScreenSavers.scr.Options");
            arrOut.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + strRootName + "\\MELSALIO-ScreenSavers.scr.Options");
            arrOut.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + strRootName + "\\MELSALIO-ScreenSavers.scr.Options");
            arrOut.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + strRootName + "\\MELSALIO-ScreenSavers.scr.Options");
            
            // Выдаём
            return arrOut;
        }

        /// <summary>
        /// OptionsLoad - загружает опции из файла
        /// </summary>
        /// <param name="oOptions">опции для загрузки</param>
        /// <returns>true - все удачно успеха</returns>
        public static bool OptionsLoad(MELSALIO.Classes.Options oOptions)
        {
            // Загружаем файл по пути
            List<string> arrOptionsPaths = GetOptionsPaths();
            // The path picked by OptionsPath.Get is tried first. If it is empty or fails to load,
            // every candidate is tried in list order.
            string strOptionsPath = MELSALIO.Classes.OptionsPath.Get(arrOptionsPaths, false);
            if (!string.IsNullOrEmpty(strOptionsPath) && (oOptions.FromXmlFile(strOptionsPath)))
            {
                return true;
            }

            // Загружаем из списка путей
            foreach (string strTry in arrOptionsPaths)
            {
                if (oOptions.FromXmlFile(strTry))
                {
                    return true;
                }
            }

            // Ничего не загрузили
            return false;
        }

        /// <summary>
        /// OptionsSave - сохраняет опции в файл
        /// </summary>
        /// <param name="oOptions">опции для сохранения</param>
        /// <returns>true - все удачно успеха</returns>
        public static bool OptionsSave(MELSALIO.Classes.Options oOptions)
        {
            // Сохраняем по одному из путей
            List<string> arrOptionsPaths = GetOptionsPaths();
            // Saving goes only to the picked path, with no fallback to the other candidates.
            string strOptionsPath = MELSALIO.Classes.OptionsPath.Get(arrOptionsPaths, false);
            if (string.IsNullOrEmpty(strOptionsPath)) return false;
            
            // Создаём каталог
            string strOptionsPathFolder = Path.GetDirectoryName(strOptionsPath);
            if (!Directory.Exists(strOptionsPathFolder))
            {
                // Also creates any missing company and product folders. Exceptions from here reach
                // the caller.
                Directory.CreateDirectory(strOptionsPathFolder);
            }

            // Сохраняем
            return oOptions.ToXmlFile(strOptionsPath);
        }

        /// <summary>
        /// ToInt - безопасно конвертирует строку в целое число
        /// </summary>
        /// <param name="sValue">строка</param>
        /// <param name="nDefValue">значение по умолчанию</param>
        /// <returns>конвертированное число</returns>
        public static int ToInt(string sValue, int nDefValue)
        {
            try
            {
                // Пробуем всё конвертировать
                int nValue = nDefValue;
                // Invariant culture with NumberStyles.Integer accepts surrounding spaces and a
                // leading sign. "1,000", "12.5", null and values beyond Int32 give the default.
                if (Int32.TryParse(sValue, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nValue))
                {
                    return nValue;
                }
            }
            catch
            {
            }

            // Ошибка
            return nDefValue;
        }
    }
}
