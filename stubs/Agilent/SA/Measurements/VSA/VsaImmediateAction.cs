// Stand-in for the host's VSA immediate action: a named action of the measurement; DoCallback runs it and raises OnAction.

namespace Agilent.SA.Measurements.VSA {
    public class VsaImmediateAction : StateObject, IActionState {
        public delegate void ActionEventHandler();

        public VsaImmediateAction(string name) : base(name) {
        }

        public event ActionEventHandler OnAction;

        public override void DoCallback() {
            OnAction?.Invoke();
        }
    }
}
