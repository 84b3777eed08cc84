// Stand-in for the engine's IF path rules: which IF path features the instrument offers (platform database features)
// and whether a measurement's channel filter is in effect for its information bandwidth; the error messages of a
// feature that the path does not offer are posted to the message service.
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class IFPathStateHelpers {
        /// <summary>Widest bandwidth of the narrow (default) IF path; a channel filter works only up to it.</summary>
        public const double NarrowPathMaxBw = 25e6;

        private static bool Has(string feature) {
            ISystemDataService s = InstrumentServiceProvider.GetService<ISystemDataService>();
            Hashtable platform = s == null ? null : s["PlatformDatabase"] as Hashtable;
            return platform != null && platform[feature] is bool && (bool)platform[feature];
        }

        public static bool IsAdcDitherAvailable { get { return Has("AdcDitherAvailable"); } }
        public static bool IsIFGainOffsetAvailable { get { return Has("IFGainOffsetAvailable"); } }
        public static bool IsArbitrarySampleRateAvailable { get { return Has("ArbitrarySampleRateAvailable"); } }
        public static bool IsChannelFilterAvailable { get { return Has("ChannelFilterAvailable"); } }
        public static bool IsHWVectorAverageAvailable { get { return Has("HWVectorAverageAvailable"); } }

        public static bool Is40MHzPathOrWBPathAvailable(IDataDictionary data) {
            return Has("WideIFPathAvailable");
        }

        /// <summary>The channel filter acts when the instrument has one and the bandwidth fits the narrow path.</summary>
        public static bool IsChannelFilterActive(IDataDictionary data, IFrequencyParameter infoBw) {
            return IsChannelFilterAvailable && infoBw != null && infoBw.Value <= NarrowPathMaxBw;
        }

        public static bool IsChannelFilterActive(IDataDictionary data) {
            return IsChannelFilterActive(data, data == null ? null : data["WAV_InfoBw"] as IFrequencyParameter);
        }

        public static void PostErrorMsg_ChannelFilterFeature(IDataDictionary data, object filterShape, object infoBw) {
            Post(-221, "Settings conflict; channel filter not available for this IF bandwidth");
        }

        public static void PostErrorMsg_IllegalParam_FeatureNotAvailInNarrowBand() {
            Post(-224, "Illegal parameter value; feature not available in the narrow IF path");
        }

        public static void PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand() {
            Post(-221, "Settings conflict; feature not available in the narrow IF path");
        }

        public static bool IsMBDIF25MHzBwAvailable(Hashtable platform) { return Feature(platform, "MBDIF25MHzAvailable"); }
        public static bool IsMBDIF40MHzBwAvailable(Hashtable platform) { return Feature(platform, "MBDIF40MHzAvailable"); }
        public static bool IsWBDIF85MHz(Hashtable platform) { return Feature(platform, "WBDIF85MHz"); }
        public static bool IsWBDIF125MHz(Hashtable platform) { return Feature(platform, "WBDIF125MHz"); }
        public static bool IsWBDIF255MHz(IDataDictionary data) { return Feature(data.SafeGet<Hashtable>("PlatformDatabase"), "WBDIF255MHz"); }
        public static bool IsWBDIF510MHz(IDataDictionary data) { return Feature(data.SafeGet<Hashtable>("PlatformDatabase"), "WBDIF510MHz"); }
        public static bool IsWBPathExtended(IDataDictionary data) { return Feature(data.SafeGet<Hashtable>("PlatformDatabase"), "WBPathExtended"); }
        private static bool Feature(Hashtable platform, string feature) { return platform != null && platform[feature] is bool && (bool)platform[feature]; }

        private static void Post(int number, string text) {
            IMessageService messages = InstrumentServiceProvider.GetService<IMessageService>();
            if (messages != null)
                messages.PostErrorMsg(number, text);
        }
    }
}
