// Stand-in for the host's detector group: each trace's detector and its auto state.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;

namespace Keysight.SA.Data {
    public class DetectorParamGroup {
        public DetectorParamGroup(IDataDictionary data, int traceCount) {
            DetectorFunction = DictionaryRegistration.Add(data, new EnumParameterArray("Detector", traceCount, typeof(Detector), Detector.Normal));
            DetectorAuto = DictionaryRegistration.Add(data, new BooleanParameterArray("Detector Auto", traceCount, true));
        }

        public EnumParameterArray DetectorFunction { get; private set; }
        public BooleanParameterArray DetectorAuto { get; private set; }
    }
}
