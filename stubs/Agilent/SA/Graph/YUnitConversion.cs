// Stand-in for the host graph's y unit conversion: the unit the y axis shows, taken from the amplitude unit setting.
using Keysight.SA.Data;

namespace Agilent.SA.Graph {
    public class YUnitConversion {
        public YUnitType CurrentUnit { get; set; }

        /// <summary>The y unit for an amplitude unit: dBm, W or V (the other units are logarithmic, shown in dB).</summary>
        public YUnitType ConvertToYUnitType(object amplitudeUnit) {
            if (!(amplitudeUnit is AntennaAmplitudeUnit)) return YUnitType.dBm;
            switch ((AntennaAmplitudeUnit)amplitudeUnit) {
                case AntennaAmplitudeUnit.DecibelMilliwatt: return YUnitType.dBm;
                case AntennaAmplitudeUnit.Watt: return YUnitType.Watt;
                default: return amplitudeUnit.ToString().StartsWith("Decibel") ? YUnitType.dB : YUnitType.V;
            }
        }
    }
}
