// Stand-in for the host's StringEventArgs: the text an editor hands back when it is done.
namespace Agilent.SA.AppCommon {
    public class StringEventArgs : System.EventArgs {
        public StringEventArgs(string value) {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
