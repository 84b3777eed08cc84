// Stand-in for the host's MSR helpers: the radio format name of a carrier, and the radio format and
// parameter set that a combined choice (MsrRadioFormatAndPSet) names.
using System.Text.RegularExpressions;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Msr {
    public static class MsrUtils {
        private static readonly MsrRadioFormat[] Formats = {
            MsrRadioFormat.LteFdd, MsrRadioFormat.LteTdd, MsrRadioFormat.Wcdma, MsrRadioFormat.Gsm,
            MsrRadioFormat.Cdma2k, MsrRadioFormat.Evdo, MsrRadioFormat.Tdscdma };

        /// <summary>The radio format of carrier (from 1), empty when it has none.</summary>
        public static string GetFormatName(int carrier, IDataDictionary data) {
            object format = ((IEnumParameterArray)data["CarrierRadioFormat"])[carrier - 1].Value;
            return MsrRadioFormat.None.Equals(format) ? "" : format.ToString().ToUpperInvariant();
        }

        /// <summary>The radio format the choice begins with (None for no measurement).</summary>
        public static MsrRadioFormat GetRadioFormat(this MsrRadioFormatAndPSet value) {
            string name = value.ToString().TrimStart('e');
            foreach (MsrRadioFormat format in Formats)
                if (name.StartsWith(format.ToString(), System.StringComparison.OrdinalIgnoreCase)) return format;
            return MsrRadioFormat.None;
        }

        /// <summary>The parameter set the choice names (P2, ParamSet2, ...); the first where it names none.</summary>
        public static MsrFormatParamSet GetParamSet(this MsrRadioFormatAndPSet value) {
            Match m = Regex.Match(value.ToString(), "P(?:aram[Ss]et)?([123])");
            return m.Success ? (MsrFormatParamSet)(m.Groups[1].Value[0] - '1') : MsrFormatParamSet.Pset1;
        }
    }
}
