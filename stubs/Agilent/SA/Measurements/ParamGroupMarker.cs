// Stand-in for the engine's marker parameter group of a measurement: the marker parameters of its dictionary.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class ParamGroupMarker {
        public ParamGroupMarker(IDataDictionary data) {
            Data = data;
        }

        public IDataDictionary Data { get; private set; }

        /// <summary>The marker actions (peak search, ...) on this group's parameters; the program that creates the measurement hands them in.</summary>
        public dynamic MarkerImmediate { get; set; }
    }
}
