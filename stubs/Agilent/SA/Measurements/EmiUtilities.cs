// Stand-in for the host's EMI helpers: which Y axis units are antenna (field strength) units.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class EmiUtilities {
        /// <summary>The graph's Y unit for an amplitude unit (named alike; dBm when none is).</summary>
        public static Agilent.SA.Types.YUnitType GetYUnitType(object unit) {
            IEnumParameter parameter = unit as IEnumParameter;
            return new Agilent.SA.Graph.YUnitConversion().ConvertToYUnitType(parameter != null ? parameter.Value : unit);
        }

        /// <summary>True when the unit is a field strength (per meter, or a flux density), which only an antenna correction gives.</summary>
        public static bool IsAntennaUnit(IAmplitudeUnitParameter unit) {
            switch ((AntennaAmplitudeUnit)unit.Value) {
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMeter: case AntennaAmplitudeUnit.DecibelMicroamperePerMeter:
                case AntennaAmplitudeUnit.DecibelpicoTesla: case AntennaAmplitudeUnit.DecibelGauss: case AntennaAmplitudeUnit.dBuA_Antenna:
                    return true;
                default:
                    return false;
            }
        }
    }
}
