using System;
using System.Diagnostics;
using System.Drawing;

using Agilent.Common.MemoryManager;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Measurements.DemodMeasUtil;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
    [System.ComponentModel.DesignerCategory("")]
    public class EvmResultControl : Agilent.SA.Measurements.QpskEvm.EvmResultControl
    {
        private System.ComponentModel.IContainer components;
        private SAListParameter<double> m_TraceSlot;

        private SpannedArray<float> m_rawTrace = null;
        private SpannedArray<float> m_rmsTrace = null;

        public event EventHandler TraceRefreshed;

        public EvmResultControl()
        {
            this.Name = "EVM Result Control";
            InitializeComponent();
            this.InitParam = InitializeParameters;
            this.SetEvent = SetEventHandlers;
            this.GetTrace = GetEvmTrace;
        }

        public EvmResultControl(Agilent.SA.Measurements.QpskEvm.IEvmMeasurement parent, Agilent.SA.Measurements.QpskEvm.IEvmViewContainer display)
            : base(parent, display)
        {

            InitializeComponent();
            InitializeParameters();
            this.m_trace = this.m_data.SafeGet<SAListParameter<double>>("EVM Vector");
            this.m_TraceSlot = this.m_data.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");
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
            this.m_xScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivEvm");

            // X-Scale reference
            this.m_xScaleRef = this.m_data.SafeGet<IDoubleParameter>("XScaleRefEvm");

            // X-Scale reference position
            this.m_xScaleRefPos = this.m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");

            // X-Scale auto
            this.m_xScaleAuto = this.m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");

            // Y-Scale reference line
            this.m_yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");

            // Y-Scale reference
            this.m_yScaleRef = this.m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");

            // Y-Scale reference position
            this.m_yScaleRefPos = this.m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");

            // Y-Scale auto
            this.m_yScaleAuto = this.m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }
        #endregion
        #region Initialize Graph

        public override void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            base.InitializeTimeDomainGraph(graphTitle, yUnit); 
            ((GTCDrawEngineAdapter)this.EvmTimeDomainGraph).CDraw.SymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.Line;
        }
        #endregion

        #region Trace Operations
        SAListParameter<double> GetEvmTrace()
        {
            m_TraceSlot = this.m_data.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");
            return this.m_data.SafeGet<SAListParameter<double>>("EVM Vector");
        }

        public override void OnResultsUpdated()
        {
            // Raw trace
            ListValueUtil.Copy(m_trace.Value, ref m_rawTrace);
            // Rms trace
            WcdmaCommonUtil.AllocateArray(ref m_rmsTrace, m_TraceSlot.Value.Length + 1);
            WcdmaCommonUtil.CopyToArrayNoAllocate(m_TraceSlot.Value, m_rmsTrace);
            m_rmsTrace[m_rmsTrace.Length - 1] = Convert.ToSingle(m_TraceSlot.Value[m_TraceSlot.Value.Length - 1]);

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
