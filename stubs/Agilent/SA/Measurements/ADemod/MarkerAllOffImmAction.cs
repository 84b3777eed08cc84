// Stand-in for the engine's analog demod "All Markers Off" action.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod {
    /// <summary>
    /// Sets each entry of the data dictionary's MarkerMode array to Off, turning every marker off.
    /// </summary>
    public class MarkerAllOffImmAction {
        private readonly IDataDictionary _data;

        public MarkerAllOffImmAction(IDataDictionary data) {
            _data = data;
        }

        public void Execute() {
            IEnumParameterArray modes = (IEnumParameterArray)_data["MarkerMode"];
            for (int i = 0; i < modes.Size; i++)
                ((IDataObject)modes[i]).Value = Agilent.SA.Types.MarkerMode.Off;
        }
    }
}
