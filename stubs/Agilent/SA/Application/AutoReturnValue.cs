// Stand-in for the host's auto return setting of a one-of-N menu key: whether choosing an entry returns to the panel the menu was opened from, given as a flag or as 1/0.
namespace Agilent.SA.Application {
    public struct AutoReturnValue {
        private readonly bool _on;

        private AutoReturnValue(bool on) { _on = on; }

        public static implicit operator AutoReturnValue(bool on) { return new AutoReturnValue(on); }
        public static implicit operator AutoReturnValue(int on) { return new AutoReturnValue(on != 0); }
        public static implicit operator bool(AutoReturnValue v) { return v._on; }
    }
}
