/*
 * Declares two enumerations with explicit integer values: Presets, whose named looks begin at 10
 * after None and Cycle, and ColorModes, which numbers its modes without gaps from 0 to 12.
 */
using System.Windows.Forms;


using System.Drawing.Imaging;


using MELSALIO;
using MELSALIO.Classes;

namespace MELSALIO.ScreenSavers.Amoeba.Classes
{
    public enum Presets
    {
        None                               = 0,
        Cycle                              = 1,
        /// <summary>
        /// Values jump from Cycle = 1 to 10 here, so integers 2 through 9 cast to Presets give
        /// values with no name.
        /// </summary>
        DevilFish                          = 10,
        HotStar                            = 11,
        UnderWater                         = 12,
        Furies                             = 13,
        Rainbow                            = 14,
        Binary                             = 15,
        ThreeColors                        = 16,
        Hole                               = 17
    }

    /// <summary>
    /// Values run without gaps from 0 to 12, so any integer in that range casts to a named mode.
    /// </summary>
    public enum ColorModes
    {
        Red                                = 0,
        Magenta                            = 1,
        Blue                               = 2,
        Cyan                               = 3,
        Green                              = 4,
        Yellow                             = 5,
        SlowCycling                        = 6,
        Cycling                            = 7,
        Tiedye                             = 8,
        Rainbow                            = 9,
        White                              = 10,
        MultiColor                         = 11,
        Dark                               = 12

    }
}
