/*
 * Loads font files into a private GDI+ font collection and hands out Font objects, preferring
 * these embedded families over installed ones. The shared static instance fills the collection in
 * its constructor. Each font's bytes are copied into unmanaged memory that stays allocated until
 * Dispose frees it, after the collection is disposed. GetFont matches an embedded family by
 * case-insensitive name and otherwise falls back to a system font and then Arial. GetFontNames
 * merges system and embedded family names into one sorted list.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MELSALIO.Classes
{
    public class EmbeddedFonts : IDisposable
    {
        /// <summary>
        /// The static initializer runs when the type is first used, so the five resource fonts are
        /// loaded once for the shared instance.
        /// </summary>
        public static EmbeddedFonts Main = new EmbeddedFonts();
        private PrivateFontCollection m_oFontCollection = new PrivateFontCollection();
        // The collection reads the fonts from this memory, so it is freed only with the collection.
        private List<IntPtr> m_arFontData = new List<IntPtr>();

        public EmbeddedFonts()
        {
            this.AddEmbeddedFont(ScreenSavers.Properties.Resources.Font_Curlz);
            this.AddEmbeddedFont(ScreenSavers.Properties.Resources.Font_Crystal);
            this.AddEmbeddedFont(ScreenSavers.Properties.Resources.Font_ITCKrist);
            this.AddEmbeddedFont(ScreenSavers.Properties.Resources.Font_Jokerman);
            this.AddEmbeddedFont(ScreenSavers.Properties.Resources.Font_Techno);
        }
        public void AddEmbeddedFont(String sResourceName)
        {
            try
            {
                // A resource name that is not found gives a null stream, and the method returns
                // without adding anything.
                Stream oStream = GetType().Assembly.GetManifestResourceStream(sResourceName);
                if (oStream == null) return;

                byte[] arFontData = new byte[oStream.Length];
                oStream.Read(arFontData, 0, arFontData.Length);
                oStream.Close();

                // AddMemoryFont takes a pointer to unmanaged memory, so the bytes are copied out
                // of the managed array, which the garbage collector may move.
                IntPtr pFontData = Marshal.AllocCoTaskMem(arFontData.Length);
                Marshal.Copy(arFontData, 0, pFontData, arFontData.Length);

                m_oFontCollection.AddMemoryFont(pFontData, arFontData.Length);

                // The pointer is recorded only after AddMemoryFont returns, so that Dispose can
                // free it.
                m_arFontData.Add(pFontData);
            }
            catch { }
        }
        public void AddEmbeddedFont(byte[] arResourceData)
        {
            try
            {
                // Null or empty data is ignored, and any exception below is swallowed, so a bad
                // font adds nothing and raises no error.
                if (arResourceData == null || arResourceData.Length < 1) return;

                IntPtr pFontData = Marshal.AllocCoTaskMem(arResourceData.Length);
                Marshal.Copy(arResourceData, 0, pFontData, arResourceData.Length);
                m_oFontCollection.AddMemoryFont(pFontData, arResourceData.Length);

                m_arFontData.Add(pFontData);
            }
            catch { }
        }
        public void Dispose()
        {
            m_oFontCollection.Dispose();
            foreach (IntPtr pFontData in m_arFontData) Marshal.FreeCoTaskMem(pFontData);
            // Clearing the list keeps a repeated Dispose call from freeing the same blocks a
            // second time.
            m_arFontData.Clear();
        }

        public Font GetFont(String sName, float fSize, FontStyle eStyle, GraphicsUnit eUnits)
        {
            //
            // Check if the font exists in the embedded collection
            //

            int iIndex;
            // Styles are tried in this order: the requested style first, then Regular, Italic,
            // Bold and Bold|Italic. For example, asking for Bold from a family that has only
            // Regular returns a Regular font.
            List<FontStyle> oStyles = new List<FontStyle>();
            oStyles.Add(eStyle);
            oStyles.Add(FontStyle.Regular);
            oStyles.Add(FontStyle.Italic);
            oStyles.Add(FontStyle.Bold);
            oStyles.Add(FontStyle.Bold | FontStyle.Italic);

            // Any exception from the lookup or from building a Font is swallowed, and the method
            // then returns Arial with the requested size, style and unit.
            try
            {
                foreach (FontFamily oFamily in m_oFontCollection.Families)
                {
                    // The third argument makes the comparison ignore case.
                    if (String.Compare(oFamily.Name, sName, true) == 0)
                    {
                        //
                        // The font is embedded so search for the nearest style
                        //

                        FontFamily oEmbeddedFamily = new FontFamily(sName, m_oFontCollection);
                        for (iIndex = 0; iIndex < oStyles.Count; iIndex++)
                        {
                            if (oEmbeddedFamily.IsStyleAvailable(oStyles[iIndex]))
                            {
                                // The style of the returned font can differ from eStyle when the
                                // family lacks the requested style.
                                return new Font(oEmbeddedFamily, fSize, oStyles[iIndex], eUnits);
                            }
                        }
                        // If the family has none of the listed styles, the loop ends and the name
                        // is tried as a system font.
                        break;
                    }
                }

                //
                // Otherwise create the font from the system fonts
                //

                return new Font(sName, fSize, eStyle, eUnits);
            }
            catch
            {
            }

            //
            // No matching font found so resort to using Arial
            //

            return new Font("Arial", fSize, eStyle, eUnits);
        }

        /// <summary>
        /// Each source is read in its own try block, so a failure in one still keeps the names from
        /// the other. Names are not de-duplicated, so a family that is both installed and embedded
        /// appears twice.
        /// </summary>
        public List<String> GetFontNames()
        {
            List<String> oFonts = new List<string>();
            try
            {
                //
                // Retrieve the system font names
                //

                FontFamily[] arFamilies = System.Drawing.FontFamily.Families;

                if (arFamilies != null && arFamilies.Length > 0)
                {
                    for (int iIndex = 0; iIndex < arFamilies.Length; iIndex++)
                    {
                        oFonts.Add(arFamilies[iIndex].Name);
                    }
                }
            }
            catch { }

            try
            {
                //
                // Retrieve the embedded font names
                //

                FontFamily[] arFamilies = m_oFontCollection.Families;

                if (arFamilies != null && arFamilies.Length > 0)
                {
                    for (int iIndex = 0; iIndex < arFamilies.Length; iIndex++)
                    {
                        oFonts.Add(arFamilies[iIndex].Name);
                    }
                }
            }
            catch { }

            //
            // Return the sorted collection
            //

            oFonts.Sort();
            return oFonts;
        }
    }
}
