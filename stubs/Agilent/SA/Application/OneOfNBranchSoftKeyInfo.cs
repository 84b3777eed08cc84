// Stand-in for the host's one-of-N branch key: shows the current choice (its readback or the bound parameter) and opens the panel of choices; in a one-of-N list a press also selects it.
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNBranchSoftKeyInfo : SoftKeyInfo, IOneOfNBranchSoftKeyInfo {
        private readonly List<string> _readback = new List<string>();

        public OneOfNBranchStyle ButtonStyle { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }
        public object SelectedDataParameter { get; set; }
        public IEnumParameter SelectedEnumParameter { get; set; }
        public OneOfNInfoList OneOfNList { get; set; }

        public string Readback1 {
            get { return _readback.Count > 0 ? _readback[0] : null; }
            set { SetReadback(0, value); }
        }

        public string Readback2 {
            get { return _readback.Count > 1 ? _readback[1] : null; }
            set { SetReadback(1, value); }
        }

        public void SetMultilineReadback(params string[] lines) {
            SetLines(_readback, lines);
        }

        public void CreateSoftKey() {
            if (SoftKey == null) SoftKey = new SoftKey();
        }

        public override string StateText {
            get {
                // A bound parameter shows its value; the readback stands where none is bound.
                string bound = ParameterText.Format((object)SelectedEnumParameter ?? SelectedDataParameter);
                return bound.Length > 0 ? bound : Join(_readback);
            }
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            RaiseClick();
            OpenBranch(BranchContext);
        }

        private void SetReadback(int index, string value) {
            while (_readback.Count <= index) _readback.Add(null);
            _readback[index] = value;
        }
    }
}
