// Stand-in for the host's view/display helper: the advanced display (spectrogram, zone span, trace zoom) licence, always refused.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.GPSA.Deps {
    public static class ViewDisplayCommon {
        public static bool IsAdvancedDisplayLicensed(IDataDictionary data) {
            return LicenseUtil.IsFeatureLicensed("EnhancedDisplayPackage");
        }
    }
}
