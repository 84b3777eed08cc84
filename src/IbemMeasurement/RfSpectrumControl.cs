/*
 * A WinForms control that draws an RF spectrum from values in a data dictionary: a per-bin
 * spectrum trace, an optional limit trace and one power bar per ten-bin band. The constructor
 * looks up every parameter by key, subscribes six of them to change handlers and sets the first
 * axis ranges. Change handlers run their graph updates on the UI thread through SafeBeginInvoke
 * and recompute the X or Y range from the current parameter values. UpdateResults redraws the
 * traces and bars from the latest data, and ConnectEvents replays the handlers so the display
 * matches the parameters before events start arriving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.MeasurementLibrary.Utility;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.UI;
using Agilent.SA.Recall;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Measurements.CommonMeasurementDefs;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    [DesignerCategory("")]
    public partial class RfSpectrumControl : BaseGraphControl
    {
        #region Fields

        /// <summary>
        /// Parameters fetched by key in InitializeDataObjects; the dirty marker, center frequency,
        /// span and the three Y-scale values also drive change handlers.
        /// </summary>
        private IBooleanParameter   m_isDirty;
        private IFrequencyParameter m_centerFreq;
        private IDoubleParameter    m_startFreq;
        private IDoubleParameter    m_deltaFreq;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_span;
        private IIntParameter       m_FftPoints;
        private IIntParameter       m_TxRefIndex;
        private SAListParameter<double>    m_BandPower;
        private IBooleanParameter   m_LimitTestState;
        private SAListParameter<float>     m_LimitBandPower;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter      m_RefPosition;

        private SAListParameter<float>    m_SpectrumTrace;
        private SAListParameter<float>    m_limitTrace;

        /// <summary>
        /// Dictionary all parameters are read from; it must be set before InitializeDataObjects
        /// runs.
        /// </summary>
        private IDataDictionary m_data;

        #endregion Fields

        #region Constructor

        public RfSpectrumControl(IDataDictionary dd)
        {
            m_data = dd;

            // InitializeComponent must come first because InitializeDataObjects colors graph trace
            // 2, and InitializeGraph reads the parameters fetched in between.
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            
            InitializeGraph();
        }

        private void InitializeDataObjects()
        {
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("DisplayCF");
            m_startFreq = m_data.SafeGet<IDoubleParameter>("Start Freq");
            m_deltaFreq = m_data.SafeGet<IDoubleParameter>("Delta Freq");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            m_SpectrumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_arrayCopy = new SpannedArray<float>(0);
            // These four use explicit casts, so an entry of another type throws
            // InvalidCastException here while a null entry stays null; UpdateGraph checks the band
            // and limit power lists for null.
            m_TxRefIndex = (IIntParameter)m_data.SafeGet("TxRefIndex");
            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_LimitTestState = (IBooleanParameter)m_data.SafeGet("LimitTestState");
            // Trace 2 is the one UpdateGraph fills with limit band powers, so it is drawn in white
            // against the yellow spectrum trace.
            m_RfSpectrumGraph.Traces[2].NormalColor = Color.White;
            m_limitTrace = new SAListParameter<float>();
        }

        private void InitializeEventConnectionMgr()
        {
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_centerFreq, DisplayFrequencyChanged);
            EventConnectionManager.Add(m_span, SpanChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
        }

        /// <summary>
        /// Sets the Y range, hides annotations this view does not use and shows center frequency
        /// (X1), span (X2) and RBW. Start and stop are set as start plus span here, while later
        /// span or center changes recompute them as center ± span/2.
        /// </summary>
        public override void InitializeGraph()
        {
            SetYRange();

            m_RfSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.X1.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Vbw.Visible = false;
            m_RfSpectrumGraph.RefOffset.Visible = false;
            m_RfSpectrumGraph.YCenter.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.SweepTime.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;
            m_RfSpectrumGraph.StartFreq = m_startFreq.Value;
            m_RfSpectrumGraph.StopFreq = m_startFreq.Value + m_span.Value;
            m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value;
        }


        /// <summary>
        /// Replays the span, center and dirty-marker handlers by hand so the axes and marker
        /// reflect current values even if no change event has fired yet.
        /// </summary>
        public void ConnectEvents()
        {
            PrepareResources();
            SpanChanged(m_span, EventArgs.Empty);
            DisplayFrequencyChanged(m_centerFreq, EventArgs.Empty);
            //perform initial update to the graph
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }

        public void DisconnectEvents()
        {
            ReleaseResources();
        }
       
        #endregion Constructor


       /// <summary>
       /// Hides the base Graph member so callers get this control's own graph.
       /// </summary>
       public new  BaseGraph Graph { get { return m_RfSpectrumGraph; } }
        #region Public methods

        public override void UpdateResults()
        {
            UpdateGraph();
            m_RfSpectrumGraph.Invalidate();
        }

        /// <summary>
        /// Places spectrum samples at bin centers and band bars at ten-bin band centers, both
        /// derived from start frequency and bin width.
        /// </summary>
        private void UpdateGraph()
        {
            int fftPoints = m_FftPoints.Value;
            double deltaFreq = m_deltaFreq.Value;
            double startFreq = m_startFreq.Value;
            double stopFreq = deltaFreq * fftPoints;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;

            int numPoints = m_SpectrumTrace.Value.Length;
            // The first sample sits half a bin above the start: start 1 MHz, bin 1 kHz gives x =
            // 1.0005 MHz, then every 1 kHz.
            m_RfSpectrumGraph.Traces[0].Update(startFreq + deltaFreq / 2, deltaFreq, m_SpectrumTrace.Value, numPoints, numPoints);
            // Scaling is refreshed before the trace so the new points are drawn against the
            // updated axes.
            m_RfSpectrumGraph.Refresh(RefreshType.SCALING);
            m_RfSpectrumGraph.Refresh(RefreshType.TRACE);
            if (m_LimitTestState.Value)
            {
                if (m_LimitBandPower != null)
                {
                    m_RfSpectrumGraph.Traces[2].On = true;
                    // One limit value per ten-bin band, centered five bins in: with start 1 MHz
                    // and bin 1 kHz the first limit point is at 1.005 MHz, then every 10 kHz.
                    m_RfSpectrumGraph.Traces[2].Update(startFreq + deltaFreq * 5, deltaFreq * 10, m_LimitBandPower.Value, m_LimitBandPower.Value.Length, m_LimitBandPower.Value.Length);
                }
            }
            else
            {
                m_RfSpectrumGraph.Traces[2].On = false;
            }
            
            if (m_BandPower != null)
            {
                //Update bar chart data
                deltaFreq = m_deltaFreq.Value * 10;
                startFreq = m_startFreq.Value + deltaFreq / 2;
                // Integer division drops any leftover bins: 1024 FFT points give 102 bars, and
                // fewer than 10 points give none.
                fftPoints = m_FftPoints.Value / 10;

                m_RfSpectrumGraph.Bars.Count = fftPoints;
                double[] HermValues = new double[fftPoints];
                int txRefIndex = m_TxRefIndex.Value;
                // Bars are filled only when both power lists hold at least one value per bar;
                // otherwise HermValues stays all zeros and the bars keep their previous positions
                // and limits.
                if ((m_LimitBandPower != null) && (m_LimitBandPower.Value.Length >= fftPoints) && (m_BandPower.Value.Length >= fftPoints))
                {
                    for (int count = 0; count < fftPoints; count++)
                    {
                        HermValues[count] = m_BandPower.Value[count];
                        m_RfSpectrumGraph.Bars[count].X = startFreq + count * deltaFreq;
                        m_RfSpectrumGraph.Bars[count].ReferenceBw = deltaFreq;
                        m_RfSpectrumGraph.Bars[count].LimitEnable = m_LimitTestState.Value;
                        m_RfSpectrumGraph.Bars[count].Value = m_BandPower.Value[count];
                        m_RfSpectrumGraph.Bars[count].BarVisible = true;
                        m_RfSpectrumGraph.Bars[count].ArrowVisible = false;
                        m_RfSpectrumGraph.Bars[count].LimitValue = m_LimitBandPower.Value[count];
                    }
                }
                // Passes the copied band powers to the bar collection after the per-bar fields are
                // set.
                m_RfSpectrumGraph.Bars.UpdateBars(HermValues);
            }
            else
            {
                // With no band power list the bar chart is emptied.
                m_RfSpectrumGraph.Bars.Count = 0;
            }
        }
        #endregion Public methods

        #region Event handlers

        private void SpanChanged(object sender, EventArgs e)
        {
            // Parameter events can arrive off the UI thread, so the graph update is queued onto
            // the control's thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            });
        }

        private void DisplayFrequencyChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            });
        }

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            // Only the visibility change is marshaled; the Invalidate below is issued straight
            // away from the calling thread and does not invalidate child controls.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_RfSpectrumGraph.DirtyMarker.Visible = m_isDirty.Value;
            });
            m_RfSpectrumGraph.Invalidate(false);
        }

        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                SetYRange();
            });
        }

        private void RefValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                SetYRange();
            });
        }

        private void RefPositionChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => 
            {
                SetYRange();
            });
        }

        #endregion Event handlers
        
        #region Helper methods

        /// <summary>
        /// Center 1 GHz and span 20 MHz give a displayed range of 990 MHz to 1010 MHz.
        /// </summary>
        private void SetXRange(double centerFreq, double span)
        {
            double[] leftRightFreq = new double[2];
            leftRightFreq[0] = centerFreq - span / 2;               //left Freq
            leftRightFreq[1] = centerFreq + span / 2;               //right freq
            m_RfSpectrumGraph.StartStopFreq = leftRightFreq;
        }

        /// <summary>
        /// The grid has ten vertical divisions, so the top is found from where the reference sits
        /// and the bottom is always ten divisions lower. With reference -10 dBm and 10 dB per
        /// division: middle gives 40 to -60, bottom gives 90 to -10, top gives -10 to -110.
        /// </summary>
        private void SetYRange()
        {
            double topValue;
            double bottomValue;
            double LogScaleFactor;

            LogScaleFactor = m_ScalePerDiv.Value;
            switch ((YRefPosition)m_RefPosition.Value)
            {
                case YRefPosition.MIDDLE_LINE:
                    topValue = m_RefValue.Value + LogScaleFactor * 5;
                    break;

                case YRefPosition.BOTTOM_LINE:
                    topValue = m_RefValue.Value + LogScaleFactor * 10;
                    break;

                case YRefPosition.TOP_LINE:
                // Any position other than middle or bottom is treated as a top-line reference.
                default:
                    topValue = m_RefValue.Value;
                    break;
            }

            bottomValue = topValue - LogScaleFactor * 10;

            m_RfSpectrumGraph.SetUpYRange(bottomValue, topValue);
            m_RfSpectrumGraph.YRef.Value = m_RefValue.Value;
        }
        #endregion Helper methods

        #region dispose ( released measurement resources )
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public override void ReleaseResources()
        {
            // Shrinks the copy buffer to zero length and frees the graph's trace storage.
            m_arrayCopy.Resize(0);
            m_RfSpectrumGraph.Traces.ReleaseResources();
        }
        #endregion dispose
    }
}
