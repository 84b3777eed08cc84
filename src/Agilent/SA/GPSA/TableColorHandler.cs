/*
 * Keeps a result table's colors in step with the instrument's display theme. The constructor looks
 * up the system "Themes" parameter, subscribes to its changes and applies the current theme once.
 * It also hooks the grid's disposal so that the subscription is removed. Each theme change is
 * posted against the table control and then applied by ThemeChangedHandler. That handler sets the
 * colors of the first column, the grid style and the caption, and finally raises ColorThemeChanged
 * so other code can react.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.GPSA
{
    public class TableColorHandler
    {
        private Agilent.SA.Application.Controls.ResultControl m_tableCtl;
        private DataGridTableStyle m_dataGridStyle = null;
        private DataGrid m_dataGrid;
        /// <summary>
        /// Assigned only when the system data service is found; CurrentTheme and
        /// ThemeChangedHandler read it without a null check.
        /// </summary>
        private IEnumParameter m_themes = null;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data = null;
        private IBooleanParameter m_displayEnable = null;

        /// <summary>
        /// Raised with null event args at the end of ThemeChangedHandler, after the colors are set.
        /// </summary>
        public event EventHandler ColorThemeChanged;
        
        public TableColorHandler(Agilent.SA.Application.Controls.ResultControl tableCtl, 
                                DataGridTableStyle dataStyle, 
                                DataGrid dataTable,
                                Agilent.SA.InstInterfaces.IDataDictionary data)
        {
            m_tableCtl = tableCtl;
            m_dataGridStyle = dataStyle;
            m_dataGrid = dataTable;
            m_data = data;
            
            // hook up theme parameter
            Agilent.SA.InstInterfaces.ISystemDataService systemDataService = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<Agilent.SA.InstInterfaces.ISystemDataService>();
            // Without the service nothing is hooked up: no theme subscription, no dispose hook and
            // no initial color pass.
            if (systemDataService != null)
            {
                m_themes = (IEnumParameter)systemDataService["Themes"];
                m_themes.AfterValueChanged += new System.EventHandler(this.ThemeChanged);
                if (m_dataGrid != null)
                {
                    // TableDisposed, which drops the theme subscription, runs only when this grid
                    // is disposed; with a null grid no dispose hook is attached.
                    m_dataGrid.Disposed += new System.EventHandler(this.TableDisposed);
                }
                // Applies the theme current at construction instead of waiting for the first
                // change.
                ThemeChanged(this,null);
                SubscribeDisplayEnable();
            }
        }

        private void TableDisposed(object sender, EventArgs e)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in the constructor.
            m_themes.AfterValueChanged -= new System.EventHandler(this.ThemeChanged);
        }

        private void SubscribeDisplayEnable()
        {
            m_displayEnable = m_data["DisplayEnable"] as IBooleanParameter;
        }
        
        // event handler for theme parameter changed
        public void ThemeChanged(object sender, EventArgs e)
        {
            // Does no coloring itself; the color work is handed to ControlsHelper.SafeBeginInvoke
            // with the table control as target rather than done inside the event call.
            ControlsHelper.SafeBeginInvoke(m_tableCtl, new System.Windows.Forms.MethodInvoker(ThemeChangedHandler));
        }
        
        public Themes CurrentTheme
        {
            // Casts the raw parameter value straight to Themes, so it requires the Themes
            // parameter to have been found.
            get{return (Themes)m_themes.Value;}
        }

        public void ThemeChangedHandler()
        {
            Themes theme = (Themes)m_themes.Value;
            // m_tableCtl must implement ITableControl for the FirstCol assignments below.
            ITableControl tableCtl = m_tableCtl as ITableControl;
            // Dark, Outdoors and DarkInverted set identical colors: a light gray first column and
            // caption, with white-on-black cells. Normal and OutdoorsChanged also match each
            // other, with black-on-white cells and a black header. Print matches Normal except for
            // black grid lines. A value outside these cases changes nothing but still raises
            // ColorThemeChanged.
            switch (theme)
            {
                case Themes.Dark:
                    tableCtl.FirstCol.BackColor = Color.FromArgb(211, 211, 211);
                    tableCtl.FirstCol.ForeColor = Color.Black;
                    m_dataGridStyle.ForeColor = Color.White;
                    m_dataGridStyle.BackColor = Color.Black;
                    m_dataGridStyle.AlternatingBackColor = Color.Black;
                    m_dataGridStyle.HeaderBackColor = Color.White;
                    m_dataGridStyle.HeaderForeColor = Color.Black;
                    // The caption colors belong to the owning DataGrid, reached through the style,
                    // so the style must already be attached to a grid.
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.FromArgb(211, 211, 211);
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224, 224, 224);
                    break;
                case Themes.Normal:
                    tableCtl.FirstCol.BackColor = Color.White;
                    tableCtl.FirstCol.ForeColor = Color.Black;
                    m_dataGridStyle.ForeColor = Color.Black;
                    m_dataGridStyle.BackColor = Color.White;
                    m_dataGridStyle.AlternatingBackColor = Color.White;
                    m_dataGridStyle.HeaderBackColor = Color.Black;
                    m_dataGridStyle.HeaderForeColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224, 224, 224);
                    break;
                case Themes.Outdoors:
                    tableCtl.FirstCol.BackColor = Color.FromArgb(211, 211, 211);
                    tableCtl.FirstCol.ForeColor = Color.Black;
                    m_dataGridStyle.ForeColor = Color.White;
                    m_dataGridStyle.BackColor = Color.Black;
                    m_dataGridStyle.AlternatingBackColor = Color.Black;
                    m_dataGridStyle.HeaderBackColor = Color.White;
                    m_dataGridStyle.HeaderForeColor = Color.Black;
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.FromArgb(211, 211, 211);
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224, 224, 224);
                    break;
                case Themes.Print:
                    tableCtl.FirstCol.BackColor = Color.White;
                    tableCtl.FirstCol.ForeColor = Color.Black;
                    m_dataGridStyle.ForeColor = Color.Black;
                    m_dataGridStyle.BackColor = Color.White;
                    m_dataGridStyle.AlternatingBackColor = Color.White;
                    m_dataGridStyle.HeaderBackColor = Color.Black;
                    m_dataGridStyle.HeaderForeColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    // Print is the only theme with black grid lines; every other case uses light
                    // gray 224,224,224.
                    m_dataGridStyle.GridLineColor = Color.Black;
                    break;
                case Themes.DarkInverted:
                    tableCtl.FirstCol.BackColor = Color.FromArgb(211, 211, 211);
                    tableCtl.FirstCol.ForeColor = Color.Black;
                    m_dataGridStyle.ForeColor = Color.White;
                    m_dataGridStyle.BackColor = Color.Black;
                    m_dataGridStyle.AlternatingBackColor = Color.Black;
                    m_dataGridStyle.HeaderBackColor = Color.White;
                    m_dataGridStyle.HeaderForeColor = Color.Black;
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.FromArgb(211, 211, 211);
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224, 224, 224);
                    break;
                case Themes.OutdoorsChanged:
                    tableCtl.FirstCol.BackColor = Color.White;
                    tableCtl.FirstCol.ForeColor = Color.Black;
                    m_dataGridStyle.ForeColor = Color.Black;
                    m_dataGridStyle.BackColor = Color.White;
                    m_dataGridStyle.AlternatingBackColor = Color.White;
                    m_dataGridStyle.HeaderBackColor = Color.Black;
                    m_dataGridStyle.HeaderForeColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224, 224, 224);
                    break;
            }
            if (ColorThemeChanged != null)
            {
                ColorThemeChanged(this, null);
            }
        }
    }
}
