/*
 * Fills the labels of an embedded polar numeric display with formatted values read by key from the
 * parent measurement's data dictionary, and shows or hides the display's dirty marker from a
 * boolean parameter. The constructor builds the display and caches that dictionary in m_data,
 * which every later method reads. ControlActivate and ControlInactivate attach and detach the
 * marker handler and must be called in pairs. DrawResults recolours the value labels, rewrites
 * their text and repaints, and is driven by the owning view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Summary description for PolarNumericResult.
    /// </summary>
    [DesignerCategory("")]
    public class PolarNumericResult : ResultControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created in InitializeComponent, so it is null until the constructor has run that call.
        /// </summary>
        private Agilent.SA.Graph.DTVEvmIqPolarNumericDisplay m_IqPolarNumericResult;
        // to keep track of display and objects
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Dictionary of the parent measurement, looked up by string key for every displayed value
        /// and for the DirtyMarker parameter.
        /// </summary>
        private IDataDictionary m_data;

        public PolarNumericResult(Agilent.SA.Application.IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Must run before DefaultMetrics is assigned below, because this call is what creates
            // m_IqPolarNumericResult; if the order were swapped, DefaultMetrics would receive
            // null.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The cast throws InvalidCastException if the parent measurement does not also
            // implement IDataContainer.
            m_data = ((Agilent.SA.InstInterfaces.IDataContainer)m_ParentMeas).DataDictionary;

            //connect the default Metric object here
            this.DefaultMetrics = m_IqPolarNumericResult;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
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
            this.m_IqPolarNumericResult = new Agilent.SA.Graph.DTVEvmIqPolarNumericDisplay();
            this.m_IqPolarNumericResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30);

            this.Controls.Add(m_IqPolarNumericResult);
            this.Controls.SetChildIndex(m_IqPolarNumericResult, 0);
            this.m_IqPolarNumericResult.label26.Text = "Clock Err:";
            this.m_IqPolarNumericResult.ClockErr_Label.Text = "Tx Power:";
            this.m_IqPolarNumericResult.channelPower.Text = "--- Hz";
            this.m_IqPolarNumericResult.ClockErrorValue.Text = "--- dBm";
            this.m_IqPolarNumericResult.ClockErr_Label.Visible = true;
            this.m_IqPolarNumericResult.ClockErrorValue.Visible = true;
        }
        #endregion

        /// <summary>
        /// Activate the result control
        /// </summary>
        public void ControlActivate()
        {
            // set up the event subscriptions for those collections to which
            // this results can display
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // C# events keep duplicate handlers, so calling this twice without ControlInactivate
            // in between would run the handler twice on each change.
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;
            // Runs the handler once straight away so the marker matches the parameter's current
            // value, instead of waiting for the next change.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Inactivate the result control
        /// </summary>
        public void ControlInactivate()
        {
            // unsubscribe to events on anything
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removes one subscription added by ControlActivate.
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Make the results look nice, perhaps
        /// </summary>
        public void DrawResults()
        {
            // Recoloured on every draw so the labels follow the display's current MetricsTextColor
            // and MetricsBackColor.
            this.UpdateColors();

            this.m_IqPolarNumericResult.MERTest.Visible = false;
            // GetFormattedValue returns a string, which ignores format specifiers, so "{0:S}"
            // passes the text through unchanged.
            this.m_IqPolarNumericResult.MERrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MER"));
            this.m_IqPolarNumericResult.MERpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MERpk"));
            // The position text gets a prefix: a formatted value of "5" is shown as "at carrier
            // 5".
            this.m_IqPolarNumericResult.MERpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MERpkPos"));

            this.m_IqPolarNumericResult.EVMrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVM"));
            this.m_IqPolarNumericResult.EVMpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVMpk"));
            this.m_IqPolarNumericResult.EVMpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "EVMpkPos"));

            this.m_IqPolarNumericResult.MErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagErms"));
            this.m_IqPolarNumericResult.MEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagEpk"));
            this.m_IqPolarNumericResult.MEpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MagEpkPos"));

            this.m_IqPolarNumericResult.PErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PErms"));
            this.m_IqPolarNumericResult.PEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PEpk"));
            this.m_IqPolarNumericResult.PEpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "PEpkPos"));

            this.m_IqPolarNumericResult.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");

            // Ex.  reassign the labels
            m_IqPolarNumericResult.channelPower.Text = Utilities.GetFormattedValue(m_data, "ClockError");
            // The channelPower label shows clock error and ClockErrorValue shows channel power,
            // which matches the "Clock Err:" / "Tx Power:" captions and "--- Hz" / "--- dBm"
            // placeholders set in InitializeComponent.
            m_IqPolarNumericResult.ClockErrorValue.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");

            this.Invalidate();
        }

        /// <summary>
        /// Re-reads the parameter instead of using sender, so the direct call from ControlActivate
        /// works as well.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The label change is queued through ControlsHelper.SafeBeginInvoke rather than made
            // inside the raising thread, so it runs later and asynchronously.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                // The assert only fires in debug builds; in a release build a missing parameter
                // fails on the next line.
                Debug.Assert(dirtyMarker != null);
                m_IqPolarNumericResult.DirtyMarker.Visible = dirtyMarker.Value;
                // Passing false repaints the display itself but not its child controls.
                m_IqPolarNumericResult.Invalidate(false);
            }));
        }

        /// <summary>
        /// Recolours only the twelve rms, peak and position labels; FErms and the clock error and
        /// channel power labels keep their own colours. It also replaces any BackColor the owner
        /// set, such as the one assigned in PolarView.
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
