/*
 * Shows the spectral flatness figures under the amplitude-versus-frequency trace: the maximum and
 * minimum values, their carrier positions and a pass/fail indicator for each. DrawResults fills
 * them from the measurement's data dictionary when the Mode parameter's value is 3780. In any
 * other mode it shows placeholders and disables the indicators. Between ControlActivate and
 * ControlInactivate it listens to the DirtyMarker parameter and updates the marker through the
 * control's own thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Controls;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for SpectralFlatnessResultMetrics.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatnessResultMetrics : ResultControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The child display holding the labels and indicators that DrawResults writes; it is
        /// created in InitializeComponent.
        /// </summary>
        private DTMBSpectralFlatnessMetric m_SpecFlatnessMetrics;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
        private IDataDictionary m_data;
        private Themes m_DisplayTheme;

        /// <summary>
        /// InitializeComponent runs first, so the display exists before it becomes DefaultMetrics.
        /// </summary>
        public SpectralFlatnessResultMetrics(IMeasurement parent, DTMBEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;
            DefaultMetrics = m_SpecFlatnessMetrics;
        }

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
            this.m_SpecFlatnessMetrics = new Agilent.SA.Graph.DTMBSpectralFlatnessMetric();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 416);

            this.m_SpecFlatnessMetrics.AnnotationOn = true;
            this.m_SpecFlatnessMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_SpecFlatnessMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_SpecFlatnessMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_SpecFlatnessMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_SpecFlatnessMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_SpecFlatnessMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_SpecFlatnessMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_SpecFlatnessMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_SpecFlatnessMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_SpecFlatnessMetrics.Name = "m_SpecFlatnessMetrics";

            this.m_SpecFlatnessMetrics.Size = new System.Drawing.Size(840, 616);
            this.m_SpecFlatnessMetrics.TabIndex = 1;

            this.m_SpecFlatnessMetrics.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // SpectralFlatnessResultMetrics
            // 
            this.BackColor = SystemColors.ControlText;
            this.Controls.Add(this.m_SpecFlatnessMetrics);
            this.Name = "SpectralFlatnessResultMetrics";
            this.Size = new System.Drawing.Size(840, 416);

            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_SpecFlatnessMetrics, 0);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Runs the handler once right after subscribing, so the marker reflects the current value.
        /// Each call adds one subscription, which one ControlInactivate call removes.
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
            param.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        public void DrawResults()
        {
            //Update Metrics Colors
            UpdateColors();

            // With Mode 3780 the four texts come from the dictionary, and both indicators are
            // enabled and set from their test results. Any other mode writes "---" placeholders
            // and disables both indicators without updating their results.
            if ((int)(m_data.SafeGet<IEnumParameter>("Mode").Value) == 3780)
            {
                m_SpecFlatnessMetrics.MaxVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxSubCF");
                m_SpecFlatnessMetrics.Max_Position.Text = string.Format("Max at carrier {0:S}", Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxPos"));
                m_SpecFlatnessMetrics.MinVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinSubCF");
                m_SpecFlatnessMetrics.Min_Position.Text = string.Format("Min at carrier {0:S}", Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinPos"));

                m_SpecFlatnessMetrics.MaxFlatnessTest.Enabled = true;
                IEnumParameter MaxFlatnessTestParam = m_data.SafeGet<IEnumParameter>("MaxFlatnessTest");
                PassFailIndicator.Update(m_SpecFlatnessMetrics.MaxFlatnessTest, (LimitTestResult)MaxFlatnessTestParam.Value, m_DisplayTheme);

                m_SpecFlatnessMetrics.MinFlatnessTest.Enabled = true;
                IEnumParameter MinFlatnessTestParam = m_data.SafeGet<IEnumParameter>("MinFlatnessTest");
                PassFailIndicator.Update(m_SpecFlatnessMetrics.MinFlatnessTest, (LimitTestResult)MinFlatnessTestParam.Value, m_DisplayTheme);
            }
            else
            {
                m_SpecFlatnessMetrics.MaxVal.Text = "---";
                m_SpecFlatnessMetrics.Max_Position.Text = string.Format("Max at carrier {0:S}", "---");
                m_SpecFlatnessMetrics.MinVal.Text = "---";
                m_SpecFlatnessMetrics.Min_Position.Text = string.Format("Min at carrier {0:S}", "---");

                m_SpecFlatnessMetrics.MaxFlatnessTest.Enabled = false;
                m_SpecFlatnessMetrics.MinFlatnessTest.Enabled = false;
            }
            Invalidate();

            // Each indicator is shown only when both annotation flags are on and its own test
            // result is not Off.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_SpecFlatnessMetrics.MaxFlatnessTest.Visible = (LimitTestResult)m_data.SafeGet<IEnumParameter>("MaxFlatnessTest").Value != LimitTestResult.Off;
                m_SpecFlatnessMetrics.MinFlatnessTest.Visible = (LimitTestResult)m_data.SafeGet<IEnumParameter>("MinFlatnessTest").Value != LimitTestResult.Off;
            }
            else
            {
                m_SpecFlatnessMetrics.MaxFlatnessTest.Visible = false;
                m_SpecFlatnessMetrics.MinFlatnessTest.Visible = false;
            }
        }

        /// <summary>
        /// Queued through SafeBeginInvoke so the display is changed on its own thread. The value is
        /// read inside the delegate, so the latest state is applied.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_SpecFlatnessMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                m_SpecFlatnessMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// Only the background follows the display's metric colors; the label colors stay as they
        /// were set on the display.
        /// </summary>
        private void UpdateColors()
        {
            this.BackColor = m_SpecFlatnessMetrics.MetricsBackColor;
        }
    }
}
