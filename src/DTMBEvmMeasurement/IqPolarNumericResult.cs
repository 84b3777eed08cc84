/*
 * Shows the DTMB modulation metrics as text in a result panel. DrawResults reads each value as an
 * already formatted string from the measurement's data dictionary through
 * Utilities.GetFormattedValue. It also recolors the labels, updates the MER pass/fail indicator
 * and requests a repaint. ControlActivate and ControlInactivate attach and detach a listener on
 * the DirtyMarker parameter, and its handler shows or hides the dirty marker through the control's
 * own thread. The owning view calls these two in pairs as it activates and deactivates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for IqPolarNumericResult.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IqPolarNumericResult : ResultControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The child display that owns every label this control writes; it is created in
        /// InitializeComponent.
        /// </summary>
        private DTVEvmIqPolarNumericDisplay m_IqPolarNumericResult;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// The parent measurement's data dictionary, cached once so every lookup reads the same
        /// store.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// InitializeComponent must run first, because it creates the display assigned to
        /// DefaultMetrics.
        /// </summary>
        public IqPolarNumericResult(IMeasurement parent, DTMBEvmViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;
            DefaultMetrics = m_IqPolarNumericResult;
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
            this.m_IqPolarNumericResult = new DTVEvmIqPolarNumericDisplay();
            // 
            // m_IqPolarNumericResult
            // 
            this.m_IqPolarNumericResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_IqPolarNumericResult);
            this.Controls.SetChildIndex(this.m_IqPolarNumericResult, 0);
        }
        #endregion
        /// <summary>
        /// Runs the handler once right after subscribing, so the marker matches the current value
        /// without waiting for a change. Each call adds one subscription, so each call must be
        /// paired with ControlInactivate.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            param.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);

            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removing a freshly made delegate works because delegates to the same method on the
            // same instance compare equal.
            param.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Each text comes straight from the parameter's FormattedValue, so a key missing from the
        /// dictionary leaves its label empty.
        /// </summary>
        public void DrawResults()
        {
            //Update Metrics Colors
            UpdateColors();
            // The "{0:S}" format applied to a string argument yields the string unchanged, because
            // string takes no format specifier.
            m_IqPolarNumericResult.MERrms.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMER")));
            m_IqPolarNumericResult.MErms.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMagErms")));
            m_IqPolarNumericResult.PErms.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbPErms")));
            m_IqPolarNumericResult.MERpk.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMERpk")));
            m_IqPolarNumericResult.MEpk.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMagEpk")));
            m_IqPolarNumericResult.PEpk.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbPEpk")));
            // When the Mode parameter's value is 3780 the peak positions are labelled "at
            // carrier", otherwise "at position". The values come from the same keys either way.
            if ((int)(m_data.SafeGet<IEnumParameter>("Mode").Value) == 3780)
            {
                m_IqPolarNumericResult.MERpk_Position.Text = string.Format("at carrier {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMERpkPos")));
                m_IqPolarNumericResult.MEpk_Position.Text = string.Format("at carrier {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMagEpkPos")));
                m_IqPolarNumericResult.PEpk_Position.Text = string.Format("at carrier {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbPEpkPos")));
                m_IqPolarNumericResult.EVMpk_Position.Text = string.Format("at carrier {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbEVMpkPos")));
            }
            else
            {
                m_IqPolarNumericResult.MERpk_Position.Text = string.Format("at position {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMERpkPos")));
                m_IqPolarNumericResult.MEpk_Position.Text = string.Format("at position {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbMagEpkPos")));
                m_IqPolarNumericResult.PEpk_Position.Text = string.Format("at position {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbPEpkPos")));
                m_IqPolarNumericResult.EVMpk_Position.Text = string.Format("at position {0:S}", (Utilities.GetFormattedValue(m_data, "dtmbEVMpkPos")));
            }
            m_IqPolarNumericResult.EVMrms.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbEVM")));
            m_IqPolarNumericResult.EVMpk.Text = string.Format("{0:S}", (Utilities.GetFormattedValue(m_data, "dtmbEVMpk")));
            m_IqPolarNumericResult.FErms.Text = Utilities.GetFormattedValue(m_data, "RmsFreqErr");
            m_IqPolarNumericResult.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");

            // The indicator is re-enabled on every draw, then PassFailIndicator.Update sets it
            // from the MERTest value cast to LimitTestResult.
            m_IqPolarNumericResult.MERTest.Enabled = true;
            IEnumParameter MERTestParam = m_data.SafeGet<IEnumParameter>("MERTest");
            PassFailIndicator.Update(m_IqPolarNumericResult.MERTest, (LimitTestResult)MERTestParam.Value, m_DisplayTheme);

            Invalidate();

            // The MER indicator is shown only when both screen and system annotations are on.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_IqPolarNumericResult.MERTest.Visible = true;
            }
            else
            {
                m_IqPolarNumericResult.MERTest.Visible = false;
            }
        }

        /// <summary>
        /// The theme passed to PassFailIndicator.Update when the MER indicator is refreshed.
        /// </summary>
        private Themes m_DisplayTheme;

        /// <summary>
        /// The work is queued through SafeBeginInvoke so the display is changed on the control's
        /// own thread. The parameter is read again inside the delegate, so the value applied is the
        /// one current when the delegate runs. Invalidate(false) repaints the display without its
        /// children.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_IqPolarNumericResult.DirtyMarker.Visible = dirtyMarker.Value;
                m_IqPolarNumericResult.Invalidate(false);
            });
        }

        /// <summary>
        /// Copies the display's current text color to the value and peak-position labels and its
        /// back color to this control, so a color change reaches them on the next draw.
        /// </summary>
        private void UpdateColors()
        {
            m_IqPolarNumericResult.EVMrms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.MErms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.MERrms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.PErms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;

            m_IqPolarNumericResult.EVMpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.MEpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.MERpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.PEpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;

            m_IqPolarNumericResult.EVMpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;

            m_IqPolarNumericResult.MEpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.MERpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.PEpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;

            this.BackColor = m_IqPolarNumericResult.MetricsBackColor;
        }
    }
}
