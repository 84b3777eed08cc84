/*
 * Provides two result controls for the log plot measurement: one hosts a spur table and one a
 * decade table, each docked to fill the control. Each constructor first builds the child table,
 * then looks up the "Themes" enumeration parameter in the data dictionary and registers a change
 * handler through the EventConnectionManager. When the theme changes, the handler queues work onto
 * the control's thread with ControlsHelper.SafeBeginInvoke, and that work maps the application
 * theme onto a graph color theme for the table. Each table is exposed through a read-only property
 * so other code can fill it with results.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.DataModel;
using Agilent.SA.ErrorReporting;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;

using Agilent.Sa.ResourceCatalog;
using Agilent.Sa.ResourceCatalog.Resources;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Shared;
using Agilent.SA.Types;
using Keysight.Ccl.Graph.Themes;
using Shared.Xsa.BaseDrawEngine.Colors;
using Shared.Xsa.BaseDrawEngine;

namespace Agilent.SA.Measurements.LogPlot
{
    /// <summary>
    /// Supporting class for the base member class.
    /// This is where the spur table results are shown.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpurTableResultControl : ResultControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SpurTableResultControl(IDataDictionary data)
        {
            // The table must exist before the theme handler is registered, because the handler
            // calls ChangeTheme on it.
            InitializeComponent();

            m_theme = data.SafeGet<IEnumParameter>("Themes");

            // The handler runs only when the parameter's value changes; the constructor itself
            // never calls it.
            this.EventConnectionManager.Add(m_theme,
                this.m_theme_ValueChanged);            
        }
        #region IDisposable Implementation

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not from a
            // finalizer pass.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Base cleanup runs after this class's own components are released.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._logPlotSpurTable = new Agilent.SA.Graph.LogPlotSpurTable();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // _logPlotSpurTable
            // 
            this._logPlotSpurTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logPlotSpurTable.Location = new System.Drawing.Point(0, 0);
            this._logPlotSpurTable.Name = "_logPlotSpurTable";
            this._logPlotSpurTable.TabIndex = 1;
            this.Controls.Add(this._logPlotSpurTable);
            this.Name = "SpurTableResultControl";
            this.Controls.SetChildIndex(this._logPlotSpurTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Gives callers the hosted spur table so they can load results into it.
        /// </summary>
        public LogPlotSpurTable SpurTable
        {
            get { return _logPlotSpurTable; }
        }      

        #region Theme
        private void m_theme_ValueChanged(object sender, EventArgs e)
        {
            // BeginInvoke-style queuing means the handler returns at once, and the theme is
            // applied later on the control's own thread.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                switch ((Themes)m_theme.Value)
                {
                    case Themes.ColorfulOnWhite:
                    // The thick variant has no table look of its own and shares the
                    // ColorfulOnWhite colors.
                    case Themes.ColorfulOnWhiteThick:
                        {
                            this._logPlotSpurTable.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.ColorfulOnWhite);
                        } break;
                    case Themes.IEEE:
                        {
                            this._logPlotSpurTable.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.IEEE);
                        } break;
                    case Themes.Presentation:
                        {
                            // The Presentation theme is mapped to graph theme Y.
                            this._logPlotSpurTable.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.Y);
                        } break;
                    case Themes.Colorful:
                    case Themes.Nostalgia:
                    // Colorful, Nostalgia and any value not listed above all fall back to the
                    // Welcome color theme.
                    default:
                        {
                            this._logPlotSpurTable.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.Welcome);
                        } break;
                }
            });
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Created in InitializeComponent and owned by this control's Controls collection.
        /// </summary>
        LogPlotSpurTable _logPlotSpurTable;
        /// <summary>
        /// Kept so the handler can read the current theme value when a change arrives.
        /// </summary>
        IEnumParameter m_theme;
        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
    }

    /// <summary>
    /// Supporting class for the base member class.
    /// This is where the decade table results are shown.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DecadeTableResultControl : ResultControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DecadeTableResultControl(IDataDictionary data)
        {
            InitializeComponent();

            m_theme = data.SafeGet<IEnumParameter>("Themes");

            // Same wiring as the spur table control: the table is built first, then the theme
            // parameter is hooked to Theme_ValueChanged.
            this.EventConnectionManager.Add(m_theme,
                this.Theme_ValueChanged);            
        }
        #region IDisposable Implementation

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._logPlotDecadeTable1 = new Agilent.SA.Graph.LogPlotDecadeTable();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // logPlotDecadeTable1
            // 
            this._logPlotDecadeTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logPlotDecadeTable1.Location = new System.Drawing.Point(0, 0);
            this._logPlotDecadeTable1.Name = "_logPlotDecadeTable1";
            this._logPlotDecadeTable1.TabIndex = 1;

            this.Controls.Add(this._logPlotDecadeTable1);
            this.Name = "DecadeTableResultControl";
            this.Controls.SetChildIndex(this._logPlotDecadeTable1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Gives callers the hosted decade table so they can load results into it.
        /// </summary>
        public LogPlotDecadeTable DecadeTable
        {
            get { return _logPlotDecadeTable1; }
        }

        #region Theme
        private void Theme_ValueChanged(object sender, EventArgs e)
        {
            // Runs the theme mapping on the control's thread, as in the spur table control.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                switch ((Themes)m_theme.Value)
                {
                    case Themes.ColorfulOnWhite:
                    case Themes.ColorfulOnWhiteThick:
                        {
                            this._logPlotDecadeTable1.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.ColorfulOnWhite);
                        } break;
                    case Themes.IEEE:
                        {
                            this._logPlotDecadeTable1.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.IEEE);
                        } break;
                    case Themes.Presentation:
                        {
                            this._logPlotDecadeTable1.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.Y);
                        } break;
                    case Themes.Colorful:
                    case Themes.Nostalgia:
                    // Any theme value without its own case gets the Welcome color theme.
                    default:
                        {
                            this._logPlotDecadeTable1.ChangeTheme(Agilent.SA.Graph.ColorThemes.Type.Welcome);
                        } break;
                }
            });
        }
        #endregion

        #region Member Variables
        LogPlotDecadeTable _logPlotDecadeTable1;
        IEnumParameter m_theme;
        private System.ComponentModel.Container components = null;
        #endregion

    } //end of class
} //end of namespace
