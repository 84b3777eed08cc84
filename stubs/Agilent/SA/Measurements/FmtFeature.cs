// Stand-in for the host's frequency mask trigger feature: folds a mask's X and Y offsets into its points.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.StateFactories;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class FmtFeature {
        /// <summary>Adds the X offset of mask maskType (an FmtMaskType as int) to its frequencies and its Y offset to its amplitudes, then sets both offsets to 0.</summary>
        public static void ApplyOffsets(IDataDictionary data, int maskType) {
            IDoubleParameter x = (data["FmtXOffsets"] as IDoubleParameterArray)[maskType];
            IDoubleParameter y = (data["FmtYOffsets"] as IDoubleParameterArray)[maskType];
            LimitUiFunctionality.AddToRows((data["FmtAbsFreqValues"] as IListParameterArray)[maskType], x.Value);
            LimitUiFunctionality.AddToRows((data["FmtAbsAmplValues"] as IListParameterArray)[maskType], y.Value);
            x.Value = 0;
            y.Value = 0;
        }
    }
}
