using static Agilent.SA.Graph.ColorThemes;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using System.Drawing;

    using Agilent.SA.Graph;
    using Agilent.SA.Graph.OfdmaUtilities;
    using Agilent.SA.Measurements.OfdmaUtilities;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    /// <summary>
    /// Provides the color mapping for grid graphs
    /// </summary>
    public class SymbolColorMap
    {
        #region Public Data
        public const int PilotColorIndex = 81;
        public const int InactiveColorIndex = 82;
        #endregion Public Data
        #region Public Methods
        /// <summary>
        /// Get the color used for the symbol based on the status
        /// </summary>
        public static short GetColor(int status, bool useColorMap, IListParameter colorIndex)
        {
            short retVal = 0;

            // Status ranges: below 0 is no data (index 0), 0 is inactive, 1..80 is a data status
            // looked up in the colour map, and 0x8000 or above is a pilot. Values from 81 up to
            // 0x7FFF fall through to index 0.
            if (status < 0)  // No Data
            {
                retVal = 0;
            }
            else if (status == 0)  // Inactive
            {
                retVal = InactiveColorIndex;  // Very Dark Gray
            }
            else if ((status > 0) && (status < PilotColorIndex))  // Data array - decipher status from data
            {
                if (useColorMap)
                {
                    // A status is one-based in the colour list, so status 1 reads entry 0. A
                    // status beyond the end of the list is shown as inactive instead of being read
                    // out of range.
                    if (status <= colorIndex.Value.Length)
                    {
                        // The list value is narrowed to short, so an entry above 32767 would not
                        // keep its value.
                        retVal = (short)(int)colorIndex.Value[status - 1];
                    }
                    else
                    {
                        retVal = InactiveColorIndex;  // Very Dark Gray
                    }
                }
                else
                {
                    // Without the colour map, every data status shares index 1.
                    retVal = 1;
                }
            }
            else if (status >= 0x8000)  // Pilot tones
            {
                retVal = PilotColorIndex;  // Bright Red
            }
            else  // Undefined
            {
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Gets the current selected color table
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public static Color[] GetColorTable(DisplayBase graph)
        {
            // Both standard themes use the shaded table and both monochrome themes the flat one.
            // Any other theme falls back to the shaded table.
            switch (graph.Themes.CurrentValue)
            {
                case Type.Standard:
                case Type.Print_Standard:
                    return OfdmaColorUtilities.BrightColors3D;

                case Type.Monochrome:
                case Type.Print_Monochrome:
                    return OfdmaColorUtilities.BrightColorsFlat;
                default:
                    break;
            }

            return OfdmaColorUtilities.BrightColors3D;
        }

        #endregion Public Methods
    }
}
