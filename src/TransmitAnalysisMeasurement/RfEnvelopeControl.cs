/*
 * Binds a spectrum-analyzer RF envelope graph to named parameters in a shared data dictionary and
 * keeps its axes, annotations and trace in step with them. The constructor looks up each
 * parameter, subscribes a change handler to each, then pushes the current values into the graph
 * once. Each handler passes its work to SafeBeginInvoke; the three Y-axis handlers all rebuild the
 * amplitude range, and the three X-axis handlers all rebuild the time range. UpdateResults copies
 * the envelope trace into the graph under the data object's lock and then requests a repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application.Command;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    [DesignerCategory("")]
    public partial class RfEnvelopeControl : BaseGraphControl
    {
        /// <summary>
        /// Parameters read from the data dictionary in InitializeDataObjects; each is subscribed to
        /// a change handler except m_RfEnvelopeTrace, which is only read in UpdateGraph.
        /// </summary>
        private IBooleanParameter m_isDirty;
        private IFrequencyParameter m_infoBw;
        private ITimeParameter m_AcquisitionTime;
        private IDoubleParameter m_sampleInterval;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private ITimeParameter m_XRefValue;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPositionRfEnv;
        /// <summary>
        /// Local, customer-hidden time parameter that holds the right edge of the X range: the
        /// acquisition time at start, then the max computed by XAxisChanged.
        /// </summary>
        private ITimeParameter m_XMax;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private IDataDictionary m_data;

        public IQWaveformOrgGraph Graph
        {
            get { return m_RfEnvelopeGraph; }
        }

        /// <summary>
        /// The order matters: m_data must be set before the lookups, and InitializeGraph needs both
        /// the designer-built graph and the looked-up parameters, so it runs last.
        /// </summary>
        public RfEnvelopeControl(IDataDictionary dd)
        {
            m_data = dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        private void InitializeDataObjects()
        {
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_infoBw = m_data.SafeGet<IFrequencyParameter>("InfoBw");
            m_AcquisitionTime = m_data.SafeGet<ITimeParameter>("BTModeAcqTime");
            m_sampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel_RF");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_RF");
            m_XRefValue = m_data.SafeGet<ITimeParameter>("XReferenceValue_RF");
            m_XScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivision_RF");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("XRefPosition_RF");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_arrayCopy = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

            m_XMax = new TimeParameter();
            m_XMax.CustomerVisible = false;
            // Both default and current value start at the acquisition time, matching the initial
            // 0-to-acquisition-time X range set in InitializeGraph.
            m_XMax.DefaultValue = m_AcquisitionTime.Value;
            m_XMax.FormatString = "{0:F4}s";
            m_XMax.Value = m_AcquisitionTime.Value;
        }

        private void InitializeEventConnectionMgr()
        {
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_infoBw, RBWChanged);
            EventConnectionManager.Add(m_AcquisitionTime, AcquisitionTimeChanged);
            EventConnectionManager.Add(m_sampleInterval, SampleIntervalChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
            EventConnectionManager.Add(m_XRefValue, XRefValueChanged);
            EventConnectionManager.Add(m_XScalePerDiv, XScalePerDivChanged);
            EventConnectionManager.Add(m_XRefPositionRfEnv, XRefPositionChanged);
        }

        /// <summary>
        /// Sets the Y range and a 0-to-acquisition-time X range, then calls four change handlers
        /// directly with EventArgs.Empty so the graph shows current values before any parameter
        /// event fires.
        /// </summary>
        public override void InitializeGraph()
        {
            YAxisChanged();
            m_RfEnvelopeGraph.StartX = 0.0;
            var acqTime = m_AcquisitionTime.Value;
            m_RfEnvelopeGraph.StopX = acqTime;
            m_RfEnvelopeGraph.SetUpXRange(0.0, acqTime);
            m_RfEnvelopeGraph.IFBWName = "Digital IF BW";
            m_RfEnvelopeGraph.IFBWText = m_infoBw.Value;
            AcquisitionTimeChanged(m_AcquisitionTime, System.EventArgs.Empty);
            SampleIntervalChanged(m_sampleInterval, System.EventArgs.Empty);
            RBWChanged(m_infoBw, System.EventArgs.Empty);
            DirtyMarkerChanged(m_isDirty, System.EventArgs.Empty);
        }

        public void ConnectEvents()
        {
            this.PrepareResources();
        }

        public void DisconnectEvents()
        {
            this.ReleaseResources();
        }

        public override void UpdateResults()
        {
            // The trace array is read while holding DataObject.SyncRoot; the repaint request comes
            // after the lock is released.
            lock (DataObject.SyncRoot)
            {
                //  Update the graph
                UpdateGraph();
            }
            // Passing false invalidates only the graph control itself, not its child controls.
            m_RfEnvelopeGraph.Invalidate(false);
        }

        private void UpdateGraph()
        {
            // The point count is taken from the trace array, so an empty trace gives a count of
            // zero.
            int dataLen = m_RfEnvelopeTrace.Value.Length;
            double sampleInterval = m_sampleInterval.Value;      // Sample interval

            // Passes 0 and the current sample interval together with the trace values, using the
            // array length as both count arguments.
            m_RfEnvelopeGraph.Traces[0].Update(0, sampleInterval, m_RfEnvelopeTrace.Value, dataLen, dataLen);
        }

        /// <summary>
        /// Builds a range exactly ten divisions tall whose top is the reference level, shifted by
        /// scale times the numeric value of the YRefPosition member. Any other position leaves the
        /// reference at the top. For example, in the default case with reference -10 and 10 per
        /// division, the range is -110 to -10.
        /// </summary>
        private void YAxisChanged()
        {
            double max;
            double min;

            double scale = m_ScalePerDiv.Value;
            YRefPosition refPosition = (YRefPosition)m_RefPosition.Value;
            double refValue;

            switch (refPosition)
            {
                case YRefPosition.CENTER: refValue = m_RefValue.Value + scale * (double)YRefPosition.CENTER; break;
                case YRefPosition.BOTTOM: refValue = m_RefValue.Value + scale * (double)YRefPosition.BOTTOM; break;
                case YRefPosition.TOP: refValue = m_RefValue.Value + scale * (double)YRefPosition.TOP; break;
                default: refValue = m_RefValue.Value; break;
            }
            max = refValue;
            min = refValue - scale * 10;
            m_RfEnvelopeGraph.SetUpYRange(min, max);

            // YRef and YCenter both get the unshifted reference level, not the shifted top
            // computed above.
            m_RfEnvelopeGraph.YRef.Value = m_RefValue.Value;
            m_RfEnvelopeGraph.YCenter.Value = m_RefValue.Value;
        }

        /// <summary>
        /// Builds a range ten divisions wide anchored on the X reference value. With reference 0
        /// and 1 ms per division, Left gives 0 to 10 ms, Center gives -5 ms to 5 ms, and Right
        /// gives -10 ms to 0. Any other position value throws.
        /// </summary>
        private void XAxisChanged()
        {
            double max = 0.0;
            double min = 0.0;
            double scaleX = m_XScalePerDiv.Value;
            double refValueX = m_XRefValue.Value;
            switch ((int)m_XRefPositionRfEnv.Value)
            {
                case 0://Left
                    min = refValueX;
                    max = refValueX + scaleX * 10;
                    break;
                case 1://Center
                    min = refValueX - scaleX * 5;
                    max = refValueX + scaleX * 5;
                    break;
                case 2://Right
                    min = refValueX - scaleX * 10;
                    max = refValueX;
                    break;
                default:
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");
            }
            // StartX/StopX and m_XMax are kept equal to the range passed to SetUpXRange.
            m_XMax.Value = max;
            m_RfEnvelopeGraph.SetUpXRange(min, max);
            m_RfEnvelopeGraph.StartX = min;
            m_RfEnvelopeGraph.StopX = max;
        }

        /// <summary>
        /// Invoked when the AcquisitionTime data item has changed.
        /// </summary>
        private void AcquisitionTimeChanged(object sender, EventArgs e)
        {
            // Besides resetting the displayed range to 0 through the acquisition time, this writes
            // the X scale parameter back into the data dictionary.
            this.SafeBeginInvoke(() =>
            {
                // Set the X scaling(1/10th of the acq time)
                m_XScalePerDiv.Value = m_AcquisitionTime.Value/10;
                m_RfEnvelopeGraph.StartX = 0.0;
                m_RfEnvelopeGraph.StopX = m_AcquisitionTime.Value;
                m_RfEnvelopeGraph.SetUpXRange(0.0, m_AcquisitionTime.Value);
            });
        }

        /// <summary>
        /// Invoked when the SampleInterval data item has changed.
        /// </summary>
        private void SampleIntervalChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                m_RfEnvelopeGraph.SampleIntervalText = m_sampleInterval.Value;
            });
        }

        /// <summary>
        /// Invoked when the RBW data item has changed.
        /// </summary>
        private void RBWChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                m_RfEnvelopeGraph.IFBWText = m_infoBw.Value;
            });
        }

        /// <summary>
        /// Invoked when the IsDirty data item has changed.
        /// </summary>
        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                m_RfEnvelopeGraph.DirtyMarker.Visible = m_isDirty.Value;
            });
        }

        /// <summary>
        /// All three Y handlers recompute the whole range, so a change to the scale, the reference
        /// level or the reference position produces the same result.
        /// </summary>
        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                YAxisChanged();
            });
        }

        private void RefValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                YAxisChanged();
            });
        }

        private void RefPositionChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                YAxisChanged();
            });
        }

        /// <summary>
        /// All three X handlers recompute the whole range from the current scale, reference value
        /// and reference position.
        /// </summary>
        private void XScalePerDivChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                XAxisChanged();
            });
        }

        private void XRefValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                XAxisChanged();
            });
        }

        private void XRefPositionChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                XAxisChanged();
            });
        }

        /// <summary>
        /// Release all resources used by the control.
        /// </summary>
        public override void ReleaseResources()
        {
            // Shrinks the working copy array to zero length and releases the graph's trace
            // resources; DisconnectEvents routes here.
            m_arrayCopy.Resize(0);
            m_RfEnvelopeGraph.Traces.ReleaseResources();
        }
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check is what keeps this
            // from failing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
