// Stand-in for the host's frequency adjust utilities: which center frequency parameter a screen shows.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Utils {
    public static class FreqAdjUtilities {
        /// <summary>The center frequency the screen shows (the measurement's "Center Frequency"; no frequency adjust here).</summary>
        public static IFrequencyParameter GetCenterFrequencyUIBasedOnDic(IDataDictionary dic) {
            if (dic == null) return null;
            return dic.SafeGet("Center Frequency") as IFrequencyParameter;
        }
    }
}
