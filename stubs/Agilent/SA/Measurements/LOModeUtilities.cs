// Stand-in for the engine's LO mode helpers: whether the phase noise optimization can be chosen (a platform feature).
using System.Collections;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public static class LOModeUtilities {
        public static bool PhaseNoiseOptimizationIsAvailable {
            get {
                ISystemDataService s = InstrumentServiceProvider.GetService<ISystemDataService>();
                Hashtable platform = s == null ? null : s["PlatformDatabase"] as Hashtable;
                return platform == null || !(platform["PhaseNoiseOptimizationAvailable"] is bool) || (bool)platform["PhaseNoiseOptimizationAvailable"];
            }
        }
    }
}
