/*
 * Shows spectral flatness results as a graph above a metrics panel. SpectralFlatnessView builds an
 * amplitude-versus-frequency control with its MER readout hidden, plus a
 * SpectralFlatnessResultMetrics panel, and forwards activation, deactivation and drawing to both.
 * The metrics panel reads everything from the measurement's data dictionary. On activation it
 * subscribes to the DirtyMarker parameter and applies its current value at once. On drawing it
 * fills in the max/min flatness values, their carrier positions and the pass/fail labels, or
 * dashes when results are invalid, and then lets the annotation settings decide whether the
 * pass/fail labels show.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Ag = Agilent.SA.Types;
using IData = Agilent.SA.InstInterfaces;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using LimitTestResult = Agilent.SA.Types.LimitTestResult;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Summary description for SpectralFlatnessView.
    /// </summary>
    [DesignerCategory("")]
    public class SpectralFlatnessView : DualHorzResultView
    {
        private System.ComponentModel.IContainer components;
        private AmpvsFreqControl m_SpecFlatControl;
        private SpectralFlatnessResultMetrics m_SpecFlatMetrics;
        
        private IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// The parent references are stored before AssignResultControls, since both child controls
        /// are constructed from them.
        /// </summary>
        public SpectralFlatnessView(IMeasurement parent, CMMBEvmViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            this.AssignResultControls();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // SpectralFlatnessView
            // 
            this.BackColor = SystemColors.Control;
            this.Name = "SpectralFlatnessView";
            this.Dock = DockStyle.Fill;
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        #region Implement ResultNotifier Templates
        protected override void Activate()
        {
            base.Activate();
            m_SpecFlatControl.ControlActivate();
            m_SpecFlatMetrics.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_SpecFlatControl.ControlInactivate();
            m_SpecFlatMetrics.ControlInactivate();
        }
        #endregion

        private void AssignResultControls()
        {
            m_SpecFlatControl = new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_SpecFlatMetrics = new SpectralFlatnessResultMetrics(m_ParentMeas, m_ParentDisplay);

            // The flatness view shows only amplitude, so the graph's MER label, value and unit are
            // hidden before it is placed in the layout.
            m_SpecFlatControl.AmpVsCarrierGraph.MerLabel.Visible = false;
            m_SpecFlatControl.AmpVsCarrierGraph.MerValue.Visible = false;
            m_SpecFlatControl.AmpVsCarrierGraph.MerUnit.Visible = false;

            this.TopResult = m_SpecFlatControl;
            this.BottomResult = m_SpecFlatMetrics;

            // set base class props to graph window type
            this.CurrentWindow = m_SpecFlatControl;
        }

        public void DrawResults()
        {
            this.DrawResults(true);
        }

        /// <summary>
        /// When refresh is false nothing is redrawn. The graph is drawn before the metrics.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // Update results only when Enable is set to true.
            if (refresh)
            {
                m_SpecFlatControl.DrawResults();
                m_SpecFlatMetrics.DrawResults();
            }
        }

        /// <summary>
        /// The cast applies before the subtraction, so selected window 1 gives the enum member with
        /// value 0.
        /// </summary>
        public SpectralFlatnessWindowTypeEnum WindowFocus
        {
            get{return (SpectralFlatnessWindowTypeEnum)this.SelectedWindow-1;}
        }

        public AmpvsFreqControl SpecFlatControl
        {
            get
            {
                return m_SpecFlatControl;
            }
        }

        public SpectralFlatnessResultMetrics SpecFlatMetrics
        {
            get
            {
                return m_SpecFlatMetrics;
            }
        }
    }
    /// <summary>
    /// Summary description for SpectralFlatnessResultMetrics.
    /// </summary>
    [DesignerCategory("")]
    public class SpectralFlatnessResultMetrics : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;
        private DTVSpectralFlatnessMetric m_SpecFlatnessMetrics;
        private IData.IDataDictionary  m_data;
        /// <summary>
        /// This theme is passed to PassFailIndicator to choose the pass/fail colours.
        /// </summary>
        private Ag.Themes m_DisplayTheme;

        /// <summary>
        /// InitializeComponent creates m_SpecFlatnessMetrics, so it must run before DefaultMetrics
        /// is assigned. The explicit cast to IDataContainer throws InvalidCastException for a
        /// measurement that does not implement it.
        /// </summary>
        public SpectralFlatnessResultMetrics(IMeasurement parent, CMMBEvmViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            m_ParentMeas = parent;
			m_ParentDisplay = display;
            m_data = ((IData.IDataContainer)m_ParentMeas).DataDictionary;
            DefaultMetrics = m_SpecFlatnessMetrics;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// The panel and the metrics control are both sized 840 by 616. The two SetChildIndex calls
		/// leave the border at index 0, in front of the metrics control at index 1.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_SpecFlatnessMetrics = new Agilent.SA.Graph.DTVSpectralFlatnessMetric();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_SpecFlatnessMetrics
            // 
            this.m_SpecFlatnessMetrics.AnnotationOn = true;
            this.m_SpecFlatnessMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_SpecFlatnessMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_SpecFlatnessMetrics.Location = new System.Drawing.Point(3, 3);
            this.m_SpecFlatnessMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_SpecFlatnessMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_SpecFlatnessMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_SpecFlatnessMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_SpecFlatnessMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_SpecFlatnessMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_SpecFlatnessMetrics.Name = "m_SpecFlatnessMetrics";
            this.m_SpecFlatnessMetrics.Size = new System.Drawing.Size(840, 616);
            this.m_SpecFlatnessMetrics.TabIndex = 1;
            this.m_SpecFlatnessMetrics.Theme = Agilent.SA.Types.Themes.Blue;
            // 
            // SpectralFlatnessResultMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_SpecFlatnessMetrics);
            this.Name = "SpectralFlatnessResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_SpecFlatnessMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}

        
        /// <summary>
        /// The handler is subscribed first and then invoked once, so the marker shows the current
        /// value immediately and also follows later changes. Each call adds one more subscription,
        /// so every activation needs a matching ControlInactivate.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            p.AfterValueChanged += this.dirtyMarker_ValueChanged;
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removes the handler that ControlActivate added, so a deactivated panel stops
            // reacting to marker changes.
            p.AfterValueChanged -= this.dirtyMarker_ValueChanged;
        }
        
        /// <summary>
        /// Results count as invalid when InvalidLCH is set, or when the EVM type is BCC and no
        /// frame sync was found. Because &amp;&amp; binds tighter than ||, the frame sync check
        /// applies only to BCC.
        /// </summary>
        public void DrawResults()
        {
            //Update Max / Min metric data
            if ((bool)m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value ||
                    m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.BCC) &&
                                            (!(bool)m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
            {
                //We have an invalid spec mask, blank the metrics
                m_SpecFlatnessMetrics.MaxVal.Text = "---";
                m_SpecFlatnessMetrics.Max_Position.Text = "---";
                m_SpecFlatnessMetrics.MinVal.Text = "---";
                m_SpecFlatnessMetrics.Min_Position.Text = "---";
                // Disabling the pass/fail labels does not hide them; visibility is decided
                // separately by the annotation check below.
                m_SpecFlatnessMetrics.MaxFlatnessTest.Enabled = false;
                m_SpecFlatnessMetrics.MinFlatnessTest.Enabled = false;
            }

            else
            {
                // GetFormattedValue returns an empty string when a key is absent, so a missing
                // result shows as blank text instead of throwing.
                m_SpecFlatnessMetrics.MaxVal.Text = 
                    Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxSubCF");
                m_SpecFlatnessMetrics.Max_Position.Text = 
                    String.Format("Max at carrier {0:S}", Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxPos"));
                m_SpecFlatnessMetrics.MinVal.Text = 
                    Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinSubCF");
                m_SpecFlatnessMetrics.Min_Position.Text = 
                    String.Format("Min at carrier {0:S}", Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinPos"));

                m_SpecFlatnessMetrics.MaxFlatnessTest.Enabled = true;

                // The stored enum value is cast to LimitTestResult. Any value other than Pass,
                // Fail or Disable makes PassFailIndicator.Update throw ApplicationException.
                IEnumParameter maxFlatnessTest = m_data.SafeGet<IEnumParameter>("MaxFlatnessTest");
                PassFailIndicator.Update(m_SpecFlatnessMetrics.MaxFlatnessTest, (LimitTestResult)maxFlatnessTest.Value, m_DisplayTheme);
                m_SpecFlatnessMetrics.MinFlatnessTest.Enabled = true;
                IEnumParameter minFlatnessTest = m_data.SafeGet<IEnumParameter>("MinFlatnessTest");
                PassFailIndicator.Update(m_SpecFlatnessMetrics.MinFlatnessTest, (LimitTestResult)minFlatnessTest.Value, m_DisplayTheme);
            }

            // The pass/fail labels are shown only when screen annotation and system annotations
            // are both on. This step runs after the validity branch, so its visibility setting
            // overrides the one Update made, including the hidden state set for a Disable result.
            if (!(bool)m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                                (!(bool)m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value))
            {
                m_SpecFlatnessMetrics.MaxFlatnessTest.Visible = false;
                m_SpecFlatnessMetrics.MinFlatnessTest.Visible = false;
            }
            else
            {
                m_SpecFlatnessMetrics.MaxFlatnessTest.Visible = true;
                m_SpecFlatnessMetrics.MinFlatnessTest.Visible = true;
            }
        }

        /// <summary>
        /// The update is queued onto the control's thread through SafeBeginInvoke. The delegate
        /// reads the parameter when it runs, so the marker reflects the value at that moment rather
        /// than when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke( (MethodInvoker) delegate()
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_SpecFlatnessMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                // Passing false to Invalidate repaints the metrics control without invalidating
                // its child controls.
                m_SpecFlatnessMetrics.Invalidate(false);
            });
        }
    }
}
