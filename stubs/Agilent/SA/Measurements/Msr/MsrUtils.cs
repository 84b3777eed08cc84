// Stand-in for the host's MSR helpers: the radio format name of a carrier.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Msr {
    public static class MsrUtils {
        /// <summary>The radio format of carrier (from 1), empty when it has none.</summary>
        public static string GetFormatName(int carrier, IDataDictionary data) {
            object format = ((IEnumParameterArray)data["CarrierRadioFormat"])[carrier - 1].Value;
            return MsrRadioFormat.None.Equals(format) ? "" : format.ToString().ToUpperInvariant();
        }
    }
}
