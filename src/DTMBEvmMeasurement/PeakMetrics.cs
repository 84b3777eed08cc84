using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DTMBEvmMeasurement;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// A сlass that implements the peaks Metrics results container for Dtmb measurement.
    /// </summary>
    [DesignerCategory("")]
    public class PeakMetrics : ResultControl
    {
        private IContainer components = null;
        private DTVEvmQuadNumeric m_PeakMetrics;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
        private IDataDictionary m_data;

        private Themes m_DisplayTheme;

        #region Constructor and Dispose

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The parent measurement object.</param>
        /// <param name="display">The parent display object.</param>
        public PeakMetrics(IMeasurement parent, DTMBEvmViewContainer display)
        {
            InitializeComponent();
            this.m_ParentMeas = parent;
            this.m_ParentDisplay = display;
            // This requires the parent measurement to implement IDataContainer. Otherwise the cast
            // yields null and reading DataDictionary throws.
            this.m_data = (m_ParentMeas as IDataContainer).DataDictionary;

            // Marks the quad numeric panel as this container's default metrics view.
            this.DefaultMetrics = m_PeakMetrics;
        }

        /// <summary>
        /// Disposes the components.
        /// </summary>
        /// <param name="disposing">True to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.m_PeakMetrics = new DTVEvmQuadNumeric();
            this.SuspendLayout();
            // 
            // m_PeakMetrics
            // 
            this.m_PeakMetrics.AnnotationOn = true;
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
            this.m_PeakMetrics.Theme = Agilent.SA.Types.Themes.Default;
            // 
            // PeakMetrics
            // 
            this.Controls.Add(this.m_PeakMetrics);
            this.Name = "PeakMetrics";
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PeakMetrics, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Subscribes to changes of the dirty marker parameter. Called
        /// when the Control is activated.
        /// </summary>
        public void ControlActivate()
        {
            // subscribe for changes of the dirty marker parameter.
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += dirtyMarker_ValueChanged;

            // Runs the handler once right away, so the marker's visibility matches the current
            // parameter value before any change event fires.
            dirtyMarker_ValueChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Unsubscribes from changes of the dirty marker parameter. Called
        /// when the Control is inactivated.
        /// </summary>
        public void ControlInactivate()
        {
            // Unsubscribe for changes of the dirty marker parameter.
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // This must remove the same handler that ControlActivate added. Otherwise each
            // activation adds another subscription, and the handler keeps this control reachable
            // after it is discarded.
            dirtyMarker.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Updates the control data. 
        /// </summary>
        public void DrawResults()
        {
            // The control background takes the metrics background color, so no mismatched strip
            // shows around the panel.
            UpdateColors();

            // These fields are part of the shared quad numeric panel but have no result in this
            // measurement, so they are hidden on every draw.
            m_PeakMetrics.SegLayerIndex.Visible = false;
            m_PeakMetrics.TimingSkew_label.Visible = false;
            m_PeakMetrics.TimingSkew.Visible = false;

            m_PeakMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "dtmbMER");
            m_PeakMetrics.MERpeak.Text = Utilities.GetFormattedValue(m_data, "dtmbMERpk");
            m_PeakMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "dtmbEVM");
            m_PeakMetrics.EVMpeak.Text = Utilities.GetFormattedValue(m_data, "dtmbEVMpk");
            m_PeakMetrics.MErms.Text = Utilities.GetFormattedValue(m_data, "dtmbMagErms");
            m_PeakMetrics.MEpk.Text = Utilities.GetFormattedValue(m_data, "dtmbMagEpk");
            m_PeakMetrics.PErms.Text = Utilities.GetFormattedValue(m_data, "dtmbPErms");
            m_PeakMetrics.PEpk.Text = Utilities.GetFormattedValue(m_data, "dtmbPEpk");
            m_PeakMetrics.QErms.Text = Utilities.GetFormattedValue(m_data, "QE");
            m_PeakMetrics.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "AI");
            // The indicator is re-enabled on every redraw before its state is set. Visibility is
            // decided separately below, from the annotation settings.
            m_PeakMetrics.MERTest.Enabled = true;

            var limitTestState = m_data.SafeGet<IEnumParameter>("MERTest");
            // The enum parameter's raw value is cast straight to LimitTestResult, so the two enums
            // must keep the same underlying numbering.
            PassFailIndicator.Update(m_PeakMetrics.MERTest, (LimitTestResult)limitTestState.Value, m_DisplayTheme);

            Invalidate();

            // The border and pass/fail indicator are shown only when both screen and system
            // annotations are on. If either one is off, both are hidden.
            if ((m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value
                    && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value).Equals(false))
            {
                m_PeakMetrics.m_Border.Visible = false;
                m_PeakMetrics.MERTest.Visible = false;
            }
            else
            {
                m_PeakMetrics.m_Border.Visible = true;
                m_PeakMetrics.MERTest.Visible = (LimitTestResult)limitTestState.Value != LimitTestResult.Off;
            }
        }

        /// <summary>
        /// This function is called when the Dirty Marker parameter is changed. It shows or hides
        /// the dirty marker accordingly.
        /// </summary>
        /// <param name="sender">This is an object of the sender.</param>
        /// <param name="e">This is an instance containing the Event data.</param>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // Parameter events may be raised off the UI thread, so the visibility change is
            // marshalled onto the control's thread before touching child controls.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PeakMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                m_PeakMetrics.Invalidate(false);
            });
        }

        /// <summary>
        /// Sets the background color of the control to the metrics background color. 
        /// </summary>
        private void UpdateColors()
        {
            this.BackColor = m_PeakMetrics.MetricsBackColor;
        }
    }
}
