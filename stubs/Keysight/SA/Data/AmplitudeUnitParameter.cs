// Stand-in for the host's amplitude unit parameter: holds one AntennaAmplitudeUnit, shown as its unit (dBm, dBmV, W, ...).
namespace Keysight.SA.Data {
    public class AmplitudeUnitParameter : EnumParameter, IAmplitudeUnitParameter {
        public AmplitudeUnitParameter(string name, AntennaAmplitudeUnit value) : base(name, typeof(AntennaAmplitudeUnit), value) {
            string[] units = { "dBm", "W", "dBmV", "dBmA", "dB\u00b5V", "dB\u00b5A", "dB\u00b5A", "V", "A", "dBpW", "dB\u00b5V/m", "dB\u00b5A/m", "dBpT", "dBG", "dB\u00b5A" };
            for (int i = 0; i < units.Length; i++) {
                EnumMemberInfo info = GetEnumMemberInfo((AntennaAmplitudeUnit)i);
                if (info != null) info.DisplayName = units[i];
            }
        }
    }
}
