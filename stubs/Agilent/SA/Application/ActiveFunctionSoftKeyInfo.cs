// Stand-in for the host's active-function key: a press selects it in its one-of-N list (if any) and makes it the panel's active function; EnterValue writes the bound parameter.
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class ActiveFunctionSoftKeyInfo : SoftKeyInfo, IActiveFunctionSoftKeyInfo {
        public ActiveFunctionSoftKeyInfo() {
            BinaryVisible = true;
        }

        public ActiveFunctionStyle ButtonStyle { get; set; }
        public object SelectedDataParameter { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public string BinaryLeftText { get; set; }
        public string BinaryRightText { get; set; }
        public bool BinaryToggle { get; set; }
        public bool BinaryVisible { get; set; }
        public OneOfNInfoList OneOfNList { get; set; }

        public override string StateText {
            get {
                string value = BinaryVisible ? ParameterText.Format(SelectedDataParameter) : "";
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
            ParameterText.Write(SelectedDataParameter, text);
            // An entered value makes an Auto/Man key manual and turns an On/Off key on.
            if (SelectedBooleanParameter != null)
                SelectedBooleanParameter.Value = BinaryLeftText != ResourceCatalog.SoftpanelResources.Auto;
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            if (PanelInfo != null) PanelInfo.ActiveFunction = this;
            RaiseClick();
        }
    }
}
