// Stand-in for the host's VSA state object: a named entry of the measurement's dictionary that is not a settable parameter (an action).
namespace Agilent.SA.Measurements.VSA {
    public class StateObject {
        public StateObject(string name) {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Runs the state's action, if it has one.</summary>
        public virtual void DoCallback() {
        }
    }
}
