/*
 * Keeps a set of marker-table colors matched to the instrument's Themes system setting and
 * announces each change. ConnectEvents looks up the Themes enum parameter through the system data
 * service, subscribes to its AfterValueChanged and applies the current theme at once, so the color
 * properties hold values as soon as it returns. DisconnectEvents removes that subscription. Each
 * theme change runs UpdateColors, which assigns all ten color properties for a recognized theme
 * and then raises ColorThemeChanged, so subscribers read the properties only after they are set.
 * Calling ConnectEvents twice without DisconnectEvents in between adds a second subscription.
 */
using System;
using System.Drawing;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MarkerTableColorManager
    {
        #region Private Instance Variables

        /// <summary>
        /// The Themes enum parameter. UpdateColors reads its Value, so ConnectEvents must set this
        /// field before any theme change is handled.
        /// </summary>
        private IEnumParameter m_themes;

        #endregion Private Instance Variables

        #region Public Properties (Get only)

        /// <summary>
        /// Colors for the marker-number cell of the selected marker; the unselected pair follows.
        /// All ten properties stay Color.Empty until UpdateColors first runs with a recognized
        /// theme.
        /// </summary>
        public Color MrkColumnSelectionBackColor { get; private set; }
        public Color MrkColumnSelectionForeColor { get; private set; }
        public Color MrkColumnBackColor { get; private set; }
        public Color MrkColumnForeColor { get; private set; }
        public Color CellBackColor { get; private set; }
        public Color CellForeColor { get; private set; }
        public Color ColumnHeaderBackColor { get; private set; }
        public Color ColumnHeaderForeColor { get; private set; }
        /// <summary>
        /// Text colors for the trace column, one per trace.
        /// </summary>
        public Color Trace1ForeColor { get; private set; }
        public Color Trace2ForeColor { get; private set; }

        #endregion Public Properties (Get only)

        #region Constructor/Destructor

        public MarkerTableColorManager()
        {
        }

        #endregion Constructor/Destructor

        #region Public Events

        /// <summary>
        /// Raised at the end of every UpdateColors call, after the properties are assigned, even
        /// when the theme matched no case.
        /// </summary>
        public event EventHandler ColorThemeChanged;

        #endregion Public Events

        #region Public Methods

        public void ConnectEvents()
        {
            var sds = InstrumentServiceProvider.GetService<ISystemDataService>();

            // Without the system data service nothing is subscribed, and the colors keep whatever
            // values they already had.
            if (sds != null)
            {
                m_themes = (IEnumParameter) sds["Themes"];
                m_themes.AfterValueChanged += ThemeChanged;

                // Applies the current theme right away rather than waiting for the next change. A
                // caller that attached to ColorThemeChanged before calling this is notified from
                // here.
                ThemeChanged(this, null);
            }
        }

        public void DisconnectEvents()
        {
            var sds = InstrumentServiceProvider.GetService<ISystemDataService>();

            if (sds != null)
            {
                // Looks the parameter up again instead of using the field, so the handler is
                // removed from whatever the service currently returns for Themes.
                m_themes = (IEnumParameter) sds["Themes"];
                m_themes.AfterValueChanged -= ThemeChanged;
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void ThemeChanged(object sender, EventArgs e)
        {
            UpdateColors();
        }

        private void UpdateColors()
        {
            // Themes share palettes in pairs: Dark with HighContrast, and Printer with
            // HighPerformancePrinter. A value not listed leaves every color as it was, for example
            // the previous theme's.
            switch ((Themes)m_themes.Value)
            {
                case Themes.Dark:
                case Themes.HighContrast:
                    MrkColumnSelectionBackColor = Color.Lime;
                    MrkColumnSelectionForeColor = Color.Black;
                    MrkColumnBackColor = Color.FromArgb(211, 211, 211);
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.White;
                    CellBackColor = Color.Black;
                    ColumnHeaderBackColor = Color.White;
                    ColumnHeaderForeColor = Color.Black;
                    Trace1ForeColor = Color.Yellow;
                    Trace2ForeColor = Color.Aqua;
                    break;
                case Themes.Printer:
                case Themes.HighPerformancePrinter:
                    MrkColumnSelectionBackColor = Color.Lime;
                    MrkColumnSelectionForeColor = Color.Black;
                    MrkColumnBackColor = Color.White;
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.Black;
                    CellBackColor = Color.White;
                    ColumnHeaderBackColor = Color.Black;
                    ColumnHeaderForeColor = Color.White;
                    Trace1ForeColor = Color.FromArgb(255, 162, 0);
                    Trace2ForeColor = Color.Aqua;
                    break;
                // Halftone and HighContrastPrinter give both traces the same color, so only the
                // number in the trace column tells them apart.
                case Themes.Halftone:
                    MrkColumnSelectionBackColor = Color.FromArgb(211, 211, 211);
                    MrkColumnSelectionForeColor = Color.Black;
                    MrkColumnBackColor = Color.FromArgb(211, 211, 211);
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.White;
                    CellBackColor = Color.Black;
                    ColumnHeaderBackColor = Color.White;
                    ColumnHeaderForeColor = Color.Black;
                    Trace1ForeColor = Color.White;
                    Trace2ForeColor = Color.White;
                    break;
                case Themes.HighContrastPrinter:
                    MrkColumnSelectionBackColor = Color.FromArgb(211, 211, 211);
                    MrkColumnSelectionForeColor = Color.Black;
                    MrkColumnBackColor = Color.White;
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.Black;
                    CellBackColor = Color.White;
                    ColumnHeaderBackColor = Color.Black;
                    ColumnHeaderForeColor = Color.White;
                    Trace1ForeColor = Color.Black;
                    Trace2ForeColor = Color.Black;
                    break;
            }


            // The null check covers the case where no handler is attached.
            if (ColorThemeChanged != null)
            {
                ColorThemeChanged(this, EventArgs.Empty);
            }
        }

        #endregion Private Methods
    }
}
