// Stand-in for the host graph's pixel rectangle of a coordinate map: its left, top, width and height.
namespace Agilent.SA.Graph {
    public class DrawRect {
        private readonly int _left, _top, _width, _height;

        public DrawRect(int left, int top, int width, int height) {
            _left = left;
            _top = top;
            _width = width;
            _height = height;
        }

        public void GetLeft(out int left) { left = _left; }
        public void GetTop(out int top) { top = _top; }
        public void GetWidth(out int width) { width = _width; }
    }
}
