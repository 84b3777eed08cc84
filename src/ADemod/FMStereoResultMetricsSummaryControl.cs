/*
 * Shows FM stereo demodulation metrics as text in a summary panel and keeps that text current as
 * measurements complete. The constructor takes the "Metrics" results object from the data
 * dictionary, subscribes to its completion event and paints once. Each completion refreshes the
 * metrics snapshot on the raising thread, then posts DrawResults to the UI synchronization context
 * captured at construction. DrawResults first resets every deviation cell to "---", then fills
 * only the columns that the detector state selects, followed by modulation-rate, distortion and
 * carrier rows. Between ControlActivate and ControlInactivate, a DirtyMarker boolean parameter
 * drives the marker's visibility on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Agilent.SA.Types;
using Agilent.SA.Measurements.ADemod;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    /// <summary>
    /// Summary display of the FM stereo result metrics.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class FMStereoResultMetricsSummaryControl : ResultControl
    {
        /// <summary>
        /// Designer container released in Dispose; it stays null unless the designer adds
        /// components to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Text shown in any cell whose value is NaN, disabled by a state flag, or not selected by
        /// the current detector state.
        /// </summary>
        const string NaNDisplay = "---";
        /// <summary>
        /// Parameter and result dictionary supplied by the caller; it is read on each draw for the
        /// annotation and dirty-marker parameters, not only at construction.
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// Results object whose ResultsComplete event triggers redraws and whose averaging, unit
        /// and reference-deviation settings shape the formatting.
        /// </summary>
        ADemodResults m_results;
        /// <summary>
        /// Snapshot of the latest metrics; it is replaced in Results_ValueChanged before each draw
        /// is posted and is then read by DrawResults.
        /// </summary>
        ADemodResults.MetricsType m_metrics;
        /// <summary>
        /// Context captured when the control is built; posting to it moves DrawResults onto the
        /// thread that created the control.
        /// </summary>
        SynchronizationContext uiContext;
        /// <summary>
        /// Panel holding every label this control writes; it is built in InitializeComponent and
        /// exposed to the base class as DefaultMetrics.
        /// </summary>
        private FMStereoResultMetricsSummary m_ResultMetricsSummary;
        /// <summary>
        /// Passed to each deviation ChpGraph.DisplayString call so that the values are formatted
        /// for this demodulation type.
        /// </summary>
        private DemodType m_demodType;

        public FMStereoResultMetricsSummaryControl(Agilent.SA.InstInterfaces.IDataDictionary data, DemodType demodType)
        {
            // Must run on the UI thread: if SynchronizationContext.Current is null here, the Post
            // in Results_ValueChanged has no context to use.
            uiContext = SynchronizationContext.Current;
            m_data = data;
            m_demodType = demodType;
            // The entry must be an ADemodResults; the cast throws InvalidCastException for any
            // other type, and the constructor then stops before subscribing.
            m_results = (ADemodResults)m_data["Metrics"];
            // Gives DrawResults a valid snapshot even before the first ResultsComplete event
            // arrives.
            m_metrics = m_results.Metrics;
            // Must come before the first draw, because DrawResults writes into the labels that
            // InitializeComponent creates.
            InitializeComponent();

            // The handler is attached before the first draw so no completed result is missed
            // between setup and display. It is detached in Dispose, so the results object does
            // not keep this control alive after it is disposed.
            m_results.ResultsComplete += new EventHandler(Results_ValueChanged);
            // The direct call with null arguments queues an initial paint from whatever metrics
            // are already present; neither handler argument is read.
            Results_ValueChanged(null, null);

            // Called after InitializeComponent, so the base class receives the panel that was
            // actually built and not a null reference.
            DefaultMetrics = m_ResultMetricsSummary;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released and the results handler attached in the
            // constructor is detached here. The subscription made in ControlActivate is left as it is.
            if (disposing)
            {
                // Removing a freshly created delegate works because delegates that target the same
                // method on the same instance compare equal.
                m_results.ResultsComplete -= new EventHandler(Results_ValueChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the base class always finishes its own
            // cleanup.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ResultMetricsSummary = new Agilent.SA.Graph.FMStereoResultMetricsSummary();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_ResultMetricsSummary
            // 
            this.m_ResultMetricsSummary.AnnotationOn = true;
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_ResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.Size = new System.Drawing.Size(840, 616);
            this.m_ResultMetricsSummary.TabIndex = 1;
            this.m_ResultMetricsSummary.Theme = default(Agilent.SA.Types.Themes);
            // 
            // FMStereoResultMetricsSummaryControl
            // 
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "DVBSummaryResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_ResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Subscribes to DirtyMarker changes and then syncs the marker once. Each call adds another
        /// handler, so calls are expected to be paired with ControlInactivate.
        /// </summary>
        public void ControlActivate()
        {
            // SafeGet looks the parameter up by name on each call; ControlInactivate repeats the
            // lookup to detach from the same parameter object.
            IBooleanParameter boolParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            boolParam.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            // The immediate call sets the marker's visibility to the parameter's current value
            // instead of waiting for its next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches the handler added by ControlActivate; after this, DirtyMarker changes no longer
        /// touch the panel.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter boolParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            boolParam.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Runs on the UI thread through the posted callback; the object argument is ignored and
        /// all data comes from m_metrics and m_results.
        /// </summary>
        public void DrawResults(object o)
        {
            // A draw posted shortly before disposal can still run afterwards, so it returns
            // without touching the disposed labels.
            if (IsDisposed) return;
            // Both borders are shown only when screen annotation and system annotations are both
            // on; if either is off, both borders are hidden.
            if (!(m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value))
            {
                m_ResultMetricsSummary.m_Border.Visible = false;
                m_ResultMetricsSummary.m_Border1.Visible = false;
            }
            else
            {
                m_ResultMetricsSummary.m_Border.Visible = true;
                m_ResultMetricsSummary.m_Border1.Visible = true;
            }

            // Sets this control's background to the panel's metrics back colour before the text is
            // refreshed.
            UpdateColors();

            // Averaged results get one extra decimal place; for example, 12.3456 shows as "12.346"
            // with averaging on and "12.35" with it off.
            string fmt = m_results.AverageState ? "f3" : "f2";
            // The enum's default value selects a dB suffix; any other DistortionDisplay value
            // selects percent. Both suffixes begin with a space.
            string unitabrev = m_results.DistortionUnit == default(DistortionDisplay)?" dB":" %";


            // RefDeviation is joined to the string through its own ToString, so its text follows
            // that type's formatting.
            m_ResultMetricsSummary.Dev_Label.Text   =        "Deviation (Ref Dev: "+m_results.RefDeviation+")";

            // Every deviation and dBFS cell is blanked first, so any column the detector state
            // below does not fill keeps showing "---" instead of a stale value.
            m_ResultMetricsSummary.MPXDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.MPXDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.MPXDev_RMS.Text = NaNDisplay;
            m_ResultMetricsSummary.MonoDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.MonoDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.MonoDev_RMS.Text = NaNDisplay;
            m_ResultMetricsSummary.StereoDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.StereoDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.StereoDev_RMS.Text = NaNDisplay;
            m_ResultMetricsSummary.LeftDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.LeftDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.LeftDev_RMS.Text = NaNDisplay;
            m_ResultMetricsSummary.RightDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.RightDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.RightDev_RMS.Text = NaNDisplay;
            m_ResultMetricsSummary.PilotDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.PilotDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.PilotDev_RMS.Text = NaNDisplay;
            m_ResultMetricsSummary.RDSDev_PkPlus.Text = NaNDisplay;
            m_ResultMetricsSummary.RDSDev_Pk2Pk.Text = NaNDisplay;
            m_ResultMetricsSummary.RDSDev_RMS.Text = NaNDisplay;

            m_ResultMetricsSummary.MPXDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.MPXDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.MPXDev_RMS_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.MonoDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.MonoDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.MonoDev_RMS_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.StereoDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.StereoDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.StereoDev_RMS_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.LeftDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.LeftDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.LeftDev_RMS_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.RightDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.RightDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.RightDev_RMS_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.PilotDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.PilotDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.PilotDev_RMS_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.RDSDev_PkPlus_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.RDSDev_Pk2Pk_dBFS.Text = NaNDisplay;
            m_ResultMetricsSummary.RDSDev_RMS_dBFS.Text = NaNDisplay;

            // In the averaged-RMS state, the three columns are reused as RMS, RMS ratio and ratio
            // reference, and their headers are relabelled to match.
            if (m_metrics.DetectorState == DetectorMetricState.AvgRmsAvgRms)
            {
                m_ResultMetricsSummary.PeakPlus_Label.Text = "RMS";
                m_ResultMetricsSummary.Pk2Pk_Label.Text = "RMS Ratio";
                m_ResultMetricsSummary.RMS_Label.Text = "Ratio Ref";

                m_ResultMetricsSummary.MPXDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType,m_metrics.MPXDevRMS, 4);
                m_ResultMetricsSummary.MonoDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMS, 4);
                m_ResultMetricsSummary.StereoDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMS, 4);
                m_ResultMetricsSummary.LeftDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMS, 4);
                m_ResultMetricsSummary.RightDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMS, 4);
                m_ResultMetricsSummary.PilotDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.PilotDevRMS, 4);
                m_ResultMetricsSummary.RDSDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RDSDevRMS, 4);

                // dBFS values always use two fixed decimals whatever the averaging state; for
                // example, -3.14159 becomes "-3.14 dBFS".
                m_ResultMetricsSummary.MPXDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.MPXDevRMS_dBFS) ? NaNDisplay : m_metrics.MPXDevRMS_dBFS.ToString("F2")+" dBFS";
                m_ResultMetricsSummary.MonoDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.MonoDevRMS_dBFS) ? NaNDisplay : m_metrics.MonoDevRMS_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.StereoDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.StereoDevRMS_dBFS) ? NaNDisplay : m_metrics.StereoDevRMS_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.LeftDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.LeftDevRMS_dBFS) ? NaNDisplay : m_metrics.LeftDevRMS_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.RightDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.RightDevRMS_dBFS) ? NaNDisplay : m_metrics.RightDevRMS_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.PilotDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.PilotDevRMS_dBFS) ? NaNDisplay : m_metrics.PilotDevRMS_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.RDSDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.RDSDevRMS_dBFS) ? NaNDisplay : m_metrics.RDSDevRMS_dBFS.ToString("F2") + " dBFS";

                // Ratios follow the averaging precision in fmt and are shown in dB; a NaN ratio
                // shows "---".
                m_ResultMetricsSummary.MPXDev_Pk2Pk.Text = double.IsNaN(m_metrics.MPXDevRMSRatio) ? NaNDisplay : (m_metrics.MPXDevRMSRatio).ToString(fmt)+" dB";
                m_ResultMetricsSummary.MonoDev_Pk2Pk.Text = double.IsNaN(m_metrics.MonoDevRMSRatio) ? NaNDisplay : (m_metrics.MonoDevRMSRatio).ToString(fmt) + " dB";
                m_ResultMetricsSummary.StereoDev_Pk2Pk.Text = double.IsNaN(m_metrics.StereoDevRMSRatio) ? NaNDisplay : (m_metrics.StereoDevRMSRatio).ToString(fmt) + " dB";
                m_ResultMetricsSummary.LeftDev_Pk2Pk.Text = double.IsNaN(m_metrics.LeftDevRMSRatio) ? NaNDisplay : (m_metrics.LeftDevRMSRatio).ToString(fmt) + " dB";
                m_ResultMetricsSummary.RightDev_Pk2Pk.Text = double.IsNaN(m_metrics.RightDevRMSRatio) ? NaNDisplay : (m_metrics.RightDevRMSRatio).ToString(fmt) + " dB";
                m_ResultMetricsSummary.PilotDev_Pk2Pk.Text = double.IsNaN(m_metrics.PilotDevRMSRatio) ? NaNDisplay : (m_metrics.PilotDevRMSRatio).ToString(fmt) + " dB";
                m_ResultMetricsSummary.RDSDev_Pk2Pk.Text = double.IsNaN(m_metrics.RDSDevRMSRatio) ? NaNDisplay : (m_metrics.RDSDevRMSRatio).ToString(fmt) + " dB";

                // The ratio column's dBFS cells repeat the ratio text, because the ratios have no
                // separate dBFS value.
                m_ResultMetricsSummary.MPXDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.MPXDev_Pk2Pk.Text;
                m_ResultMetricsSummary.MonoDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.MonoDev_Pk2Pk.Text;
                m_ResultMetricsSummary.StereoDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.StereoDev_Pk2Pk.Text;
                m_ResultMetricsSummary.LeftDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.LeftDev_Pk2Pk.Text;
                m_ResultMetricsSummary.RightDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.RightDev_Pk2Pk.Text;
                m_ResultMetricsSummary.PilotDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.PilotDev_Pk2Pk.Text;
                m_ResultMetricsSummary.RDSDev_Pk2Pk_dBFS.Text = m_ResultMetricsSummary.RDSDev_Pk2Pk.Text;

                // The third column shows each channel's RMS reference, formatted the same way as
                // the first column.
                m_ResultMetricsSummary.MPXDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMSRef, 4);
                m_ResultMetricsSummary.MonoDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMSRef, 4);
                m_ResultMetricsSummary.StereoDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMSRef, 4);
                m_ResultMetricsSummary.LeftDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMSRef, 4);
                m_ResultMetricsSummary.RightDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMSRef, 4);
                m_ResultMetricsSummary.PilotDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.PilotDevRMSRef, 4);
                m_ResultMetricsSummary.RDSDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RDSDevRMSRef, 4);

                m_ResultMetricsSummary.MPXDev_RMS_dBFS.Text = double.IsNaN(m_metrics.MPXDevRMSRef_dBFS) ? NaNDisplay : m_metrics.MPXDevRMSRef_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.MonoDev_RMS_dBFS.Text = double.IsNaN(m_metrics.MonoDevRMSRef_dBFS) ? NaNDisplay : m_metrics.MonoDevRMSRef_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.StereoDev_RMS_dBFS.Text = double.IsNaN(m_metrics.StereoDevRMSRef_dBFS) ? NaNDisplay : m_metrics.StereoDevRMSRef_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.LeftDev_RMS_dBFS.Text = double.IsNaN(m_metrics.LeftDevRMSRef_dBFS) ? NaNDisplay : m_metrics.LeftDevRMSRef_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.RightDev_RMS_dBFS.Text = double.IsNaN(m_metrics.RightDevRMSRef_dBFS) ? NaNDisplay : m_metrics.RightDevRMSRef_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.PilotDev_RMS_dBFS.Text = double.IsNaN(m_metrics.PilotDevRMSRef_dBFS) ? NaNDisplay : m_metrics.PilotDevRMSRef_dBFS.ToString("F2") + " dBFS";
                m_ResultMetricsSummary.RDSDev_RMS_dBFS.Text = double.IsNaN(m_metrics.RDSDevRMSRef_dBFS) ? NaNDisplay : m_metrics.RDSDevRMSRef_dBFS.ToString("F2") + " dBFS";

                // When the RDS RMS is NaN, the whole RDS row, including its ratio and reference
                // cells and their dBFS cells, is reset to "---".
                if (double.IsNaN(m_metrics.RDSDevRMS))
                {
                    m_ResultMetricsSummary.RDSDev_PkPlus.Text = NaNDisplay;
                    m_ResultMetricsSummary.RDSDev_Pk2Pk.Text = NaNDisplay;
                    m_ResultMetricsSummary.RDSDev_RMS.Text = NaNDisplay;

                    m_ResultMetricsSummary.RDSDev_PkPlus_dBFS.Text = NaNDisplay;
                    m_ResultMetricsSummary.RDSDev_Pk2Pk_dBFS.Text = NaNDisplay;
                    m_ResultMetricsSummary.RDSDev_RMS_dBFS.Text = NaNDisplay;
                }

            }
            else
            {
                // For all other detector states the headers return to Peak+, (Pk-Pk)/2 and RMS.
                // Each of the three blocks below fills one column only when its condition matches.
                m_ResultMetricsSummary.PeakPlus_Label.Text = "Peak+";
                m_ResultMetricsSummary.Pk2Pk_Label.Text = "(Pk-Pk)/2";
                m_ResultMetricsSummary.RMS_Label.Text = "RMS";

                // Max or PosPeakMidPeakRms fills the Peak+ column. Under PosPeakMidPeakRms, only
                // this column is filled; the others stay "---".
                if (m_metrics.DetectorState == DetectorMetricState.Max || m_metrics.DetectorState == DetectorMetricState.PosPeakMidPeakRms)
                {
                    m_ResultMetricsSummary.MPXDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevPosPk, 4);
                    m_ResultMetricsSummary.MonoDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevPosPk, 4);
                    m_ResultMetricsSummary.StereoDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevPosPk, 4);
                    m_ResultMetricsSummary.LeftDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevPosPk, 4);
                    m_ResultMetricsSummary.RightDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevPosPk, 4);
                    m_ResultMetricsSummary.PilotDev_PkPlus.Text = ChpGraph.DisplayString(m_demodType, m_metrics.PilotDevPosPk, 4);
                    // Only the RDS cell is checked for NaN before DisplayString is called; a NaN
                    // RDS positive peak shows "---".
                    m_ResultMetricsSummary.RDSDev_PkPlus.Text = double.IsNaN(m_metrics.RDSDevPosPk) ? NaNDisplay : ChpGraph.DisplayString(m_demodType, m_metrics.RDSDevPosPk, 4);

                    m_ResultMetricsSummary.MPXDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.MPXDevPosPk_dBFS) ? NaNDisplay : m_metrics.MPXDevPosPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.MonoDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.MonoDevPosPk_dBFS) ? NaNDisplay : m_metrics.MonoDevPosPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.StereoDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.StereoDevPosPk_dBFS) ? NaNDisplay : m_metrics.StereoDevPosPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.LeftDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.LeftDevPosPk_dBFS) ? NaNDisplay : m_metrics.LeftDevPosPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.RightDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.RightDevPosPk_dBFS) ? NaNDisplay : m_metrics.RightDevPosPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.PilotDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.PilotDevPosPk_dBFS) ? NaNDisplay : m_metrics.PilotDevPosPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.RDSDev_PkPlus_dBFS.Text = double.IsNaN(m_metrics.RDSDevPosPk_dBFS) ? NaNDisplay : m_metrics.RDSDevPosPk_dBFS.ToString("F2") + " dBFS";
                }

                // Max or MidPeakMidPeak fills the (Pk-Pk)/2 column with the mid-peak values; for
                // example, MidPeakMidPeak leaves Peak+ and RMS at "---".
                if (m_metrics.DetectorState == DetectorMetricState.Max || m_metrics.DetectorState == DetectorMetricState.MidPeakMidPeak)
                {
                    m_ResultMetricsSummary.MPXDev_Pk2Pk.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevMidPk, 4);
                    m_ResultMetricsSummary.MonoDev_Pk2Pk.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevMidPk, 4);
                    m_ResultMetricsSummary.StereoDev_Pk2Pk.Text = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevMidPk, 4);
                    m_ResultMetricsSummary.LeftDev_Pk2Pk.Text = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevMidPk, 4);
                    m_ResultMetricsSummary.RightDev_Pk2Pk.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevMidPk, 4);
                    m_ResultMetricsSummary.PilotDev_Pk2Pk.Text = ChpGraph.DisplayString(m_demodType, m_metrics.PilotDevMidPk, 4);
                    m_ResultMetricsSummary.RDSDev_Pk2Pk.Text = double.IsNaN(m_metrics.RDSDevMidPk) ? NaNDisplay : ChpGraph.DisplayString(m_demodType, m_metrics.RDSDevMidPk, 4);

                    m_ResultMetricsSummary.MPXDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.MPXDevMidPk_dBFS) ? NaNDisplay : m_metrics.MPXDevMidPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.MonoDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.MonoDevMidPk_dBFS) ? NaNDisplay : m_metrics.MonoDevMidPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.StereoDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.StereoDevMidPk_dBFS) ? NaNDisplay : m_metrics.StereoDevMidPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.LeftDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.LeftDevMidPk_dBFS) ? NaNDisplay : m_metrics.LeftDevMidPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.RightDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.RightDevMidPk_dBFS) ? NaNDisplay : m_metrics.RightDevMidPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.PilotDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.PilotDevMidPk_dBFS) ? NaNDisplay : m_metrics.PilotDevMidPk_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.RDSDev_Pk2Pk_dBFS.Text = double.IsNaN(m_metrics.RDSDevMidPk_dBFS) ? NaNDisplay : m_metrics.RDSDevMidPk_dBFS.ToString("F2") + " dBFS";
                }

                // Max or RmsRms fills the RMS column. Max is the only state that passes all three
                // checks and fills every column.
                if (m_metrics.DetectorState == DetectorMetricState.Max || m_metrics.DetectorState == DetectorMetricState.RmsRms)
                {
                    m_ResultMetricsSummary.MPXDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMS, 4);
                    m_ResultMetricsSummary.MonoDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMS, 4);
                    m_ResultMetricsSummary.StereoDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMS, 4);
                    m_ResultMetricsSummary.LeftDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMS, 4);
                    m_ResultMetricsSummary.RightDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMS, 4);
                    m_ResultMetricsSummary.PilotDev_RMS.Text = ChpGraph.DisplayString(m_demodType, m_metrics.PilotDevRMS, 4);
                    m_ResultMetricsSummary.RDSDev_RMS.Text = double.IsNaN(m_metrics.RDSDevRMS) ? NaNDisplay : ChpGraph.DisplayString(m_demodType, m_metrics.RDSDevRMS, 4);

                    m_ResultMetricsSummary.MPXDev_RMS_dBFS.Text = double.IsNaN(m_metrics.MPXDevRMS_dBFS) ? NaNDisplay : m_metrics.MPXDevRMS_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.MonoDev_RMS_dBFS.Text = double.IsNaN(m_metrics.MonoDevRMS_dBFS) ? NaNDisplay : m_metrics.MonoDevRMS_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.StereoDev_RMS_dBFS.Text = double.IsNaN(m_metrics.StereoDevRMS_dBFS) ? NaNDisplay : m_metrics.StereoDevRMS_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.LeftDev_RMS_dBFS.Text = double.IsNaN(m_metrics.LeftDevRMS_dBFS) ? NaNDisplay : m_metrics.LeftDevRMS_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.RightDev_RMS_dBFS.Text = double.IsNaN(m_metrics.RightDevRMS_dBFS) ? NaNDisplay : m_metrics.RightDevRMS_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.PilotDev_RMS_dBFS.Text = double.IsNaN(m_metrics.PilotDevRMS_dBFS) ? NaNDisplay : m_metrics.PilotDevRMS_dBFS.ToString("F2") + " dBFS";
                    m_ResultMetricsSummary.RDSDev_RMS_dBFS.Text = double.IsNaN(m_metrics.RDSDevRMS_dBFS) ? NaNDisplay : m_metrics.RDSDevRMS_dBFS.ToString("F2") + " dBFS";
                }
            }

            // Modulation rates are shown only when the metrics flag them as valid; otherwise all
            // five rate cells show "---". No MPX or RDS rate exists.
            if (m_metrics.ModulationRateState)
            {
                // Rates go through the DisplayString overload without the demod type, with 5 as
                // its precision argument, and "Hz" is appended directly.
                m_ResultMetricsSummary.MonoModFreq.Text = ChpGraph.DisplayString(m_metrics.MonoModFreq, 5) + "Hz";
                m_ResultMetricsSummary.StereoModFreq.Text = ChpGraph.DisplayString(m_metrics.StereoModFreq, 5) + "Hz";
                m_ResultMetricsSummary.LeftModFreq.Text = ChpGraph.DisplayString(m_metrics.LeftModFreq, 5) + "Hz";
                m_ResultMetricsSummary.RightModFreq.Text = ChpGraph.DisplayString(m_metrics.RightModFreq, 5) + "Hz";
                m_ResultMetricsSummary.PilotModFreq.Text = ChpGraph.DisplayString(m_metrics.PilotModFreq, 5) + "Hz";
            }
            else
            {
                m_ResultMetricsSummary.MonoModFreq.Text = NaNDisplay;
                m_ResultMetricsSummary.StereoModFreq.Text = NaNDisplay;
                m_ResultMetricsSummary.LeftModFreq.Text = NaNDisplay;
                m_ResultMetricsSummary.RightModFreq.Text = NaNDisplay;
                m_ResultMetricsSummary.PilotModFreq.Text = NaNDisplay;
            }

            // SINAD and THD are written only when distortion results are on; otherwise all six
            // cells show "---".
            if (m_metrics.DistortionState)
            {
                // SINAD is always in dB, while THD below takes the dB or percent suffix chosen
                // from DistortionUnit.
                m_ResultMetricsSummary.MPXSINAD.Text = m_metrics.MPXSINAD.ToString(fmt) + " dB";
                m_ResultMetricsSummary.MonoSINAD.Text = m_metrics.MonoSINAD.ToString(fmt) + " dB";
                m_ResultMetricsSummary.LSINAD.Text = m_metrics.LeftSINAD.ToString(fmt) + " dB";
                m_ResultMetricsSummary.RSINAD.Text = m_metrics.RightSINAD.ToString(fmt) + " dB";
                m_ResultMetricsSummary.LTHD.Text = m_metrics.LeftTHD.ToString(fmt) + unitabrev;
                m_ResultMetricsSummary.RTHD.Text = m_metrics.RightTHD.ToString(fmt) + unitabrev;
            }
            else
            {
                m_ResultMetricsSummary.MPXSINAD.Text = NaNDisplay;
                m_ResultMetricsSummary.MonoSINAD.Text = NaNDisplay;
                m_ResultMetricsSummary.LSINAD.Text = NaNDisplay;
                m_ResultMetricsSummary.RSINAD.Text = NaNDisplay;
                m_ResultMetricsSummary.LTHD.Text = NaNDisplay;
                m_ResultMetricsSummary.RTHD.Text = NaNDisplay;
            }

            // These six carrier and balance values are written on every draw, with no NaN check
            // and no state flag.
            m_ResultMetricsSummary.LeftToRight.Text = m_metrics.LeftToRightInDB.ToString(fmt) + " dB";
            m_ResultMetricsSummary.MonoToStereo.Text = m_metrics.MonoToStereoInDB.ToString(fmt) + " dB";
            m_ResultMetricsSummary.CarrierPower.Text = m_metrics.CarrierPower.ToString(fmt) + " dBm";
            // Frequency and phase errors always use two decimals; only the separation and power
            // values above follow fmt.
            m_ResultMetricsSummary.RFCarrierFE.Text = m_metrics.CarrierFreqError.ToString("f2") + " Hz";
            m_ResultMetricsSummary.Carrier38kFE.Text = m_metrics.StereoFreqErr.ToString("f2") + " Hz";
            m_ResultMetricsSummary.Carrier38kPE.Text = m_metrics.StereoPhaseErr.ToString("f2") + " deg";
                        
            // Requests a repaint of this control after all label text has been updated.
            Invalidate();
        }

        /// <summary>
        /// Copies the panel's metrics back colour onto this control; it is called at the start of
        /// each draw.
        /// </summary>
        private void UpdateColors()
        {             
             BackColor = m_ResultMetricsSummary.MetricsBackColor;
        }

        private void Results_ValueChanged(object sender, EventArgs e)
        {
            // The snapshot is taken on the thread that raised the event, before the draw is queued
            // on the UI context.
            m_metrics = m_results.Metrics;
            // Post returns at once and does not wait for the draw, so several completions in a row
            // can queue several draws.
            uiContext.Post(new SendOrPostCallback(DrawResults), null);
        }

        /// <summary>
        /// Raised by the DirtyMarker parameter and called directly from ControlActivate; the
        /// caller's thread is not assumed to be the UI thread.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // BeginInvoke through ControlsHelper moves the update onto the control's thread
            // without blocking the thread that raised the change.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The parameter is read again inside the delegate, so the marker shows the value
                // current when the delegate runs, not when the change was raised.
                IBooleanParameter boolParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_ResultMetricsSummary.DirtyMarker.Visible = boolParam.Value;
                // Passing false invalidates the summary panel itself but not its child controls.
                m_ResultMetricsSummary.Invalidate(false);
            }));
        }
    }
}
