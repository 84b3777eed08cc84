// Stand-in for the host's SoftKeyBase: a soft key control keeping what a panel's designer code sets on it (data, help, state, bound parameters).
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class SoftKeyBase : Button {
        public SoftKeyBase() {
            HelpContext = -1;
        }

        /// <summary>The size of a soft key on the panel (the start shows its keys 160 by 44), which drawings on a key are placed by.</summary>
        public new const int Width = 160, Height = 44;

        public object ButtonData { get; set; }
        public int HelpContext { get; set; }
        public bool UserEnabled { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string SupplementalText { get; set; }
        public string SupplementalText2 { get; set; }
        public bool SelectedKeyState { get; set; }
        public SoftKeyStates KeyState { get; set; }
        public string Hint { get; set; }
        public object EnumValue { get; set; }
        public bool EnumEnabled { get; set; }
        public string DataText { get; set; }
        public bool DataEnabled { get; set; }
        public bool BoolValue { get; set; }
        public bool BoolEnabled { get; set; }
        public Agilent.SA.Application.SoftKeyInfoPosition Position { get; set; }
        public IEnumParameter SelectedEnumParameter { get; set; }
        public IParameter SelectedDataParameter { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public IStringParameter SelectedStringParameter { get; set; }
        public string[] ScpiCommands { get; set; }
        public string[] ScpiQueries { get; set; }

        /// <summary>The value of the setting the key is bound to, as the key shows it; null where it is bound to none.</summary>
        public virtual string ValueText {
            get { return BoundValue("On", "Off"); }
        }

        /// <summary>The bound data or enum setting's value, then the bound on/off setting's word (on or off).</summary>
        protected string BoundValue(string on, string off) {
            string value = Agilent.SA.Application.ParameterText.Format((object)SelectedDataParameter ?? SelectedEnumParameter);
            if (SelectedBooleanParameter != null) value = (value + " " + (SelectedBooleanParameter.Value ? on : off)).Trim();
            return SelectedDataParameter == null && SelectedEnumParameter == null && SelectedBooleanParameter == null ? null : value;
        }

        /// <summary>Runs the delegate on the key's UI thread, or at once before the key has a window.</summary>
        public void SafeBeginInvoke(MethodInvoker method) {
            ControlsHelper.SafeBeginInvoke(this, method);
        }
    }
}
