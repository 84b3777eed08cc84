/*
 * Shows spectral flatness results as text in a metrics panel: the maximum and minimum subcarrier
 * values and the carrier at which each occurs, read from the parent measurement's data dictionary.
 * ControlActivate subscribes to the "DirtyMarker" boolean parameter and ControlInactivate
 * unsubscribes, so the two should be called in pairs. DrawResults only fills the text fields and
 * leaves the dirty marker to the event handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [DesignerCategory("")]
    public class SpectralFlatnessResultMetrics : ResultControl
    {
        #region Private members

        private IContainer components;
        private IMeasurement m_ParentMeas;       // reference to parent measurement
        private ISDBTEvmViewContainer m_ParentDisplay;
        private DTVSpectralFlatnessMetric m_SpecFlatnessMetrics;

        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for Spectral Flatness Results Metrics control
        /// </summary>
        /// <param name="parent">Parent Measurement</param>
        /// <param name="display">Parent display object</param>
        public SpectralFlatnessResultMetrics(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // InitializeComponent creates m_SpecFlatnessMetrics, so it must run before
            // DefaultMetrics is assigned below, or DefaultMetrics would receive null.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            DefaultMetrics = m_SpecFlatnessMetrics;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Dispose the resources in this window
        /// </summary>
        /// <param name="disposing">Flag to indicate whether desposible controls needed to be disposed or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The border and the metrics panel are both 840x616. The border's SetChildIndex call comes
        /// last, which leaves it at index 0, the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SpecFlatnessMetrics = new Agilent.SA.Graph.DTVSpectralFlatnessMetric();
            this.SuspendLayout();
            // 
            // Border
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
            this.m_SpecFlatnessMetrics.Theme = Agilent.SA.Types.Themes.DefaultTheme;



            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_SpecFlatnessMetrics);
            this.Name = "SpectralFlatnessResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_SpecFlatnessMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #region Public Members

        /// <summary>
        /// Instantiated during activate of the parent display. Called from the activate of the display.
        /// </summary>
        public void ControlActivate()
        {
            var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged += dirtyMarker_ValueChanged;
            // Calling the handler once right away makes the marker match the parameter's current
            // value without waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Method that clears the handler from the dirtyIndicator.AfterValueChanged event.
        /// It is called from the parent display's in activate
        /// </summary>
        public void ControlInactivate()
        {
            var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Removing the handler undoes the += in ControlActivate. Activating twice without this
            // call would attach the handler twice.
            dirtyMarkerParam.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Method to refresh the data to the Metrics
        /// </summary>
        public void DrawResults()
        {
            // The max and min pass/fail indicators are hidden on every draw, so only the values
            // and their carrier positions are shown.
            m_SpecFlatnessMetrics.MaxFlatnessTest.Visible = false;
            m_SpecFlatnessMetrics.MinFlatnessTest.Visible = false;
            m_SpecFlatnessMetrics.MaxVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxSubCF");
            m_SpecFlatnessMetrics.Max_Position.Text = string.Format("Max at carrier {0:S}", Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxPos"));
            m_SpecFlatnessMetrics.MinVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinSubCF");
            m_SpecFlatnessMetrics.Min_Position.Text = string.Format("Min at carrier {0:S}", Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinPos"));
        }
        #endregion

        #region Private Members

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read again inside the posted action, so the marker shows the value
            // at the time the action runs, not at the time the event fired.
            this.SafeBeginInvoke(() =>
            {
                var dirtyIndicator = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_SpecFlatnessMetrics.DirtyMarker.Visible = dirtyIndicator.Value;
                m_SpecFlatnessMetrics.Invalidate(false);
            });
        }
        #endregion
    }
}
