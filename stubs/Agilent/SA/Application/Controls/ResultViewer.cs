// Stand-in for the host's result viewer of a result control: its scalar results by name.
namespace Agilent.SA.Application.Controls {
    public class ResultViewer {
        public System.Collections.Hashtable ScalarTable { get; } = new System.Collections.Hashtable();
    }
}
