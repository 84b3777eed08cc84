// Stand-in for the host's metrics (text result) base: holds the theme and tells listeners when it changes.
using System;

namespace Agilent.SA.Graph {
    public class MetricsDisplayBase {
        public delegate void ThemeChangedHandler(object sender, EventArgs e);

        public event ThemeChangedHandler OnThemeChanged;

        private readonly GraphThemes _themes = new GraphThemes();

        public GraphThemes Themes {
            get { return _themes; }
        }

        public void ApplyTheme(object theme) {
            _themes.CurrentValue = theme;
            if (OnThemeChanged != null)
                OnThemeChanged(this, EventArgs.Empty);
        }
    }
}
