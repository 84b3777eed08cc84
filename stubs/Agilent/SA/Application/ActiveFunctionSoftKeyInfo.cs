// Stand-in for the host's active-function key: a press selects it in its one-of-N list (if any) and makes it the panel's active function
// (pressed again while active, it flips its Auto/Man or On/Off boolean); EnterValue writes the bound parameter and sets Man (or On).
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class ActiveFunctionSoftKeyInfo : SoftKeyInfo, IActiveFunctionSoftKeyInfo {
        public void CreateSoftKey() {
            EnsureSoftKey();
        }

        public ActiveFunctionSoftKeyInfo() {
            BinaryVisible = true;
        }

        public ActiveFunctionStyle ButtonStyle { get; set; }
        private IParameter _selectedDataParameter;
        /// <summary>The key's parameter: the one given to the key, else the one a panel gave to its control.</summary>
        public override IParameter SelectedDataParameter {
            get { return _selectedDataParameter ?? (SoftKey == null ? null : SoftKey.SelectedDataParameter); }
            set { _selectedDataParameter = value; }
        }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public Keysight.SA.Data.IEnumParameter SelectedEnumParameter { get; set; }
        public string BinaryLeftText { get; set; }
        public string BinaryRightText { get; set; }
        public bool BinaryToggle { get; set; }
        public bool BinaryVisible { get; set; }
        public OneOfNInfoList OneOfNList { get; set; }

        public override string DataText { get; set; }

        public override string StateText {
            get {
                // DataText stands in for the value only while no parameter is bound (it may be just a width template).
                string value = BinaryVisible ? (SelectedDataParameter == null && DataText != null ? DataText : ParameterText.Format(SelectedDataParameter)) : "";
                if (SelectedBooleanParameter != null) {
                    string state = SelectedBooleanParameter.Value ? (BinaryLeftText ?? "On") : (BinaryRightText ?? "Off");
                    value = (value + " " + state).Trim();
                }
                return value.Length > 0 ? value : base.StateText;
            }
        }

        protected override SoftKey CreateButton() {
            return new ActiveFunctionButton();
        }

        public void EnterValue(string text) {
            if (!Enabled) {
                if (DisabledClick != null) DisabledClick(this, System.EventArgs.Empty);
                return;
            }
            // An entered value is a manual setting: an Auto/Man key goes to Man first (so no
            // coupling overwrites it), an On/Off key goes On.
            bool autoMan = BinaryRightText == ResourceCatalog.SoftpanelResources.Man || BinaryRightText == "Man";
            if (SelectedBooleanParameter != null && autoMan) SelectedBooleanParameter.Value = false;
            ParameterText.Write(SelectedDataParameter, text);
            if (SelectedBooleanParameter != null && !autoMan) SelectedBooleanParameter.Value = true;
        }

        protected override void OnPress() {
            bool again = PanelInfo != null && PanelInfo.ActiveFunction == this;
            if (OneOfNList != null) OneOfNList.Select(this);
            if (PanelInfo != null) PanelInfo.ActiveFunction = this;
            if (again && SelectedBooleanParameter != null && BinaryVisible) SelectedBooleanParameter.Value = !SelectedBooleanParameter.Value;
            RaiseClick();
            // A key that enters its value on a panel of its own (a hex entry) opens that panel.
            if (BranchContext != null) OpenBranch(BranchContext);
        }

        /// <summary>The panel the value is entered on, where the key has one.</summary>
        public SoftPanelActivationInfo BranchContext { get; set; }
    }
}
