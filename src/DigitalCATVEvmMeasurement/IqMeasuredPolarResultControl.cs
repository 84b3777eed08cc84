using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.Presentation.Commands;
using Agilent.Common.Visa;
using Agilent.Common.Visa.Interfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Measurement.SFunctionList;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Localization;
using Agilent.SA.Measurements.DigitalCATVEvmMeasurement.Common.DataDictionaryNames;
using Agilent.SA.Measurements.DigitalCATVEvmMeasurement.Common.MeasStrings;
using Agilent.SA.Types;
using Agilent.Vsa.OfdmaControl;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class IqMeasuredPolarResultControl : ResultControl
    {
        #region Private Members
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Count of I/Q points in the last update, which is half the interleaved list length;
        /// m_dataTraceLength is always set to the same value.
        /// </summary>
        private int m_traceLength;
        private int m_dataTraceLength;
        private SpannedArray<float> m_iTrace;
        private SpannedArray<float> m_qTrace;
        /// <summary>
        /// Reference states copied as they arrive in ResIqRefMeasDataV and handed to the graph as
        /// its symbol states.
        /// </summary>
        private float[] m_iqRefTrace;
        /// <summary>
        /// Set by OnIqTraceUpdated and read by DrawResults to switch trace 0 on or off.
        /// </summary>
        private bool m_IqTraceDisplay;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_Data;
        private IResultsView m_ParentView;
        private ConstellationGraph m_PolarGraph;
        private IEnumParameter m_VecConstln;
        private short[] m_SymbolColorData;
        /// <summary>
        /// The same delegate instance is used to subscribe in ControlActivate and to unsubscribe in
        /// ControlInactivate.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;
        #endregion Private Members

        #region Constructor
        public IqMeasuredPolarResultControl(IMeasurement parent, IResultsView view)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            m_ParentMeas = parent;
            m_Data = m_ParentMeas.DataDictionary;
            m_ParentView = view;

            // The display style is read from this parameter on every trace update, so a style
            // change takes effect on the next DrawResults.
            m_VecConstln = m_Data.SafeGet<IEnumParameter>("VecConstln");

            m_traceLength = 0;
            m_dataTraceLength = 0;
            m_IqTraceDisplay = false;

            // Zero-length buffers, so the first update with data reallocates them to the real
            // size.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);

            this.InitializePolarGraph();

            this.DefaultGraph = m_PolarGraph as Agilent.SA.Graph.DisplayBase;
            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;
        }

        #endregion Constructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release memory that is no longer needed
        /// </summary>
        public void ReleaseResources()
        {
            // The buffers are nulled rather than cleared; the null checks in OnIqTraceUpdated
            // rebuild them on the next draw.
            this.m_iTrace = null;
            this.m_qTrace = null;
            this.m_iqRefTrace = new float[0];
            m_PolarGraph.Traces.ReleaseResources();
        }

        #region Component Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_PolarGraph = new ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_PolarGraph
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(Color.White));
            this.m_PolarGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(NumberType.MinFixedMax));
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(Color.White));
            this.m_PolarGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(NumberType.MinFixedMax));
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(Color.Black));
            this.m_PolarGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(BorderType.NoBorder));
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(Color.Yellow));
            this.m_PolarGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(BarDrawType.Solid));
            this.m_PolarGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_PolarGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(GraphDrawType.Constellation));
            this.m_PolarGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(DrawLimitType.NoLine));
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(PointDrawType.Line));
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(ShapeDrawType.Square));
            this.m_PolarGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(Color.Lime));
            this.m_PolarGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(StateType.Auto));
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(StateType.Unit));
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(SymbolDrawType.Custom));
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(Color.Black));
            this.m_PolarGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(Color.Gray));
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(BorderType.NoBorder));
            this.m_PolarGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(Color.Gray));
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(GridDrawType.Scalar));
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(GridDrawType.Scalar));
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(Color.Red));
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(MkrShapeType.Rectangle));
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(XCoordType.Linear));
            this.m_PolarGraph.SclXDataMax = 255.75D;
            this.m_PolarGraph.SclXDataMin = 0D;
            this.m_PolarGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(XAxisType.AutoRange));
            this.m_PolarGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(YCoordType.Unit));
            this.m_PolarGraph.SclYMax = 1.5D;
            this.m_PolarGraph.SclYMin = -1.5D;
            this.m_PolarGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(YAxisType.Manual));
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 1;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_PolarGraph.YCenter = null;
            // 
            // IqMeasuredPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "IqMeasuredPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion Component Designer Generated Code

        #region Private functions

        /// <summary>
        /// Runs after the designer setup and overrides part of it: X range 0 to 65535, Y range -1.5
        /// to 1.5, one point per symbol, and blue one-pixel point symbols.
        /// </summary>
        private void InitializePolarGraph()
        {
            this.m_PolarGraph.Traces[0].Label.Name = "I/Q Polar";
            this.m_PolarGraph.SetUpXRange(0, 65535);
            this.m_PolarGraph.SetUpYRange(-1.5, 1.5);
            this.m_PolarGraph.CData.PointsPerSymbol = 1;
            this.m_PolarGraph.CData.XPointsPerSymbol = 1;
            this.m_PolarGraph.CDraw.SymType = SymbolDrawType.Point;
            this.m_PolarGraph.CDraw.SymColor = Color.Blue;
            this.m_PolarGraph.CDraw.ShapeSize = 1;
            this.m_PolarGraph.CDraw.SymStateShape = StateType.Unit;
            this.m_PolarGraph.Graticule.ShowScalePDiv = true;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.CScale.YCoordinate = YCoordType.Pdiv;

        }

        #endregion Private functions

        #region Internal Event Handlers

        public void OnIqTraceUpdated()
        {
            // The flag is cleared first, so an early return leaves trace 0 hidden when DrawResults
            // applies it.
            this.m_IqTraceDisplay = false;
            var iqMeasData = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasDataV");

            if (iqMeasData.Value.Length == 0)
            {
                return;
            }

            if (iqMeasData != null)
            {
                this.m_dataTraceLength = iqMeasData.Value.Length / 2;
                this.m_traceLength = this.m_dataTraceLength;

                // reallocate memory if needed
                if ((this.m_iTrace == null) || (this.m_iTrace.Length != this.m_traceLength))
                {
                    this.m_iTrace = new SpannedArray<float>(this.m_traceLength);
                }

                if ((this.m_qTrace == null) || (this.m_qTrace.Length != this.m_traceLength))
                {
                    this.m_qTrace = new SpannedArray<float>(this.m_traceLength);
                }

                for (int i = 0; i < this.m_traceLength; i++)
                {
                    this.m_iTrace[i] = iqMeasData.Value[i * 2];
                    this.m_qTrace[i] = iqMeasData.Value[i * 2 + 1];
                }

                // reallocate memory if needed
                if ((this.m_SymbolColorData == null) || (this.m_SymbolColorData.Length != this.m_traceLength))
                {
                    this.m_SymbolColorData = new short[this.m_traceLength];
                }

                // Line and dot flags are applied before the data is pushed, so the refresh in
                // DrawResults uses the current style.
                DetermineLineAndDot(this.m_PolarGraph, (VecConstlnEnum)this.m_VecConstln.Value);
                this.m_PolarGraph.Traces[0].NumValidPoints = this.m_traceLength;

                if (this.m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    // Only the first m_traceLength entries of each buffer are sent to trace 0.
                    this.m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1.0, this.m_iTrace, this.m_qTrace, this.m_traceLength);
                    this.m_IqTraceDisplay = true;
                }
                else
                {
                    this.m_IqTraceDisplay = false;
                }
            }
        }

        public void OnIqRefTraceUpdated()
        {
            // An empty list, or one with two or fewer values, leaves the previously set symbol
            // states on the graph.
            var iqRefData = m_Data.SafeGet<SAListParameter<float>>("ResIqRefMeasDataV");
            if (iqRefData.Value.Length == 0)
            {
                return;
            }

            if (iqRefData != null && iqRefData.Value.Length > 2)
            {
                // A new array is allocated on every call, even when the length has not changed.
                this.m_iqRefTrace = new float[iqRefData.Value.Length];
                for (int i = 0; i < iqRefData.Value.Length; i++)
                {
                    this.m_iqRefTrace[i] = iqRefData.Value[i];
                }
                this.m_PolarGraph.CDraw.SymStateShape = StateType.Unit;
                this.m_PolarGraph.CData.SymStates = m_iqRefTrace;
                this.m_PolarGraph.CDraw.SymStateSize = 3.5f;
            }
        }

        /// <summary>
        /// Enum values other than the three handled here leave the graph's line and symbol flags as
        /// they were.
        /// </summary>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.DotLine:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;

                    break;
                case VecConstlnEnum.Line:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;

                    break;
                case VecConstlnEnum.Dot:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;

                    break;
            }
        }

        #endregion Internal Event Handlers

        #region Public functions
        public void DrawResults()
        {
            // The title is shown only when both ScreenAnnotState and SystemAnnotations are true.
            if (!m_Data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_Data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_PolarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }
            OnIqTraceUpdated();        // Update the I/Q measured polar graph
            OnIqRefTraceUpdated();     // Update the ideal I/Q polar refernce trace

            // Trace 0 stays hidden when the last update found no data.
            this.m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            this.m_PolarGraph.Refresh(RefreshType.Full);
        }

        /// <summary>
        /// Get the list of custom colors for the constellation draw engine.
        /// </summary>
        /// <returns>List of custom colors</returns>
        public static System.Drawing.Color[] GetColorTable(Agilent.SA.Graph.DisplayBase graph)
        {
            // The WhiteOn3D and BlackOn3D themes map to the 3D palette, and the two flat themes
            // map to the flat palette; any other theme falls back to the 3D palette.
            switch(graph.Themes.CurrentValue)
            {
                case Agilent.SA.Graph.ColorThemes.Type.WhiteOn3D:
                case Agilent.SA.Graph.ColorThemes.Type.BlackOn3D:
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColors3D;
                case Agilent.SA.Graph.ColorThemes.Type.WhiteOnFlat:
                case Agilent.SA.Graph.ColorThemes.Type.BlackOnFlat:
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColorsFlat;
            }
            return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColors3D;
        }

        #endregion Public functions

        #region Public properties

        public ConstellationGraph PolarGraph
        {
            get { return m_PolarGraph; }
        }

        #endregion Public properties
        
        #region IResultControl Members

        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = this.m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // The handler is called once right away, so the marker matches the current value
            // without waiting for a change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = this.m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            // The buffers are dropped on deactivation; the next draw reallocates them.
            this.m_iTrace = null;
            this.m_qTrace = null;
        }
        

        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued onto the control's thread, and the parameter is read again when
            // the queued code runs, so the marker shows the value at that moment rather than at
            // the time of the event.
            Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate 
            {
                IBooleanParameter dirtyMarker = this.m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PolarGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_PolarGraph.Invalidate(false);
            } ));
        }

        #endregion
    }
}
