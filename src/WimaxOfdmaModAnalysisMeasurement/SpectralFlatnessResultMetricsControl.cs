/*
 * Shows spectral flatness and IQ offset results as text and pass/fail indicators, read from the
 * parent measurement's data dictionary. The constructor builds the child metrics panel, caches the
 * dictionary and registers the panel as the default metrics with no graph. DrawResults resets text
 * colors, fills each label with a formatted dictionary value and updates five limit-test
 * indicators. ControlActivate subscribes to the DirtyMarker boolean parameter and syncs the marker
 * at once, and ControlInactivate removes that subscription, so the two are meant to be called in
 * pairs. The change handler posts its work through SafeBeginInvoke before touching any control.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// An empty designer category makes Visual Studio open this file in code view rather than in
    /// the form designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatnessResultMetricsControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private SpectralFlatnessResultMetrics m_SpectralFlatnessResultMetrics;
        private IMeasurement m_ParentMeas;
        WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        private IDataDictionary m_Data;
        private Themes m_DisplayTheme;

        /// <summary>
        /// Built once in the constructor so ControlActivate and ControlInactivate add and remove
        /// the same delegate instance.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        public SpectralFlatnessResultMetricsControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            // This must run first because it creates m_SpectralFlatnessResultMetrics, which the
            // label assignments below dereference.
            InitializeComponent();
            // Sets both the absolute and the differential limit-delta column headers to the same
            // caption.
            m_SpectralFlatnessResultMetrics.AbsDeltaLim_Label.Text = "ΔLim(dB)";
            m_SpectralFlatnessResultMetrics.DiffDeltaLim_Label.Text = "ΔLim(dB)";
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Cached once; every later read of results and of DirtyMarker goes through this
            // dictionary.
            m_Data = m_ParentMeas.DataDictionary;

            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
            // The panel becomes the base class's default metrics, and a null graph means this
            // result has no graph.
            this.DefaultMetrics = m_SpectralFlatnessResultMetrics;
            this.DefaultGraph = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public void DrawResults()
        {
            // Colors are reapplied on every draw, before any text is written.
            UpdateColors();

            // Mean power and nominal bandwidth share one label, so a power of "x" and a bandwidth
            // of "y" show as "x / y".
            m_SpectralFlatnessResultMetrics.MeanPowerBand.Text = Utilities.GetFormattedValue(m_Data, "ResTotalPowerAvg") + " / " +
                                                                                Utilities.GetFormattedValue(m_Data, "WimaxOfdmaNominalBW");

            // Each flatness row shows the value (in dBm and dBc for the absolute rows, dB for the
            // differential ones), its distance from the limit and the position index where it
            // occurs.
            m_SpectralFlatnessResultMetrics.AbsMax_dBm.Text = Utilities.GetFormattedValue(m_Data, "ResMaxAbsFlatness_dBm");
            m_SpectralFlatnessResultMetrics.AbsMax_dBc.Text = Utilities.GetFormattedValue(m_Data, "ResMaxAbsFlatness_dBc");
            m_SpectralFlatnessResultMetrics.AbsMaxDeltaLim.Text = Utilities.GetFormattedValue(m_Data, "ResMaxAbsFlatness_dBLimit");
            m_SpectralFlatnessResultMetrics.AbsMaxPos.Text = Utilities.GetFormattedValue(m_Data, "ResMaxAbsFlatness_Index");

            m_SpectralFlatnessResultMetrics.AbsMin_dBm.Text = Utilities.GetFormattedValue(m_Data, "ResMinAbsFlatness_dBm");
            m_SpectralFlatnessResultMetrics.AbsMin_dBc.Text = Utilities.GetFormattedValue(m_Data, "ResMinAbsFlatness_dBc");
            m_SpectralFlatnessResultMetrics.AbsMinDeltaLim.Text = Utilities.GetFormattedValue(m_Data, "ResMinAbsFlatness_dBLimit");
            m_SpectralFlatnessResultMetrics.AbsMinPos.Text = Utilities.GetFormattedValue(m_Data, "ResMinAbsFlatness_Index");

            m_SpectralFlatnessResultMetrics.DiffMax_dB.Text = Utilities.GetFormattedValue(m_Data, "ResMaxDiffFlatness_dB");
            m_SpectralFlatnessResultMetrics.DiffMaxDeltaLim.Text = Utilities.GetFormattedValue(m_Data, "ResMaxDiffFlatness_dBLimit");
            m_SpectralFlatnessResultMetrics.DiffMaxPos.Text = Utilities.GetFormattedValue(m_Data, "ResMaxDiffFlatness_Index");

            m_SpectralFlatnessResultMetrics.DiffMin_dB.Text = Utilities.GetFormattedValue(m_Data, "ResMinDiffFlatness_dB");
            m_SpectralFlatnessResultMetrics.DiffMinDeltaLim.Text = Utilities.GetFormattedValue(m_Data, "ResMinDiffFlatness_dBLimit");
            m_SpectralFlatnessResultMetrics.DiffMinPos.Text = Utilities.GetFormattedValue(m_Data, "ResMinDiffFlatness_Index");

            m_SpectralFlatnessResultMetrics.IqOffset.Text = Utilities.GetFormattedValue(m_Data, "ResIqOffsetAvg");

            // Limit-test outcomes are stored as enum parameters; the raw value is cast to
            // LimitTestResult and PassFailIndicator renders it with the current theme.
            IEnumParameter iqOffsetLimitTest_enum = m_Data["LimitTestIqOffset"] as IEnumParameter;
            PassFailIndicator.Update(m_SpectralFlatnessResultMetrics.IqOffsetTest, (LimitTestResult)iqOffsetLimitTest_enum.Value, m_DisplayTheme);

            IEnumParameter absmaxLimitTest_enum = m_Data["LimitTestSpecFlatAbsMax"] as IEnumParameter;
            PassFailIndicator.Update(m_SpectralFlatnessResultMetrics.AbsMaxTest, (LimitTestResult)absmaxLimitTest_enum.Value, m_DisplayTheme);

            IEnumParameter absminLimitTest_enum = m_Data["LimitTestSpecFlatAbsMin"] as IEnumParameter;
            PassFailIndicator.Update(m_SpectralFlatnessResultMetrics.AbsMinTest, (LimitTestResult)absminLimitTest_enum.Value, m_DisplayTheme);

            IEnumParameter diffmaxLimitTest_enum = m_Data["LimitTestSpecFlatDiffMax"] as IEnumParameter;
            PassFailIndicator.Update(m_SpectralFlatnessResultMetrics.DiffMaxTest, (LimitTestResult)diffmaxLimitTest_enum.Value, m_DisplayTheme);

            IEnumParameter diffminLimitTest_enum = m_Data["LimitTestSpecFlatDiffMin"] as IEnumParameter;
            PassFailIndicator.Update(m_SpectralFlatnessResultMetrics.DiffMinTest, (LimitTestResult)diffminLimitTest_enum.Value, m_DisplayTheme);
        }

        /// <summary>
        /// Applies the panel's text color to every value label and its back color to this control;
        /// the pass/fail indicators get their look from PassFailIndicator instead.
        /// </summary>
        private void UpdateColors()
        {
            m_SpectralFlatnessResultMetrics.MeanPowerBand.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMax_dBm.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMax_dBc.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMaxDeltaLim.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMaxPos.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMin_dBm.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMin_dBc.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMinDeltaLim.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.AbsMinPos.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.DiffMax_dB.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.DiffMaxDeltaLim.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.DiffMaxPos.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.DiffMin_dB.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.DiffMinDeltaLim.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.DiffMinPos.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;
            m_SpectralFlatnessResultMetrics.IqOffset.ForeColor = m_SpectralFlatnessResultMetrics.MetricsTextColor;

            this.BackColor = m_SpectralFlatnessResultMetrics.MetricsBackColor;
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout batch the size and child changes into one layout pass,
        /// and child index 0 puts the metrics panel at the front of the z-order.
        /// </summary>
        void InitializeComponent()
        {
            this.m_SpectralFlatnessResultMetrics = new Agilent.SA.Graph.SpectralFlatnessResultMetrics();

            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(864, 192);
            // 
            // SpectralFlatnessResultMetricsControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "SpectralFlatnessResultMetrics";
            this.Size = new System.Drawing.Size(864, 192);
            this.Controls.Add(m_SpectralFlatnessResultMetrics);
            this.Controls.SetChildIndex(m_SpectralFlatnessResultMetrics, 0);
            this.ResumeLayout(false);            
        }

        /// <summary>
        /// The handler is called directly after subscribing so the marker matches the current value
        /// without waiting for the next change.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker;
            dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker;
            dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removing the handler stops the dictionary parameter from calling into this control
            // while it is inactive.
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
        }

        /// <summary>
        /// The parameter is reread inside the posted delegate, so the marker shows the value
        /// current when the delegate runs rather than when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_SpectralFlatnessResultMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate forces the panel to repaint so the marker's new visibility appears at
                // once.
                this.m_SpectralFlatnessResultMetrics.Invalidate();
            });
        }

        /// <summary>
        /// Gives callers direct access to the child panel, for example to its colors and labels.
        /// </summary>
        public SpectralFlatnessResultMetrics ResultMetrics
        {
            get { return m_SpectralFlatnessResultMetrics; }
        }
    }
}
