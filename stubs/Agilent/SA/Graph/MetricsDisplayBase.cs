// Stand-in for the host's metrics (text result) base: holds the theme and its colours, and tells listeners when it changes.
using System;
using System.Drawing;

namespace Agilent.SA.Graph {
    public class MetricsDisplayBase {
        public delegate void ThemeChangedHandler(object sender, EventArgs e);

        public event ThemeChangedHandler OnThemeChanged;

        private readonly GraphThemes _themes = new GraphThemes();

        public GraphThemes Themes {
            get { return _themes; }
        }

        /// <summary>The theme the metrics draw with.</summary>
        public Agilent.SA.Types.Themes Theme { get; private set; } = Agilent.SA.Types.Themes.Default;

        public Color[] MetricsTraceColors {
            get { return ThemeColorUtility.Instance.GetColorMetrics(Theme).TraceColors; }
        }

        public Color MetricsBackColor {
            get { return ThemeColorUtility.Instance.GetColorMetrics(Theme).BackColor; }
        }

        public Color MetricsSelectColor {
            get { return ThemeColorUtility.Instance.GetColorMetrics(Theme).SelectColor; }
        }

        public void ApplyTheme(object theme) {
            _themes.CurrentValue = theme;
            if (theme is Agilent.SA.Types.Themes)
                Theme = (Agilent.SA.Types.Themes)theme;
            if (OnThemeChanged != null)
                OnThemeChanged(this, EventArgs.Empty);
        }
    }
}
