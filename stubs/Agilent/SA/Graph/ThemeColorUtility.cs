// Stand-in for the host's theme colour lookup: the colours of a theme (light themes draw dark on white, the others light on black), and the theme value a graph takes.
using System;
using System.Drawing;
using Agilent.SA.Types;

namespace Agilent.SA.Graph {
    public class ThemeColorUtility {
        private static readonly ThemeColorUtility _instance = new ThemeColorUtility();

        public static ThemeColorUtility Instance {
            get { return _instance; }
        }

        public CommonColorMetrics GetColorMetrics(Themes theme) {
            CommonColorMetrics m = new CommonColorMetrics();
            if (IsLight(theme)) {
                m.BackColor = Color.White;
                m.NormalAnnotColor = Color.Black;
                m.GraticuleAnnotationColor = Color.DimGray;
                m.SelectColor = Color.Blue;
                m.DetectorLabelBackgroundColor = Color.White;
                m.TraceColors = new[] { Color.Goldenrod, Color.DarkCyan, Color.DarkMagenta, Color.Green, Color.Blue, Color.Red };
            } else {
                m.BackColor = Color.Black;
                m.NormalAnnotColor = Color.White;
                m.GraticuleAnnotationColor = Color.Gray;
                m.SelectColor = Color.Yellow;
                m.DetectorLabelBackgroundColor = Color.Black;
                m.TraceColors = new[] { Color.Yellow, Color.Cyan, Color.Magenta, Color.LimeGreen, Color.DodgerBlue, Color.Orange };
            }
            return m;
        }

        /// <summary>The theme value a graph's Themes.CurrentValue takes: the Themes member the value names.</summary>
        public object ConvertToType(object theme) {
            if (theme is Themes)
                return theme;
            if (theme == null)
                return Themes.Default;
            return (Themes)Convert.ToInt32(theme);
        }

        private static bool IsLight(Themes theme) {
            switch (theme) {
                case Themes.Light:
                case Themes.Print:
                case Themes.Display:
                case Themes.UserPreferred:
                    return true;
                default:
                    return false;
            }
        }
    }
}
