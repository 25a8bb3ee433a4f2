/*
 * Holds the kaleidoscope's image choice, a numeric image set plus a string of image paths. It can
 * be filled from an XML string, which a MELSALIO.Classes.Options object parses, or from an already
 * loaded Options object. ToOptions writes the same two keys back in the format FromOptions reads.
 * Numbers are written and parsed with the invariant culture, so saved settings read back the same
 * under any regional settings.
 */
using System;


using System.Globalization;


namespace MELSALIO.ScreenSavers.Kaleidoscope.Classes
{
    public class ColorSettings
    {
        /// <summary>
        /// The values ImagesSet is meant to hold; the default is c_nSet1.
        /// </summary>
        public const Int32     c_nCustomImages    = 0;
        public const Int32     c_nSet1            = 1;
        public const Int32     c_nSet2            = 2;

        public Int32           ImagesSet          = c_nSet1;
        public string          PathsImages        = "";

        public ColorSettings()
        {
        }

        /// <summary>
        /// If parsing fails, the fields keep their default values.
        /// </summary>
        public ColorSettings(string sXml) : this()
        {
            FromXmlString(sXml);
        }

        /// <summary>
        /// Copies both fields from another instance; a null argument throws.
        /// </summary>
        public void FromSettings(ColorSettings oSettings)
        {
            ImagesSet          = oSettings.ImagesSet;
            PathsImages        = oSettings.PathsImages;
        }

        /// <summary>
        /// Returns false when Options cannot parse the string. Any exception is swallowed and also
        /// reported as false, so callers only see the result.
        /// </summary>
        public bool FromXmlString(string sXml)
        {
            try
            {
                MELSALIO.Classes.Options oOptions = new MELSALIO.Classes.Options();
                if(oOptions.FromXmlString(sXml))
                {
                    return FromOptions(oOptions);
                }
            }
            catch
            {
            }

            return false;
        }

        public bool FromOptions(MELSALIO.Classes.Options oOptions)
        {
            // A missing key yields "1", and text that is not a number, such as "abc", falls back
            // to c_nSet1. No range check is made here, so a stored 7 is kept as 7.
            ImagesSet          =  ToInt(oOptions.GetValue("ImagesSet", "1"), c_nSet1);
            PathsImages        =  oOptions.GetValue("PathsImages", "");
 
            return true;
        }

        public bool ToOptions(MELSALIO.Classes.Options oOptions)
        {

            oOptions.SetValue("ImagesSet"          ,  ImagesSet.ToString(NumberFormatInfo.InvariantInfo));
            oOptions.SetValue("PathsImages"        ,  PathsImages);

            return true;
        }

        /// <summary>
        /// TryParse returns false for null, empty or non-integer text, and in each of those cases
        /// nDefValue is returned.
        /// </summary>
        private int ToInt(string sValue, int nDefValue)
        {
            try
            {
                int nValue = nDefValue;
                if( Int32.TryParse(sValue, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nValue))
                {
                    return nValue;
                }
            }
            catch
            {
            }
            return nDefValue;
        }

    }
}
