/*
 * Shows one trace of phase-versus-frequency values from the parent measurement's data dictionary,
 * and keeps the graph's X and Y scaling in step with the scale parameters in that same dictionary.
 * The constructor configures the graph. ControlActivate attaches handlers to the DirtyMarker and
 * scale parameters, and ControlInactivate detaches them; m_eventCount keeps the scale handlers
 * from being attached twice. DrawResults copies the latest trace into m_traceVec, hands it to
 * trace 0, shows or hides that trace according to EqualizerFlag, and then rescales both axes.
 * Parameter-change handlers queue their rescale through SafeBeginInvoke. When auto-scaling writes
 * computed reference and division values back into the parameters, it detaches the matching
 * handlers first so the write does not start a second, manual rescale.
 */
using System;
using System.Diagnostics;

using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.ComponentModel;

using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.SACommon;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    using XRefPosition = Agilent.SA.Vsa.XRefPosition;
    [DesignerCategory("")]
    public class PhaseVsFreqResultControl : ResultControl
    {
        private IContainer components;
        /// <summary>
        /// Parent measurement; it must implement IDataContainer, because the constructor casts it
        /// to reach the data dictionary.
        /// </summary>
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Dictionary that every parameter lookup in this control goes through, by string key.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Local copy of the displayed trace. It is null after ControlInactivate or
        /// ReleaseResources, and the auto-scale paths return early while it is null.
        /// </summary>
        private SpannedArray<float> m_traceVec;
        /// <summary>
        /// The handlers are kept in fields so that the same delegate instances can be added in
        /// ControlActivate and removed in ControlInactivate and during auto-scale writes.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private IqErrorVsSymbolGraph m_PhaseVsFreqGraph;
        private EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// Works as a 0/1 latch: 1 while the scale handlers are attached, so a repeated activate or
        /// inactivate does not add or remove them twice.
        /// </summary>
        private int m_eventCount;

        public PhaseVsFreqResultControl(IMeasurement parent)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            // Throws InvalidCastException if the parent does not implement IDataContainer.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            //graph configuration 
            m_PhaseVsFreqGraph.XAxisTitle.Text = "Frequency";
            m_PhaseVsFreqGraph.XAxisTitle.Font = new Font("Arial", 10.0f, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_PhaseVsFreqGraph.XAxisTitle.Width = 120;
            m_PhaseVsFreqGraph.YMin = 0.0;
            m_PhaseVsFreqGraph.YRange = 5.0;
            // Overrides the 18 traces set in InitializeComponent; the rest of the control only
            // uses Traces[0].
            m_PhaseVsFreqGraph.NumOfTraces = 1;
            m_PhaseVsFreqGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_PhaseVsFreqGraph.Title = "Phase";

            // Gives every Y side annotation two decimal places.
            for (int i = 0; i < m_PhaseVsFreqGraph.Graticule.YDivision; i++)
            {
                m_PhaseVsFreqGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Trace Data
            m_traceVec = new SpannedArray<float>(0);

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            InitializeParameters();

            // Registers the phase graph as this control's default graph with the base
            // ResultControl.
            DefaultGraph = m_PhaseVsFreqGraph;
        }

        private void InitializeParameters()
        {
        }

        public IqErrorVsSymbolGraph PhaseVsFreqGraph
        {
            get { return m_PhaseVsFreqGraph; }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            UnitConversion annotationType2 = new UnitConversion();
            // 
            // m_PhaseVsFreqGraph
            // 
            m_PhaseVsFreqGraph = new IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_PhaseVsFreqGraph
            // 
            this.m_PhaseVsFreqGraph.AllowDrop = true;
            this.m_PhaseVsFreqGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsFreqGraph.AnnotationOn = true;
            this.m_PhaseVsFreqGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PhaseVsFreqGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_PhaseVsFreqGraph.AnnXTitle = "";
            this.m_PhaseVsFreqGraph.AnnXVisible = false;
            this.m_PhaseVsFreqGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsFreqGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PhaseVsFreqGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_PhaseVsFreqGraph.AnnYTitle = "";
            this.m_PhaseVsFreqGraph.AnnYVisible = false;
            this.m_PhaseVsFreqGraph.BackColor = System.Drawing.Color.Black;
            this.m_PhaseVsFreqGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.RectangleBorder;
            this.m_PhaseVsFreqGraph.DataAsStrings = new string[] {
        ""};
            this.m_PhaseVsFreqGraph.DataCount = 18;
            this.m_PhaseVsFreqGraph.DataXUnit = "";
            this.m_PhaseVsFreqGraph.DataYUnit = "";
            this.m_PhaseVsFreqGraph.DebugMask = ((uint)(0u));
            this.m_PhaseVsFreqGraph.DebugName = "";
            this.m_PhaseVsFreqGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PhaseVsFreqGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PhaseVsFreqGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PhaseVsFreqGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_PhaseVsFreqGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PhaseVsFreqGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)Agilent.SA.Graph.DrawEngine.GraphDrawType.LinearLines;
            this.m_PhaseVsFreqGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)Agilent.SA.Graph.DrawEngine.DrawLimitType.Off;
            this.m_PhaseVsFreqGraph.DrawLineWidth = 0F;
            this.m_PhaseVsFreqGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)Agilent.SA.Graph.DrawEngine.PointDrawType.Cross;
            this.m_PhaseVsFreqGraph.DrawShapeSize = 180;
            this.m_PhaseVsFreqGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeOff;
            this.m_PhaseVsFreqGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PhaseVsFreqGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_PhaseVsFreqGraph.DrawSymPilotSize = 15F;
            this.m_PhaseVsFreqGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_PhaseVsFreqGraph.DrawSymStateSize = 15F;
            this.m_PhaseVsFreqGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_PhaseVsFreqGraph.GraticuleOn = true;
            this.m_PhaseVsFreqGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PhaseVsFreqGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PhaseVsFreqGraph.GridBorderLineWidth = 2F;
            this.m_PhaseVsFreqGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.RectangleBorder;
            this.m_PhaseVsFreqGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PhaseVsFreqGraph.GridLineWidth = 1F;
            this.m_PhaseVsFreqGraph.GridText = new string[] {
        ""};
            this.m_PhaseVsFreqGraph.GridVisible = true;
            this.m_PhaseVsFreqGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.SolidLines;
            this.m_PhaseVsFreqGraph.GridXMaxDecades = 10;
            this.m_PhaseVsFreqGraph.GridXTicks = ((short)(10));
            this.m_PhaseVsFreqGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.SolidLines;
            this.m_PhaseVsFreqGraph.GridYTicks = ((short)(10));
            this.m_PhaseVsFreqGraph.IsChanged = false;
            this.m_PhaseVsFreqGraph.IsCustomerMarker = false;
            this.m_PhaseVsFreqGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsFreqGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsFreqGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PhaseVsFreqGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PhaseVsFreqGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsFreqGraph.MkrsCount = 0;
            this.m_PhaseVsFreqGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)Agilent.SA.Graph.DrawEngine.MkrShapeType.SolidTriangle;
            this.m_PhaseVsFreqGraph.MkrsIsCustom = true;
            this.m_PhaseVsFreqGraph.MkrVisible = false;
            this.m_PhaseVsFreqGraph.Name = "m_PhaseVsFreqGraph";
            this.m_PhaseVsFreqGraph.NumHDisplayLines = 2;
            this.m_PhaseVsFreqGraph.NumOfTraces = 18;
            this.m_PhaseVsFreqGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.Linear;
            this.m_PhaseVsFreqGraph.SclXDataMax = 10000000;
            this.m_PhaseVsFreqGraph.SclXDataMin = 1000000;
            this.m_PhaseVsFreqGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.LinearCenterScale;
            this.m_PhaseVsFreqGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Linear;
            this.m_PhaseVsFreqGraph.SclYMax = 0;
            this.m_PhaseVsFreqGraph.SclYMin = -120;
            this.m_PhaseVsFreqGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.FixedReferenceValue;
            this.m_PhaseVsFreqGraph.SelectedMarker = 1;
            this.m_PhaseVsFreqGraph.SelectedTrace = 1;
            this.m_PhaseVsFreqGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PhaseVsFreqGraph.TabIndex = 2;
            this.m_PhaseVsFreqGraph.Title = "";
            this.m_PhaseVsFreqGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_PhaseVsFreqGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_PhaseVsFreqGraph.YCenter = null;
            annotationType2.CurrentUnit = Agilent.SA.Types.YUnitType.Sigma;
            this.m_PhaseVsFreqGraph.YUnitConversion = annotationType2;
            // 
            // PhaseVsFreqControl
            // 
            this.Controls.Add(this.m_PhaseVsFreqGraph);
            this.Name = "PhaseVsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PhaseVsFreqGraph, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the components container when one is present, then lets the base class dispose
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Misc Public Methods

        /// <summary>
        /// Drops the trace copy and frees the graph's trace storage. Until OnTraceUpdated allocates
        /// a new array, ScaleX and ScaleY will not auto-scale.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = null;
            m_PhaseVsFreqGraph.Traces.ReleaseResources();
        }

        #endregion

        #region ResultControl Interface Implementations

        /// <summary>
        /// Attaches the DirtyMarker handler on every call. The scale handlers are attached only
        /// when m_eventCount is 0.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            p.AfterValueChanged += m_dirtyMarkerHandler;
            // Runs the handler once straight away, so the dirty marker matches the parameter's
            // current value without waiting for a change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            if (m_eventCount == 0)
            {
                m_eventCount++;

                IFrequencyParameter xScaleRefPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleRefPhaseVsFreq");
                IFrequencyParameter xScaleDivPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleDivPhaseVsFreq");
                IEnumParameter xScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");
                IBooleanParameter xScaleAutoPhaseVsFreqParam = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");

                xScaleRefPhaseVsFreqParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivPhaseVsFreqParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleRefPosPhaseVsFreqParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleAutoPhaseVsFreqParam.AfterValueChanged += m_XAutoScale_ChangedHandler;

                IDoubleParameter yScaleRefPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
                IDoubleParameter yScaleDivPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
                IEnumParameter yScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");
                IBooleanParameter yScaleAutoPhaseVsFreqParam = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");

                yScaleRefPhaseVsFreqParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivPhaseVsFreqParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleRefPosPhaseVsFreqParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleAutoPhaseVsFreqParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Mirrors ControlActivate. It also clears m_traceVec, so the next DrawResults must load
        /// fresh data before auto-scaling can act.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            p.AfterValueChanged -= m_dirtyMarkerHandler;

            m_traceVec = null;

            // Detaches the scale handlers only if ControlActivate attached them; the count then
            // returns to 0 so the next activate attaches them again.
            if (m_eventCount != 0)
            {
                m_eventCount--;

                IFrequencyParameter xScaleRefPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleRefPhaseVsFreq");
                IFrequencyParameter xScaleDivPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleDivPhaseVsFreq");
                IEnumParameter xScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");
                IBooleanParameter xScaleAutoPhaseVsFreqParam = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");
                xScaleRefPhaseVsFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivPhaseVsFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleRefPosPhaseVsFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleAutoPhaseVsFreqParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter yScaleRefPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
                IDoubleParameter yScaleDivPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
                IEnumParameter yScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");
                IBooleanParameter yScaleAutoPhaseVsFreqParam = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");
                yScaleRefPhaseVsFreqParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivPhaseVsFreqParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleRefPosPhaseVsFreqParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleAutoPhaseVsFreqParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// The order matters here: the trace is loaded first, so ScaleX and ScaleY see the new
        /// m_traceVec. If no new data was accepted, the previous array, whether empty or filled, is
        /// used.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();
            if (m_traceVec != null)
            {
                m_PhaseVsFreqGraph.Traces[0].NumValidPoints = m_traceVec.Length;
            }
            // Trace 0 is visible only while EqualizerFlag is true; the data is still loaded and
            // scaled when it is false.
            if (m_data.SafeGet<IBooleanParameter>("EqualizerFlag").Value)
            {
                m_PhaseVsFreqGraph.Traces[0].On = true;
            }
            else
            {
                m_PhaseVsFreqGraph.Traces[0].On = false;
            }
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Copies exactly the first 1024 values of ResPhaseVsFreqV into m_traceVec and updates
        /// trace 0 with them. If the key is missing or the list holds fewer than 1024 values,
        /// nothing changes. Values past index 1023 are ignored.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> tracePhaseVsFreqParam = null;
            int traceSizePhaseVsFreq = 1024;
            if (m_data.Contains("ResPhaseVsFreqV"))
            {
                tracePhaseVsFreqParam = m_data.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV");
            }

            if ((tracePhaseVsFreqParam != null) && (tracePhaseVsFreqParam.Value.Length >= traceSizePhaseVsFreq))
            {
                // The array is reallocated only when it is null or the wrong length. The empty
                // array made in the constructor is therefore replaced on the first successful
                // update, and later updates reuse the same array.
                if (m_traceVec == null || m_traceVec.Length != traceSizePhaseVsFreq)
                {
                    m_traceVec = new SpannedArray<float>(traceSizePhaseVsFreq);
                }

                for (int i = 0; i < traceSizePhaseVsFreq; i++)
                {
                    m_traceVec[i] = tracePhaseVsFreqParam.Value[i];
                }

                int iTrace = 0;
                m_PhaseVsFreqGraph.Traces[iTrace].Update(iTrace, 1, m_traceVec, traceSizePhaseVsFreq, traceSizePhaseVsFreq);
            }
        }

        #endregion

        /// <summary>
        /// Handles manual changes to the X reference, division or reference position. If the
        /// sender's string form contains "Hz" while auto scale is on, auto scale is switched off.
        /// Either way, the manual layout is queued.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");
            if (sender.ToString().Contains("Hz") && p.Value == true)
            {
                // The auto-scale handler is detached around the write, so turning auto off does
                // not also queue ScaleX alongside AdjustXScale.
                p.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                p.Value = false;
                p.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            this.SafeBeginInvoke((MethodInvoker)delegate { AdjustXScale(); });
        }

        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate { ScaleX(); });
        }

        /// <summary>
        /// Same pattern as XScale_Changed, but the test is for a space in the sender's string
        /// rather than "Hz".
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");
            if (sender.ToString().Contains(" ") && p.Value == true)
            {
                p.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                p.Value = false;
                p.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            this.SafeBeginInvoke((MethodInvoker)delegate { AdjustYScale(); });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate { ScaleY(); });
        }

        /// <summary>
        /// In auto mode, derives the X reference and division from the center frequency and symbol
        /// rate. In manual mode, it defers to AdjustXScale. Both paths end with two graph
        /// refreshes.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xScaleAutoPhaseVsFreqParam = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");
            if (xScaleAutoPhaseVsFreqParam.Value)
            {
                // With no trace data, it returns before any parameters are written and before the
                // refreshes at the end of the method.
                if (m_traceVec == null)
                {
                    return;
                }

                IFrequencyParameter xScaleRefPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleRefPhaseVsFreq");
                IFrequencyParameter xScaleDivPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleDivPhaseVsFreq");

                IEnumParameter xScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");

                IFrequencyParameter fCenter = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
                IFrequencyParameter symbolRate = m_data.SafeGet<IFrequencyParameter>("Symbol Rate");

                // appropriately set the x axis range and position
                xScaleRefPhaseVsFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivPhaseVsFreqParam.AfterValueChanged -= m_XScale_ChangedHandler;
                int pos = (int)xScaleRefPosPhaseVsFreqParam.Value;
                // Ten divisions span one symbol rate, and the reference sits pos divisions right
                // of the left edge. For example, with symbol rate 5 MHz, center 100 MHz and pos 5:
                // div = 500 kHz, ref = 97.5 MHz + 2.5 MHz = 100 MHz.
                xScaleDivPhaseVsFreqParam.Value = symbolRate.Value / 10;
                xScaleRefPhaseVsFreqParam.Value = (fCenter.Value - symbolRate.Value / 2) + xScaleDivPhaseVsFreqParam.Value * pos;
                xScaleRefPhaseVsFreqParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivPhaseVsFreqParam.AfterValueChanged += m_XScale_ChangedHandler;

                int tSize = 1024;
                int startNum = 0;
                int stopNum = tSize - 1;
                // The graph's X range is in point indices 0 to 1023, matching the fixed trace
                // size; only the edge labels are in frequency.
                m_PhaseVsFreqGraph.SetUpXRange(startNum, stopNum);
                m_PhaseVsFreqGraph.XLeftText.Value = fCenter.Value - symbolRate.Value / 2;
                m_PhaseVsFreqGraph.XRightText.Value = fCenter.Value + symbolRate.Value / 2;
            }
            else
            {
                AdjustXScale();
            }

            m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.TIME_DOMAIN);
            m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.NO_CLEAR);
        }

        /// <summary>
        /// Maps the frequency-valued reference and division onto the graph's point-index axis. The
        /// span is one symbol rate spread over 1023 point intervals. For example, with symbol rate
        /// 5 MHz, spanPerPoint ≈ 4887.6 Hz, so a 500 kHz division is ≈ 102.3 points, and a
        /// reference of 97.5 MHz at center 100 MHz maps to index 0.
        /// </summary>
        private void AdjustXScale()
        {
            IFrequencyParameter xScaleRefPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleRefPhaseVsFreq");
            IFrequencyParameter xScaleDivPhaseVsFreqParam = m_data.SafeGet<IFrequencyParameter>("XScaleDivPhaseVsFreq");
            IEnumParameter xScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");

            IFrequencyParameter fCenter = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter symbolRate = m_data.SafeGet<IFrequencyParameter>("Symbol Rate");

            double span = symbolRate.Value;

            int tSize = 1024;
            double spanPerPoint = span / (tSize - 1);

            double xRefIdx = ((xScaleRefPhaseVsFreqParam.Value) - (fCenter.Value - span / 2)) / spanPerPoint;
            double xDiv = xScaleDivPhaseVsFreqParam.Value / spanPerPoint;
            GraphScale.AdjustXScale(m_PhaseVsFreqGraph, xRefIdx, xDiv, (XRefPosition)xScaleRefPosPhaseVsFreqParam.Value);

            double tmpLeft, tmpRight;
            // Sets the edge labels from the reference position: left-center places the reference
            // at the left edge, center places it five divisions from each edge, and right-center
            // places it at the right edge. Any other position is treated like left-center.
            switch ((XRefPosition)xScaleRefPosPhaseVsFreqParam.Value)
            {
                case XRefPosition.leftcenter:
                    tmpLeft = xScaleRefPhaseVsFreqParam.Value;
                    tmpRight = xScaleRefPhaseVsFreqParam.Value + xScaleDivPhaseVsFreqParam.Value * 10;
                    break;

                case XRefPosition.center:
                    tmpLeft = xScaleRefPhaseVsFreqParam.Value - xScaleDivPhaseVsFreqParam.Value * 5;
                    tmpRight = xScaleRefPhaseVsFreqParam.Value + xScaleDivPhaseVsFreqParam.Value * 5;
                    break;

                case XRefPosition.rightcenter:
                    tmpLeft = xScaleRefPhaseVsFreqParam.Value - xScaleDivPhaseVsFreqParam.Value * 10;
                    tmpRight = xScaleRefPhaseVsFreqParam.Value;
                    break;

                default:
                    tmpLeft = xScaleRefPhaseVsFreqParam.Value;
                    tmpRight = xScaleRefPhaseVsFreqParam.Value + xScaleDivPhaseVsFreqParam.Value * 10;
                    break;
            }

            // Adjust Left, Right Texts
            m_PhaseVsFreqGraph.XLeftText.Value = tmpLeft;
            m_PhaseVsFreqGraph.XRightText.Value = tmpRight;

            m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.TIME_DOMAIN);
            m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.NO_CLEAR);
        }

        /// <summary>
        /// Always forces a linear Y coordinate. In auto mode it fits the range to the trace data
        /// and writes the result back to the parameters; in manual mode it applies the stored
        /// reference and division.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yScaleAutoPhaseVsFreqParam = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhaseVsFreq");
            m_PhaseVsFreqGraph.CScale.YCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Linear;

            if (yScaleAutoPhaseVsFreqParam.Value)
            {
                IDoubleParameter yScaleRefPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
                IDoubleParameter yScaleDivPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
                IEnumParameter yScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");
                // Refreshes before the null check, so the graph still redraws when there is no
                // trace data to fit.
                m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.TIME_DOMAIN);
                m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.NO_CLEAR);
                if (m_traceVec == null)
                {
                    return;
                }

                double pwrMax, pwrMin;

                int pos = (int)yScaleRefPosPhaseVsFreqParam.Value;
                // Builds a starting range from the current settings: the reference sits pos
                // divisions below the top of ten divisions. For example, ref 0, div 1, pos 5 gives
                // max 5 and min -5.
                pwrMax = yScaleRefPhaseVsFreqParam.Value + yScaleDivPhaseVsFreqParam.Value * pos;
                pwrMin = yScaleRefPhaseVsFreqParam.Value - yScaleDivPhaseVsFreqParam.Value * (10 - pos);

                // pwrMax and pwrMin are passed by reference, so both may be replaced by values
                // computed from the trace.
                GraphScale.CalcYMaxMin(m_traceVec, ref pwrMax, ref pwrMin, 3);

                yScaleRefPhaseVsFreqParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivPhaseVsFreqParam.AfterValueChanged -= m_YScale_ChangedHandler;
                // Inverts the formula above. For example, a returned range of max 2 and min -3
                // with pos 5 gives div 0.5 and ref 2 - 2.5 = -0.5.
                yScaleDivPhaseVsFreqParam.Value = (pwrMax - pwrMin) / 10;
                yScaleRefPhaseVsFreqParam.Value = pwrMax - yScaleDivPhaseVsFreqParam.Value * pos;
                yScaleRefPhaseVsFreqParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivPhaseVsFreqParam.AfterValueChanged += m_YScale_ChangedHandler;

                m_PhaseVsFreqGraph.SetUpYRange(pwrMin, pwrMax);
                UpdateYrefAnnot();

                m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.TIME_DOMAIN);
                m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.NO_CLEAR);
            }
            else
            {
                // In manual mode, switches the Y axis to the fixed-reference style before applying
                // the stored values.
                m_PhaseVsFreqGraph.CScale.YStyle = Xsa.Presentation.DrawEngineBase.YAxisType.FixedReferenceValue;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored Y reference, division and reference position to the graph without
        /// recalculating them, then updates the reference annotation.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yScaleRefPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
            IDoubleParameter yScaleDivPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleDivPhaseVsFreq");
            IEnumParameter yScaleRefPosPhaseVsFreqParam = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhaseVsFreq");

            m_PhaseVsFreqGraph.CScale.YCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Linear;

            GraphScale.AdjustYScale(m_PhaseVsFreqGraph, yScaleRefPhaseVsFreqParam.Value, yScaleDivPhaseVsFreqParam.Value, (YRefPosition)yScaleRefPosPhaseVsFreqParam.Value);
            UpdateYrefAnnot();

            m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.TIME_DOMAIN);
            m_PhaseVsFreqGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.NO_CLEAR);
        }

        /// <summary>
        /// Copies the Y reference parameter into the graph's YRef annotation, shown in the Sigma
        /// unit.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yScaleRefPhaseVsFreqParam = m_data.SafeGet<IDoubleParameter>("YScaleRefPhaseVsFreq");
            m_PhaseVsFreqGraph.YRef.UnitType = YUnitType.Sigma;
            m_PhaseVsFreqGraph.YRef.Value = yScaleRefPhaseVsFreqParam.Value;
        }

        /// <summary>
        /// The parameter is read inside the queued delegate, so the marker reflects the value at
        /// the time it runs rather than the value when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                IBooleanParameter dirtyParam = m_data.SafeGet<IBooleanParameter>(@"DirtyMarker");
                m_PhaseVsFreqGraph.DirtyMarker.Visible = dirtyParam.Value;
                m_PhaseVsFreqGraph.Invalidate(false);
            });
        }

        public delegate void AdjustScale();

        /// <summary>
        /// Copies m_GraticuleOn onto the graph through SafeBeginInvoke. The field must be assigned
        /// before this handler fires.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate { m_PhaseVsFreqGraph.GraticuleOn = m_GraticuleOn.Value; });
        }
    }
}
