/*
 * Keeps a peak table's colors in step with the instrument's display theme. If the system data
 * service is found, the constructor reads the "Themes" parameter, subscribes to its changes, and
 * applies the current theme at once. It also subscribes to the measurement's DisplayEnable
 * parameter. Theme changes are posted to the control's thread, where ThemeChangedHandler sets the
 * first column, style, caption and grid line colors and then raises ColorThemeChanged. The owner
 * must call Dispose to detach both subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;


using Color = System.Drawing.Color;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	/// <summary>
	/// The table control passed in must implement ITableControl, because ThemeChangedHandler
	/// reaches its first column through that interface.
	/// </summary>
	public class TableColorHandler
	{
   	    private ResultControl             m_tableCtl;
		private DataGridTableStyle        m_dataGridStyle;
		private System.Windows.Forms.DataGrid          m_dataGrid;

        /// <summary>
        /// Assigned only when the system data service is found; otherwise it stays null, and
        /// Dispose checks for that.
        /// </summary>
        private IEnumParameter            m_themes;
        private IDataDictionary     m_data;

        private IBooleanParameter         m_displayEnable;

        //Event to let the PeakTable know when the theme has been changed
        // in case it wants to update any colors specific to the peakTable
        public event EventHandler ColorThemeChanged;

        public TableColorHandler(ResultControl tableCtl, 
            DataGridTableStyle dataStyle, DataGrid dataTable, 
            IDataDictionary data)
        {
            m_tableCtl = tableCtl;
            m_dataGridStyle = dataStyle;
            m_dataGrid = dataTable;
            m_data = data;

            // When the service is not available, no theme is applied and no events are subscribed.
            ISystemDataService  systemDataService= InstrumentServiceProvider.GetService<ISystemDataService>();
       
            if (systemDataService != null)
            {
                m_themes    = (IEnumParameter)systemDataService["Themes"];
                m_themes.AfterValueChanged += ThemeChanged;
                // Called directly so the table gets the current theme without waiting for a
                // change.
                ThemeChanged(this, null);

                SubscribeDisplayEnable();
            }
        }

        private delegate void ThemeDelegate();

        private void SubscribeDisplayEnable()
        {
            // The parameter comes from the measurement's data dictionary, and a null result skips
            // the subscription.
            m_displayEnable = m_data.SafeGet<IBooleanParameter>("DisplayEnable");
            if (m_displayEnable != null)
            {
                m_displayEnable.AfterValueChanged += OnDisplayValueChanged;
                OnDisplayValueChanged(this, null);
            }
        }

        private void OnDisplayValueChanged(object sender, EventArgs e)
        {
            m_tableCtl.SafeBeginInvoke((MethodInvoker)delegate()
            {
            });
        }

        /// <summary>
        /// Detaches each handler and clears its field, so calling this again does nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_themes != null)
            {
                m_themes.AfterValueChanged -= ThemeChanged;
                m_themes = null;
            }
            if (m_displayEnable != null)
            {
                m_displayEnable.AfterValueChanged -= OnDisplayValueChanged;
                m_displayEnable = null;
            }
        }

        /// <summary>
        /// Posts the recoloring to the table control's thread through SafeBeginInvoke, because the
        /// change event may be raised on another thread.
        /// </summary>
        public void ThemeChanged(object sender, EventArgs e)
		{
			m_tableCtl.SafeBeginInvoke((MethodInvoker)delegate()
			{
				ThemeChangedHandler();
			});
		}

        public Themes CurrentTheme
        {
            get { return (Themes) m_themes.Value; }
        }

        public void ThemeChangedHandler()
		{	
            Themes currentTheme = (Themes)m_themes.Value;

            // The result of the as-cast is used without a null check, which is why the control
            // must implement ITableControl.
            ITableControl tableControl = m_tableCtl as ITableControl;

            // The two Black themes and ClassicReducedColor set identical colors. The White themes
            // and ClassicHighlight match except that ClassicHighlight uses black grid lines. Any
            // other theme value changes no colors, but the event below is still raised.
            switch(currentTheme)
            {
                case Themes.BlackReducedColor:
                case Themes.BlackHighLight:
                    tableControl.FirstCol.BackColor = Color.FromArgb(211,211,211);
                    tableControl.FirstCol.ForeColor = Color.Black;

                    m_dataGridStyle.ForeColor  = Color.White;
                    m_dataGridStyle.BackColor  = Color.Black;
                    m_dataGridStyle.AlternatingBackColor = Color.Black;
                    m_dataGridStyle.HeaderBackColor = Color.White;
                    m_dataGridStyle.HeaderForeColor = Color.Black;

                    // The caption colors go through the style's DataGrid, which PeakTableResult
                    // sets to its peak table grid.
                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.FromArgb(211,211,211);
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224,224,224);
                    break;
                
                case Themes.WhiteReducedColor:
                case Themes.WhiteHighlight:
                    tableControl.FirstCol.BackColor = Color.White;
                    tableControl.FirstCol.ForeColor = Color.Black;

                    m_dataGridStyle.ForeColor  = Color.Black;
                    m_dataGridStyle.BackColor  = Color.White;
                    m_dataGridStyle.AlternatingBackColor = Color.White;
                    m_dataGridStyle.HeaderBackColor = Color.Black;
                    m_dataGridStyle.HeaderForeColor = Color.White;

                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224,224,224);
                    break;
                case Themes.ClassicReducedColor:
                    tableControl.FirstCol.BackColor = Color.FromArgb(211,211,211);
                    tableControl.FirstCol.ForeColor = Color.Black;

                    m_dataGridStyle.ForeColor  = Color.White;
                    m_dataGridStyle.BackColor  = Color.Black; 
                    m_dataGridStyle.AlternatingBackColor = Color.Black;
                    m_dataGridStyle.HeaderBackColor = Color.White;
                    m_dataGridStyle.HeaderForeColor = Color.Black;

                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.FromArgb(211,211,211);
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.FromArgb(224,224,224);
                    break;
                case Themes.ClassicHighlight:
                    tableControl.FirstCol.BackColor = Color.White;
                    tableControl.FirstCol.ForeColor = Color.Black;

                    m_dataGridStyle.ForeColor  = Color.Black;
                    m_dataGridStyle.BackColor  = Color.White;
                    m_dataGridStyle.AlternatingBackColor = Color.White;
                    m_dataGridStyle.HeaderBackColor = Color.Black;
                    m_dataGridStyle.HeaderForeColor = Color.White;

                    m_dataGridStyle.DataGrid.CaptionBackColor = Color.White;
                    m_dataGridStyle.DataGrid.CaptionForeColor = Color.Black;
                    m_dataGridStyle.GridLineColor = Color.Black;
                    break;
            }

            // The event is raised after the colors are set, so a subscriber can adjust colors
            // specific to its table on top of them.
            if ( ColorThemeChanged != null )
			{
				ColorThemeChanged(this, null);
			}
        }
	}
}
