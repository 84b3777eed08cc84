/*
 * Fills a summary panel of EVM, MER, magnitude error, phase error and impairment readings from the
 * measurement's data dictionary, and shows "---" in place of numbers when the results cannot be
 * used. The constructor builds the child summary control and hands it to the base as its default
 * metrics. ControlActivate subscribes to the DirtyMarker parameter and syncs it at once, and
 * ControlInactivate removes that subscription. DrawResults reads every value by name on each call.
 * Pass/fail indicators are visible only when both annotation flags are on and the test is not
 * Disable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Controls;
using Agilent.SA.Evm;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Display;
using Agilent.SA.CmmbBurst;
using Agilent.SA.CmmbBurstTypes;
using Agilent.SA.Dsp;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Keystone;
using Agilent.SA.Keystone.Controls;
using Agilent.SA.MeasurementManagement;
using Agilent.SA.Measurements.CMMBEvmMeasurement.Properties;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	/// <summary>
	/// Result control that shows the summary metrics of the measurement
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class SummaryResultMetrics : ResultControl
    {
        /// <summary>
        /// Measurement whose DataDictionary supplies every value; it is read only in the
        /// constructor.
        /// </summary>
        private IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Dictionary cached once at construction; each lookup in this class goes through SafeGet
        /// with a string key.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// Released in Dispose when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Child control that owns every label, border and limit-test indicator;
        /// InitializeComponent creates it and the constructor passes it to base.DefaultMetrics.
        /// </summary>
        private Agilent.SA.Graph.CMMBResultMetricsSummary m_ResultMetricsSummary;

        /// <summary>
        /// Theme handed to PassFailIndicator.Update for each of the three limit-test indicators.
        /// </summary>
        private Themes m_DisplayTheme;

        /// <summary>
        /// Creates the summary metrics control for the given measurement and view container.
        /// </summary>
        /// <param name="parent"></param>
		/// <param name="display"></param>
        public SummaryResultMetrics(IMeasurement parent, CMMBEvmViewContainer display)
        {
            // Must run first, because it creates m_ResultMetricsSummary, which the last line of
            // the constructor hands to the base class.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Cached here, so a null parent throws at this line rather than later during drawing.
            m_data = m_ParentMeas.DataDictionary;

            // Makes the summary control the base control's default metrics display.
            base.DefaultMetrics = m_ResultMetricsSummary;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ResultMetricsSummary = new Agilent.SA.Graph.CMMBResultMetricsSummary();
            this.SuspendLayout();
            // 
            // border1
            // 
            this._border.Size = new System.Drawing.Size(840, 640);
            // 
            // resultMetricsSummary
            // 
            this.m_ResultMetricsSummary.AnnotationOn = true;
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.DirtyMarkerFont = new Font("Arial", 30.0f);
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_ResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.Size = new System.Drawing.Size(840, 640);
            this.m_ResultMetricsSummary.TabIndex = 0;
            this.m_ResultMetricsSummary.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // MetricsControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            // 
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "SummaryResultMetrics";
            this.Size = new System.Drawing.Size(840, 640);
            this.Controls.SetChildIndex(this.m_ResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
			// True only for an explicit Dispose call, so managed components are released on that
			// path and not from the finalizer.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
            // Runs on both paths, so the base control always releases its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pair each call with ControlInactivate: C# events accept duplicate subscriptions, so
        /// activating twice would run the handler twice per change.
        /// </summary>
        public void ControlActivate()
        {
            m_data.SafeGet<IBooleanParameter>("DirtyMarker").AfterValueChanged
                += new EventHandler(dirtyMarker_ValueChanged);
            // Runs the handler once by hand so the marker matches the current parameter value
            // without waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removal works with a fresh delegate because delegate equality compares the target and
        /// the method, not the instance.
        /// </summary>
        public void ControlInactivate()
        {
            m_data.SafeGet<IBooleanParameter>("DirtyMarker").AfterValueChanged
                -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Writes the latest dictionary values into the summary labels, then decides which borders
        /// and indicators are visible.
        /// </summary>
        public void DrawResults()
        {
            // Use results to render data

            UpdateColors();

            // Results are treated as invalid when InvalidLCH is set, or when the measurement type
            // is OFDM and frame sync has not been reached. For example, a non-OFDM type with
            // IsFrameSync false and InvalidLCH false still takes the numeric branch.
            if (m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value
                || (m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.OFDM)
                && false == m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
            {
                // Every text field gets the same placeholder, so no reading from an earlier valid
                // run stays on screen.
                this.m_ResultMetricsSummary.EVMrms.Text = "---";
                this.m_ResultMetricsSummary.EVMpk.Text = "---";
                this.m_ResultMetricsSummary.EVMpk_Position.Text = "---";

                this.m_ResultMetricsSummary.EVMData.Text = "---";
                this.m_ResultMetricsSummary.EVMContPilot.Text = "---";
                this.m_ResultMetricsSummary.EVMScatPilot.Text = "---";

                this.m_ResultMetricsSummary.MERrms.Text = "---";
                this.m_ResultMetricsSummary.MERpk.Text = "---";
                this.m_ResultMetricsSummary.MERpk_Position.Text = "---";

                this.m_ResultMetricsSummary.MERData.Text = "---";
                this.m_ResultMetricsSummary.MERContPilot.Text = "---";
                this.m_ResultMetricsSummary.MERScatPilot.Text = "---";

                this.m_ResultMetricsSummary.MErms.Text = "---";
                this.m_ResultMetricsSummary.MEpk.Text = "---";
                this.m_ResultMetricsSummary.MEpk_Position.Text = "---";

                this.m_ResultMetricsSummary.PErms.Text = "---";
                this.m_ResultMetricsSummary.PEpk.Text = "---";
                this.m_ResultMetricsSummary.PEpk_Position.Text = "---";

                this.m_ResultMetricsSummary.FErms.Text = "---";
                this.m_ResultMetricsSummary.AIrmsdB.Text = "---";
                this.m_ResultMetricsSummary.QErms.Text = "---";
                this.m_ResultMetricsSummary.TSkew.Text = "---";
                this.m_ResultMetricsSummary.channelPower.Text = "---";
                this.m_ResultMetricsSummary.TrigDelay.Text = "---";
                this.m_ResultMetricsSummary.MaxVal.Text = "---";
                this.m_ResultMetricsSummary.MinVal.Text = "---";
                this.m_ResultMetricsSummary.RegIndex.Text = "---";
                this.m_ResultMetricsSummary.TransIndex.Text = "---";

                // Indicators are only disabled here; whether they are visible is decided after
                // this if/else.
                this.m_ResultMetricsSummary.MERTest.Enabled = false;
                this.m_ResultMetricsSummary.MaxFlatnessTest.Enabled = false;
                this.m_ResultMetricsSummary.MinFlatnessTest.Enabled = false;
            }
            else
            {
                // GetFormattedValue returns a string, and a string ignores the "S" specifier, so
                // the label shows the formatted value unchanged.
                this.m_ResultMetricsSummary.EVMrms.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVM"));
                this.m_ResultMetricsSummary.EVMpk.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVMpk"));
                // Position labels add a prefix: if EVMpkPos formats as "12", the label reads "at
                // carrier 12".
                this.m_ResultMetricsSummary.EVMpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "EVMpkPos"));

                this.m_ResultMetricsSummary.EVMData.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "DataEVM"));
                this.m_ResultMetricsSummary.EVMContPilot.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ContPilotEVM"));
                this.m_ResultMetricsSummary.EVMScatPilot.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ScatPilotEVM"));

                this.m_ResultMetricsSummary.MERrms.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MER"));
                this.m_ResultMetricsSummary.MERpk.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MERpk"));
                this.m_ResultMetricsSummary.MERpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MERpkPos"));

                this.m_ResultMetricsSummary.MERData.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "DataMER"));
                this.m_ResultMetricsSummary.MERContPilot.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ContPilotMER"));
                this.m_ResultMetricsSummary.MERScatPilot.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "ScatPilotMER"));

                this.m_ResultMetricsSummary.MErms.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagErms"));
                this.m_ResultMetricsSummary.MEpk.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagEpk"));
                this.m_ResultMetricsSummary.MEpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MagEpkPos"));

                this.m_ResultMetricsSummary.PErms.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PErms"));
                this.m_ResultMetricsSummary.PEpk.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PEpk"));
                this.m_ResultMetricsSummary.PEpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "PEpkPos"));

                // Impairment and power values go straight into the labels with no String.Format
                // wrapper.
                this.m_ResultMetricsSummary.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
                this.m_ResultMetricsSummary.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "GainImbalancedB");
                this.m_ResultMetricsSummary.QErms.Text = Utilities.GetFormattedValue(m_data, "QuadErr");
                this.m_ResultMetricsSummary.TSkew.Text = Utilities.GetFormattedValue(m_data, "TimingSkew");

                this.m_ResultMetricsSummary.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");
                // The test is on TrigDelayNAvg, not on TrigDelay itself: -999 there gives "---",
                // and any other value shows the formatted TrigDelay.
                if (m_data.SafeGet<IDoubleParameter>("TrigDelayNAvg").Value == -999)
                {
                    this.m_ResultMetricsSummary.TrigDelay.Text = "---";
                }
                else
                {
                    this.m_ResultMetricsSummary.TrigDelay.Text = Utilities.GetFormattedValue(m_data, "TrigDelay");
                }

                // Here the same parameter is both compared against -999 and displayed.
                if (m_data.SafeGet<IIntParameter>("RegionIndex").Value == -999) //"RegionIndex = -999"
                {
                    this.m_ResultMetricsSummary.RegIndex.Text = "---";
                }
                else
                {
                    this.m_ResultMetricsSummary.RegIndex.Text = Utilities.GetFormattedValue(m_data, "RegionIndex");
                }
                // Same pattern as RegionIndex, applied to TransIndex.
                if (m_data.SafeGet<IIntParameter>("TransIndex").Value == -999) //"TransientIndex = -999"
                {
                    this.m_ResultMetricsSummary.TransIndex.Text = "---";
                }
                else
                {
                    this.m_ResultMetricsSummary.TransIndex.Text = Utilities.GetFormattedValue(m_data, "TransIndex");
                }

                // Max Min resAmpvsFreq Values
                this.m_ResultMetricsSummary.MaxVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxSubCF");
                // Max and min come from two separate dictionary entries and are displayed as they
                // are formatted, with no sentinel check.
                this.m_ResultMetricsSummary.MinVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinSubCF");

                // Enabled before the update so the indicator is active again after an invalid pass
                // disabled it; the enum parameter value is cast to LimitTestResult.
                this.m_ResultMetricsSummary.MERTest.Enabled = true;
                PassFailIndicator.Update(
                    m_ResultMetricsSummary.MERTest,
                    (LimitTestResult)m_data.SafeGet<IEnumParameter>("MERTest").Value,
                    m_DisplayTheme);

                // Same enable-then-update sequence as MERTest, using the MaxFlatnessTest
                // parameter.
                this.m_ResultMetricsSummary.MaxFlatnessTest.Enabled = true;
                PassFailIndicator.Update(
                    m_ResultMetricsSummary.MaxFlatnessTest,
                    (LimitTestResult)m_data.SafeGet<IEnumParameter>("MaxFlatnessTest").Value,
                    m_DisplayTheme);

                // Same again for MinFlatnessTest.
                this.m_ResultMetricsSummary.MinFlatnessTest.Enabled = true;
                PassFailIndicator.Update(
                    m_ResultMetricsSummary.MinFlatnessTest,
                    (LimitTestResult)m_data.SafeGet<IEnumParameter>("MinFlatnessTest").Value,
                    m_DisplayTheme);
            }

            // redraw the results
            this.Invalidate();

            // If either annotation flag is false, both borders and all three indicators are
            // hidden, whatever the test results are.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value == false
                || m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value == false)
            {
                // Hides the first border when annotations are off.
                this.m_ResultMetricsSummary.m_Border.Visible = false;
                this.m_ResultMetricsSummary.m_Border1.Visible = false;
                this.m_ResultMetricsSummary.MERTest.Visible = false;
                this.m_ResultMetricsSummary.MaxFlatnessTest.Visible = false;
                this.m_ResultMetricsSummary.MinFlatnessTest.Visible = false;
            }
            else
            {
                // Borders come back whenever both annotation flags are true.
                this.m_ResultMetricsSummary.m_Border.Visible = true;
                this.m_ResultMetricsSummary.m_Border1.Visible = true;
                // An indicator whose test reads Disable stays hidden even with annotations on; any
                // other LimitTestResult shows it.
                this.m_ResultMetricsSummary.MERTest.Visible = (LimitTestResult)m_data.SafeGet<IEnumParameter>("MERTest").Value != LimitTestResult.Disable;
                this.m_ResultMetricsSummary.MaxFlatnessTest.Visible = (LimitTestResult)m_data.SafeGet<IEnumParameter>("MaxFlatnessTest").Value != LimitTestResult.Disable;
                this.m_ResultMetricsSummary.MinFlatnessTest.Visible = (LimitTestResult)m_data.SafeGet<IEnumParameter>("MinFlatnessTest").Value != LimitTestResult.Disable;
            }
        }

        #region Private Member Functions

        // Function to Update The Colors for Results Display
        // Does not perform invalidation, just update colors
        private void UpdateColors()
        {
            // Metrics Control
            this.BackColor = this.m_ResultMetricsSummary.MetricsBackColor;
        }

        #endregion
        /// <summary>
        /// Called after the Dirty Marker property is changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event args, currently EventArgs.Empty</param>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The lambda is posted to the control's thread instead of running inside the event, so
            // the parameter is read when it runs rather than when the event fired.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // Read again at run time, so several quick changes all end on the latest value.
                IBooleanParameter dirtyMarker =
                    m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                // Marker visibility follows the boolean directly: true shows it, false hides it.
                m_ResultMetricsSummary.DirtyMarker.Visible =
                    dirtyMarker.Value;
                // Passing false repaints the summary control without also invalidating its child
                // controls.
                m_ResultMetricsSummary.Invalidate(false);
            }));
        }
    }
}
