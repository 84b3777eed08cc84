// Stand-in for the host's graph theme holder: the current theme value and the colours a graph draws with.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class GraphThemes {
        private object _currentValue;

        public object CurrentValue {
            get { return _currentValue; }
            set {
                _currentValue = value;
                ThemeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler ThemeChanged;

        public Color BackColor = Color.Black;
        public Color GridColor = Color.FromArgb(80, 80, 80);
        public Color TextColor = Color.White;
        public Color SelectColor = Color.Yellow;
        public Color NormalAnnotColor = Color.White;
    }
}
