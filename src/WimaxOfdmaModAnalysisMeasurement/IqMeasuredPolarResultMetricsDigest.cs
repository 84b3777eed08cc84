/*
 * Shows a panel of modulation-quality results for the parent measurement and keeps it current. The
 * constructor takes the measurement's data dictionary, and every method reads its values from
 * there. DrawResults refreshes the panel's colors, then writes formatted result values into its
 * text fields. ControlActivate and ControlInactivate must be called in pairs: the first subscribes
 * to the "DirtyMarker" parameter and syncs the panel's indicator at once, and the second
 * unsubscribes. Marker changes are marshalled onto the control's thread before the indicator is
 * touched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Summary description for IqMeasuredPolarResultMetricsDigest.
    /// </summary>
    [DesignerCategory("")]  // so that derived classes do not 'inherite' Designer support
    public class IqMeasuredPolarResultMetricsDigest : ResultControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created and docked to fill the control in InitializeComponent; all result text and
        /// colors are written to its child controls.
        /// </summary>
        private Agilent.SA.Graph.IqMeasuredPolarResultMetrics m_IqMeasuredPolarResultMetrics;
        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        /// <summary>
        /// Captured once in the constructor, so every later lookup uses this dictionary; methods
        /// assume the constructor has completed.
        /// </summary>
        private IDataDictionary m_Data = null;

        public IqMeasuredPolarResultMetricsDigest(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // parent must be non-null here, otherwise the constructor throws before any result can
            // be shown.
            m_Data = m_ParentMeas.DataDictionary;

            // InitializeComponent must run first because it creates the panel; otherwise
            // DefaultMetrics would be set to null.
            DefaultMetrics = m_IqMeasuredPolarResultMetrics;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.m_IqMeasuredPolarResultMetrics = new Agilent.SA.Graph.IqMeasuredPolarResultMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_IqMeasuredPolarResultMetrics
            // 
            this.m_IqMeasuredPolarResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // IqMeasuredPolarResultMetricsDigest
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Name = "IqMeasuredPolarResultMetricsDigest";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.Add(this.m_IqMeasuredPolarResultMetrics);
            this.Controls.SetChildIndex(this.m_IqMeasuredPolarResultMetrics, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Subscribes before syncing, so a change that arrives right after activation is not
        /// missed.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;
            // Calls the handler directly so the indicator matches the current marker value without
            // waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Must follow a matching ControlActivate; otherwise the handler keeps running while the
        /// view is inactive, and the parameter keeps a reference to this control.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        // Function to perform DrawResults
        public void DrawResults()
        {
            // Colors are applied before the text so that labels take the panel's current
            // MetricsTextColor and MetricsBackColor.
            UpdateColors();

            // Gates the RSSI row: both its label and its value are hidden when this is false.
            Boolean showExtraMetrics = Utilities.IsBase(m_Data);

            // interim results
            m_IqMeasuredPolarResultMetrics.RmsRCE.Text = Utilities.GetFormattedValue(m_Data, "ResRmsRce");
            m_IqMeasuredPolarResultMetrics.RmsEVM.Text = Utilities.GetFormattedValue(m_Data, "ResRmsEvm");
            m_IqMeasuredPolarResultMetrics.PkRCE.Text = Utilities.GetFormattedValue(m_Data, "ResPkRce");
            m_IqMeasuredPolarResultMetrics.PkEVM.Text = Utilities.GetFormattedValue(m_Data, "ResPkEvm");
            // The {0:S} and {1:S} specifiers have no effect on string arguments. Formatted values
            // "3" and "-12" therefore give "at(3, -12)".
            m_IqMeasuredPolarResultMetrics.PkRCE_Position.Text = String.Format("at({0:S}, {1:S})",
                                                    Utilities.GetFormattedValue(m_Data, "ResPkRcePosSymb"),
                                                    Utilities.GetFormattedValue(m_Data, "ResPkRcePosCarr"));
            m_IqMeasuredPolarResultMetrics.PilotRCE.Text = Utilities.GetFormattedValue(m_Data, "ResRmsPilotRce");

            m_IqMeasuredPolarResultMetrics.PilotEVM.Text = Utilities.GetFormattedValue(m_Data, "ResRmsPilotEvm");

            //RSSI
            //Set visibility
            m_IqMeasuredPolarResultMetrics.RSSI_Label.Visible = showExtraMetrics;
            m_IqMeasuredPolarResultMetrics.RSSI.Visible = showExtraMetrics;


            // The && short-circuits, so ResRssi is not read when extra metrics are off. A value at
            // or below -999.0 (for example exactly -999.0) shows "---", while -45.2 is formatted
            // normally.
            if (showExtraMetrics && (m_Data.SafeGet<IDoubleParameter>("ResRssi").Value > -999.0))
            {
                m_IqMeasuredPolarResultMetrics.RSSI.Text = Utilities.GetFormattedValue(m_Data, "ResRssi");
            }
            else
            {
                // Also reached when the row is hidden, so the text is reset to "---" rather than
                // keeping an old reading.
                m_IqMeasuredPolarResultMetrics.RSSI.Text = "---";
            }





            m_IqMeasuredPolarResultMetrics.FreqError.Text = Utilities.GetFormattedValue(m_Data, "ResFreqError");
            m_IqMeasuredPolarResultMetrics.IqOffset.Text = Utilities.GetFormattedValue(m_Data, "ResIqOffset");
            m_IqMeasuredPolarResultMetrics.SymbClockErr.Text = Utilities.GetFormattedValue(m_Data, "ResSymbClockErr");
            m_IqMeasuredPolarResultMetrics.SyncCorr.Text = Utilities.GetFormattedValue(m_Data, "ResSyncCorr");
            m_IqMeasuredPolarResultMetrics.TimeOffset.Text = Utilities.GetFormattedValue(m_Data, "ResTimeOffset");

            IEnumParameter rceexclude = m_Data.SafeGet<IEnumParameter>("SetupPilotInRceResult");
            // Only PilotInRceResult.Excluded gives "(Pilot Excluded)"; every other enum value
            // shows "(Pilot Included)".
            if(rceexclude.Value.Equals(PilotInRceResult.Excluded))
            {
                m_IqMeasuredPolarResultMetrics.PilotIndicator.Text = "(Pilot Excluded)";
            }
            else
            {
                m_IqMeasuredPolarResultMetrics.PilotIndicator.Text = "(Pilot Included)";
            }

            // Requests a repaint of this control after all text and colors have been updated.
            Invalidate();
        }

        /// <summary>
        /// May be raised on a thread other than the UI thread, so the update is queued through
        /// SafeBeginInvoke and runs asynchronously on the control's thread.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Re-read inside the delegate, so the indicator reflects the value when the
                // delegate runs, not when the event fired.
                IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_IqMeasuredPolarResultMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                // false repaints the panel itself without forcing its child controls to repaint.
                m_IqMeasuredPolarResultMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// Update the colors for each control
        /// </summary>
        private void UpdateColors()
        {
            // Only the title label takes the background color here; every other label and value
            // keeps its own background and takes the text color.
            m_IqMeasuredPolarResultMetrics.NonAvgTitle_Label.BackColor = m_IqMeasuredPolarResultMetrics.MetricsBackColor;
            m_IqMeasuredPolarResultMetrics.NonAvgTitle_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics.RCE_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PilotRCE_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PilotIndicator.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.RSSI_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics.FreqError_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.IqOffset_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.SymbClockErr_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.SyncCorr_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.TimeOffset_Label.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics.RmsRCE.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PkRCE.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PkRCE_Position.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics.RmsEVM.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PkEVM.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PilotRCE.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PilotEVM.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics.RSSI.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            m_IqMeasuredPolarResultMetrics.FreqError.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.IqOffset.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.SymbClockErr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.SyncCorr.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.TimeOffset.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            // Matches this control's background to the panel so no differently colored border
            // shows around it.
            this.BackColor = m_IqMeasuredPolarResultMetrics.MetricsBackColor;


        }
    }
}
