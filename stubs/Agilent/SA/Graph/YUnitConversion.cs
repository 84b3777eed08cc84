// Stand-in for the host graph's Y unit conversion: the unit the Y axis shows, from an amplitude unit setting.
using Agilent.SA.Types;

namespace Agilent.SA.Graph {
    public class YUnitConversion {
        public YUnitType CurrentUnit { get; set; } = YUnitType.dBm;

        /// <summary>The Y unit of an amplitude unit (an enum value such as dBm, W, V, dBmV); dBm when unknown.</summary>
        public YUnitType ConvertToYUnitType(object amplitudeUnit) {
            switch (amplitudeUnit == null ? "" : amplitudeUnit.ToString()) {
                case "DBm": case "Dbm": case "DecibelMilliwatt": return YUnitType.dBm;
                case "Watt": case "Watts": case "W": return YUnitType.W;
                case "Volt": case "Volts": case "V": return YUnitType.V;
                case "Ampere": case "Amperes": case "A": return YUnitType.A;
                case "DecibelMillivolt": case "DBmV": return YUnitType.dBmV;
                case "DecibelMilliampere": case "DBmA": return YUnitType.dBmA;
                case "DecibelMicrovolt": case "DBuV": return YUnitType.dBuV;
                case "DecibelMicroampere": case "DBuA": return YUnitType.dBuA;
                case "DecibelPicowatt": case "DBpW": return YUnitType.dBpW;
                default: return YUnitType.dBm;
            }
        }
    }
}
