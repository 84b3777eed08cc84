// Stand-in for the host's graph theme holder: the current theme value and the colours a graph draws with.
namespace Agilent.SA.Graph {
    public class GraphThemes : ColorThemes {
        private object _currentValue;

        // Dynamic: callers give either theme enum (or an object) and compare it with ColorThemes.Type.
        public new dynamic CurrentValue {
            // Before a theme is set: the base theme type (its default), so a typed read gets a value.
            get { return _currentValue ?? base.CurrentValue; }
            set {
                _currentValue = value;
                ThemeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event System.EventHandler ThemeChanged;

        /// <summary>The annotation colours of traces 1 to 3.</summary>
        public System.Drawing.Color YellowColor = System.Drawing.Color.Yellow;
        public System.Drawing.Color SkyBlueAnnotColor = System.Drawing.Color.DeepSkyBlue;
        public System.Drawing.Color VioletAnnotColor = System.Drawing.Color.Violet;
        /// <summary>The colour of a passed verdict.</summary>
        public System.Drawing.Color PassColor = System.Drawing.Color.Lime;
    }
}
