/*
 * Shows the numeric I/Q polar results of the T2 EVM measurement in a DTVEvmIqPolarNumericDisplay
 * that is placed inside this result control. The constructor builds the display and keeps the
 * measurement's data dictionary, and every later call reads both settings and results from it by
 * name. ControlActivate subscribes to the "DirtyMarker" parameter and ControlInactivate removes
 * that subscription, so the two must be called in pairs. While subscribed, changes to that
 * parameter show or hide the dirty marker on the control's thread. DrawResults refills the text
 * fields, picking placeholders or measured values from the auto-tune, L1 decode, transmission mode
 * and MISO settings.
 */
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Measurements;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    #region IQ Polar Results
    [DesignerCategory("")]
    public class PolarResultMetrics : ResultControl
    {
        private IContainer components = null;
        private DTVEvmIqPolarNumericDisplay m_PolarResultMetrics;
        private IMeasurement m_ParentMeas;
        private T2EVMViewContainer m_ParentDisplay;
        private IDataDictionary m_data;

        public PolarResultMetrics(IMeasurement parent, T2EVMViewContainer display)
        {
            // InitializeComponent must run first so that m_PolarResultMetrics exists before it is
            // handed to DefaultMetrics below.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The dictionary reference is kept once, and parameters and results are looked up in
            // it by name on each call.
            m_data = m_ParentMeas.DataDictionary;

            DefaultMetrics = m_PolarResultMetrics;
        }

        /// <summary>
        ///  Clean up any resources being used.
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PolarResultMetrics = new Agilent.SA.Graph.DTVEvmIqPolarNumericDisplay();
            this.m_PolarResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_PolarResultMetrics);
            this.Controls.SetChildIndex(this.m_PolarResultMetrics, 0);
            this.m_PolarResultMetrics.label26.Text = "Clock Err:";
			this.m_PolarResultMetrics.ClockErr_Label.Text = "Tx Power:";
			this.m_PolarResultMetrics.channelPower.Text = "--- Hz";
			this.m_PolarResultMetrics.ClockErrorValue.Text = "--- dBm";
			this.m_PolarResultMetrics.ClockErr_Label.Visible = true;
			this.m_PolarResultMetrics.ClockErrorValue.Visible = true;
        }

        /// <summary>
        /// Subscribes first and then calls the handler once, so the marker matches the current
        /// value at once and later changes are caught. Each call adds another subscription, so
        /// calls should alternate with ControlInactivate.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarkerOn = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerOn.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the handler that ControlActivate added, using the same parameter name.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarkerOn = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerOn.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        public void DrawResults()
        {
            // Copies the display's background colour before each redraw so the two stay in step.
            UpdateColors();

            // The MER test indicator is hidden on every redraw, whichever branch follows.
            m_PolarResultMetrics.MERTest.Visible = false;

            // When both the auto-tune flag and the L1 decode error flag are set, no measured
            // values are shown. Only the captions are chosen, and every value field is set to
            // "---".
            if (m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value &&
                m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
            {     
                // Mixed transmission mode with MISO on switches the captions to data EVM and data
                // MER, the same as the second branch below.
                if ((m_data.SafeGet<IEnumParameter>("Transmission Mode").Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.Mixed) &&
                       (m_data.SafeGet<IEnumParameter>("MISOMode").Value).Equals(MISOModeEnum.On))
                {
                    m_PolarResultMetrics.EVM_label.Text = "Data EVM:";
                    m_PolarResultMetrics.MER_label.Text = "Data MER:";
                }
                else
                {
                    m_PolarResultMetrics.EVM_label.Text = "EVM:";
                    m_PolarResultMetrics.MER_label.Text = "MER:";
                }
                m_PolarResultMetrics.EVMrms.Text = "---";
                m_PolarResultMetrics.MERrms.Text = "---";
                m_PolarResultMetrics.MErms.Text = "---";
                m_PolarResultMetrics.PErms.Text = "---";
                m_PolarResultMetrics.EVMpk.Text = "---";
                m_PolarResultMetrics.MERpk.Text = "---";
                m_PolarResultMetrics.MEpk.Text = "---";
                m_PolarResultMetrics.PEpk.Text = "---";
                m_PolarResultMetrics.FErms.Text = "---";
                m_PolarResultMetrics.channelPower.Text = "---";
                m_PolarResultMetrics.ClockErrorValue.Text = "---";
                m_PolarResultMetrics.EVMpk_Position.Text = "---";
                m_PolarResultMetrics.MERpk_Position.Text = "---";
                m_PolarResultMetrics.MEpk_Position.Text = "---";
                m_PolarResultMetrics.PEpk_Position.Text = "---";
            }
            else if ((m_data.SafeGet<IEnumParameter>("Transmission Mode").Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.Mixed) &&
                       (m_data.SafeGet<IEnumParameter>("MISOMode").Value).Equals(MISOModeEnum.On))
            {
                // Mixed mode with MISO on: only data EVM, data MER, frequency error, clock error
                // and channel power are read. The peak, magnitude, phase and position fields show
                // "---".
                m_PolarResultMetrics.EVM_label.Text = "Data EVM:";
                m_PolarResultMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "DataEVM");
                m_PolarResultMetrics.MER_label.Text = "Data MER:";
                m_PolarResultMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "DataMER");
                m_PolarResultMetrics.MErms.Text = "---";
                m_PolarResultMetrics.PErms.Text = "---";
                m_PolarResultMetrics.EVMpk.Text = "---";
                m_PolarResultMetrics.MERpk.Text = "---";
                m_PolarResultMetrics.MEpk.Text = "---";
                m_PolarResultMetrics.PEpk.Text = "---";
                m_PolarResultMetrics.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
                // channelPower receives the "ClockErr" value and ClockErrorValue receives
                // "ChannelPower", which matches the "Clock Err:" and "Tx Power:" captions set in
                // InitializeComponent.
                m_PolarResultMetrics.channelPower.Text = Utilities.GetFormattedValue(m_data, "ClockErr");
                m_PolarResultMetrics.ClockErrorValue.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");
                m_PolarResultMetrics.EVMpk_Position.Text = "---";
                m_PolarResultMetrics.MERpk_Position.Text = "---";
                m_PolarResultMetrics.MEpk_Position.Text = "---";
                m_PolarResultMetrics.PEpk_Position.Text = "---";
            }
            else
            {
                // In every other case all metrics are read, including RMS and peak values and the
                // carrier where each peak occurs.
                m_PolarResultMetrics.EVM_label.Text = "EVM:";
                m_PolarResultMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVM");
                m_PolarResultMetrics.MER_label.Text = "MER:";
                m_PolarResultMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "MER");
                m_PolarResultMetrics.MErms.Text = Utilities.GetFormattedValue(m_data, "MagErr");
                m_PolarResultMetrics.PErms.Text = Utilities.GetFormattedValue(m_data, "PErr");
                m_PolarResultMetrics.EVMpk.Text = Utilities.GetFormattedValue(m_data, "EVMpk");
                m_PolarResultMetrics.MERpk.Text = Utilities.GetFormattedValue(m_data, "MERpk");
                m_PolarResultMetrics.MEpk.Text = Utilities.GetFormattedValue(m_data, "MagErrPk");
                m_PolarResultMetrics.PEpk.Text = Utilities.GetFormattedValue(m_data, "PErrPk");
                m_PolarResultMetrics.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
                m_PolarResultMetrics.channelPower.Text = Utilities.GetFormattedValue(m_data, "ClockErr");
                m_PolarResultMetrics.ClockErrorValue.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");
                // Each peak position is wrapped in text; for example, a formatted value of "1234"
                // is shown as "at carrier 1234".
                m_PolarResultMetrics.EVMpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "EVMpkPos"));
                m_PolarResultMetrics.MERpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MERpkPos"));
                m_PolarResultMetrics.MEpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MagErrPkPos"));
                m_PolarResultMetrics.PEpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "PErrPkPos"));
            }

            // Requests a repaint of this control only after all the text has been set.
            Invalidate();
        }

        /// <summary>
        /// The update is queued through SafeBeginInvoke so it runs on the control's thread,
        /// whatever thread raised the event. The value is read again inside the delegate, so the
        /// latest state is applied.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IBooleanParameter dirtyMarkerOn = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PolarResultMetrics.DirtyMarker.Visible = dirtyMarkerOn.Value;
                m_PolarResultMetrics.Invalidate(false);
            }));
        }

        /// <summary>
        /// Sets this control's background to the display's MetricsBackColor so that any area the
        /// display does not cover matches it.
        /// </summary>
        private void UpdateColors()
        {
            this.BackColor = this.m_PolarResultMetrics.MetricsBackColor;
        }
    }
    #endregion
}
