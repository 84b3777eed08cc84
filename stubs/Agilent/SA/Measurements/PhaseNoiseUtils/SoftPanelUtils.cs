// Stand-in for the host's phase noise panel helpers: a key's supplemental text.
namespace Agilent.SA.Measurements.PhaseNoiseUtils {
    public static class SoftPanelUtils {
        /// <summary>The AM rejection key's supplemental text: the given text with the rejection offset in it.</summary>
        public static string GetSupplementalTextForAmRejection(Keysight.SA.Data.IFrequencyParameter amRejectionOffset, string text) {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, text ?? string.Empty, amRejectionOffset.FormattedValue);
        }
    }
}
