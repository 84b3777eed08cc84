// Stand-in for the host's preamp band helpers: a high band preamp exists when the preamp reaches past 3.6 GHz.
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements {
    public static class PreampBandUtilities {
        public const double LowBandMaxFrequency = 3.6e9;

        public static bool HighbandPreampExists(IDataDictionary data) {
            return (data["PlatformDatabase"] as Hashtable).SafeGet<double>("PreampMaxFreq") > LowBandMaxFrequency;
        }
    }
}
