/*
 * Shows a WLAN EVM measurement's measured I/Q points on a polar constellation graph, with ideal
 * reference symbol positions drawn as squares behind them. All inputs come from the parent
 * measurement's data dictionary. ControlActivate subscribes to rotation, view and
 * constellation-style parameters, and each change leads to DrawResults. DrawResults first loads
 * the reference states and then copies I/Q data into graph trace 0, plus trace 1 for the gray full
 * vector. In remote mode the measured I/Q is taken from per-stream list arrays at
 * FixedStreamIndex. ControlInactivate and ReleaseResources drop the trace buffers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class IqPolarGraphResult : ResultControl
    {
        private System.ComponentModel.IContainer components;

        SpannedArray<float> m_iTrace;
        SpannedArray<float> m_qTrace;
        /// <summary>
        /// Buffers for the full-vector I/Q that is drawn as gray trace 1, and only while
        /// m_fullVector is true.
        /// </summary>
        SpannedArray<float> m_iFullTrace;
        SpannedArray<float> m_qFullTrace;

        private IMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private ConstellationGraph m_polarGraph;

        IIntParameter m_totalSubCarrierNum;
        IEnumParameter m_sucCarrierType;
        /// <summary>
        /// View points and offset are read nowhere in this class; they are subscribed only so that
        /// a change to them triggers a redraw.
        /// </summary>
        IIntParameter m_viewPoints;
        IIntParameter m_viewOffsets;
        IEnumParameter m_radioStd;
        IEnumParameter m_ofdmStdOut;
        IIntParameter m_mcsIndex;
        IEnumParameter m_vecConstln;
        /// <summary>
        /// When true, the reference states are rotated by m_degreeRotation degrees before display.
        /// The measured traces are never rotated here.
        /// </summary>
        IBooleanParameter m_degreeRotationState;
        IDoubleParameter m_degreeRotation;
        IBooleanParameter m_fullVector;
        IBooleanParameter m_dirtyMarker;
        /// <summary>
        /// Cached copy of the OFDM reference state positions, stored as interleaved I,Q floats. It
        /// is reallocated only when the source length changes.
        /// </summary>
        float[] m_iqRefPosition;

        /// <summary>
        /// Fixed at construction. It selects per-stream array lookups indexed by FixedStreamIndex
        /// instead of single list parameters, and adds the stream number to the title.
        /// </summary>
        private bool _inRemote;
        public int _fixedStreamIndex;
        /// <summary>
        /// Zero-based index into the per-stream I/Q arrays, used only when _inRemote is true. The
        /// title shows it one-based.
        /// </summary>
        public int FixedStreamIndex
        {
            get
            {
                return _fixedStreamIndex;
            }
            set
            {
                _fixedStreamIndex = value;
            }
        }
        private string _iqPolarName = "";
        private string _iqPolarTitle = "";

        /// <summary>
        /// The name is the data key checked before each trace update. In remote mode, "I" and "Q"
        /// prefixed to it give the per-stream I/Q keys.
        /// </summary>
        public IqPolarGraphResult(IMeasurement parent, IResultsView view, String iqPolarName = "IQPolarV", String titleString = "I/Q Measured Polar Graph", bool inRemote = false)
        {
            _iqPolarName = iqPolarName;
            _iqPolarTitle = titleString;
            _inRemote = inRemote;

            // Must run before the next line, because InitializeComponent creates m_polarGraph.
            InitializeComponent();
            m_polarGraph.GraphTitleText.Name = _iqPolarTitle;
            m_parentMeas = parent;
            m_data = m_parentMeas.DataDictionary;

            m_totalSubCarrierNum = m_data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
            m_sucCarrierType = m_data.SafeGet<IEnumParameter>(NameStrings.SubCarrierSel);
            m_viewPoints = m_data.SafeGet<IIntParameter>(NameStrings.ViewIQPoints);
            m_viewOffsets = m_data.SafeGet<IIntParameter>(NameStrings.ViewIQPointsOffset);
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_ofdmStdOut = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nStd);
            m_mcsIndex = m_data.SafeGet<IIntParameter>(NameStrings.McsIndex);
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_vecConstln = m_data.SafeGet<IEnumParameter>(NameStrings.VecConstln);
            m_degreeRotationState = m_data.SafeGet<IBooleanParameter>(NameStrings.ViewIQRotationState);
            m_degreeRotation = m_data.SafeGet<IDoubleParameter>(NameStrings.ViewIQRotation);
            m_fullVector = m_data.SafeGet<IBooleanParameter>(NameStrings.ViewFullVector);

            // Buffers start at length zero, so trace 0 reports no valid points until real data has
            // been copied in.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);
            m_iFullTrace = new SpannedArray<float>(0);
            m_qFullTrace = new SpannedArray<float>(0);
            // Overrides some designer settings, such as the X range and symbol shape, so it has to
            // come after InitializeComponent.
            InitializePolarGraph();
        }


        public void SetIQPolarGraphTitle(string title)
        {
        }

        /// <summary>
        /// Hooks parameter changes to the redraw handlers. Calling ControlInactivate first avoids
        /// duplicate subscriptions, as far as this class goes.
        /// </summary>
        public void ControlActivate()
        {
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_degreeRotationState, DisplayChanged);
            EventConnectionManager.Add(m_degreeRotation, DisplayChanged);
            EventConnectionManager.Add(m_viewPoints, DisplayChanged);
            EventConnectionManager.Add(m_viewOffsets, DisplayChanged);
            EventConnectionManager.Add(m_vecConstln, DisplayChanged);

            // Calls both handlers once directly so the display matches current values without
            // waiting for the first parameter change.
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
            this.DisplayChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unsubscribes the same six parameters that ControlActivate added and drops the trace
        /// buffers.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
            EventConnectionManager.Remove(m_degreeRotationState);
            EventConnectionManager.Remove(m_degreeRotation);
            EventConnectionManager.Remove(m_viewPoints);
            EventConnectionManager.Remove(m_viewOffsets);
            EventConnectionManager.Remove(m_vecConstln);

            m_iTrace = null;
            m_qTrace = null;
            m_iFullTrace = null;
            m_qFullTrace = null;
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
        /// Called when we get a release all commmand. Release all native memory allocations here.
        /// </summary>
        public void ReleaseResources()
        {
            // Traces
            m_iTrace = null;
            m_qTrace = null;
            m_iFullTrace = null;
            m_qFullTrace = null;

            // GTC
            m_polarGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_polarGraph = new ConstellationGraph();
            SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_polarGraph
            // 
            m_polarGraph.AllowDrop = true;
            m_polarGraph.AnnIsLinesTopAuto = true;
            m_polarGraph.AnnotationOn = true;
            m_polarGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            m_polarGraph.AnnXNumberType = NumberType.Float;
            m_polarGraph.AnnXTitle = "";
            m_polarGraph.AnnXVisible = false;
            m_polarGraph.AnnXYIsForeColor = true;
            m_polarGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            m_polarGraph.AnnYNumberType = NumberType.Float;
            m_polarGraph.AnnYTitle = "";
            m_polarGraph.AnnYVisible = false;
            m_polarGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            m_polarGraph.BorderStyle = BorderType.NoBorder;
            m_polarGraph.DataAsStrings = new string[] { "" };
            m_polarGraph.DataCount = 6;
            m_polarGraph.DataXUnit = "";
            m_polarGraph.DataYUnit = "";
            m_polarGraph.DebugMask = 0;
            m_polarGraph.DebugName = "";
            m_polarGraph.DirtyFlag = true;
            m_polarGraph.DirtyMarkerFont = new Font("Arial", 30F);
            m_polarGraph.DirtyMarkerXAdjust = 10;
            m_polarGraph.DirtyMarkerYAdjust = 0;
            m_polarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_polarGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(Color.Red));
            m_polarGraph.DrawBarType = BarDrawType.None;
            m_polarGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(Color.FromArgb(255, 255, 0)));
            m_polarGraph.DrawGraphType = GraphDrawType.Symbols;
            m_polarGraph.DrawLimit = DrawLimitType.FavorSymbols;
            m_polarGraph.DrawLineWidth = 0F;
            m_polarGraph.DrawPointType = PointDrawType.None;
            m_polarGraph.DrawShapeSize = 180;
            m_polarGraph.DrawShapeType = ShapeDrawType.Circles;
            m_polarGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(Color.Lime));
            m_polarGraph.DrawSymPilotShape = StateType.Circles;
            m_polarGraph.DrawSymPilotSize = 15F;
            m_polarGraph.DrawSymStateShape = StateType.Squares;
            m_polarGraph.DrawSymStateSize = 15F;
            m_polarGraph.DrawSymType = SymbolDrawType.Circles;
            m_polarGraph.GraticuleOn = true;
            m_polarGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(Color.Black));
            m_polarGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(Color.Gray));
            m_polarGraph.GridBorderLineWidth = 2F;
            m_polarGraph.GridBorderStyle = BorderType.NoBorder;
            m_polarGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(Color.Gray));
            m_polarGraph.GridLineWidth = 1F;
            m_polarGraph.GridText = new string[] { "" };
            m_polarGraph.GridVisible = true;
            m_polarGraph.GridXLineType = GridDrawType.Linear;
            m_polarGraph.GridXMaxDecades = 10;
            m_polarGraph.GridXTicks = 2;
            m_polarGraph.GridYLineType = GridDrawType.Linear;
            m_polarGraph.GridYTicks = 2;
            m_polarGraph.IsChanged = true;
            m_polarGraph.IsCustomerMarker = false;
            m_polarGraph.IsKeyTranslateEnable = false;
            m_polarGraph.IsLineOn = true;
            m_polarGraph.IsRefreshOnChanged = true;
            m_polarGraph.IsSymbolOn = false;
            m_polarGraph.Location = new System.Drawing.Point(0, 0);
            m_polarGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(Color.Red));
            m_polarGraph.MkrIsOnDataPoint = true;
            m_polarGraph.MkrsCount = 0;
            m_polarGraph.MkrShape = MkrShapeType.None;
            m_polarGraph.MkrsIsAnnotVisible = true;
            m_polarGraph.MkrsIsCustom = true;
            m_polarGraph.MkrsIsKeyEnable = true;
            m_polarGraph.MkrsIsMouseEnable = true;
            m_polarGraph.MkrsLineWidth = 0F;
            m_polarGraph.MkrVisible = false;
            m_polarGraph.Name = "m_polarGraph";
            m_polarGraph.NumHDisplayLines = 2;
            m_polarGraph.SclXCoordinate = XCoordType.Linear;
            m_polarGraph.SclXDataMax = 255.75;
            m_polarGraph.SclXDataMin = 0;
            m_polarGraph.SclXStyle = XAxisType.Value;
            m_polarGraph.SclYCoordinate = YCoordType.Polar;
            m_polarGraph.SclYMax = 1.5;
            m_polarGraph.SclYMin = -1.5;
            m_polarGraph.SclYStyle = YAxisType.Magnitude;
            m_polarGraph.SelectedMarker = 1;
            m_polarGraph.SelectedTrace = 1;
            m_polarGraph.Size = new System.Drawing.Size(840, 616);
            m_polarGraph.TabIndex = 3;
            m_polarGraph.Title = "";
            m_polarGraph.TitleFont = new Font("Arial", 12F, FontStyle.Bold);
            m_polarGraph.ValueFont = new Font("Arial", 12F);
            m_polarGraph.YCenter = null;
            // 
            // IqMeasuredPolarResultControl
            // 
            AllowDrop = true;
            BackColor = ((Color)(Color.Black));
            Controls.Add(m_polarGraph);
            Name = "IqMeasuredPolarResultControl";
            Size = new System.Drawing.Size(840, 616);
            Controls.SetChildIndex(m_polarGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

        }

        #endregion

        #region CleanUpGTC
        private void InitializePolarGraph()
        {
            // The X range 0 to 65535 and the ±1.5 magnitude range replace the designer values. On
            // the polar scale, unit-power symbols sit well inside the grid.
            m_polarGraph.SetUpXRange(0, 65535);
            m_polarGraph.SetUpYRange(-1.5, 1.5);

            // Each I/Q pair is drawn as a single point, with small blue squares for measured
            // symbols.
            m_polarGraph.CData.PointsPerSymbol = 1;
            m_polarGraph.CData.XPointsPerSymbol = 1;
            m_polarGraph.CDraw.SymType = SymbolDrawType.Squares;
            m_polarGraph.CDraw.SymColor = (Xsa.Presentation.BaseColor.Color)Color.Blue;
            m_polarGraph.CDraw.ShapeSize = 1;
            m_polarGraph.CDraw.SymStateShape = StateType.Circles;

            m_polarGraph.Graticule.ShowScalePDiv = true;
            m_polarGraph.GraticuleOn = true;

            //Graph is in Polar scale.
            m_polarGraph.CScale.YCoordinate = YCoordType.Polar;

            // Makes this graph the control's default graph in the ResultControl base.
            DefaultGraph = m_polarGraph;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Update IQ trace
        /// </summary>
        public void UpdateIqTrace()
        {
            // This parameter is only a gate. If it is missing or holds fewer than two values, the
            // method returns and the graph keeps its previous trace data and on/off state.
            SAListParameter<Single> numSamplesParam = null;
            if (_inRemote)
            {
                numSamplesParam = m_data.SafeGet<SAListParameterArray<float>>(_iqPolarName)[FixedStreamIndex];
            }
            else
            {
                numSamplesParam = m_data.SafeGet<SAListParameter<Single>>(_iqPolarName);
            }

            if (numSamplesParam == null)
            {
                return;
            }

            if (numSamplesParam.Value.Length < 2)
            {
                return;
            }
            // Lines shows lines only, PointsOnly shows symbols only, and Points or any unlisted
            // value shows both.
            switch ((VecConstlnEnum)m_vecConstln.Value)
            {
                case VecConstlnEnum.Lines:
                    m_polarGraph.IsLineOn = true;
                    m_polarGraph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.Points:
                default:
                    m_polarGraph.IsLineOn = true;
                    m_polarGraph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.PointsOnly:
                    m_polarGraph.IsLineOn = false;
                    m_polarGraph.IsSymbolOn = true;
                    break;
            }

            SAListParameter<Single> iListArg = null;
            SAListParameter<Single> qListArg = null;
            SAListParameter<Single> iFullListArg = null;
            SAListParameter<Single> qFullListArg = null;

            // In remote mode only the measured I/Q is per stream. The full vector always comes
            // from the same non-stream parameters in both branches.
            if (_inRemote)
            {
                iListArg = m_data.SafeGet<SAListParameterArray<float>>("I" + _iqPolarName)[FixedStreamIndex];
                qListArg = m_data.SafeGet<SAListParameterArray<float>>("Q" + _iqPolarName)[FixedStreamIndex];

                iFullListArg = m_data.SafeGet<SAListParameter<Single>>(NameStrings.IFullPolarV);
                qFullListArg = m_data.SafeGet<SAListParameter<Single>>(NameStrings.QFullPolarV);
            }
            else
            {
                iListArg = m_data.SafeGet<SAListParameter<Single>>(NameStrings.IPolarV);
                qListArg = m_data.SafeGet<SAListParameter<Single>>(NameStrings.QPolarV);
                
                iFullListArg = m_data.SafeGet<SAListParameter<Single>>(NameStrings.IFullPolarV);
                qFullListArg = m_data.SafeGet<SAListParameter<Single>>(NameStrings.QFullPolarV);
            }

            // Efficient array copy (no memory allocation).
            ListValueUtil.Copy(iListArg.Value, ref m_iTrace);
            ListValueUtil.Copy(qListArg.Value, ref m_qTrace);
            ListValueUtil.Copy(iFullListArg.Value, ref m_iFullTrace);
            ListValueUtil.Copy(qFullListArg.Value, ref m_qFullTrace);

            BasicTrace trace = m_polarGraph.Traces[0];
            trace.NumValidPoints = m_iTrace.Length;

            if (m_iTrace.Length > 0)
            {
                trace.UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_iTrace.Length);
                trace.On = true;
            }
            else
            {
                trace.On = false;
            }

            // Trace 1 is switched off first, so it stays hidden whenever full vector is off.
            BasicTrace vGTCTrace = m_polarGraph.Traces[1];
            if (null != vGTCTrace)
            {
                vGTCTrace.On = false;
                if (m_fullVector.Value)
                {
                    vGTCTrace.NumValidPoints = m_iFullTrace.Length;
                    vGTCTrace.On = true;
                    vGTCTrace.NormalColor = System.Drawing.Color.Gray;
                    vGTCTrace.ViewColor = System.Drawing.Color.Gray;
                    if ((m_iFullTrace.Length == m_qFullTrace.Length) && (m_iFullTrace.Length > 0))
                    {
                        vGTCTrace.UpdateComplexTrace(0, 1, m_iFullTrace, m_qFullTrace, m_iFullTrace.Length);
                        vGTCTrace.On = true;
                    }
                    else
                    {
                        vGTCTrace.On = false;
                    }
                }
            }
        }
        /// <summary>
        /// Update I/Q reference trace
        /// </summary>
        public void UpdateIqRefTrace()
        {
            // Reads the radio standard fresh from the dictionary on every call.
            IEnumParameter radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            float[] iqRefArray;
            switch ((WLANRadioStandard)radioStd.Value)
            {
                // 802.11ad and WiGig build an ideal constellation from the modulation format
                // instead of reading OFDM state positions.
                case WLANRadioStandard.IEEE80211ad:
                case WLANRadioStandard.WiGig:
                    iqRefArray = m_degreeRotationState.Value
                                    ? RotateIqRefArray(GenerateIqRefArray())
                                    : GenerateIqRefArray();
                    break;
                // With no standard, the reference is a one-element array and the method returns
                // early. This skips the shape and size settings below.
                case WLANRadioStandard.None:
                    m_polarGraph.CData.SymStates = new float[1];
                    return;
                default:
                    SAListParameter<Single> iqRefPositionParam = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMStatePositionV);

                    // Reallocates only when the length changes, so repeated redraws with the same
                    // constellation reuse one array.
                    if (m_iqRefPosition == null ||
                        m_iqRefPosition.Length != iqRefPositionParam.Value.Length)
                    {
                        m_iqRefPosition = new float[iqRefPositionParam.Value.Length];
                    }

                    for (int i = 0; i < iqRefPositionParam.Value.Length; i++)
                    {
                        m_iqRefPosition[i] = Convert.ToSingle(iqRefPositionParam.Value[i]);
                    }

                    // With rotation off, the cached array itself goes to the graph. With rotation
                    // on, RotateIqRefArray returns a new array.
                    iqRefArray = m_degreeRotationState.Value
                                    ? RotateIqRefArray(m_iqRefPosition)
                                    : m_iqRefPosition;
                    break;
            }

            // Reference states are drawn as squares. Their size depends on the array length in
            // floats, and the array holds two floats per point.
            m_polarGraph.CDraw.SymStateShape = StateType.Squares;
            m_polarGraph.CData.SymStates = iqRefArray;

            //set CDraw.SymStateSize
            if (iqRefArray.Length >= 2048)
            {
                // 2048 floats or more, meaning 1024 or more I/Q pairs, get size 3. Sparser sets
                // such as 64QAM's 132 floats get size 5.
                m_polarGraph.CDraw.SymStateSize = 3f;
            }
            else
            {
                m_polarGraph.CDraw.SymStateSize = 5f;
            }
        }

        /// <summary>
        /// Rotates each interleaved I,Q pair counterclockwise. PI / (180 / deg) equals deg·PI/180.
        /// At 90 degrees, cos is 0 and sin is 1, so (1,0) becomes (0,1). At 0 degrees, 180/0 is
        /// double infinity, giving angle 0 and no rotation.
        /// </summary>
        private float[] RotateIqRefArray(float[] refArray)
        {
            double cosTheta = Math.Cos(Math.PI / (180 / m_degreeRotation.Value));
            double sinTheta = Math.Sin(Math.PI / (180 / m_degreeRotation.Value));
            float[] rotatedRefArray = new float[refArray.Length];

            // Integer division means that with an odd length, the trailing float is left 0 in the
            // result.
            int dataLength = refArray.Length / 2;

            for (int i = 0; i < dataLength; i++)
            {
                float x = refArray[2 * i];
                float y = refArray[2 * i + 1];
                rotatedRefArray[2 * i] = (float)(cosTheta * x - sinTheta * y);
                rotatedRefArray[2 * i + 1] = (float)(sinTheta * x + cosTheta * y);
            }
            return rotatedRefArray;
        }

        /// <summary>
        /// Maps the modulation format to an ideal constellation. An unrecognized 11a/g/n mode falls
        /// out of the inner switch, and any other format reaches the BPSK fallback.
        /// </summary>
        private float[] GenerateIqRefArray()
        {
            IEnumParameter modFormatParam = m_data.SafeGet<IEnumParameter>(NameStrings.ModFormat);
            switch ((ModFormatType)modFormatParam.Value)
            {
                case ModFormatType.Std11agn:
                    var modeFormat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDMActuralModeFormat);
                    switch ((WLAN11agnModFormat)modeFormat.Value)
                    {
                        case WLAN11agnModFormat.BPSK:
                            return GenerateIdealSymbolArray("BPSK");
                        case WLAN11agnModFormat.QPSK:
                            return GenerateIdealSymbolArray("QPSK");
                        case WLAN11agnModFormat.QAM16:
                            return GenerateIdealSymbolArray("16QAM");
                        case WLAN11agnModFormat.QAM64:
                            return GenerateIdealSymbolArray("64QAM");
                    }
                    break;
                case ModFormatType.QPSK:
                    return GenerateIdealSymbolArray("QPSK");
                case ModFormatType.QAM16:
                    return GenerateIdealSymbolArray("16QAM");
                case ModFormatType.QAM64:
                    return GenerateIdealSymbolArray("64QAM");
            }
            return GenerateIdealSymbolArray("BPSK");
        }

        /// <summary>
        /// ToUpper makes the name case-insensitive. BPSK and unknown names give the two points
        /// (-1,0) and (1,0). The scales 1/√2, 1/√10 and 1/√42 are the mean symbol energies of QPSK,
        /// 16QAM and 64QAM on these odd-integer grids, so each constellation has unit mean power.
        /// </summary>
        private static float[] GenerateIdealSymbolArray(string format)
        {
            float[] axisBase;
            float scale;
            switch (format.ToUpper())
            {
                case "BPSK":
                    return new float[] { -1.0f, 0.0f, 1.0f, 0.0f };
                case "QPSK":
                    axisBase = new float[] { -1.0f, 1.0f };
                    scale = (float)(1.0 / Math.Sqrt(2.0));
                    break;
                case "16QAM":
                    axisBase = new float[] { -3.0f, -1.0f, 1.0f, 3.0f };
                    scale = (float)(1.0 / Math.Sqrt(10.0));
                    break;
                case "64QAM":
                    axisBase = new float[] { -7.0f, -5.0f, -3.0f, -1.0f, 1.0f, 3.0f, 5.0f, 7.0f };
                    scale = (float)(1.0 / Math.Sqrt(42.0));
                    break;
                default:
                    return new float[] { -1.0f, 0.0f, 1.0f, 0.0f };
            }

            return CalculateSymbols(axisBase, scale);
        }

        private static float[] CalculateSymbols(float[] axisBase, float scale)
        {
            List<float> symbolPosition = new List<float>();
            for (int i = 0; i < axisBase.Length; i++)
            {
                foreach (float y in axisBase)
                {
                    symbolPosition.Add(axisBase[i] * scale); //I
                    symbolPosition.Add((float)(y * scale)); //Q
                }
            }
            symbolPosition.Add(-1.0f);
            symbolPosition.Add(0.0f);
            symbolPosition.Add(1.0f);
            symbolPosition.Add(0.0f);
            return symbolPosition.ToArray();
        }

        /// <summary>
        /// Draw results on the screen
        /// </summary>
        public void DrawResults()
        {
            // draw graph title string.
            if (!(m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value
                    && m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value
                    ))
            {
                // The title is hidden unless both screen annotation and system annotations are on.
                m_polarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                if (_inRemote)
                {
                    // Stream index 0 shows as "Stream 1". Outside remote mode the title from the
                    // constructor is left unchanged.
                    m_polarGraph.GraphTitleText.Name = _iqPolarTitle + " - Stream " + (FixedStreamIndex + 1).ToString();
                }
                
                m_polarGraph.GraphTitleText.Visible = true;
            }
            // Reference states and both traces are updated before the graph is refreshed, so one
            // refresh pass draws them together.
            UpdateIqRefTrace();
            UpdateIqTrace();
            m_polarGraph.Refresh(RefreshType.Always);
            m_polarGraph.Refresh(RefreshType.Changed);
        }

        /// <summary>
        /// Set color with different color theme
        /// </summary>
        /// <param name="graph">graph display base</param>
        public static Color[] GetColorTable(DisplayBase graph)
        {
            // Flat themes get the flat bright palette, and every other theme gets the 3D palette.
            switch (graph.Themes.CurrentValue)
            {
                case ColorThemes.Type.BlackFlat:
                case ColorThemes.Type.WhiteFlat:
                    return OfdmaColorUtilities.BrightColorsFlat;
                default:
                    return OfdmaColorUtilities.BrightColors3D;
            }
        }
        #endregion public methods

        #region properties
        public ConstellationGraph PolarGraph
        {
            get { return m_polarGraph; }
        }
        #endregion properties

        #region events
        /// <summary>
        /// Every subscribed display parameter leads to the same full redraw, including the
        /// reference states and traces.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs e)
        {
            DrawResults();
        }

        /// <summary>
        /// The dirty-marker update is posted through SafeBeginInvoke. The flag is read again from
        /// the dictionary when the posted action runs, not at the time of the event.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_polarGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Repaints only the graph itself, not its child controls.
                m_polarGraph.Invalidate(false);
            }));
        }
        #endregion events
    }
}
