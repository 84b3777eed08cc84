using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLRhoCdma1xevPolarResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        private const int m_NumOfInterpolationPoints = 8;

        // private control data items
        private IOnOffParameter m_interpolation = null;
        private IOnOffParameter m_fortyFiveDegRot = null;
        private IOnOffParameter m_fullVector = null;
        private IIntParameter m_iqChips = null;
        private IIntParameter m_chipOffset = null;
        private IEnumParameter m_vecConstln = null;
        private IIntParameter m_activeChannels = null;
        private IIntParameter m_slotNumber = null;
        private IDoubleParameter m_measOffset = null;
        private IBooleanParameter m_EVMResultIQOffset = null;
        private IBooleanParameter m_dirtyMarkerFlag = null;

        private IListParameter m_iPolarVector = null;
        private IListParameter m_qPolarVector = null;
        private IListParameter m_iFullPolarVector = null;


        private ConstellationGraph m_PolarGraph = null;

        private IListParameter m_qFullPolarVector = null;


        //------------------------------------------------------------------------
        public RLRhoCdma1xevPolarResultControl(IDataDictionary data)
            : base(data)
        {
            _data = data;
            InitializeComponent();

            m_PolarGraph.Text = "I/Q Measured Polar Graph";
            m_PolarGraph.Title = "I/Q Measured Polar Graph";
            m_PolarGraph.Name = "I/Q Measured Polar Graph";

            InitializeDataObjects();
            InitializePolarGraph();
        }
        private void InitializeComponent()
        {
            this.m_PolarGraph = new ConstellationGraph();
            this.SuspendLayout();
            // 
            // _graph
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(488, 440);
            // 
            // constellationGraph1
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SCALED_FLOAT_USE_RBW;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SCALED_FLOAT_USE_RBW;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BORDER_NONE;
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
            this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BAR_FROM_CENTERLINE;
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DRAW_LINE;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DRAW_LIMIT_NONE;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DRAW_POINT_SYMBOL;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DRAW_ELLIPSE;
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.STATE_Normal;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.STATE_Ellipse;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DRAW_SYM_FILLED;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BORDER_NONE;
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SCL_LINEAR;
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SCL_LINEAR;
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = false;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = ((short)(0));
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MKR_SHAPE_Diamond;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.XCOR_FREQUENCY;
            this.m_PolarGraph.SclXDataMax = 255.75;
            this.m_PolarGraph.SclXDataMin = 0;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.XAXIS_LINEAR;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.YCOR_DB;
            this.m_PolarGraph.SclYMax = 1.5;
            this.m_PolarGraph.SclYMin = -1.5;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YAXIS_LINEAR_DB;
            this.m_PolarGraph.SelectedMarker = ((short)(1));
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(488, 440);
            this.m_PolarGraph.TabIndex = 1;
            this.m_PolarGraph.Text = "constellationGraph1";
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PolarGraph.YCenter = null;
            // 
            // RLRhoCdma1xevPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "RLRhoCdma1xevPolarResultControl";
            this.Size = new System.Drawing.Size(488, 440);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        //------------------------------------------------------------------------
        private void InitializePolarGraph()
        {
            m_PolarGraph.SetUpXRange(0, 65535);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;	/* default to 1 sample/symbol */
            m_PolarGraph.CDraw.SymType = SymbolDrawType.DRAW_SYM_ZERO_HOLD;
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = StateType.STATE_Ellipse;
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.TextUnderGraph.Visible = true;
            DefaultGraph = m_PolarGraph;
        }

        //------------------------------------------------------------------------
        private void InitializeDataObjects()
        {
            m_interpolation = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_fortyFiveDegRot = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
            m_fullVector = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
            m_iqChips = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
            m_chipOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_vecConstln = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            m_activeChannels = _data.SafeGet<IIntParameter>("MEASOFFSET_NUM_OF_ACTIVE_CHANNELS");
            m_slotNumber = _data.SafeGet<IIntParameter>("FIRST_SLOT_INDEX");
            m_EVMResultIQOffset = _data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_EVM Result I/Q Offset");

            m_iPolarVector = _data.SafeGet<IListParameter>("RHRHO_I_POLAR");
            m_qPolarVector = _data.SafeGet<IListParameter>("RHRHO_Q_POLAR");
            m_iFullPolarVector = _data.SafeGet<IListParameter>("RHRHO_I_FULL_POLAR");
            m_qFullPolarVector = _data.SafeGet<IListParameter>("RHRHO_Q_FULL_POLAR");

            m_measOffset = _data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");

            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

		protected override void InitializeEvents()
		{
			base.InitializeEvents();

            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
		}

		protected override void UnInitializeEvents()
		{
			base.UnInitializeEvents();

            EventConnectionManager.Remove(m_dirtyMarkerFlag);
		}

        protected override void Activate()
        {
            base.Activate();

            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

		private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(() =>
			{
				this.m_PolarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
				this.m_PolarGraph.Invalidate();
			});
		}


        //------------------------------------------------------------------------
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }
        //------------------------------------------------------------------------
        public void OnResultsUpdated()
        {
            ListValueUtil.Copy(m_iPolarVector.Value, ref m_iPolarVectorArray);
            ListValueUtil.Copy(m_qPolarVector.Value, ref m_qPolarVectorArray);
            ListValueUtil.Copy(m_iFullPolarVector.Value, ref m_iFullPolarVectorArray);
            ListValueUtil.Copy(m_qFullPolarVector.Value, ref m_qFullPolarVectorArray);

            int offset, length;

            if (m_interpolation.Value == OnOffValue.On)
            {
                offset = m_chipOffset.Value * m_NumOfInterpolationPoints - (m_NumOfInterpolationPoints - 1);
                length = m_iqChips.Value * m_NumOfInterpolationPoints - (m_NumOfInterpolationPoints - 1);
            }
            else
            {
                offset = m_chipOffset.Value;
                length = m_iqChips.Value;
            }

            if (offset < 0)
                offset = 0;
            if (length < 1)
                length = 1;

            DoPolarUpdate(
                new PolarResultSet
                    (m_iPolarVectorArray,
                    m_qPolarVectorArray,
                    m_iFullPolarVectorArray,
                    m_qFullPolarVectorArray,
                    offset, length,
                    m_interpolation.Value == OnOffValue.On,
                    m_fullVector.Value == OnOffValue.On,
                    m_fortyFiveDegRot.Value == OnOffValue.On,
                    (VecConstlnEnum)m_vecConstln.Value,
                    m_activeChannels.Value,
                    m_slotNumber.Value,
                    (int)(m_measOffset.Value * 2 + 1)));

        }

        //------------------------------------------------------------------------
        private void DoPolarUpdate(PolarResultSet resultSet)
        {
            if (resultSet.Interpolated)
            {
                m_PolarGraph.CData.PointsPerSymbol = 8;
                m_PolarGraph.CData.XPointsPerSymbol = 8;	/* default to 8 sample/symbol */
            }
            else
            {
                m_PolarGraph.CData.PointsPerSymbol = 1;
                m_PolarGraph.CData.XPointsPerSymbol = 1;	/* default to 1 sample/symbol */
            }
            m_PolarGraph.DirtyFlag = true;

            DetermineLineAndDot(m_PolarGraph, resultSet.VecConstln);
            m_PolarGraph.Traces[0].NumValidPoints = resultSet.Length;

            if ((resultSet.Length > resultSet.ITrace.Length) || (resultSet.ITrace.Length != resultSet.QTrace.Length))
            {
                m_PolarGraph.Traces[0].On = false;
            }
            else
            {
                m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1,
                    resultSet.ITrace,
                    resultSet.QTrace,
                    resultSet.ITrace.Length);
                m_PolarGraph.Traces[0].On = true;
            }

            BasicTrace trace = m_PolarGraph.Traces[1];
            if (trace != null && resultSet.FullVector == true)
            {
                trace.NumValidPoints = resultSet.IFullTrace.Length;
                trace.On = true;
                trace.NormalColor = System.Drawing.Color.Gray;
                trace.ViewColor = System.Drawing.Color.Gray;
                if (resultSet.IFullTrace.Length == resultSet.QFullTrace.Length && resultSet.IFullTrace.Length > 0)
                {
                    // FormatI: .125 is actually 8x interpolation consistent with the pilot / data
                    trace.UpdateComplexTrace(0, .125, resultSet.IFullTrace, resultSet.QFullTrace, resultSet.IFullTrace.Length);
                }
            }
            else
            {
                m_PolarGraph.Traces[1].On = false;
            }

            WcdmaCommonUtil.SetTextDisplayString(m_PolarGraph.TextUnderGraph, GetSubscriptionUnderText(resultSet));

            m_PolarGraph.Refresh(RefreshType.Important);
            m_PolarGraph.Refresh();
        }
        string GetSubscriptionUnderText(PolarResultSet resultSet)
        {
            string textString;

            int measuredChannelCount = resultSet.ActiveChannels;
            int slotNumber = resultSet.NumberOfSlot;
            int offset = resultSet.MeasOffset;

            // active channels
            if (measuredChannelCount < 0 || slotNumber < 0)
                textString = "Active Channels: " + "---" + "     " + "Slot# " + "---" + "  (" + offset.ToString() + "H)";
            else
                textString = "Active Channels: " + measuredChannelCount.ToString() + "     " + "Slot# " + slotNumber.ToString() + "  (" + offset.ToString() + "H)"; ;

            if (m_EVMResultIQOffset.Value == false)
            {
                textString += "  EVM excludes I/Q offset";
            }

            return textString;
        }

        //------------------------------------------------------------------------
        private void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.LinePlusDots:
                    {
                        graph.IsLineOn = true;
                        graph.IsSymbolOn = true;
                    }
                    break;

                case VecConstlnEnum.Line:
                    {
                        graph.IsLineOn = true;
                        graph.IsSymbolOn = false;
                    }
                    break;

                case VecConstlnEnum.Dots:
                    {
                        graph.IsLineOn = false;
                        graph.IsSymbolOn = true;
                    }
                    break;

                default:
                    break;
            }

            return;
        }

        //------------------------------------------------------------------------
        public void OnRefresh()
        {
            m_PolarGraph.Refresh(RefreshType.Important);
            m_PolarGraph.Refresh();
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }
        public event EventHandler TraceRefreshed;

        public ConstellationGraph PolarGraph
        {
            get
            {
                return m_PolarGraph;
            }
        }

        public struct PolarResultSet
        {
            public readonly SpannedArray<float> ITrace;
            public readonly SpannedArray<float> QTrace;
            public readonly SpannedArray<float> IFullTrace;
            public readonly SpannedArray<float> QFullTrace;
            public readonly int Offset;
            public readonly int Length;
            public readonly bool Interpolated;
            public readonly bool FullVector;
            public readonly bool Rotated;
            public readonly VecConstlnEnum VecConstln;
            public readonly int ActiveChannels;
            public readonly int NumberOfSlot;
            public readonly int MeasOffset;
            public PolarResultSet(SpannedArray<float> iTrace, SpannedArray<float> qTrace,
                SpannedArray<float> iFullTrace, SpannedArray<float> qFullTrace,
                int offset, int length, bool interpolated,
                bool fullVector, bool rotated, VecConstlnEnum vecConstln,
                int activeChannels, int numOfSlot, int measOffset)
            {
                ITrace = iTrace;
                QTrace = qTrace;
                IFullTrace = iFullTrace;
                QFullTrace = qFullTrace;
                Offset = offset;
                Length = length;
                Interpolated = interpolated;
                FullVector = fullVector;
                Rotated = rotated;
                VecConstln = vecConstln;
                ActiveChannels = activeChannels;
                NumberOfSlot = numOfSlot;
                MeasOffset = measOffset;
            }
        }

        private IDataDictionary _data;

        private SpannedArray<float> m_iPolarVectorArray;
        private SpannedArray<float> m_qPolarVectorArray;
        private SpannedArray<float> m_iFullPolarVectorArray;
        private SpannedArray<float> m_qFullPolarVectorArray;

        public void ReleaseResources()
        {
            // Release memory references for this class
            m_iPolarVectorArray = null;
            m_qPolarVectorArray = null;
            m_iFullPolarVectorArray = null;
            m_qFullPolarVectorArray = null;

            // Release all data references held by TraceMgr (which TraceMgr uses for all trace data)
            m_PolarGraph.Traces.ReleaseResources();
        }
    }
}
