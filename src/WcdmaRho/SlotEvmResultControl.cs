/*
 * Shows per-slot RMS EVM in a time-domain graph with a percent readout, as a SlotResultControlBase
 * subclass. The parameterless constructor wires the GetTrace and InitParam delegates for deferred
 * setup. The two-argument constructor binds parameters, hooks events, builds the graph and caches
 * the "RMS EVM Vector per Slot" list in m_trace. GetEvmTrace reads that same key, and
 * SetParameters re-reads the RMS EVM limit after the base version runs.
 */
using System.ComponentModel;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Vsa.SpectrumAnalyzer;
using Agilent.SA.Vsa;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Measurements.WcdmaRho;

namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Summary description for SlotEvmResultControl.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
	public class SlotEvmResultControl : SlotResultControlBase
	{
		private System.ComponentModel.IContainer components;
		
		public SlotEvmResultControl() : base()
		{
            // This name differs from the "Slot EVM Result Control" name set by the two-argument
            // constructor.
            base.Name = "EVM Result Control";
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            GetTrace = new GetTraceDelegate(GetEvmTrace);
            InitParam = new InitializeDispParamDel(InitializeParameters);
		}

        public SlotEvmResultControl(IEvmMeasurement parent, IEvmViewContainer display)
            : base(parent, display)
        {

            base.Name = "Slot EVM Result Control";

            InitializeComponent();

            // Binding comes before SetEventHandlers, so the scale, limit and offset fields are set
            // before any handler is attached.
            InitializeParameters();
            this.SetEventHandlers();

            // The EVM graph's Y unit is percent, as is the readout unit set in
            // InitializeParameters.
            InitializeTimeDomainGraph("EVM", YUnitType.Percent);
            m_trace = m_Data.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

        public void InitializeParameters()
        {
            // Scale parameters use the "CDE/EVM" keys; each direct cast throws
            // InvalidCastException if the stored parameter has another type.
            m_yScaleDiv = (IDoubleParameter)m_Data["Y Scale Div CDE/EVM"];
            m_yScaleRef = (IDoubleParameter)m_Data["Y Scale Ref CDE/EVM"];
            m_yScaleRefPos = (IEnumParameter)m_Data["Y Scale RefPos CDE/EVM"];
            m_yScaleAuto = (IBooleanParameter)m_Data["Y Scale Auto CDE/EVM"];
            
            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Assumes the Results display is a SimpleTextDisplay; the cast throws otherwise.
            SimpleTextDisplay resultText = (SimpleTextDisplay)(this.RhoSlotDomainGraph.Results);
            resultText.Name = "RMS EVM:";
            this.RhoSlotDomainGraph.Results.Unit = "%";

            m_MeasOffsetResult = m_Data.SafeGet<IDoubleParameter>("RMS EVM Meas Offset");
            m_LimitParameter = m_Data.SafeGet<IDoubleParameter>("RMS EVM Limit");
        }

        private SAListParameter<double> GetEvmTrace()
        {
            return this.m_Data.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");
        }

        protected override void SetParameters()
        {
            base.SetParameters();
            // Placed after base.SetParameters, so this value is the last one assigned to
            // m_LimitParameter in the call.
            m_LimitParameter = m_Data.SafeGet<IDoubleParameter>("RMS EVM Limit");
        }
	}
}
