/*
 * Shows a measured RF envelope trace on a WaveformDisplayGraph. It keeps the graph's axes,
 * bandwidth label, sample-interval text, dirty marker and guard, sync and FFT lines in step with
 * parameters from a shared data dictionary. The constructor builds the graph, fetches the
 * parameters by key, registers a change handler for each, and then seeds the graph by calling
 * those handlers once. Each handler passes its work to ControlsHelper.SafeBeginInvoke: Y changes
 * rebuild the amplitude range, X changes rebuild the time range, and bandwidth or method changes
 * redo the bandwidth label. New results arrive through UpdateResults, which copies the trace and
 * places the lines under the data object's lock and then asks the graph to repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.BluetoothEnums; 
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.DataLib.Interop;
using Keysight.SA.Data;
using Keysight.SA.ScpiLib;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    [DesignerCategory("")]
    public class RfEnvelopeControl : BaseGraphControl
    {
        #region Controls
        /// <summary>
        /// Created in InitializeComponent, so every method that touches it must run after that
        /// call.
        /// </summary>
        private WaveformDisplayGraph m_RfEnvelopeGraph;

        public WaveformDisplayGraph Graph { get { return m_RfEnvelopeGraph; } }
        #endregion

        #region Variables
        // Data dictionary entries needed:

        IBooleanParameter m_isDirty;

        /// <summary>
        /// Shown as the Res BW label when the method is not ConduceeFast.
        /// </summary>
        IFrequencyParameter m_Rbw;
        /// <summary>
        /// For ConduceeFast only this parameter's MaxValue is read, capped at 80 MHz, never its
        /// current value.
        /// </summary>
        IFrequencyParameter m_InfoBw;

        /// <summary>
        /// Sets the initial X span, which runs from 0 to this time, and resets the X scale to one
        /// tenth of it whenever it changes.
        /// </summary>
        ITimeParameter m_AcquisitionTime;
        /// <summary>
        /// Time step between trace points, passed to the trace update and also shown as graph text.
        /// </summary>
        IDoubleParameter m_sampleInterval;

        /// <summary>
        /// Reference value, scale per division and reference position together fix the ten-division
        /// amplitude window built in YAxisChanged.
        /// </summary>
        IAmplitudeParameter m_RefValue;
        IRelativeAmplitudeParameter m_ScalePerDiv;
        IEnumParameter m_RefPosition;

        /// <summary>
        /// Reference value, scale per division and reference position together fix the ten-division
        /// time window built in XAxisChanged.
        /// </summary>
        ITimeParameter m_XRefValue;
        ITimeParameter m_XScalePerDiv;
        IEnumParameter m_XRefPositionRfEnv;

        /// <summary>
        /// Built locally rather than fetched and hidden from the user; it starts at the acquisition
        /// time and then stores the stop of each X range computed in XAxisChanged.
        /// </summary>
        private ITimeParameter m_XMax;

        /// <summary>
        /// Absolute times that UpdateLine shifts by the X reference value, so the lines stay
        /// aligned when the time axis moves.
        /// </summary>
        ITimeParameter m_GuardStartTime;
        ITimeParameter m_FftStopTime;
        ITimeParameter m_TimeGuardDelay;

        /// <summary>
        /// Compared against ConduceeFast to choose the bandwidth label and whether the guard lines
        /// are shown.
        /// </summary>
        IEnumParameter m_MeasMethod;

        /// <summary>
        /// Trace samples, read only inside the lock in UpdateResults.
        /// </summary>
        private SAListParameter<float> m_RfEnvelopeTrace;
        private IDataDictionary m_data;

        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// The order matters: m_data must be set before the parameters are fetched, the graph must
        /// exist before InitializeGraph, and the handlers can only be registered on parameters that
        /// have already been fetched.
        /// </summary>
        public RfEnvelopeControl(IDataDictionary dd)
        {
            m_data = dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        void InitializeDataObjects()
        {
            // Each key must match the dictionary's name exactly, spaces included, as in the
            // resolution bandwidth key.
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_Rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_InfoBw = m_data.SafeGet<IFrequencyParameter>("InfoBw");

            m_AcquisitionTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
            m_sampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");

            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel_RF");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_RF");

            m_XRefValue = m_data.SafeGet<ITimeParameter>("XReferenceValue");
            m_XScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivision");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");

            m_GuardStartTime = m_data.SafeGet<ITimeParameter>("GuardStartTime");
            m_FftStopTime = m_data.SafeGet<ITimeParameter>("FftStopTime");
            m_TimeGuardDelay = m_data.SafeGet<ITimeParameter>("TimeGuardDelay");

            m_MeasMethod = m_data.SafeGet<IEnumParameter>("MeasMethod");

            //Get the trace data
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_arrayCopy = new SpannedArray<float>(0);

            // Reads m_AcquisitionTime, so it must come after that parameter is fetched.
            m_XMax = new TimeParameter();
            m_XMax.CustomerVisible = false;
            m_XMax.DefaultValue = m_AcquisitionTime.Value;
            m_XMax.FormatString = "{0:F4}s";
            m_XMax.Value = m_AcquisitionTime.Value;
        }

        void InitializeEventConnectionMgr()
        {
            this.EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);

            this.EventConnectionManager.Add(m_Rbw, RBWChanged);
            this.EventConnectionManager.Add(m_InfoBw, InfoBwChanged);
            this.EventConnectionManager.Add(m_MeasMethod, MeasMethodChanged);

            this.EventConnectionManager.Add(m_AcquisitionTime, AcquisitionTimeChanged);
            this.EventConnectionManager.Add(m_sampleInterval, SampleIntervalChanged);

            this.EventConnectionManager.Add(m_RefValue, RefValueChanged);
            this.EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            this.EventConnectionManager.Add(m_RefPosition, RefPositionChanged);

            this.EventConnectionManager.Add(m_XRefValue, XRefValueChanged);
            this.EventConnectionManager.Add(m_XScalePerDiv, XScalePerDivChanged);
            this.EventConnectionManager.Add(m_XRefPositionRfEnv, XRefPositionChanged);
        }

        /// <summary>
        /// The time axis starts at 0 and ends at the acquisition time; it is replaced by the
        /// reference-based window only when an X scale, reference value or position change arrives.
        /// </summary>
        public override void InitializeGraph()
        {
            // Builds the amplitude range from the current values, replacing the designer default
            // of -120 to 0.
            YAxisChanged();
            m_RfEnvelopeGraph.StartX = 0;
            // For example, an acquisition time of 1 ms gives a span of 0 to 1 ms.
            double stopX = m_AcquisitionTime.Value;
            m_RfEnvelopeGraph.StopX = stopX;
            m_RfEnvelopeGraph.SetUpXRange(0, stopX);

            m_RfEnvelopeGraph.IFBWName = "Digital IF BW";

            // initialize data members with initial values
            AcquisitionTimeChanged(m_AcquisitionTime, EventArgs.Empty);     
            // Calls the handlers directly with EventArgs.Empty so the labels reflect current
            // values before any change event fires; the handlers queue their work rather than
            // applying it here.
            SampleIntervalChanged( m_sampleInterval, EventArgs.Empty);
            RBWChanged(m_Rbw, EventArgs.Empty);
            InfoBwChanged(m_InfoBw, EventArgs.Empty);
            MeasMethodChanged(m_MeasMethod, EventArgs.Empty);

            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }

        public void ConnectEvents()
        {
            PrepareResources();
        }

        public void DisconnectEvents()
        {
            ReleaseResources();
        }

        public override void UpdateResults()
        {
            // Reading the trace and the line times under the data object's lock keeps them from
            // being read while the data is being changed.
            lock (DataObject.SyncRoot)
            {
                UpdateGraph();

                UpdateLine();
            }

            // The repaint is requested after the lock is released, so painting never holds it.
            m_RfEnvelopeGraph.Invalidate(false);
        }

        /// <summary>
        /// The trace gets a start of 0, the sample interval as step, and the full sample count as
        /// both count arguments.
        /// </summary>
        private void UpdateGraph()
        {
            // update the trace
            int numberOfDotsInTrace = m_RfEnvelopeTrace.Value.Length;
            double sampleInterval = m_sampleInterval.Value;
            m_RfEnvelopeGraph.Traces[0].Update(0
                , sampleInterval
                , m_RfEnvelopeTrace.Value
                , numberOfDotsInTrace
                , numberOfDotsInTrace); 
        }

        /// <summary>
        /// Lines are drawn relative to the X reference value. For example, with guard start 100 µs,
        /// guard delay 20 µs, FFT stop 300 µs and X reference 10 µs, the guard line is at 90 µs,
        /// sync at 70 µs and FFT stop at 290 µs.
        /// </summary>
        private void UpdateLine()
        {
            var method = ((MeasureMethod)(int)m_MeasMethod.Value);

            if (method == MeasureMethod.ConduceeFast)
            {
                if (m_GuardStartTime != null)
                {
                    m_RfEnvelopeGraph.LineVisible = true;
                    m_RfEnvelopeGraph.GuardStartTime = m_GuardStartTime.Value - m_XRefValue.Value;
                }

                if (m_TimeGuardDelay != null)
                {
                    m_RfEnvelopeGraph.LineVisible = true;

                    m_RfEnvelopeGraph.SyncStartTime = m_GuardStartTime.Value - m_TimeGuardDelay.Value - m_XRefValue.Value;

                }

                if (m_FftStopTime != null)
                {
                    m_RfEnvelopeGraph.LineVisible = true;

                    m_RfEnvelopeGraph.FftStopTime = m_FftStopTime.Value- m_XRefValue.Value;
                }
            }
            else
            {
                // Any method other than ConduceeFast hides every line.
                m_RfEnvelopeGraph.LineVisible = false;
            }
        }

        /// <summary>
        /// The window is always ten divisions tall. With reference -10 dBm and 10 dB per division,
        /// Top gives -110 to -10, Center gives -60 to 40 and Bottom gives -10 to 90; an unknown
        /// position falls back to Top.
        /// </summary>
        private void YAxisChanged()
        {
            double max, min;

            double scalePerDiv = m_ScalePerDiv.Value;

            switch ((YRefPosition)(int)m_RefPosition.Value)
            {
                case YRefPosition.Top:
                    max = m_RefValue.Value;
                    break;
                case YRefPosition.Center:
                    max = m_RefValue.Value + scalePerDiv * 5;
                    break;
                case YRefPosition.Bottom:
                    max = m_RefValue.Value + scalePerDiv * 10;
                    break;
                default:
                    max = m_RefValue.Value;
                    break;
            }
            min = max - (scalePerDiv * 10);
            m_RfEnvelopeGraph.SetUpYRange(min, max);
            m_RfEnvelopeGraph.YRef.Value = m_RefValue.Value;
            m_RfEnvelopeGraph.YCenter.Value = m_RefValue.Value;
        }

        /// <summary>
        /// With reference 1 ms and 0.1 ms per division, Left gives 1 to 2 ms, Center gives 0.5 to
        /// 1.5 ms and Right gives 0 to 1 ms. Unlike the Y axis, an unknown position throws rather
        /// than using a default.
        /// </summary>
        private void XAxisChanged()
        {
            double startX=0, stopX=1;
            double xScalePerDiv = m_XScalePerDiv.Value;
            double xRefValue = m_XRefValue.Value;

            switch ((XRefPositionRfEnv)m_XRefPositionRfEnv.Value)
            {
                case XRefPositionRfEnv.Left:
                    startX = xRefValue;
                    stopX = startX + xScalePerDiv * 10;
                    break;
                case XRefPositionRfEnv.Center:
                    startX = xRefValue - xScalePerDiv * 5;
                    stopX = xRefValue + xScalePerDiv * 5;
                    break;
                case XRefPositionRfEnv.Right:
                    startX = xRefValue - xScalePerDiv * 10;
                    stopX = xRefValue;
                    break;
                default:
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");

            }
            m_XMax.Value = stopX;
            m_RfEnvelopeGraph.SetUpXRange(startX, stopX);
            m_RfEnvelopeGraph.StartX = startX;
            m_RfEnvelopeGraph.StopX = stopX;
        }

        /// <summary>
        /// For example, an acquisition time of 1 ms sets 0.1 ms per division and a span of 0 to 1
        /// ms, so ten divisions cover the whole acquisition.
        /// </summary>
        private void AcquisitionTimeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Measurement time now defines X scale.


                m_XScalePerDiv.Value = m_AcquisitionTime.Value / 10;

                m_RfEnvelopeGraph.StartX =0;
                m_RfEnvelopeGraph.StopX = m_AcquisitionTime.Value;
                m_RfEnvelopeGraph.SetUpXRange((double) 0, (double) m_AcquisitionTime.Value );
            });

        }

        private void SampleIntervalChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => 
            { 
                m_RfEnvelopeGraph.SampleIntervalText  = this.m_sampleInterval.Value ;
            });
        }

        /// <summary>
        /// Bandwidth, bandwidth limit and method changes all rebuild the same label, because the
        /// method decides which value is shown.
        /// </summary>
        private void RBWChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                InfoBwDisplay();
            });
        }

        private void InfoBwChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                InfoBwDisplay();
            });
        }
        private void MeasMethodChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                InfoBwDisplay();
            });
        }
        /// <summary>
        /// For ConduceeFast the value is min(MaxValue, 80 MHz), so a 160 MHz maximum shows 80 MHz
        /// and a 40 MHz maximum shows 40 MHz; otherwise the resolution bandwidth value is shown.
        /// </summary>
        private void InfoBwDisplay()
        {
            var method = ((MeasureMethod)(int)m_MeasMethod.Value);
            if (method == MeasureMethod.ConduceeFast)
            {
                m_RfEnvelopeGraph.IFBWName = "Digital IF BW";
                m_RfEnvelopeGraph.IFBWText = Math.Min(m_InfoBw.MaxValue, 80.0E+06);
            }
            else
            {
                m_RfEnvelopeGraph.IFBWName = "Res BW";
                m_RfEnvelopeGraph.IFBWText = m_Rbw.Value;
            }
        }

        /// <summary>
        /// The marker is visible exactly while the dirty parameter is true.
        /// </summary>
        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_RfEnvelopeGraph.DirtyMarker.Visible = this.m_isDirty.Value;
            });
        }

        /// <summary>
        /// Each Y parameter rebuilds the whole range because the three depend on each other.
        /// </summary>
        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        private void RefValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        private void RefPositionChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        /// <summary>
        /// Each X parameter rebuilds the whole range for the same reason.
        /// </summary>
        private void XScalePerDivChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }

        private void XRefValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }

        private void XRefPositionChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }

        /// <summary>
        /// Shrinks the copy buffer to zero and frees the trace storage; DisconnectEvents reaches
        /// this method.
        /// </summary>
        public override void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
            m_RfEnvelopeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Disposes the designer container when it exists, then passes the call to the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer

        /// <summary>
        /// Builds the graph docked to fill a control of 837 by 396 with a Y unit of dBm. The Y
        /// range and the StartX and StopX values set here are replaced by InitializeGraph. The
        /// graph is moved in front of the border with SetChildIndex.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();


            this.m_RfEnvelopeGraph = new Agilent.SA.Measurements.IbspMeasurement.WaveformDisplayGraph();

            this.SuspendLayout();

            // Border
            // 
            this._border.Size = new System.Drawing.Size(837, 396);
            // 
            // GRaph
            // 
            this.m_RfEnvelopeGraph.AllowDrop = true;
            this.m_RfEnvelopeGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeGraph.AnnotationOn = true;
            this.m_RfEnvelopeGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfEnvelopeGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Linear;
            this.m_RfEnvelopeGraph.AnnXTitle = "";
            this.m_RfEnvelopeGraph.AnnXVisible = false;
            this.m_RfEnvelopeGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfEnvelopeGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Linear;
            this.m_RfEnvelopeGraph.AnnYTitle = "";
            this.m_RfEnvelopeGraph.AnnYVisible = false;
            this.m_RfEnvelopeGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Rectangular;
            this.m_RfEnvelopeGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeGraph.DataCount = 18;
            this.m_RfEnvelopeGraph.DataXUnit = "";
            this.m_RfEnvelopeGraph.DataYUnit = "";
            this.m_RfEnvelopeGraph.DebugMask = 0;
            this.m_RfEnvelopeGraph.DebugName = "";
            this.m_RfEnvelopeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeGraph.DrawAltColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NoBar;
            this.m_RfEnvelopeGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.SamplePoint;
            this.m_RfEnvelopeGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Off;
            this.m_RfEnvelopeGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Circle;
            this.m_RfEnvelopeGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Box;
            this.m_RfEnvelopeGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.EqSample;
            this.m_RfEnvelopeGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.EqSample;
            this.m_RfEnvelopeGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle;
            this.m_RfEnvelopeGraph.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfEnvelopeGraph.ForeColor = System.Drawing.Color.White;
            this.m_RfEnvelopeGraph.GraticuleOn = true;
            this.m_RfEnvelopeGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Rectangular;
            this.m_RfEnvelopeGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeGraph.GridVisible = true;
            this.m_RfEnvelopeGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dots;
            this.m_RfEnvelopeGraph.GridXMaxDecades = 10D;
            this.m_RfEnvelopeGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dots;
            this.m_RfEnvelopeGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeGraph.IFBWText = 0;
            this.m_RfEnvelopeGraph.IFFilterTypeText = "";
            this.m_RfEnvelopeGraph.IsChanged = false;
            this.m_RfEnvelopeGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeGraph.MkrsCount = 0;
            this.m_RfEnvelopeGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_RfEnvelopeGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeGraph.MkrVisible = false;
            this.m_RfEnvelopeGraph.Name = "m_RfEnvelopeGraph";
            this.m_RfEnvelopeGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeGraph.NumOfSamplesText = "";
            this.m_RfEnvelopeGraph.NumOfTraces = 18;
            this.m_RfEnvelopeGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Lin;
            this.m_RfEnvelopeGraph.SclXDataMax = 10000000D;
            this.m_RfEnvelopeGraph.SclXDataMin = 1000000D;
            this.m_RfEnvelopeGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.DataMinMax;
            this.m_RfEnvelopeGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Lin;
            this.m_RfEnvelopeGraph.SclYMax = 0D;
            this.m_RfEnvelopeGraph.SclYMin = -120D;
            this.m_RfEnvelopeGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.TopBottom;
            this.m_RfEnvelopeGraph.SelectedMarker = 1;
            this.m_RfEnvelopeGraph.SelectedTrace = 1;
            this.m_RfEnvelopeGraph.Size = new System.Drawing.Size(837, 396);
            this.m_RfEnvelopeGraph.StartX = 0D;
            this.m_RfEnvelopeGraph.StopX = 0D;
            this.m_RfEnvelopeGraph.TabIndex = 1;
            this.m_RfEnvelopeGraph.SampleIntervalText = 0;
            this.m_RfEnvelopeGraph.Title = "RF Envelope";
            this.m_RfEnvelopeGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfEnvelopeGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            unitConversion1.CurrentUnit = YUnitType.dBm;
            this.m_RfEnvelopeGraph.YUnitConversion = unitConversion1;
            // 
            // RfEnvelope
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_RfEnvelopeGraph);
            this.Name = "RfEnvelopeControl";
            this.Size = new System.Drawing.Size(837, 396);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RfEnvelopeGraph, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
