// Stand-in for the host's VSA immediate action with a choice (a display preset): DoCallback(value) tells the
// listeners the value chosen.
namespace Agilent.SA.Measurements.VSA {
    public class VsaImmediateActionEnum<T> : VsaImmediateAction {
        public delegate void EnumActionEventHandler(T value);

        public VsaImmediateActionEnum(string name) : base(name) {
        }

        public new event EnumActionEventHandler OnAction;

        public void DoCallback(T value) {
            OnAction?.Invoke(value);
            base.DoCallback();
        }
    }
}
