/*
 * Shows per-slot peak code domain error in a time-domain graph with a dB readout, as a
 * SlotResultControlBase subclass. The parameterless constructor only wires the GetTrace and
 * InitParam delegates so setup can happen later. The two-argument constructor binds parameters,
 * hooks events, builds the graph and caches a trace at once. InitializeParameters writes to
 * RhoSlotDomainGraph.Results, so that graph object must exist when it runs. SetParameters re-reads
 * the limit after the base version runs.
 */
using System.ComponentModel;

using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Types;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.QpskEvm;

using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.SpectrumAnalyzer;


namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Summary description for SlotCdeResultControl.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
	public class SlotCdeResultControl : SlotResultControlBase
	{
		private System.ComponentModel.IContainer components;
		
		public SlotCdeResultControl() : base()
		{
            base.Name = "Slot CDE Result Control";
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // GetTrace reads the "Slot Peak CDE Value" list, which is a different key from the one
            // the two-argument constructor caches in m_trace.
            GetTrace = new GetTraceDelegate(GetCdeTrace);
            InitParam = new InitializeDispParamDel(InitializeParameters);
		}

        public SlotCdeResultControl(IEvmMeasurement parent, IEvmViewContainer display)
            : base(parent, display)
        {
            base.Name = "Slot CDE Result Control";

            InitializeComponent();

            InitializeParameters();
            this.SetEventHandlers();

            InitializeTimeDomainGraph("Peak CDE Graph", YUnitType.LogMagnitude);
            m_trace = m_Data.SafeGet<SAListParameter<double>>("Peak CDE All Info Trace Vector");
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
            // Each direct cast throws InvalidCastException if the stored parameter has a different
            // type.
            m_yScaleDiv = (IDoubleParameter)m_Data["Y Scale/Div CDE"];
            m_yScaleRef = (IDoubleParameter)m_Data["Y Scale Ref CDE/CDE"];
            m_yScaleRefPos = (IEnumParameter)m_Data["Y Scale RefPos CDE"];
            m_yScaleAuto = (IBooleanParameter)m_Data["Y Scale Auto CDE"];

            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            // The cast assumes the graph's Results display is a SimpleTextDisplay; the readout
            // then shows as "Peak CDE:" in dB.
            SimpleTextDisplay resultText = (SimpleTextDisplay)(this.RhoSlotDomainGraph.Results);
            resultText.Name = "Peak CDE:";
            this.RhoSlotDomainGraph.Results.Unit = "dB";

            m_MeasOffsetResult = m_Data.SafeGet<IDoubleParameter>("Peak CDE Meas Offset");
            m_LimitParameter = m_Data.SafeGet<IDoubleParameter>("Peak CDE Limit");
           
         }

        private SAListParameter<double> GetCdeTrace()
        {
            SAListParameter<double> peakCde = this.m_Data.SafeGet<SAListParameter<double>>("Slot Peak CDE Value");
            return peakCde;
        }

        protected override void SetParameters()
        {
            base.SetParameters();
            // Runs after base.SetParameters, so this lookup is the last write to m_LimitParameter
            // in the call.
            m_LimitParameter = m_Data.SafeGet<IDoubleParameter>("Peak CDE Limit");
        }
	}
}
