/*
 * Shows modulation-quality metrics for one selected PLP of a DVB-T2 EVM measurement in a
 * DTVEvmQuadNumeric panel, with a label naming the PLP ID in front of it. DrawResults reads
 * PLPIndex to pick one entry from per-PLP float vectors (MER, EVM, magnitude and phase error, rms
 * and peak) and formats each with two decimals. The QE and AI values come through
 * Utilities.GetFormattedValue. Unusable data shows as "---". ControlActivate and ControlInactivate
 * attach and detach a DirtyMarker handler that drives the panel's dirty marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.ArrayExtensions;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Result pane that pairs the metrics panel with a PLP label. DefaultMetrics, set in the
    /// constructor, is where UpdateColors reads the label background from.
    /// </summary>
    [DesignerCategory("")] // Prevents design-time surface getting AMB
    public class QuadResultMetrics : Agilent.SA.Application.Controls.ResultControl
    {
        #region Constructor+Initialize ---------------------------------------

        public QuadResultMetrics(Agilent.SA.Application.IMeasurement parent, T2EVMViewContainer display)
        {
            // Runs first so that m_QuadResultMetrics exists before it becomes DefaultMetrics.
            InitializeComponent();

            // Kept as the IMeasurement interface; this pane needs only its DataDictionary.
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            DefaultMetrics = m_QuadResultMetrics;

        }

        private void InitializeComponent()
        {
            this.m_QuadResultMetrics = new Agilent.SA.Graph.DTVEvmQuadNumeric();
            this.m_currPLP = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // m_QuadResultMetrics
            //
            this.m_QuadResultMetrics.AnnotationOn = true;
            this.m_QuadResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_QuadResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_QuadResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_QuadResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_QuadResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_QuadResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_QuadResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_QuadResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_QuadResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_QuadResultMetrics.EVM_label.Text = "EVM (Data):";
            this.m_QuadResultMetrics.MER_label.Text = "MER (Data):";
            this.m_QuadResultMetrics.ME_label.Text = "Mag Err (Data):";
            this.m_QuadResultMetrics.PE_label.Text = "Phase Err (Data):";
            this.m_QuadResultMetrics.Name = "m_QuadResultMetrics";
            this.m_QuadResultMetrics.Size = new System.Drawing.Size(840, 616);
            this.m_QuadResultMetrics.TabIndex = 1;
            this.m_QuadResultMetrics.Theme = Agilent.SA.Types.Themes.Default;
            //
            // m_currPLP
            //
            this.m_currPLP.BackColor = System.Drawing.Color.Transparent;
            this.m_currPLP.Dock = System.Windows.Forms.DockStyle.None;
            this.m_currPLP.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_currPLP.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_currPLP.Location = new System.Drawing.Point(10, 10);
            this.m_currPLP.Name = "m_currPLP";
            this.m_currPLP.Size = new System.Drawing.Size(500, 25);
            this.m_currPLP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_currPLP.TabIndex = 9;
            this.m_currPLP.Text = "PLP";
            //
            // CompleteControl
            //
            Controls.Add(m_QuadResultMetrics);
            Controls.Add(m_currPLP);
            Name = "PeakMetrics";
            Controls.SetChildIndex(_border, 0);
            Controls.SetChildIndex(m_QuadResultMetrics, 0);
            Controls.SetChildIndex(m_currPLP, 0);
            ResumeLayout(false);
        }


        #endregion ------------------------------------------------------------

        /// <summary>
        /// Releases the components container only on an explicit dispose; the base call always
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region IResultControl methods ---------------------------------------
        /// <summary>
        /// Subscribes, then syncs the dirty marker at once. It must be paired with
        /// ControlInactivate so that repeated activations do not stack handlers.
        /// </summary>
        public void ControlActivate()
        {
            var dirtyMarkerPara = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarkerPara.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            var dirtyMarkerPara = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarkerPara.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Refreshes the label, border and metrics from the data dictionary, then requests a
        /// repaint. Fields skipped by a branch below keep their earlier text.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();
            // PLPIndex is a position in the per-PLP vectors, while the label shows PLPID, a
            // separate parameter; for example, index 1 may carry ID 5.
            int val = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("PLPIndex").Value;
            m_currPLP.Text = "PLP ID - " + m_data.SafeGet<Keysight.SA.Data.IIntParameter>("PLPID").Value.ToString();

            // The border is shown only when both annotation parameters are true.
            if ((!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value) || (!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value))
            {
                m_QuadResultMetrics.m_Border.Visible = false;
            }
            else
            {
                m_QuadResultMetrics.m_Border.Visible = true;
            }

            // Metrics are blanked only when auto tune is on and the L1 decode has failed together.
            // A decode error without auto tune still goes to the else branch.
            if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DVB-T2 Auto Tune Flag").Value && m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("L1DecodeErrFlag").Value)
            {
                m_QuadResultMetrics.MERrms.Text = "---";
                m_QuadResultMetrics.MERpeak.Text = "---";
                m_QuadResultMetrics.EVMrms.Text = "---";
                m_QuadResultMetrics.EVMpeak.Text = "---";
                m_QuadResultMetrics.MErms.Text = "---";
                m_QuadResultMetrics.MEpk.Text = "---";
                m_QuadResultMetrics.PErms.Text = "---";
                m_QuadResultMetrics.PEpk.Text = "---";
                m_QuadResultMetrics.QErms.Text = "---";
                m_QuadResultMetrics.AIrmsdB.Text = "---";

            }
            else
            {

                // Per-PLP values are read only when both the rotation list and DataMERV have
                // exactly PLP Num entries. Otherwise the rms and peak fields keep their previous
                // text.
                if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<bool>>("Vector-PLP Rotation").Value.Length == m_data.SafeGet<Keysight.SA.Data.IIntParameter>("PLP Num").Value && m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataMERV").Value.Length == m_data.SafeGet<Keysight.SA.Data.IIntParameter>("PLP Num").Value)
                {


                    // A vector entry of -999.0 is shown as "---" instead of a number. For example,
                    // with DataMERV [31.57, -999.0], val 0 shows "31.57" and val 1 shows "---".
                    if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataMERV").Value[val] == -999.0)
                    {
                        m_QuadResultMetrics.MERrms.Text = "---";
                    }
                    else
                    {
                        m_QuadResultMetrics.MERrms.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataMERV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                    }
                    if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataEVMV").Value[val] == -999.0)
                    {
                        m_QuadResultMetrics.EVMrms.Text = "---";
                    }
                    else
                    {
                        m_QuadResultMetrics.EVMrms.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataEVMV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                    }

                    if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataMagEV").Value[val] == -999.0)
                    {
                        m_QuadResultMetrics.MErms.Text = "---";
                    }
                    else
                    {
                        m_QuadResultMetrics.MErms.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataMagEV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                    }

                    if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataPEV").Value[val] == -999.0)
                    {
                        m_QuadResultMetrics.PErms.Text = "---";
                    }
                    else
                    {
                        m_QuadResultMetrics.PErms.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataPEV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                    }

                    // When rotation is set for the selected PLP, the four peak fields show "---".
                    // Otherwise they are read from the Peak vectors at the same index.
                    if (m_data.SafeGet<Keysight.SA.Data.SAListParameter<bool>>("Vector-PLP Rotation").Value[val])
                    {
                        m_QuadResultMetrics.MERpeak.Text = "---";
                        m_QuadResultMetrics.EVMpeak.Text = "---";
                        m_QuadResultMetrics.MEpk.Text = "---";
                        m_QuadResultMetrics.PEpk.Text = "---";
                    }
                    else
                    {
                        m_QuadResultMetrics.MERpeak.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataPeakMERV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                        m_QuadResultMetrics.EVMpeak.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataPeakEVMV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                        m_QuadResultMetrics.MEpk.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataPeakMagEV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                        m_QuadResultMetrics.PEpk.Text = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("DataPeakPEV").Value[val].ToString("F2", CultureInfo.CurrentCulture);
                    }
                }
                // QE and AI are blanked when the transmission mode is MISO but MISOMode is
                // NONMISO; any other combination shows the formatted values. This check runs even
                // when the length check above failed.
                if (((StateFactoryDigitalVideoModeSetup.enumT2TransMode)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Transmission Mode").Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) && ((MISOModeEnum)(m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("MISOMode").Value)).Equals(MISOModeEnum.NONMISO))
                {
                    m_QuadResultMetrics.QErms.Text = "---";

                    m_QuadResultMetrics.AIrmsdB.Text = "---";
                }
                else
                {
                    m_QuadResultMetrics.QErms.Text = Utilities.GetFormattedValue(m_data, "QE");

                    m_QuadResultMetrics.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "AIdB");
                }
            }

            Invalidate();
            // These four panel fields are hidden on every draw; nothing in this pane shows them.
            m_QuadResultMetrics.SegLayerIndex.Visible = false;
            m_QuadResultMetrics.MERTest.Visible = false;
            m_QuadResultMetrics.TimingSkew_label.Visible = false;
            m_QuadResultMetrics.TimingSkew.Visible = false;
            if ((!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value) || (!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value))
            {
                m_QuadResultMetrics.m_Border.Visible = false;
            }
            else
            {
                m_QuadResultMetrics.m_Border.Visible = true;
            }

        }
        #endregion IResultControl methods
        #region Event handlers -----------------------------------------------
        /// <summary>
        /// Re-reads DirtyMarker inside the delegate posted through ControlsHelper.SafeBeginInvoke,
        /// so the marker follows the value current when the delegate runs. Invalidate(false)
        /// repaints the panel without its child controls.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                var dirtyMarkerPara = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                m_QuadResultMetrics.DirtyMarker.Visible = dirtyMarkerPara.Value;
                m_QuadResultMetrics.Invalidate(false);
            }
            ));
        }
        #endregion Event handlers

        #region Private methods ----------------------------------------------

        /// <summary>
        /// Also drives the PLP label. The label follows the same annotation flags as the border,
        /// takes its background from DefaultMetrics and picks a contrasting text color.
        /// </summary>
        private void UpdateColors()
        {
            BackColor = m_QuadResultMetrics.MetricsBackColor;
            if ((!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value) || (!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value))
            {
                m_currPLP.Visible = false;
            }
            else
            {
                m_currPLP.Visible = true;
            }
            m_currPLP.BackColor = DefaultMetrics.BackColor;
            // Compares ARGB values rather than Color instances, because Color equality also
            // compares names, so a black set as a named or system color would not match. A black
            // background gives white text, and any other background gives black text.
            if (m_currPLP.BackColor.ToArgb() == System.Drawing.Color.Black.ToArgb())
            {
                m_currPLP.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                m_currPLP.ForeColor = System.Drawing.Color.Black;
            }
        }


        #endregion Private methods

        #region Private Data -------------------------------------------------
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The metrics panel; it is also DefaultMetrics once the constructor has run.
        /// </summary>
        private Agilent.SA.Graph.DTVEvmQuadNumeric m_QuadResultMetrics;
        /// <summary>
        /// Label showing "PLP ID - n". InitializeComponent moves it to child index 0 last, so it is
        /// drawn in front of the panel.
        /// </summary>
        private System.Windows.Forms.Label m_currPLP;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private T2EVMViewContainer m_ParentDisplay;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        #endregion --------------------------------------------------

    }
}
