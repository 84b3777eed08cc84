/*
 * A result control that hosts a Log Plot marker table filling its area and recolors the table to
 * match the UI theme. The theme parameter is read from the data dictionary at construction and
 * applied once. While the control is active it listens for theme changes, and on deactivation it
 * stops listening. Each update is queued onto the control's UI thread before the table's color
 * handler switches themes.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.UI;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.PresentationCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.GeneralStaging;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LogPlot
{
    /// <summary>
    /// The empty designer category keeps this class from opening in the Windows Forms designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerTableResultControl : ResultControl
    {
        Agilent.SA.Graph.LogPlotMarkerTable logPlotMarkerTable;
        private IEnumParameter m_theme;
        private System.ComponentModel.Container components = null;

        public MarkerTableResultControl(IDataDictionary data)
        {
            InitializeComponent();
            m_theme = data.SafeGet<IEnumParameter>("Themes");
            // Applies the theme once at construction, before any subscription exists.
            m_theme_ValueChanged(this, EventArgs.Empty);
        }
        protected override void Activate()
        {
            base.Activate();
            m_theme.AfterValueChanged += new EventHandler(m_theme_ValueChanged);
            // Reapplies the theme on activation, because changes made while inactive were not
            // observed.
            m_theme_ValueChanged(this, EventArgs.Empty);
        }
        protected override void InActivate()
        {
            // A fresh delegate still removes the subscription, since delegates compare equal by
            // target and method.
            m_theme.AfterValueChanged -= new EventHandler(m_theme_ValueChanged);
            base.InActivate();
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.logPlotMarkerTable = new Agilent.SA.Graph.LogPlotMarkerTable();

            this.SuspendLayout();

            this._border.Name = "_border";

            this.logPlotMarkerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logPlotMarkerTable.Location = new System.Drawing.Point(0, 0);
            this.logPlotMarkerTable.Name = "logPlotDecadeTable1";
            this.logPlotMarkerTable.TabIndex = 1;

            this.Controls.Add(this.logPlotMarkerTable);
            this.Name = "DecadeTableResultControl";

            this.Controls.SetChildIndex(this.logPlotMarkerTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            
            this.ResumeLayout(false);
        }

        public LogPlotMarkerTable MarkerTable
        {
            get { return logPlotMarkerTable; }
        }
        private void m_theme_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued asynchronously, so the color change may land after this handler
            // has returned.
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // Both professional variants and any unlisted value map to Professional, and both
                // classic variants map to Classic.
                switch ((Themes)m_theme.Value)
                {
                    case Themes.Professional:
                    case Themes.ProfessionalAlternate:
                    default:
                        logPlotMarkerTable.ColorHandler.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.Professional);
                        break;

                    case Themes.Classic:
                    case Themes.ClassicAlternate:
                        logPlotMarkerTable.ColorHandler.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.Classic);
                        break;

                    case Themes.LsoPro:
                        logPlotMarkerTable.ColorHandler.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.LsoPro);
                        break;

                    case Themes.LsoClassic:
                        logPlotMarkerTable.ColorHandler.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.LsoClassic);
                        break;
                }
            }));
        }
    }
} // namespace Agilent.SA.Measurements.LogPlot
