// Stand-in for the host's GSM helpers: display names of GSM enums, the SCPIR to alpha conversion, and the GSM licence checks, which always answer not licensed.
using System;
using System.Text.RegularExpressions;

namespace Agilent.SA.Measurements {
    public static class GsmCommonUtilities {
        /// <summary>"EightPSK" reads "Eight PSK": words of the member name.</summary>
        public static string ConvertEnumIntoDisplayableString(Enum value) {
            return value == null ? "" : Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>The subchannel power imbalance ratio (dB) as the alpha angle in degrees: tan(alpha) = 10^(-SCPIR/20).</summary>
        public static double ConvertScpirInDbToAlphaInDegree(double scpirDb) {
            return Math.Atan(Math.Pow(10, -scpirDb / 20)) * 180 / Math.PI;
        }

        public static bool ModSchemeStrIsGMSK(string modScheme) {
            return string.Equals(modScheme, "GMSK", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The same test of a result parameter's text (false while there is none).</summary>
        public static bool ModSchemeStrIsGMSK(Keysight.SA.Data.IStringParameter modScheme) {
            return modScheme != null && ModSchemeStrIsGMSK(modScheme.Value);
        }

        public static bool IsEnhancedALicensed() { return false; }
        public static bool IsEnhancedCLicensed() { return false; }
        public static bool IsEdgeEvoAndEnhancedCLicensed() { return false; }
        public static bool IsLicensed(Agilent.SA.LogicalLicenseInterfaces.GSMType type) { return false; }
    }
}
