using System;
using System.Diagnostics;
using System.Drawing;

using Agilent.Common.MemoryManager;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Types;

using Xsa.Presentation.DrawEngineBase;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
    [System.ComponentModel.DesignerCategory("")]
    public class PhaseErrorResultControl : Agilent.SA.Measurements.QpskEvm.PhaseErrorResultControl
    {
        private System.ComponentModel.IContainer components;
        private IListParameter m_TraceSlot;

        public event EventHandler TraceRefreshed;

        private SpannedArray<float> m_rawTrace = null;
        private SpannedArray<float> m_rmsTrace = null;

        public PhaseErrorResultControl()
        {
            this.Name = ViewStrings.PhaseErrorResultText;
            InitializeComponent();
            InitParam = InitializeParameters;
            SetEvent = SetEventHandlers;
            GetTrace = GetPhaseErrorTrace;
        }

        public PhaseErrorResultControl(Agilent.SA.Measurements.QpskEvm.IEvmMeasurement parent, Agilent.SA.Measurements.QpskEvm.IEvmViewContainer display)
            : base(parent, display)
        {
            this.Name = ViewStrings.PhaseErrorResultText;

            InitializeComponent();
            InitializeParameters();
            this.m_trace = this.m_data.SafeGet<SAListParameter<double>>(RangeNames.QpskPhaseErrorVector);
            this.m_TraceSlot = this.m_data.SafeGet<IListParameter>("RMS Phase Error per slot");
        }

        #region generated code
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion
        #region General Measurement Data
        private void InitializeParameters()
        {
            // X-Scale reference line
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhase");

            // X-Scale reference
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefPhase");

            // X-Scale reference position
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");

            // X-Scale auto
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

            // Y-Scale reference line
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");

            // Y-Scale reference
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");

            // Y-Scale reference position
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");

            // Y-Scale auto
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }
        #endregion
        #region Initialize Graph
        public override void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            base.InitializeTimeDomainGraph(graphTitle, yUnit);
            ((GTCDrawEngineAdapter)(this.EvmTimeDomainGraph)).CDraw.SymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.Line;
        }
        #endregion

        #region Trace Operations
        SAListParameter<double> GetPhaseErrorTrace()
        {
            m_TraceSlot = this.m_data.SafeGet<IListParameter>("RMS Phase Error per slot");
            return this.m_data.SafeGet<SAListParameter<double>>("Phase Error Vector");
        }

        public override void OnResultsUpdated()
        {
            ListValueUtil.Copy(this.m_trace.Value, ref m_rawTrace);
            WcdmaCommonUtil.AllocateArray(ref m_rmsTrace, m_TraceSlot.Value.Length + 1);
            WcdmaCommonUtil.CopyToArrayNoAllocate(m_TraceSlot.Value, m_rmsTrace);
            m_rmsTrace[this.m_rmsTrace.Length - 1] = Convert.ToSingle(m_TraceSlot.Value[m_TraceSlot.Value.Length - 1]);

            TraceUpdate(m_rawTrace, m_rmsTrace);
        }

        private void TraceUpdate(SpannedArray<float> rawTrace, SpannedArray<float> rmsTrace)
        {
            if (rawTrace != null)
            {
                this.EvmTimeDomainGraph.Traces[1].Update(0, 1, rawTrace, rawTrace.Length, rawTrace.Length);
                this.EvmTimeDomainGraph.Traces[1].NormalColor = Color.Yellow;
                this.EvmTimeDomainGraph.Traces[1].On = true;
            }
            if (rmsTrace != null)
            {
                this.EvmTimeDomainGraph.Traces[0].Update(0, 2560, rmsTrace, rmsTrace.Length, rmsTrace.Length);
                this.EvmTimeDomainGraph.Traces[0].NormalColor = Color.LightBlue;
                this.EvmTimeDomainGraph.Traces[0].On = true;
            }
            this.EvmTimeDomainGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Fast);
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs ev = (RefreshEventArgs)e;
            string type = ev.RefreshType;
            switch (type)
            {
                case "TraceResults":
                    this.EvmTimeDomainGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Clear);
                    this.EvmTimeDomainGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Fast);
                    if (TraceRefreshed != null)
                        TraceRefreshed(this, EventArgs.Empty);
                    break;
                default :
                    break;
            }
        }
        #endregion
        public override void PrepareResources()
        {
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
            m_rawTrace = null;
            m_rmsTrace = null;
        }
    }
}
