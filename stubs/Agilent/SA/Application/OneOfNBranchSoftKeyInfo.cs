// Stand-in for the host's one-of-N branch key: shows the current choice (the readback the panel wrote for the bound parameter's value, else that value; the value itself on a ValueChangesOnActivation key) and opens the panel of choices (its one-of-N menu when it has no panel); in a one-of-N list a press also selects it.
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNBranchSoftKeyInfo : SoftKeyInfo, IOneOfNBranchSoftKeyInfo, IBranchInfo {
        private readonly List<string> _readback = new List<string>();
        // The bound value the readback was written for; null when it was written before any binding.
        private object _readbackFor;

        public OneOfNBranchStyle ButtonStyle { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }
        public new dynamic SelectedDataParameter { get; set; }
        public OneOfNMenuInfo OneOfNMenuInfo { get; set; }
        public bool AutoExpandOneOfNMenu { get; set; }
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
            _readbackFor = BoundValue();
        }

        public void CreateSoftKey() {
            if (SoftKey == null) SoftKey = new OneOfNBranchButton();
        }

        public override string StateText {
            get {
                // The readback stands while the bound value is the one it was written for; once the
                // value changes and the panel writes no new readback, the bound value shows. A key
                // whose value changes on activation shows the bound value as its panel shows it.
                string readback = Join(_readback);
                string value = ParameterText.Format(Bound());
                if (value.Length > 0 && ButtonStyle == OneOfNBranchStyle.ValueChangesOnActivation) return value;
                if (value.Length == 0 || (readback.Length > 0 && ParameterText.Same(_readbackFor, BoundValue()))) return readback;
                return value;
            }
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            RaiseClick();
            // A key with a menu of choices and no panel of its own opens its menu.
            OpenBranch(BranchContext == null && OneOfNMenuInfo != null ? new SoftPanelActivationInfo(OneOfNMenuInfo) : BranchContext);
        }

        private void SetReadback(int index, string value) {
            while (_readback.Count <= index) _readback.Add(null);
            _readback[index] = value;
            _readbackFor = BoundValue();
        }

        private object Bound() {
            return (object)SelectedEnumParameter ?? SelectedDataParameter;
        }

        private object BoundValue() {
            IDataObject d = Bound() as IDataObject;
            return d == null ? null : d.Value;
        }
    }
}
