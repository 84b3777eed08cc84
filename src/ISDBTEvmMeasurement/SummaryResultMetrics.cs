/*
 * Fills an ISDBTResultMetricsSummary panel with the measurement's numeric results, read as
 * formatted values or raw numbers from the parent measurement's data dictionary. DrawResults
 * rewrites every label each time it is called, showing "---" where a result is missing, NaN or
 * zero. While the control is active, a handler keeps the panel's DirtyMarker in step with the
 * "DirtyMarker" parameter. Callers are expected to call ControlActivate and ControlInactivate in
 * pairs around a period of use, with DrawResults called whenever new results are ready.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Summary description for SummaryResultMetrics.
    /// </summary>
    [DesignerCategory("")]
    public class SummaryResultMetrics : ResultControl
    {
        private IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// Cached once in the constructor from the parent measurement; every lookup in this class
        /// goes through it.
        /// </summary>
        IDataDictionary m_data;
        private ISDBTResultMetricsSummary m_ResultMetricsSummary;

        private System.ComponentModel.IContainer components;

        public SummaryResultMetrics(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            //* required by windows designer for initializationcomponents
            InitializeComponent();

            // InitializeComponent has already created m_ResultMetricsSummary, so it can be set as
            // DefaultMetrics below; the parent must be non-null because its DataDictionary is read
            // next.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            //put the data dictionary to a local variable for quick access
            m_data = m_ParentMeas.DataDictionary;

            // Set the default metrics
            DefaultMetrics = m_ResultMetricsSummary; 
       }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ResultMetricsSummary = new Agilent.SA.Graph.ISDBTResultMetricsSummary();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(880, 714);
            // 
            // m_ResultMetricsSummary
            // 
            this.m_ResultMetricsSummary.AnnotationOn = true;
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(3, 4);
            this.m_ResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.Size = new System.Drawing.Size(880, 710);
            this.m_ResultMetricsSummary.TabIndex = 1;
            this.m_ResultMetricsSummary.Theme = Agilent.SA.Types.Themes.ThemeGlacier;
            // 
            // SummaryResultMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "SummaryResultMetrics";
            this.Size = new System.Drawing.Size(880, 714);
            this.Controls.SetChildIndex(this.m_ResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Event Handlers
        /// <summary>
        /// ControlActivate
        /// </summary>
        public void ControlActivate()
        {
			// Receive notification on change of this parameter
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			// Each call adds one handler, so this should be balanced by ControlInactivate to avoid
			// duplicate updates per change.
			dirtyMarkerParam.AfterValueChanged += dirtyMarker_ValueChanged;
		
            // Take care of anything that needs to be done here if the parameter changed
            // while this control was inactive.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Control Inactivate
        /// </summary>
        public void ControlInactivate()
        {
            // Looks the parameter up again and removes the handler added in ControlActivate.
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			dirtyMarkerParam.AfterValueChanged -= dirtyMarker_ValueChanged;
        }
        #endregion

        public void DrawResults()
        {
            // The three borders are shown only when both ScreenAnnotState and SystemAnnotations
            // are true; if either is false, all three are hidden.
            if (!(((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("ScreenAnnotState")).Value && ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("SystemAnnotations")).Value))
            {
                m_ResultMetricsSummary.m_Border.Visible = false;
                m_ResultMetricsSummary.m_Border1.Visible = false;
                m_ResultMetricsSummary.m_Border2.Visible = false;
            }
            else
            {
                m_ResultMetricsSummary.m_Border.Visible = true;
                m_ResultMetricsSummary.m_Border1.Visible = true;
                m_ResultMetricsSummary.m_Border2.Visible = true;
            }

            // update colors based on metrics colors
            UpdateColors();

            // get access to the results
            m_ResultMetricsSummary.EVMrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVM"));
            // GetFormattedValue returns a string, and the S specifier leaves a string unchanged,
            // so these Format calls only add the surrounding text where there is any.
            m_ResultMetricsSummary.EVMpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVMpk"));
            // The peak position is shown as a sentence such as "at carrier " followed by the
            // formatted EVMpkPos value; the MER, magnitude and phase peaks below use the same
            // pattern.
            m_ResultMetricsSummary.EVMpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "EVMpkPos"));

            // MER
            m_ResultMetricsSummary.MERrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MER"));
            m_ResultMetricsSummary.MERpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MERpk"));
            m_ResultMetricsSummary.MERpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MERpkPos"));

            // magErr
            m_ResultMetricsSummary.MErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagErms"));
            m_ResultMetricsSummary.MEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagEpk"));
            m_ResultMetricsSummary.MEpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MagEpkPos"));

            // phErr
            m_ResultMetricsSummary.PErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PErms"));
            m_ResultMetricsSummary.PEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PEpk"));
            m_ResultMetricsSummary.PEpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "PEpkPos"));

            // Freq Err, Clock Err
            m_ResultMetricsSummary.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
            // Unlike the lines above, these values are assigned directly with no extra text.
            m_ResultMetricsSummary.ClockErrText.Text = Utilities.GetFormattedValue(m_data, "ClockError");

            // IQ Origin Offset
            m_ResultMetricsSummary.QErms.Text = Utilities.GetFormattedValue(m_data, "QE");

            // IQ Amplitude Imbalance
            m_ResultMetricsSummary.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "AIdB");

            // Amplitude Responses (max and min)
            m_ResultMetricsSummary.MaxVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxSubCF");
            m_ResultMetricsSummary.MinVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinSubCF");

            // Channel power is the last value filled in unconditionally; the per-layer rows that
            // follow depend on the radio standard.
            m_ResultMetricsSummary.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");

            // Per-layer values are filled in for every standard except ISDB_T_1_SEG; in that case
            // all six layer labels show "---".
            if (!m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDB_T_1_SEG))
            {
                SAListParameter<float> merlayersinfo = null;
                // The list must exist and hold exactly three entries, one for each of layers A, B
                // and C in index order; Contains is checked first so SafeGet is not called on a
                // missing key, and any other length blanks all six labels.
                if (m_data.Contains("MERvsLayer") && m_data.SafeGet<SAListParameter<float>>("MERvsLayer").Value.Length == 3)
                {
                    merlayersinfo = m_data.SafeGet<SAListParameter<float>>("MERvsLayer");

                    if (!(Double.IsNaN(merlayersinfo.Value[0])))
                    {
                        // Converts MER in dB into an RMS EVM percentage as 10^(-MER/20) x 100. For
                        // example, MER 20 gives 10^-1 x 100 = 10.00, and MER 30 gives about 3.16.
                        double aevm = Math.Pow(10, (-1 * merlayersinfo.Value[0] / 20.0)) * 100;
                        // The float is widened to double before being formatted to two decimals,
                        // so the MER and derived EVM labels use the same format.
                        m_ResultMetricsSummary.AMERrms.Text = ((double)merlayersinfo.Value[0]).ToString("F2");
                        m_ResultMetricsSummary.AEVMrms.Text = (aevm.ToString("F2"));
                    }
                    else
                    {
                        m_ResultMetricsSummary.AMERrms.Text = "---";
                        m_ResultMetricsSummary.AEVMrms.Text = "---";
                    }
                    // Layer B repeats the layer A steps on index 1; a NaN entry blanks only this
                    // layer's pair of labels.
                    if (!(Double.IsNaN(merlayersinfo.Value[1])))
                    {
                        double bevm = Math.Pow(10, (-1 * merlayersinfo.Value[1] / 20.0)) * 100;
                        m_ResultMetricsSummary.BMERrms.Text = ((double)merlayersinfo.Value[1]).ToString("F2");
                        m_ResultMetricsSummary.BEVMrms.Text = (bevm.ToString("F2"));
                    }
                    else
                    {
                        m_ResultMetricsSummary.BMERrms.Text = "---";
                        m_ResultMetricsSummary.BEVMrms.Text = "---";
                    }
                    // Layer C uses index 2 in the same way.
                    if (!(Double.IsNaN(merlayersinfo.Value[2])))
                    {
                        double cevm = Math.Pow(10, (-1 * merlayersinfo.Value[2] / 20.0)) * 100;
                        m_ResultMetricsSummary.CMERrms.Text = ((double)merlayersinfo.Value[2]).ToString("F2");
                        m_ResultMetricsSummary.CEVMrms.Text = (cevm.ToString("F2"));
                    }
                    else
                    {
                        m_ResultMetricsSummary.CMERrms.Text = "---";
                        m_ResultMetricsSummary.CEVMrms.Text = "---";
                    }

                }
                else
                {
                    // A missing list, or one that does not hold three entries, leaves all three
                    // layers blank.
                    m_ResultMetricsSummary.AMERrms.Text = "---";
                    m_ResultMetricsSummary.AEVMrms.Text = "---";
                    m_ResultMetricsSummary.BMERrms.Text = "---";
                    m_ResultMetricsSummary.BEVMrms.Text = "---";
                    m_ResultMetricsSummary.CMERrms.Text = "---";
                    m_ResultMetricsSummary.CEVMrms.Text = "---";
                }
            }
            else
            {
                // Same blanking as above, used when the standard is ISDB_T_1_SEG.
                m_ResultMetricsSummary.AMERrms.Text = "---";
                m_ResultMetricsSummary.AEVMrms.Text = "---";
                m_ResultMetricsSummary.BMERrms.Text = "---";
                m_ResultMetricsSummary.BEVMrms.Text = "---";
                m_ResultMetricsSummary.CMERrms.Text = "---";
                m_ResultMetricsSummary.CEVMrms.Text = "---";
            }

            // The data-carrier pair is always shown, with no zero check like the pilot, TMCC and
            // AC1 rows below have.
            m_ResultMetricsSummary.dataEVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsData");
            m_ResultMetricsSummary.dataMERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsData");

            // A pilot MER of exactly 0 is treated as having no result, and both the pilot EVM and
            // MER labels show "---". Any other value shows both formatted values.
            if (((IParameter<double>)m_data.SafeGet<IDoubleParameter>("MERvsPilot")).Value == 0)
            {
                m_ResultMetricsSummary.pilotEVMrms.Text = "---";
                m_ResultMetricsSummary.pilotMERrms.Text = "---";
            }
            else
            {
                m_ResultMetricsSummary.pilotEVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsPilot");
                m_ResultMetricsSummary.pilotMERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsPilot");
            }
            
            // TMCC follows the same rule: zero MER blanks both labels.
            if (((IParameter<double>)m_data.SafeGet<IDoubleParameter>("MERvsTMCC")).Value == 0)
            {
                m_ResultMetricsSummary.TMCCEVMrms.Text = "---";
                m_ResultMetricsSummary.TMCCMERrms.Text = "---";
            }
            else
            {
                m_ResultMetricsSummary.TMCCEVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsTMCC");
                m_ResultMetricsSummary.TMCCMERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsTMCC");
            }

            // AC1 follows the same rule: zero MER blanks both labels.
            if (((IParameter<double>)m_data.SafeGet<IDoubleParameter>("MERvsAC1")).Value == 0)
            {
                m_ResultMetricsSummary.AC1EVMrms.Text = "---";
                m_ResultMetricsSummary.AC1MERrms.Text = "---";
            }
            else
            {
                m_ResultMetricsSummary.AC1EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsAC1");
                m_ResultMetricsSummary.AC1MERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsAC1");
            }

            // Invalidate the metrics to redraw Metric Markers
            this.Invalidate();
        }

        /// <summary>
        /// Updates the colors in the metric display based on changes the user made to the colors in the metrics properties
        /// </summary>
        private void UpdateColors()
        {
            // The control's background follows the panel's MetricsBackColor property.
            this.BackColor = m_ResultMetricsSummary.MetricsBackColor;
            // This label is always set to Aqua, whatever MetricsAquaColor holds.
            m_ResultMetricsSummary.T_Tsb_Label.ForeColor = Color.Aqua;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued through ControlsHelper.SafeBeginInvoke on this control instead
            // of touching the panel directly, and it runs asynchronously after the handler
            // returns.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // The parameter is read inside the queued delegate, so the marker shows the value
                // current when the delegate runs, not the value current when the event was raised.
                IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_ResultMetricsSummary.DirtyMarker.Visible = ((IParameter<bool>)p).Value;
                // Passing false repaints only the panel itself, not its child controls.
                m_ResultMetricsSummary.Invalidate(false);
            }));
        }
    }
}
