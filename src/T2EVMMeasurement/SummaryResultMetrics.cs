/*
 * Shows DVB-T2 summary metrics as text fields of a DVBT2ResultMetricsSummary graph, filled from
 * named results in the measurement's data dictionary. DrawResults sets border visibility from two
 * annotation flags and copies the background colour. It then picks one of three branches: every
 * field dashed after an auto-tune L1 decode error, a reduced set for LITE transmission with MISO
 * set to Both, or the full set otherwise. ControlActivate and ControlInactivate add and remove a
 * handler on the DirtyMarker parameter, which toggles the marker's visibility through a queued
 * call. Every value is read by string key through SafeGet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    [DesignerCategory("")]
    public class SummaryResultMetrics : Agilent.SA.Application.Controls.ResultControl
    {
        #region Class Members

        IMeasurement m_ParentMeas;

        private T2EVMViewContainer m_ParentDisplay;

        /// <summary>
        /// Cached from the parent measurement once in the constructor; if the parent later exposed
        /// a different dictionary, this control would keep reading the old one.
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// The graph control that owns every text field, border and dirty marker written below; it
        /// is created in InitializeComponent and also assigned to DefaultMetrics.
        /// </summary>
        private Agilent.SA.Graph.DVBT2ResultMetricsSummary m_ResultMetricsSummary;

        #endregion

        #region Constructors

        public SummaryResultMetrics(IMeasurement parent, T2EVMViewContainer display)
        {
            // InitializeComponent must run first so m_ResultMetricsSummary exists before it is
            // assigned to DefaultMetrics; parent is dereferenced for its DataDictionary, so a null
            // parent throws here.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;
            DefaultMetrics = m_ResultMetricsSummary;
        }

        #endregion

        #region Windows Designer Code

        /// <summary>
        /// The closing SetChildIndex calls each move a control to index 0, the front of the
        /// z-order; the border is moved last, so it ends up in front of the metrics graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ResultMetricsSummary = new Agilent.SA.Graph.DVBT2ResultMetricsSummary();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);
            this.m_ResultMetricsSummary.AnnotationOn = true;
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(3, 3);
            this.m_ResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;

            this.m_ResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.Size = new System.Drawing.Size(840, 640);
            this.m_ResultMetricsSummary.TabIndex = 1;
            this.m_ResultMetricsSummary.Theme = Agilent.SA.Types.Themes.DAGravityRt;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "SummaryResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_ResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        public void ControlActivate()
        {
            // Subscribes to DirtyMarker, then runs the handler once with empty args, so the marker
            // shows the current value at once instead of waiting for the next change.
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            p.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removing a newly created delegate works because delegate equality compares target
            // and method. Each call undoes one ControlActivate, so the two calls are expected to
            // alternate; otherwise extra subscriptions remain and the handler runs once per
            // subscription.
            p.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        public void DrawResults()
        {
            // Borders are shown only when ScreenAnnotState and SystemAnnotations are both true;
            // either one false hides both borders.
            if ((m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value == false) || (m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value == false))
            {
                m_ResultMetricsSummary.m_Border.Visible = false;
                m_ResultMetricsSummary.m_Border1.Visible = false;
            }
            else
            {
                m_ResultMetricsSummary.m_Border.Visible = true;
                m_ResultMetricsSummary.m_Border1.Visible = true;
            }
            // Copies the graph's MetricsBackColor onto this control on every redraw, so a change
            // to that colour shows at the next DrawResults.
            UpdateColors();
            // First branch: when auto-tune is on and L1 decoding failed, no result is shown and
            // every field, TrigDelay included, gets dashes. Because this test comes first, the
            // LITE and MISO check below is never reached in that case.
            if ((m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true) && (m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value == true))
            {
                m_ResultMetricsSummary.EVMrms.Text = "---";
                m_ResultMetricsSummary.MERrms.Text = "---";
                m_ResultMetricsSummary.MErms.Text = "---";
                m_ResultMetricsSummary.PErms.Text = "---";
                m_ResultMetricsSummary.EVMpk.Text = "---";
                m_ResultMetricsSummary.MERpk.Text = "---";
                m_ResultMetricsSummary.MEpk.Text = "---";
                m_ResultMetricsSummary.PEpk.Text = "---";
                m_ResultMetricsSummary.FErms.Text = "---";
                m_ResultMetricsSummary.EVMpk_Position.Text = "---";
                m_ResultMetricsSummary.MERpk_Position.Text = "---";
                m_ResultMetricsSummary.MEpk_Position.Text = "---";
                m_ResultMetricsSummary.PEpk_Position.Text = "---";
                m_ResultMetricsSummary.QErms.Text = "---";
                m_ResultMetricsSummary.AIrmsdB.Text = "---";
                m_ResultMetricsSummary.TSkew.Text = "---";
                m_ResultMetricsSummary.EVMData.Text = "---";
                m_ResultMetricsSummary.EVML1Pre.Text = "---";
                m_ResultMetricsSummary.EVML1Post.Text = "---";
                m_ResultMetricsSummary.EVMContPilot.Text = "---";
                m_ResultMetricsSummary.EVMScatPilot.Text = "---";
                m_ResultMetricsSummary.MERData.Text = "---";
                m_ResultMetricsSummary.MERL1Pre.Text = "---";
                m_ResultMetricsSummary.MERL1Post.Text = "---";
                m_ResultMetricsSummary.MERContPilot.Text = "---";
                m_ResultMetricsSummary.MERScatPilot.Text = "---";
                m_ResultMetricsSummary.channelPower.Text = "---"; 
                m_ResultMetricsSummary.ClkErr.Text = "---";
                m_ResultMetricsSummary.EVMP2Pilot.Text = "---";
                m_ResultMetricsSummary.MERP2Pilot.Text = "---";
                m_ResultMetricsSummary.EVMFCPilot.Text = "---";
                m_ResultMetricsSummary.MERFCPilot.Text = "---";
                m_ResultMetricsSummary.TrigDelay.Text = "---";
            }
            else if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.LITE) &&
            m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Both))
            {
            // Second branch, LITE transmission with MISO set to Both. Only frequency error, data
            // and L1 pre and post EVM and MER, channel power, clock error and trigger delay are
            // shown. The RMS and peak errors, their positions, QE, AI, skew and all pilot fields
            // are dashed.
            m_ResultMetricsSummary.EVMrms.Text = "---";
                m_ResultMetricsSummary.MERrms.Text = "---";
                m_ResultMetricsSummary.MErms.Text = "---";
                m_ResultMetricsSummary.PErms.Text = "---";
                m_ResultMetricsSummary.EVMpk.Text = "---";
                m_ResultMetricsSummary.MERpk.Text = "---";
                m_ResultMetricsSummary.MEpk.Text = "---";
                m_ResultMetricsSummary.PEpk.Text = "---";
                m_ResultMetricsSummary.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
                m_ResultMetricsSummary.EVMpk_Position.Text = "---";
                m_ResultMetricsSummary.MERpk_Position.Text = "---";
                m_ResultMetricsSummary.MEpk_Position.Text = "---";
                m_ResultMetricsSummary.PEpk_Position.Text = "---";
                m_ResultMetricsSummary.QErms.Text = "---";
                m_ResultMetricsSummary.AIrmsdB.Text = "---";
                m_ResultMetricsSummary.TSkew.Text = "---";
                m_ResultMetricsSummary.EVMData.Text = Utilities.GetFormattedValue(m_data, "DataEVM");
                m_ResultMetricsSummary.EVML1Pre.Text = Utilities.GetFormattedValue(m_data, "L1PreEVM");
                m_ResultMetricsSummary.EVML1Post.Text = Utilities.GetFormattedValue(m_data, "L1PostEVM");
                m_ResultMetricsSummary.EVMContPilot.Text = "---";
                m_ResultMetricsSummary.EVMScatPilot.Text = "---";
                m_ResultMetricsSummary.MERData.Text = Utilities.GetFormattedValue(m_data, "DataMER");
                m_ResultMetricsSummary.MERL1Pre.Text = Utilities.GetFormattedValue(m_data, "L1PreMER");
                m_ResultMetricsSummary.MERL1Post.Text = Utilities.GetFormattedValue(m_data, "L1PostMER");
                m_ResultMetricsSummary.MERContPilot.Text = "---";
                m_ResultMetricsSummary.MERScatPilot.Text = "---";
                m_ResultMetricsSummary.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");
                // ClkErr is set here and in the full-results branch and dashed in the
                // decode-error branch.
                m_ResultMetricsSummary.ClkErr.Text = Utilities.GetFormattedValue(m_data, "ClockErr");
                m_ResultMetricsSummary.EVMP2Pilot.Text = "---";
                m_ResultMetricsSummary.MERP2Pilot.Text = "---";
                m_ResultMetricsSummary.EVMFCPilot.Text = "---";
                m_ResultMetricsSummary.MERFCPilot.Text = "---";

                // A TrigDelayNAvg value of -999 is treated as no result and dashes the field;
                // otherwise the separate TrigDelay key is formatted, so the test and the displayed
                // value come from different keys.
                if (m_data.SafeGet<IDoubleParameter>("TrigDelayNAvg").Value == -999)
                {
                    m_ResultMetricsSummary.TrigDelay.Text = "---";
                }
                else
                {
                    m_ResultMetricsSummary.TrigDelay.Text = Utilities.GetFormattedValue(m_data, "TrigDelay");
                }
            }
            else
            {
                // Third branch, the full set. For example, with auto-tune off the first test fails
                // even if L1DecodeErrFlag is true, and a non-LITE mode fails the second test, so
                // both cases land here.
                m_ResultMetricsSummary.EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVM");
                m_ResultMetricsSummary.MERrms.Text = Utilities.GetFormattedValue(m_data, "MER");
                m_ResultMetricsSummary.MErms.Text = Utilities.GetFormattedValue(m_data, "MagErr");
                m_ResultMetricsSummary.PErms.Text = Utilities.GetFormattedValue(m_data, "PErr");
                m_ResultMetricsSummary.EVMpk.Text = Utilities.GetFormattedValue(m_data, "EVMpk");
                m_ResultMetricsSummary.MERpk.Text = Utilities.GetFormattedValue(m_data, "MERpk");
                m_ResultMetricsSummary.MEpk.Text = Utilities.GetFormattedValue(m_data, "MagErrPk");
                m_ResultMetricsSummary.PEpk.Text = Utilities.GetFormattedValue(m_data, "PErrPk");
                m_ResultMetricsSummary.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
                // The S specifier on a string argument changes nothing, so if GetFormattedValue
                // returns 1234 for EVMpkPos the label reads at carrier 1234; the other three peak
                // positions follow the same pattern.
                m_ResultMetricsSummary.EVMpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "EVMpkPos"));
                m_ResultMetricsSummary.MERpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MERpkPos"));
                m_ResultMetricsSummary.MEpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "MagErrPkPos"));
                m_ResultMetricsSummary.PEpk_Position.Text = String.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "PErrPkPos"));
                m_ResultMetricsSummary.QErms.Text = Utilities.GetFormattedValue(m_data, "QE");
                m_ResultMetricsSummary.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "AIdB");
                m_ResultMetricsSummary.TSkew.Text = Utilities.GetFormattedValue(m_data, "TimingSkew");
                m_ResultMetricsSummary.EVMData.Text = Utilities.GetFormattedValue(m_data, "DataEVM");
                m_ResultMetricsSummary.EVML1Pre.Text = Utilities.GetFormattedValue(m_data, "L1PreEVM");
                m_ResultMetricsSummary.EVML1Post.Text = Utilities.GetFormattedValue(m_data, "L1PostEVM");
                m_ResultMetricsSummary.EVMContPilot.Text = Utilities.GetFormattedValue(m_data, "CPEVM");
                m_ResultMetricsSummary.EVMScatPilot.Text = Utilities.GetFormattedValue(m_data, "SPEVM");
                m_ResultMetricsSummary.MERData.Text = Utilities.GetFormattedValue(m_data, "DataMER");
                m_ResultMetricsSummary.MERL1Pre.Text = Utilities.GetFormattedValue(m_data, "L1PreMER");
                m_ResultMetricsSummary.MERL1Post.Text = Utilities.GetFormattedValue(m_data, "L1PostMER");
                m_ResultMetricsSummary.MERContPilot.Text = Utilities.GetFormattedValue(m_data, "CPMER");
                m_ResultMetricsSummary.MERScatPilot.Text = Utilities.GetFormattedValue(m_data, "SPMER");
                m_ResultMetricsSummary.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower"); 
                m_ResultMetricsSummary.ClkErr.Text = Utilities.GetFormattedValue(m_data, "ClockErr");

                // The enum's integer value is compared directly with 16384 and 32768. For those
                // two sizes, P2 pilot results appear only when BlindEqualizationFlag is true; for
                // any other size, such as 8192, they are always shown.
                if ((int)m_data.SafeGet<IEnumParameter>("FFTSize").Value == 16384 || (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value == 32768)
                {
                    if (m_data.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value == true)
                    {
                        m_ResultMetricsSummary.EVMP2Pilot.Text = Utilities.GetFormattedValue(m_data, "P2PilotEVM");
                        m_ResultMetricsSummary.MERP2Pilot.Text = Utilities.GetFormattedValue(m_data, "P2PilotMER");
                    }
                    else
                    {
                        m_ResultMetricsSummary.EVMP2Pilot.Text = "---";
                        m_ResultMetricsSummary.MERP2Pilot.Text = "---";
                    }
                }
                else
                {
                    m_ResultMetricsSummary.EVMP2Pilot.Text = Utilities.GetFormattedValue(m_data, "P2PilotEVM");
                    m_ResultMetricsSummary.MERP2Pilot.Text = Utilities.GetFormattedValue(m_data, "P2PilotMER");
                }

                // Only FCPEVM is tested for -999, yet both the EVM and MER FC pilot fields follow
                // that single test.
                if (m_data.SafeGet<IDoubleParameter>("FCPEVM").Value == -999)
                {
                    m_ResultMetricsSummary.EVMFCPilot.Text = "---";
                    m_ResultMetricsSummary.MERFCPilot.Text = "---";
                }
                else
                {
                    m_ResultMetricsSummary.EVMFCPilot.Text = Utilities.GetFormattedValue(m_data, "FCPEVM");
                    m_ResultMetricsSummary.MERFCPilot.Text = Utilities.GetFormattedValue(m_data, "FCPMER");
                }

                // This repeats the TrigDelayNAvg test from the LITE branch, because each branch
                // sets every field on its own.
                if (m_data.SafeGet<IDoubleParameter>("TrigDelayNAvg").Value == -999)
                {
                    m_ResultMetricsSummary.TrigDelay.Text = "---";
                }
                else
                {
                    m_ResultMetricsSummary.TrigDelay.Text = Utilities.GetFormattedValue(m_data, "TrigDelay");
                }
            }

            // Repaints this control once all text has been set, so the new values appear without
            // waiting for some other repaint.
            Invalidate();
        }

        private void UpdateColors()
        {
            // Reads the colour from the graph, so any part of this control the graph does not
            // cover matches the graph's background.
            this.BackColor = m_ResultMetricsSummary.MetricsBackColor;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued through ControlsHelper.SafeBeginInvoke rather than run inline.
            // The parameter is read inside the delegate, so the marker reflects the value when the
            // queued call runs, not the value at the moment of the event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_ResultMetricsSummary.DirtyMarker.Visible = p.Value;
                // Invalidate(false) repaints the graph without invalidating its child controls.
                m_ResultMetricsSummary.Invalidate(false);
            }));
        }
    }
}
