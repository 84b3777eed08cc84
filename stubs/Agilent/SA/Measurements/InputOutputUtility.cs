// Stand-in for the host's input/output checks of a measurement: read from the measurement's platform database, where a missing entry
// means the hardware lacks the feature.
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class InputOutputUtility {
        private static bool Has(IDataDictionary data, string feature) {
            return data != null && data.SafeGet<Hashtable>("PlatformDatabase").SafeGet<bool>(feature);
        }

        /// <summary>One attenuator whose step is limited in some ranges (see "TenDbStepOnly").</summary>
        public static bool IsSingleLimitedAttenuator(IDataDictionary data) { return Has(data, "SingleLimitedAttenuator"); }

        /// <summary>The external gain in dB before the input (the BTS external gain; 0 where the measurement has none).</summary>
        public static double GetExtGainValue(IDataDictionary data, bool effective) {
            IDoubleParameter gain = data == null ? null : data.SafeGet<IDoubleParameter>("ExtGainBtsDb");
            return gain == null ? 0 : gain.Value;
        }

        public static bool IsIfDitheringSupported(IDataDictionary data) { return Has(data, "IFDitheringSupported"); }

        public static bool IsImageProtectionSupported(IDataDictionary data) { return Has(data, "ImageProtectionSupported"); }

        public static bool IsSteppedBucketsModeSupported(IDataDictionary data) { return Has(data, "SteppedBucketsAvailable"); }

        /// <summary>Stepped-bucket sweeps cannot use the periodic, internal and TV triggers.</summary>
        public static bool SteppedBucketsTriggerLimit(IDataDictionary data) { return IsSteppedBucketsModeSupported(data); }
    }
}
