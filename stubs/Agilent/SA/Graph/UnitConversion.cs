// Stand-in for the host graph's y unit conversion: the unit a graph's y values are shown in.
namespace Agilent.SA.Graph {
    public class UnitConversion {
        public YUnitType CurrentUnit { get; set; }

        /// <summary>The graph unit of an amplitude unit value (dBm, dB, volts); other units are shown as dBm.</summary>
        public YUnitType ConvertToYUnitType(object amplitudeUnit) {
            string name = System.Convert.ToString(amplitudeUnit) ?? string.Empty;
            if (name.StartsWith("dB", System.StringComparison.OrdinalIgnoreCase) && !name.StartsWith("dBm", System.StringComparison.OrdinalIgnoreCase) && name.Length == 2) return YUnitType.dB;
            if (name.Equals("V", System.StringComparison.OrdinalIgnoreCase) || name.StartsWith("Volt", System.StringComparison.OrdinalIgnoreCase)) return YUnitType.Volt;
            return YUnitType.dBm;
        }
    }
}
