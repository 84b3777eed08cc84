/*
 * Shows the CMMB EVM and MER numeric results in a DTVEvmQuadNumeric panel hosted on a
 * ResultControl. It follows the same lifecycle as the LCH table control: the constructor caches
 * the data dictionary, and ControlActivate and ControlInactivate attach and detach the
 * dirty-marker handler. DrawResults refreshes the colors, then fills each text field either with
 * "---" or with a formatted value from the dictionary, and updates the MER pass/fail indicator.
 * Last, it sets the visibility of the border, the indicator and the timing skew fields from the
 * annotation flags.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]
    public class QuadNumericControl : ResultControl
    {
        #region Private members

        private System.ComponentModel.IContainer components;
        private DTVEvmQuadNumeric m_PeakMetrics;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;
        private IDataDictionary m_data;
        private Themes m_DisplayTheme;
        #endregion
        #region Public Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public QuadNumericControl(Agilent.SA.Application.IMeasurement parent, CMMBEvmViewContainer display)
        {
            this.InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // All later parameter reads in DrawResults and the handler go through this cached
            // dictionary.
            m_data = m_ParentMeas.DataDictionary;
            this.DefaultMetrics = this.m_PeakMetrics;
        }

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
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Places the 840x616 panel at the origin. Because its SetChildIndex call comes last, the
        /// panel ends at index 0, in front of _border, which is the reverse of the LCH table
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PeakMetrics = new DTVEvmQuadNumeric();
            this.SuspendLayout();
            // 
            // ScreenAnnotations
            //
            this.m_PeakMetrics.AnnotationOn = true;
            // 
            // PeakMetrics
            // 
            this.m_PeakMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_PeakMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PeakMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_PeakMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PeakMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PeakMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PeakMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_PeakMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_PeakMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PeakMetrics.Name = "m_PeakMetrics";
            this.m_PeakMetrics.Size = new System.Drawing.Size(840, 616);
            this.m_PeakMetrics.TabIndex = 1;
            this.m_PeakMetrics.Theme = Agilent.SA.Types.Themes.Trace;
            this.Controls.Add(this.m_PeakMetrics);
            this.Name = "PeakMetrics";
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PeakMetrics, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #region Control Active and Inactive
        /// <summary>
        /// Called when measurement is Activated
        /// </summary>
        public void ControlActivate()
        {
            // The immediate handler call syncs the marker with the current value; calling this
            // twice without ControlInactivate subscribes the handler twice.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when measurement is Inactive
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method.
            dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }
        #endregion
        #region Draw Method
        
        /// <summary>
        /// Called when DrawResults is invoked
        /// </summary>
        public void DrawResults()
        {

            // Colors are refreshed on every draw before any field is written.
            UpdateColors();
            
                // Because && binds tighter than ||, the fields are blanked when LCH is invalid, or
                // when the measurement type is Quad and there is no frame sync. For any other
                // measurement type, losing frame sync alone does not blank them.
                if(m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value == true || m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.Quad) && !m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value) 
                {

                    m_PeakMetrics.MERrms.Text = "---";
                    m_PeakMetrics.MERpeak.Text = "---";
                    m_PeakMetrics.EVMrms.Text = "---";
                    m_PeakMetrics.EVMpeak.Text = "---";
                    m_PeakMetrics.MErms.Text = "---";
                    m_PeakMetrics.MEpk.Text = "---";
                    m_PeakMetrics.PErms.Text = "---";
                    m_PeakMetrics.PEpk.Text = "---";
                    m_PeakMetrics.AIrmsdB.Text = "---";
                    m_PeakMetrics.QErms.Text = "---";
                    m_PeakMetrics.TimingSkew.Text = "---";
                    // In the blank state the MER indicator is disabled and its pass/fail state is
                    // left unchanged.
                    m_PeakMetrics.MERTest.Enabled = false;
                }
                else
                {
                   
                    // Each field is formatted from its own data dictionary key by
                    // Utilities.GetFormattedValue.
                    m_PeakMetrics.MERrms.Text  = Utilities.GetFormattedValue(m_data, "MER"); 
                    m_PeakMetrics.MERpeak.Text = Utilities.GetFormattedValue(m_data, "MERpk");
                    m_PeakMetrics.EVMrms.Text  = Utilities.GetFormattedValue(m_data, "EVM"); 
                    m_PeakMetrics.EVMpeak.Text = Utilities.GetFormattedValue(m_data, "EVMpk");
                    m_PeakMetrics.MErms.Text = Utilities.GetFormattedValue(m_data, "MagErms");
                    m_PeakMetrics.MEpk.Text = Utilities.GetFormattedValue(m_data, "MagEpk");
                    m_PeakMetrics.PErms.Text = Utilities.GetFormattedValue(m_data, "PErms");
                    m_PeakMetrics.PEpk.Text = Utilities.GetFormattedValue(m_data, "PEpk");
                    m_PeakMetrics.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "GainImbalancedB");
                    m_PeakMetrics.QErms.Text = Utilities.GetFormattedValue(m_data, "QuadErr");
                    m_PeakMetrics.TimingSkew.Text = Utilities.GetFormattedValue(m_data, "TimingSkew");
                    m_PeakMetrics.MERTest.Enabled = true;
                    IEnumParameter merLimitTest = m_data.SafeGet<IEnumParameter>("MERTest");
                    // The MERTest enum value is cast directly to LimitTestResult to drive the
                    // indicator.
                    PassFailIndicator.Update(m_PeakMetrics.MERTest, (LimitTestResult)merLimitTest.Value, m_DisplayTheme);
                }
                this.Invalidate();
            
            // With annotations off, the border and the MER indicator are hidden. SegLayerIndex is
            // hidden in both branches. The timing skew label and value are only made visible here,
            // never hidden.
            if(!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_PeakMetrics.SegLayerIndex.Visible = false;
                m_PeakMetrics.m_Border.Visible = false;
                m_PeakMetrics.MERTest.Visible = false;
            }
            else
            {
                m_PeakMetrics.SegLayerIndex.Visible = false;
                m_PeakMetrics.m_Border.Visible = true;
                m_PeakMetrics.MERTest.Visible = true;
                m_PeakMetrics.TimingSkew_label.Visible = true;
                m_PeakMetrics.TimingSkew.Visible = true;
            }

        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Event handler for the Dirty Marker AfterValueChanged event.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The lambda rereads DirtyMarker when it runs, so it shows the latest value.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_PeakMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                this.m_PeakMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// Copies the panel's metrics background to the host and forces SegLayerIndex to
        /// DeepSkyBlue on every draw.
        /// </summary>
        private void UpdateColors()
        {
			this.BackColor = m_PeakMetrics.MetricsBackColor;
            m_PeakMetrics.SegLayerIndex.ForeColor = System.Drawing.Color.DeepSkyBlue;
            
        }
        #endregion
    }
}
