// Stand-in for the host's VSA action state: an action of the measurement that a key runs.
namespace Agilent.SA.Measurements.VSA {
    public interface IActionState {
        void DoCallback();
    }
}
