// Stand-in for the host's EMI graph helpers: the detectors' current and max powers written as texts
// in the selected Y unit, blank for a detector whose bar graph is off.
using System.Globalization;
using Keysight.SA.Data;

namespace Agilent.SA.Graph {
    public static class EmiGraphUtils {
        public static string[] GetMaxPowerText(object yUnit, IBooleanParameterArray states, IAmplitudeParameterArray curr, IAmplitudeParameterArray max) {
            string[] c, m;
            string u;
            GetCurrAndMaxPwrWithUnit(yUnit, states, curr, max, out c, out m, out u);
            return m;
        }

        public static string GetUnitText(object yUnit, IBooleanParameterArray states, IAmplitudeParameterArray curr, IAmplitudeParameterArray max) {
            // An amplitude unit reads as its unit (dBm, dBmV, ...).
            return yUnit is AntennaAmplitudeUnit ? new AmplitudeUnitParameter("", (AntennaAmplitudeUnit)yUnit).FormattedValue : System.Convert.ToString(yUnit, CultureInfo.InvariantCulture);
        }

        public static void GetCurrAndMaxPwrWithUnit(object yUnit, IBooleanParameterArray states, IAmplitudeParameterArray curr, IAmplitudeParameterArray max,
            out string[] currText, out string[] maxText, out string unitText) {
            int n = curr.Size;
            currText = new string[n];
            maxText = new string[n];
            unitText = GetUnitText(yUnit, states, curr, max);
            for (int i = 0; i < n; i++) {
                bool on = states == null || i >= states.Size || states[i].Value;
                currText[i] = on ? curr[i].Value.ToString("F2", CultureInfo.InvariantCulture) : string.Empty;
                maxText[i] = on && max != null && i < max.Size ? max[i].Value.ToString("F2", CultureInfo.InvariantCulture) : string.Empty;
            }
        }
    }
}
