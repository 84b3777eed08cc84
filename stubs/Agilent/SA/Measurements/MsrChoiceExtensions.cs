// Stand-in for the host's MSR choice helpers as code of Agilent.SA.Measurements calls them without importing the MSR
// measurement namespace: the radio format and parameter set a combined choice names, worked out by MsrUtils.
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements {
    public static class MsrChoiceExtensions {
        public static MsrRadioFormat GetRadioFormat(this MsrRadioFormatAndPSet value) { return MsrUtils.GetRadioFormat(value); }
        public static MsrFormatParamSet GetParamSet(this MsrRadioFormatAndPSet value) { return MsrUtils.GetParamSet(value); }
    }
}
