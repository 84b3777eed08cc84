/*
 * Builds a "Marker Trace" soft-key menu of ten one-of-N keys, each tagged with a MarkerTrace
 * value, and gathers them into one selection list. The list is bound to the entry of the
 * MarkerTraceEnum array that belongs to the currently selected marker. An event handler rebinds it
 * when SelectedMarker changes, so the menu always reflects and sets the active marker's trace.
 * Pressing any key returns to the previous menu.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.EdgeEvm {
    class MarkerTracePanelInfo : SoftPanelInfo {
        private IOneOfNSelectionSoftKeyInfo m_keyIqPolar;
        private IOneOfNSelectionSoftKeyInfo m_keyPhaseError;
        private IOneOfNSelectionSoftKeyInfo m_keyMagError;
        private IOneOfNSelectionSoftKeyInfo m_keyEvm;
        private IOneOfNSelectionSoftKeyInfo m_keyMaxMagError;
        private IOneOfNSelectionSoftKeyInfo m_keyMinMagError;
        private IOneOfNSelectionSoftKeyInfo m_keyMaxPhaseError;
        private IOneOfNSelectionSoftKeyInfo m_keyMaxEvm;
        private IOneOfNSelectionSoftKeyInfo m_keyMinPhaseError;
        private IOneOfNSelectionSoftKeyInfo m_keyMinEvm;

        /// <summary>
        /// One entry per marker, indexed by marker number minus one; when this is null the key list
        /// is left unbound.
        /// </summary>
        private IEnumParameterArray m_markerTrace;
        /// <summary>
        /// Marker number used as a one-based index into m_markerTrace.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private OneOfNInfoList _keylist;

        public MarkerTracePanelInfo(IDataDictionary data) : base(data) {
            m_markerTrace = (IEnumParameterArray)DicUtil.SafeBind(data, "MarkerTraceEnum", typeof(IEnumParameterArray));
            m_selectedMarker = (IIntParameter)DicUtil.SafeBind(data, "SelectedMarker", typeof(IIntParameter));

            // Runs after both bindings because AddKeys reads m_markerTrace and m_selectedMarker to
            // bind the list.
            AddKeys();
        }

        private void AddKeys() {
            HelpContext = 10559;
            Title = "Marker Trace";

            string maxHold = "Max Hold";
            string minHold = "Min Hold";
            string magError = "Mag Error";
            string phaseError = "Phase Error";
            string evm = "EVM";

            // Keys given only one label get Normal style; hold keys pass the trace name as a
            // second label and get Counter style.
            m_keyIqPolar = AddOneOfN("m_keyIqPolar", "IQ Polar", null);
            m_keyMagError = AddOneOfN("m_keyMagError", magError, null);
            m_keyPhaseError = AddOneOfN("m_keyPhaseError", phaseError, null);
            m_keyEvm = AddOneOfN("m_keyEvm", evm, null);
            m_keyMaxMagError = AddOneOfN("m_keyMaxMagError", maxHold, magError);
            m_keyMinMagError = AddOneOfN("m_keyMinMagError", minHold, magError);
            m_keyMaxPhaseError = AddOneOfN("m_keyMaxPhaseError", maxHold, phaseError);
            m_keyMinPhaseError = AddOneOfN("m_keyMinPhaseError", minHold, phaseError);
            m_keyMaxEvm = AddOneOfN("m_keyMaxEvm", maxHold, evm);
            m_keyMinEvm = AddOneOfN("m_keyMinEvm", minHold, evm);

            // ButtonData is the value each key stands for within the one-of-N list.
            m_keyIqPolar.ButtonData = MarkerTrace.IqPolar;
            m_keyMagError.ButtonData = MarkerTrace.MagError;
            m_keyPhaseError.ButtonData = MarkerTrace.PhaseError;
            m_keyEvm.ButtonData = MarkerTrace.Evm;
            m_keyMaxMagError.ButtonData = MarkerTrace.MaxMagError;
            m_keyMinMagError.ButtonData = MarkerTrace.MinMagError;
            m_keyMaxPhaseError.ButtonData = MarkerTrace.MaxPhaseError;
            m_keyMinPhaseError.ButtonData = MarkerTrace.MinPhaseError;
            m_keyMaxEvm.ButtonData = MarkerTrace.MaxEvm;
            m_keyMinEvm.ButtonData = MarkerTrace.MinEvm;

            // All ten keys share one list, so they form a single one-of-N choice.
            _keylist = new OneOfNInfoList(m_keyIqPolar, m_keyMagError, m_keyPhaseError, m_keyEvm, m_keyMaxMagError, m_keyMinMagError, m_keyMaxPhaseError, m_keyMinPhaseError, m_keyMaxEvm, m_keyMinEvm);
            OneOfNInfoListCollection.Add(_keylist);

            if (m_markerTrace != null) {
                // Marker numbers start at 1, so marker 3 binds element 2 of the array.
                _keylist.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
                // Bound again whenever the selected marker changes or the menu is shown again.
                AddEventInfo(m_selectedMarker, (sender, e) => _keylist.BindParameter = m_markerTrace[m_selectedMarker.Value - 1], "AfterValueChanged", true);
            }
        }

        /// <summary>
        /// Creates, labels and adds one key to the panel. A null label2 selects a single-label
        /// Normal key, and otherwise a two-line Counter key.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2) {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            if (label2 == null) {
                key.ButtonStyle = ImmediateActionStyle.Normal;
                key.LabelText1 = label;
            } else {
                key.ButtonStyle = ImmediateActionStyle.Counter;
                key.LabelText1 = label;
                key.LabelText2 = label2;
            }
            // Each key closes this menu after it is pressed.
            key.Click = (sender, e) => Previous();
            Add(key);
            return key;
        }
    }
}
