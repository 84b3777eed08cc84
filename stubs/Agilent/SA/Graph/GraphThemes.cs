// Stand-in for the host's graph theme holder: the current theme value and the colours a graph draws with.
namespace Agilent.SA.Graph {
    public class GraphThemes : ColorThemes {
        private object _currentValue = Type.Default;

        /// <summary>The theme, a graph theme type or the system theme it was set from; read as ColorThemes a graph theme type.</summary>
        public new dynamic CurrentValue {
            get { return _currentValue; }
            set {
                object v = value;
                _currentValue = v;
                if (v is Type)
                    base.CurrentValue = (Type)v;
                ThemeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler ThemeChanged;
    }
}
