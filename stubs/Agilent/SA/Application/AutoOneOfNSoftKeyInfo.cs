// Stand-in for the host's Auto one-of-N key: a one-of-N branch key whose readback is marked Auto while its Auto state is set.
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class AutoOneOfNSoftKeyInfo : OneOfNBranchSoftKeyInfo, IAutoOneOfNSoftKeyInfo {
        public bool Auto { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public IBooleanParameter AutoParameter { get; set; }

        public override string StateText {
            get {
                bool auto = SelectedBooleanParameter != null ? SelectedBooleanParameter.Value : Auto;
                string value = base.StateText;
                return auto ? (value + " Auto").Trim() : value;
            }
        }
    }
}
