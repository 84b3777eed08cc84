// Stand-in for the host's microwave path state factory: whether the full-bypass and low-noise microwave paths may be chosen (the instrument here has neither option).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.VSA {
    public static class uWPathStateFactory {
        public static bool GetVxaFullPathEnabled(IDataDictionary data) {
            return false;
        }

        public static bool GetVxaLnpPathEnabled(IDataDictionary data) {
            return false;
        }
    }
}
