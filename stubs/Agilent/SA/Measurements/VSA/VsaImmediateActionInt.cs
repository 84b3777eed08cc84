// Stand-in for the host's VSA immediate action with an argument (a marker or trace number): DoCallback(n) runs the handler for n.
using System;

namespace Agilent.SA.Measurements.VSA {
    public class VsaImmediateActionInt : VsaImmediateAction {
        private readonly Action<int> _action;

        public VsaImmediateActionInt(string name, Action<int> action) : base(name) {
            _action = action;
        }

        public void DoCallback(int value) {
            if (_action != null) _action(value);
            base.DoCallback();
        }
    }
}
