// Stand-in for the host's spurious emission result helpers: the range shown and a frequency as text.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission {
    public static class UpdateResultUtils {
        /// <summary>The range (from 1) whose trace is shown: the selected range, or -1 when none is.</summary>
        public static int GetDisplayNumber(IDataDictionary dic) {
            IIntParameter range = dic.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;
            return range == null ? -1 : range.Value;
        }

        /// <summary>A frequency with its unit, shifted by the frequency offset where the mode has one.</summary>
        public static string GetFrequencyText(IDataDictionary dic, double frequency) {
            IFrequencyParameter offset = dic.SafeGet("Frequency Offset") as IFrequencyParameter;
            if (offset != null) frequency += offset.Value;
            return NumericStringFormatter.ToFourDigitsString(frequency) + " " + NumericStringFormatter.FreqUnitString(frequency);
        }
    }
}
