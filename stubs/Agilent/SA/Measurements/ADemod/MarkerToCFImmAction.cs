// Stand-in for the engine's analog demod Marker -> CF action: the center frequency takes the marker's frequency.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod {
    public class MarkerToCFImmAction {
        private readonly IDataDictionary _data;

        public MarkerToCFImmAction(IDataDictionary data) {
            _data = data;
        }

        /// <summary>Moves the center to marker number's (1-based) absolute X.</summary>
        public void Execute(int number) {
            IDoubleParameterArray xs = (IDoubleParameterArray)_data["MarkerXAbs"];
            ((IFrequencyParameter)_data["Center Frequency"]).Value = xs[number - 1].Value;
        }
    }
}
