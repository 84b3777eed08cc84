// Stand-in for the host's amplitude unit parameter: holds one AntennaAmplitudeUnit.
namespace Keysight.SA.Data {
    public class AmplitudeUnitParameter : EnumParameter, IAmplitudeUnitParameter {
        public AmplitudeUnitParameter(string name, AntennaAmplitudeUnit value) : base(name, typeof(AntennaAmplitudeUnit), value) {
        }
    }
}
