/*
 * Holds the marker table's palette as read-only color properties and keeps it in step with the
 * instrument's "Themes" setting. ConnectEvents looks up the system data service, subscribes to the
 * theme parameter's AfterValueChanged and applies the current theme at once. Each later change
 * runs UpdateColors, which picks a palette by theme and then raises ColorThemeChanged so the
 * owning control can repaint. Until ConnectEvents has run with a service present, every color
 * property stays Color.Empty and m_themes is null, and DisconnectEvents removes the subscription
 * again.
 */
using System;
using System.Drawing;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils.Extensions;

namespace Agilent.SA.Measurements.ADemod
{
    public class MarkerTableColorManager
    {
        public Color MrkColumnSelectionBackColor { get; private set; }
        public Color MrkColumnSelectionForeColor { get; private set; }

        /// <summary>
        /// Colors for unselected marker-number cells and for the mode, trace and value cells; the
        /// trace column's text color comes from the Trace properties instead of CellForeColor.
        /// </summary>
        public Color MrkColumnBackColor { get; private set; }
        public Color MrkColumnForeColor { get; private set; }
        public Color CellBackColor { get; private set; }
        public Color CellForeColor { get; private set; }

        public Color ColumnHeaderBackColor { get; private set; }
        public Color ColumnHeaderForeColor { get; private set; }

        /// <summary>
        /// Text colors the control applies to the trace column, picked by the marker's trace
        /// number.
        /// </summary>
        public Color Trace1ForeColor { get; private set; }
        public Color Trace2ForeColor { get; private set; }
        public Color Trace3ForeColor { get; private set; }
        public Color Trace4ForeColor { get; private set; }

        /// <summary>
        /// Raised at the end of every UpdateColors run, after all properties have been assigned, so
        /// handlers always read a complete palette.
        /// </summary>
        public event EventHandler ColorThemeChanged;

        /// <summary>
        /// Theme parameter taken from the system data service; it stays null until ConnectEvents
        /// finds the service, and UpdateColors reads it on each change.
        /// </summary>
        IEnumParameter m_themes;

        public void ConnectEvents()
        {
            var service = InstrumentServiceProvider.GetService<ISystemDataService>(); 
            if (service != null)
            {
                m_themes = (IEnumParameter)service["Themes"];
                m_themes.AfterValueChanged += ThemeChanged;
                // Applying the current theme right away fills the properties before any change
                // event arrives; without this call they would stay Color.Empty until the theme was
                // switched.
                ThemeChanged(this, null);
            }
        }
        public void DisconnectEvents()
        {
            var service = InstrumentServiceProvider.GetService<ISystemDataService>(); 
            if (service != null)
            {
                // Looks up the same "Themes" entry again and removes the handler from it; if no
                // service is found, nothing is detached.
                m_themes = (IEnumParameter)service["Themes"];
                m_themes.AfterValueChanged -= ThemeChanged;
            }
        }

        private void ThemeChanged(object sender, EventArgs e)
        {
            UpdateColors();
        }

        private void UpdateColors()
        {
            // The parameter value is cast to Themes; a value matching none of the cases leaves
            // every property as it was, yet the event below is still raised.
            switch ((Themes)m_themes.Value)
            {
                case Themes.Dark:
                // The Mellalia variants share the palette of their plain Dark and Light
                // counterparts.
                case Themes.MellaliaDark:
                {
                    // Dark palette: light-grey (D3,D3,D3) marker column, white text on black
                    // cells, and a header of black text on white.
                    MrkColumnSelectionBackColor = Color.Lime;
                    MrkColumnSelectionForeColor = Color.Black;

                    MrkColumnBackColor = Color.FromArgb(0xD3, 0xD3, 0xD3);
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.White;
                    CellBackColor = Color.Black;
                    ColumnHeaderBackColor = Color.White;
                    ColumnHeaderForeColor = Color.Black;

                    // Dark and light trace colors match except Trace1, which is (FF,FF,00) here
                    // and (FF,A2,00) in the light palette.
                    Trace1ForeColor = Color.FromArgb(0xFF, 0xFF, 0x00);
                    Trace2ForeColor = Color.FromArgb(0x00, 0xFF, 0xFF);
                    Trace3ForeColor = Color.FromArgb(0xFF, 0x00, 0xFF);
                    Trace4ForeColor = Color.FromArgb(0x00, 0xFF, 0x7F);
                    break;
                }
                case Themes.Light:
                case Themes.MellaliaLight:
                {
                    MrkColumnSelectionBackColor = Color.Lime;
                    MrkColumnSelectionForeColor = Color.Black;

                    MrkColumnBackColor = Color.White;
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.Black;
                    CellBackColor = Color.White;
                    ColumnHeaderBackColor = Color.Black;
                    ColumnHeaderForeColor = Color.White;

                    Trace1ForeColor = Color.FromArgb(0xff, 0xa2, 0x00);
                    Trace2ForeColor = Color.FromArgb(0x00, 0xFF, 0xFF);
                    Trace3ForeColor = Color.FromArgb(0xff, 0x00, 0xFF);
                    Trace4ForeColor = Color.FromArgb(0x00, 0xFF, 0x7F);
                    break;
                }
                // The user-color themes use one trace color, white in dark mode and black in light
                // mode, and mark the selected marker grey (D3,D3,D3) instead of lime.
                case Themes.UserColorDarkMode:
                {
                    MrkColumnSelectionBackColor = Color.FromArgb(0xD3, 0xD3, 0xD3);
                    MrkColumnSelectionForeColor = Color.Black;

                    MrkColumnBackColor = Color.FromArgb(0xD3, 0xD3, 0xD3);
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.White;
                    CellBackColor = Color.Black;
                    ColumnHeaderBackColor = Color.White;
                    ColumnHeaderForeColor = Color.Black;

                    Trace1ForeColor = Color.White;
                    Trace2ForeColor = Color.White;
                    Trace3ForeColor = Color.White;
                    Trace4ForeColor = Color.White;
                    break;
                }
                case Themes.UserColorLightMode:
                {
                    MrkColumnSelectionBackColor = Color.FromArgb(0xD3, 0xD3, 0xD3);
                    MrkColumnSelectionForeColor = Color.Black;

                    MrkColumnBackColor = Color.White;
                    MrkColumnForeColor = Color.Black;
                    CellForeColor = Color.Black;
                    CellBackColor = Color.White;
                    ColumnHeaderBackColor = Color.Black;
                    ColumnHeaderForeColor = Color.White;

                    Trace1ForeColor = Color.Black;
                    Trace2ForeColor = Color.Black;
                    Trace3ForeColor = Color.Black;
                    Trace4ForeColor = Color.Black;
                    break;
                }
            }

            // event about color theme changing, for control to do additional refreshing
            if (null != ColorThemeChanged)
            {
                ColorThemeChanged(this, EventArgs.Empty);
            }
        }
    }
}
