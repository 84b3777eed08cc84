/*
 * Fills the numeric I/Q polar metrics panel of the DVB-T EVM measurement from the parent
 * measurement's data dictionary. The constructor builds a DTVEvmIqPolarNumericDisplay, relabels
 * two of its rows and publishes it as DefaultMetrics. ControlActivate and ControlInactivate attach
 * and detach the DirtyMarker handler that shows or hides the dirty indicator. DrawResults recolors
 * the fields, writes the EVM, MER, magnitude and phase error values with their peak carrier
 * positions, and then invalidates the panel.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class IqMeasuredPolarResultMetrics : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Inner numeric display; two of its rows are reused under different labels, as set up in
        /// InitializeComponent.
        /// </summary>
        private Agilent.SA.Graph.DTVEvmIqPolarNumericDisplay m_IqMeasuredPolarResultMetrics;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// InitializeComponent must run before DefaultMetrics is assigned because it creates the
        /// display; the parent must implement IDataContainer for the dictionary lookup.
        /// </summary>
        public IqMeasuredPolarResultMetrics(Agilent.SA.Application.IMeasurement parent)
        {
            this.InitializeComponent();

            // Pointers
            m_ParentMeas = parent;
            m_data = (m_ParentMeas as Agilent.SA.InstInterfaces.IDataContainer).DataDictionary;

            // Assign the numeric display object to the results control
            DefaultMetrics = m_IqMeasuredPolarResultMetrics;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the display, moves it to the front of the z-order and relabels two rows: label26
        /// becomes "Clock Err:" paired with the channelPower field, and ClockErr_Label becomes "Tx
        /// Power:" paired with ClockErrorValue, hence the placeholders "--- Hz" and "--- dBm".
        /// </summary>
        private void InitializeComponent()
        {
            this.m_IqMeasuredPolarResultMetrics = new Graph.DTVEvmIqPolarNumericDisplay();

            // Initialize the font for the DIRTY marker
            this.m_IqMeasuredPolarResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30, System.Drawing.FontStyle.Regular);

            this.Controls.Add(this.m_IqMeasuredPolarResultMetrics);
            this.Controls.SetChildIndex(this.m_IqMeasuredPolarResultMetrics, 0);

            //label changes
            this.m_IqMeasuredPolarResultMetrics.label26.Text = "Clock Err:";
            this.m_IqMeasuredPolarResultMetrics.ClockErr_Label.Text = "Tx Power:";
            this.m_IqMeasuredPolarResultMetrics.channelPower.Text = "--- Hz";
            this.m_IqMeasuredPolarResultMetrics.ClockErrorValue.Text = "--- dBm";
            this.m_IqMeasuredPolarResultMetrics.ClockErr_Label.Visible = true;
            this.m_IqMeasuredPolarResultMetrics.ClockErrorValue.Visible = true;
        }

        #region These functions are added by the framework.
        /// <summary>
        /// The handler is called once right after subscribing so the marker matches the current
        /// DirtyMarker value at activation.
        /// </summary>
        public void ControlActivate()
        {
            // Attach event handler to listen for value changes to the DIRTY flag
            Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Remove event handler hook on DIRTY flag value changes
            Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            // Removes the handler added in ControlActivate; a new delegate for the same method and
            // instance compares equal, so the removal matches.
            dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Colors are reapplied on every draw, before the fields are written, so preference changes
        /// show at the next redraw.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            // 3GPP has two EVM results against Which there is a test limit, the other one
            // (MER) only shows for reference.  No such condition in DVB-T so we hide the 
            // 3GPP version
            m_IqMeasuredPolarResultMetrics.MERTest.Visible = false;

            // Format item {0:S} inserts the already formatted string unchanged, because a string
            // argument ignores the format specifier.
            m_IqMeasuredPolarResultMetrics.EVMrms.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbEVM"));
            m_IqMeasuredPolarResultMetrics.MERrms.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbMER"));
            m_IqMeasuredPolarResultMetrics.MErms.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbMagErms"));
            m_IqMeasuredPolarResultMetrics.PErms.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbPErms"));
            m_IqMeasuredPolarResultMetrics.EVMpk.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbEVMpk"));
            m_IqMeasuredPolarResultMetrics.MERpk.Text 
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbMERpk"));
            m_IqMeasuredPolarResultMetrics.MEpk.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbMagEpk"));
            m_IqMeasuredPolarResultMetrics.PEpk.Text
                = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dvbPEpk"));
            m_IqMeasuredPolarResultMetrics.FErms.Text = Utilities.GetFormattedValue(m_data, "dvbFrequencyError");
            // The channelPower field receives dvbClockError and ClockErrorValue receives
            // ChannelPower, matching the relabelling in InitializeComponent.
            m_IqMeasuredPolarResultMetrics.channelPower.Text = Utilities.GetFormattedValue(m_data, "dvbClockError");
            m_IqMeasuredPolarResultMetrics.ClockErrorValue.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");
            // Each peak result gets a position line: "at carrier " followed by the formatted
            // position entry, so a value formatted as 12 shows "at carrier 12".
            m_IqMeasuredPolarResultMetrics.EVMpk_Position.Text
                = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dvbEVMpkPos"));
            m_IqMeasuredPolarResultMetrics.MERpk_Position.Text
                = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dvbMERpkPos"));
            m_IqMeasuredPolarResultMetrics.MEpk_Position.Text
                = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dvbMagEpkPos"));
            m_IqMeasuredPolarResultMetrics.PEpk_Position.Text
                = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dvbPEpkPos"));

            // Cause repaint in case dirty went away.  If dirty wasn't changing
            // then we wouldn't get the paint messages otherwise
            Invalidate();
        }
        #endregion

        #region Event handlers
        // Make the DIRTY flag visible or invisible
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The delegate rereads DirtyMarker when it runs instead of using the event arguments,
            // and Invalidate(false) repaints the display without invalidating its children.
            this.SafeBeginInvoke(new MethodInvoker(
                    delegate
                    {
                        Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                        m_IqMeasuredPolarResultMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                        m_IqMeasuredPolarResultMetrics.Invalidate(false);
                    }));
        }
        #endregion

        #region Utility functions
        /// <summary>
        /// Only the rms, peak and peak-position fields are recolored here; FErms and the two
        /// relabelled fields are not touched, and the background follows MetricsBackColor.
        /// </summary>
        private void UpdateColors()
        {
            m_IqMeasuredPolarResultMetrics.EVMrms.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.MERrms.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.MErms.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PErms.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.EVMpk.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.MERpk.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.MEpk.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PEpk.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.EVMpk_Position.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.MERpk_Position.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.MEpk_Position.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;
            m_IqMeasuredPolarResultMetrics.PEpk_Position.ForeColor = m_IqMeasuredPolarResultMetrics.MetricsTextColor;

            this.BackColor = m_IqMeasuredPolarResultMetrics.MetricsBackColor;
        }
        #endregion
    }
}
