/*
 * Keeps an ApdGraph in step with the APD measurement's data dictionary. The constructor fetches
 * the parameters by key and subscribes change handlers. Activate replays the scale, RBW and time
 * handlers so the graph shows current values. UpdateResults copies the x axis and trace lists into
 * reusable buffers, pushes them into the graph, applies limit lines and pass/fail from the
 * measurement's LimitHandler, and repaints. Every handler except OnPerMHzStateChanged is
 * marshalled onto the control's thread through SafeBeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.Apd
{
    [DesignerCategory("")]
    public class ApdResultControl : ResultControl
    {
        public ApdGraph m_apdGraph;
        private ApdMeasurement m_apdMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// Limit lines are drawn in graph trace slots starting here, so limit i uses Traces.Items[6
        /// + i].
        /// </summary>
        private const int LimitTraceStartIndex = 6;
        /// <summary>
        /// These buffers are filled through ListValueUtil.Copy by ref and are shared by
        /// UpdateResults and OnForceUpdateChanged.
        /// </summary>
        private SpannedArray<float> m_xTrace;
        private SpannedArray<float> m_apdTrace;

        private IListParameter m_traceXArray;
        private SAListParameterArray<double> m_traceArray;
        private IBooleanParameterArray m_traceDisplay;
        private IBooleanParameterArray m_traceUpdate;
        private IAmplitudeUnitParameter m_xUnit;
        private IRelativeAmplitudeParameter m_xScalePerDiv;
        private IAmplitudeParameter m_refLvl;
        private IFrequencyParameter m_rbw;
        private IBooleanParameter m_rbwMode;
        private ITimeParameter m_measTime;
        private IBooleanParameter m_dirtyMarker;
        private IBooleanParameterArray m_forceUpdate;
        private IEnumParameter m_selectedTrace;
        private IImpedanceParameter m_imp;
        private IBooleanParameter _perMHzState; //for amplitude display

        /// <summary>
        /// Scratch parameter that uses the current unit and impedance to format the eleven axis
        /// grid labels.
        /// </summary>
        private IAmplitudeParameter m_xAnnot;

        private Container components;

        /// <summary>
        /// Cleared after the first full-length x array arrives, so trace start and stop positions
        /// are set only once.
        /// </summary>
        bool m_firstLoading = true;

        /// <summary>
        /// The order matters. m_data must be set before InitializeComponent, which builds the graph
        /// from it. InitializeDataObjects must run before SubscribeEvents and before m_xAnnot reads
        /// m_xUnit and m_imp. The cast throws if meas is not an ApdMeasurement.
        /// </summary>
        public ApdResultControl(IMeasurement meas)
        {
            m_apdMeas = (ApdMeasurement)meas;
            m_data = ((IDataContainer)meas).DataDictionary;
            InitializeComponent();
            InitializeDataObjects();
            SubscribeEvents();

            m_xAnnot = new AmplitudeParameter();
            m_xAnnot.AmplitudeUnit = m_xUnit;
            m_xAnnot.Impedance = m_imp;
            m_xAnnot.Key = "YAnnotation";
            m_xAnnot.FormatString = "{0:A3} dBm";

            m_apdGraph.Coordinate.VertClip = true;
            m_apdGraph.Graticule.AutoYAxisUnitConversion = true;
            DefaultGraph = m_apdGraph;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The handlers run only when a value changes, so they are called here with null arguments
        /// to load the current values when the control becomes active.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            OnXScaleChanged(this, null);
            OnRBWChanged(this, null);
            OnMeasTimeChanged(this, null);
        }

        private void InitializeDataObjects()
        {
            m_traceXArray = m_data.SafeGet<IListParameter>(NameStrings.TraceXArray);
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_traceDisplay = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
            m_traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");

            m_xUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_xScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
            m_refLvl = m_data.SafeGet<IAmplitudeParameter>(NameStrings.ApdRefLevel);

            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_rbwMode = m_data.SafeGet<IBooleanParameter>("RbwMode");
            m_measTime = m_data.SafeGet<ITimeParameter>("Meas Time");
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_forceUpdate = m_data.SafeGet<IBooleanParameterArray>("Force Update");
            m_selectedTrace = m_data.SafeGet<IEnumParameter>("Selected Trace");

            // This entry is fetched with the indexer and `as`, so an entry of another type yields
            // null.
            m_imp = m_data["Impedance"] as IImpedanceParameter;
            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState"); 
        }

        private void SubscribeEvents()
        {
            EventConnectionManager.Add(m_xUnit, new EventHandler(OnXScaleChanged));
            EventConnectionManager.Add(m_xScalePerDiv, new EventHandler(OnXScaleChanged));
            EventConnectionManager.Add(m_refLvl, new EventHandler(OnXScaleChanged));
            EventConnectionManager.Add(m_rbw, new EventHandler(OnRBWChanged));
            EventConnectionManager.Add(m_rbwMode, new EventHandler(OnRBWModeChanged));
            EventConnectionManager.Add(m_measTime, new EventHandler(OnMeasTimeChanged));
            EventConnectionManager.Add(m_dirtyMarker, new EventHandler(OnDirtyMarkerChanged));
            EventConnectionManager.Add(m_selectedTrace, new EventHandler(OnSelectedTraceChanged));
            EventConnectionManager.Add(_perMHzState, new EventHandler(OnPerMHzStateChanged));

            // Each trace's force-update flag gets the same handler, and that handler scans every
            // flag.
            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                EventConnectionManager.Add(m_forceUpdate[i], new EventHandler(OnForceUpdateChanged));
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The y axis starts in log units; OnXScaleChanged later replaces this with the unit from
        /// m_xUnit.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion yUnitConversion1 = new Agilent.SA.Graph.UnitConversion();
            m_apdGraph = new ApdGraph((System.Collections.IDictionary)m_data);
            SuspendLayout();
            // 
            // _border
            // 
            _border.Size = new System.Drawing.Size(693, 697);
            // 
            // m_apdGraph
            // 
            m_apdGraph.AllowDrop = true;
            m_apdGraph.AnnIsLinesTopAuto = true;
            m_apdGraph.AnnotationOn = true;
            m_apdGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            m_apdGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            m_apdGraph.AnnXTitle = "";
            m_apdGraph.AnnXVisible = false;
            m_apdGraph.AnnXYIsForeColor = true;
            m_apdGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            m_apdGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            m_apdGraph.AnnYTitle = "";
            m_apdGraph.AnnYVisible = false;
            m_apdGraph.BackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            m_apdGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.Black;
            m_apdGraph.DataAsStrings = new string[] {
        ""};
            m_apdGraph.DataCount = 18;
            m_apdGraph.DataXUnit = "";
            m_apdGraph.DataYUnit = "";
            m_apdGraph.DebugMask = 0;
            m_apdGraph.DebugName = "";
            m_apdGraph.DirtyFlag = true;
            m_apdGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            m_apdGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_apdGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            m_apdGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)Agilent.SA.Graph.DrawEngine.BarDrawType.Line;
            m_apdGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(255, 255, 0);
            m_apdGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)Agilent.SA.Graph.DrawEngine.GraphDrawType.Trace;
            m_apdGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            m_apdGraph.DrawLineWidth = 0F;
            m_apdGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)Agilent.SA.Graph.DrawEngine.PointDrawType.Disc;
            m_apdGraph.DrawShapeSize = 180;
            m_apdGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)Agilent.SA.Graph.DrawEngine.ShapeDrawType.Wide;
            m_apdGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
            m_apdGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Empty;
            m_apdGraph.DrawSymPilotSize = 15F;
            m_apdGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Empty;
            m_apdGraph.DrawSymStateSize = 15F;
            m_apdGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            m_apdGraph.GraticuleOn = true;
            m_apdGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            m_apdGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            m_apdGraph.GridBorderLineWidth = 2F;
            m_apdGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.Black;
            m_apdGraph.GridColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            m_apdGraph.GridLineWidth = 1F;
            m_apdGraph.GridText = new string[] {
        ""};
            m_apdGraph.GridVisible = true;
            m_apdGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_apdGraph.GridXMaxDecades = 10D;
            m_apdGraph.GridXTicks = 7;
            m_apdGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_apdGraph.GridYTicks = 10;
            m_apdGraph.IsChanged = false;
            m_apdGraph.IsCustomerMarker = false;
            m_apdGraph.IsKeyTranslateEnable = false;
            m_apdGraph.IsRefreshOnChanged = true;
            m_apdGraph.Location = new System.Drawing.Point(0, 0);
            m_apdGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            m_apdGraph.MkrIsOnDataPoint = true;
            m_apdGraph.MkrsCount = 0;
            m_apdGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)Agilent.SA.Graph.DrawEngine.MkrShapeType.Square;
            m_apdGraph.MkrsIsCustom = true;
            m_apdGraph.MkrVisible = false;
            m_apdGraph.Name = "m_apdGraph";
            m_apdGraph.NumHDisplayLines = 2;
            m_apdGraph.NumOfTraces = 18;
            m_apdGraph.SclXCoordinate = (Xsa.Presentation.DrawEngineBase.XCoordType)Agilent.SA.Graph.DrawEngine.XCoordType.Rectangular;
            m_apdGraph.SclXDataMax = 100D;
            m_apdGraph.SclXDataMin = -100D;
            m_apdGraph.SclXStyle = (Xsa.Presentation.DrawEngineBase.XAxisType)Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            m_apdGraph.SclYCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)Agilent.SA.Graph.DrawEngine.YCoordType.Rectangular;
            m_apdGraph.SclYMax = 2D;
            m_apdGraph.SclYMin = -8D;
            m_apdGraph.SclYStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)Agilent.SA.Graph.DrawEngine.YAxisType.LogarithmicActiveMap;
            m_apdGraph.SelectedMarker = 1;
            m_apdGraph.SelectedTrace = 1;
            m_apdGraph.Size = new System.Drawing.Size(693, 697);
            m_apdGraph.TabIndex = 0;
            m_apdGraph.Title = "";
            m_apdGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            m_apdGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            m_apdGraph.XStartValue = -81.9897D;
            m_apdGraph.YCenter = null;
            yUnitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Log;
            m_apdGraph.YUnitConversion = yUnitConversion1;
            Controls.Add(m_apdGraph);
            Name = "ApdGraphResultControl";
            Size = new System.Drawing.Size(693, 697);
            Controls.SetChildIndex(m_apdGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

        }
        #endregion

        #region Public Accessors

        public ApdGraph ApdGraph
        {
            get
            {
                return m_apdGraph;
            }
        }

        #endregion

        #region Update Functions

        /// <summary>
        /// Returns without touching the graph when the x array length differs from TRACE_SIZE.
        /// </summary>
        public void UpdateResults()
        {
            ListValueUtil.Copy(m_traceXArray.Value, ref m_xTrace);

            if (m_xTrace.Length != ApdMeasurement.TRACE_SIZE) return;
            // On the first valid load, each trace's start and stop come from the first and last x
            // values.
            if (m_firstLoading)
            {
                for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
                {
                    m_apdGraph.Traces[i].StartFreq = m_xTrace[0];
                    m_apdGraph.Traces[i].StopFreq = m_xTrace[ApdMeasurement.TRACE_SIZE - 1];
                    m_apdGraph.Traces[i].SyncViewXWithParent = true;
                }
                m_firstLoading = false;
            }

            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                m_apdGraph.Traces[i].On = m_traceDisplay[i].Value;
               
                // A trace that is shown but not updating is put in view mode and keeps its last
                // data.
                m_apdGraph.Traces[i].ViewMode = (!(m_traceUpdate[i].Value) && (m_traceDisplay[i].Value));

                // Only traces flagged for update receive new data.
                if (m_traceUpdate[i].Value)
                {
                    ListValueUtil.Copy(m_traceArray[i].Value, ref m_apdTrace);
                    m_apdGraph.Traces[i].Update(m_xTrace, m_apdTrace, m_apdTrace.Length, m_apdTrace.Length);
                }
            }
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                m_apdGraph.Traces.Items[LimitTraceStartIndex + i].On = m_apdMeas.LimitHandler.LimitOn[i];
                // The limit line takes the colour of the trace it tests, with its saturation
                // changed by 0.35.
                m_apdGraph.Traces.Items[LimitTraceStartIndex + i].NormalColor =
                    RGBHSL.ModifySaturation(
                    m_apdGraph.Traces.Items[m_apdMeas.LimitHandler.TestTrace[i]].NormalColor, 0.35);
                m_apdGraph.LimitOn[i] = m_apdMeas.LimitHandler.LimitOn[i];
                m_apdGraph.LimitTrace[i] = m_apdMeas.LimitHandler.TestTrace[i];
                if (m_apdMeas.LimitHandler.LimitOn[i])
                {
                    m_apdGraph.Traces.Items[LimitTraceStartIndex + i].Update(m_apdMeas.LimitHandler.XPos[i],
                      m_apdMeas.LimitHandler.YPos[i]);
                    m_apdGraph.ELimit[i] = m_apdMeas.LimitHandler.DistLevelLimit[i];
                    m_apdGraph.PLimit[i] = m_apdMeas.LimitHandler.PrbltyLimit[i];
                    m_apdGraph.LimitPassFail[i] = m_apdMeas.LimitHandler.LimitPass[i];
                    // The over-limit values are copied only when LimitPass is 2; otherwise the
                    // graph keeps its previous over-limit values.
                    if (m_apdMeas.LimitHandler.LimitPass[i] == 2)
                    {
                        m_apdGraph.EOverLimit[i] = m_apdMeas.LimitHandler.DistLevelOverLimit[i];
                        m_apdGraph.POverLimit[i] = m_apdMeas.LimitHandler.PrbltyOverLimit[i];
                    }
                }
            }
            // Runs over every measured trace, so each trace index receives its pass/fail state
            // here.
            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                // The trace pass/fail array follows the LimitHandler's TracePass state for each
                // index.
                m_apdGraph.TracePassFail[i] = m_apdMeas.LimitHandler.TracePass[i];
            }
            // Refresh rebuilds everything except the draw lists, and Invalidate then schedules the
            // repaint.
            m_apdGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.EverythingButDrawLists);
            m_apdGraph.Invalidate(false);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The x axis spans ten divisions down from the reference level. For example, a reference
        /// of 0 dBm at 10 dB/div gives a range of -100 to 0. Grid labels 0 to 10 then read 0, -10,
        /// … -100 in the selected unit.
        /// </summary>
        private void OnXScaleChanged(object sender, EventArgs e)
        {
            MethodInvoker del = delegate
            {
                // The lock on DataObject.SyncRoot keeps the reference level, scale and unit reads
                // consistent while the axis is rebuilt.
                lock (DataObject.SyncRoot)
                {
                    // Set the x-axis parameters of Ref level and scale/div
                    m_apdGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.AllButSetupAndPadding);
                    m_apdGraph.RefLevel = m_refLvl;
                    double startAmp = m_refLvl.Value - m_xScalePerDiv.Value * 10;
                    m_apdGraph.SetUpXRange(startAmp, m_refLvl.Value);
                    m_apdGraph.RefLvlLegend.FormatedString = m_refLvl.FormattedValue;
                    m_apdGraph.YUnitConversion.CurrentUnit = EmiUtilities.GetYUnitType(m_xUnit);
                    for (int i = 0; i < 11; i++)
                    {
                        double value = m_refLvl.Value - i * m_xScalePerDiv.Value;
                        Math.Round(value, 3);
                        // Each label value is stored in dBm; m_xAnnot then formats it in the unit
                        // held by m_xUnit.
                        m_xAnnot.SetValue(AntennaAmplitudeUnit.dBm, value);
                        // For log units the formatted text goes through TruncateYLogUnit before it
                        // is used as the label.
                        if (m_apdGraph.YUnitConversion.IsLogUnit(m_apdGraph.YUnitConversion.CurrentUnit))
                        {
                            m_apdGraph.XGridValues[i] = EmiUtilities.TruncateYLogUnit(m_xAnnot.FormattedValue);
                        }
                        else
                        {
                            m_apdGraph.XGridValues[i] = m_xAnnot.FormattedValue;
                        }
                    }
                }
            };
            ControlsHelper.SafeBeginInvoke(this, del);
        }

        /// <summary>
        /// The graph's RBW readout follows the parameter on the control's thread.
        /// </summary>
        private void OnRBWChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_apdGraph.RBW = m_rbw.Value;
            });
        }

        private void OnRBWModeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_apdGraph.RbwMode = m_rbwMode.Value;
            });
        }

        private void OnMeasTimeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_apdGraph.MeasTime = m_measTime.Value;
            });
        }

        /// <summary>
        /// Shows or hides the dirty marker and repaints.
        /// </summary>
        private void OnDirtyMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_apdGraph.DirtyMarker.Visible = m_dirtyMarker.Value;
                m_apdGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Copies the current x array and every trace whose force flag is set. It then clears each
        /// such flag, so a later scan does not recopy that trace. Unlike UpdateResults, it does not
        /// check the x array length.
        /// </summary>
        private void OnForceUpdateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                ListValueUtil.Copy(m_traceXArray.Value, ref m_xTrace);
                for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
                {
                    if (m_forceUpdate[i].Value)
                    {
                        ListValueUtil.Copy(m_traceArray[i].Value, ref m_apdTrace);
                        m_apdGraph.Traces[i].Update(m_xTrace, m_apdTrace, m_apdTrace.Length, m_apdTrace.Length);
                        m_forceUpdate[i].Value = false;
                    }
                }
            });
        }

        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The enum value is cast to the graph's unsigned trace index.
                m_apdGraph.SelectedTrace = (uint)m_selectedTrace.Value;
            });
        }

        /// <summary>
        /// Runs on the caller's thread. It rereads the reference level's formatted text so the
        /// legend reflects the per-MHz state.
        /// </summary>
        private void OnPerMHzStateChanged(object sender, EventArgs e)
        {
            m_apdGraph.RefLvlLegend.FormatedString = m_refLvl.FormattedValue;
        }
        #endregion
    }
}
