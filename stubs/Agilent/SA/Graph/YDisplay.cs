// Stand-in for the host graph's Y reference text: a named value shown beside the Y axis, in its box.
namespace Agilent.SA.Graph {
    public class YDisplay : TextDisplay {
        public YDisplay(string name, int x, int y, int width, int height) : base(name, "", x, y, width, height) {
        }
    }
}
