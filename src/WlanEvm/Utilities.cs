using Agilent.SA.Vsa.WLAN1X;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Helpers of the WLAN screens.
    /// </summary>
    public static partial class Utilities
    {
        /// <summary>
        /// Whether the radio standard is an 802.11ax (HE) one.
        /// </summary>
        public static bool Is11ax(IEnumParameter radioStd)
        {
            return radioStd != null && ((WLANRadioStandard)radioStd.Value).ToString().Contains("11ax");
        }
    }
}
