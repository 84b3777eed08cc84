/*
 * Shows per-slot frequency error in Hz as a time-domain graph with limit lines on both sides of
 * zero, as a SlotResultControlBase subclass. Construction follows the same two paths as the other
 * slot controls: delegates for deferred setup, or immediate parameter binding, event hookup, graph
 * setup and trace caching. It also uses a third trace, index 2, which InitializeTimeDomainGraph
 * styles as a cyan line. DoUpdateLimit fills that trace with the negated limit after the base
 * limit update. The lower-limit buffer is a field reused across updates.
 */
using System.Drawing;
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
	/// Summary description for SlotFreqResultControl.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
	public class SlotFreqResultControl : SlotResultControlBase
	{
		private System.ComponentModel.IContainer components;
		
		public SlotFreqResultControl() : base()
		{
            base.Name = "Slot Freq Error Result Control";
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            GetTrace = new GetTraceDelegate(GetFreqTrace);
            InitParam = new InitializeDispParamDel(InitializeParameters);
		}

        public SlotFreqResultControl(IEvmMeasurement parent, IEvmViewContainer display)
            : base(parent, display)
        {
            base.Name = "Slot Freq Error Result Control";

            InitializeComponent();

            InitializeParameters();
            this.SetEventHandlers();

            InitializeTimeDomainGraph("Freq Error Graph", YUnitType.Freq);
            m_trace = m_Data.SafeGet<SAListParameter<double>>("Frequency Error per Slot");
        }

        /// <summary>
        /// Runs the base setup first, then restyles trace 2 on the graph it leaves in
        /// m_SlotDomainGraph.
        /// </summary>
        public override void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            base.InitializeTimeDomainGraph(graphTitle, yUnit);

            // Holding the graph's lock keeps the four trace settings from interleaving with other
            // code that locks the same graph.
            lock (this.m_SlotDomainGraph)
            {
                this.m_SlotDomainGraph.Traces[2].DrawMode = TraceDrawMode.Line; 
                this.m_SlotDomainGraph.Traces[2].OnePointLine = true; 
                this.m_SlotDomainGraph.Traces[2].On = true;
                this.m_SlotDomainGraph.Traces[2].NormalColor = Color.Cyan;
            }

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
            m_yScaleDiv = (IDoubleParameter)m_Data["Y Scale Div CDE/FreqError"];
            m_yScaleRef = (IDoubleParameter)m_Data["Y Scale Ref CDE/FreqError"];
            m_yScaleRefPos = (IEnumParameter)m_Data["Y Scale RefPos CDE/FreqError"];
            m_yScaleAuto = (IBooleanParameter)m_Data["Y Scale Auto CDE/FreqError"];

            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            SimpleTextDisplay resultText = (SimpleTextDisplay)(this.RhoSlotDomainGraph.Results);
            resultText.Name = "Freq Error:";
            this.RhoSlotDomainGraph.Results.Unit = "Hz";

            m_MeasOffsetResult = m_Data.SafeGet<IDoubleParameter>("Frequency Error Meas Offset");
            m_LimitParameter = m_Data.SafeGet<IDoubleParameter>("Frequency Error Limit");
         }


        private SAListParameter<double> GetFreqTrace()
        {
            return this.m_Data.SafeGet<SAListParameter<double>>("Frequency Error per Slot");
        }

        protected override void SetParameters()
        {
            base.SetParameters();
            m_LimitParameter = m_Data.SafeGet<IDoubleParameter>("Frequency Error Limit");
        }

        /// <summary>
        /// Lower-limit buffer kept between calls and passed by ref, so the helpers can reuse or
        /// replace it.
        /// </summary>
        double[] m_limitArrayLower = null;

        protected override void DoUpdateLimit(double[] trace, double limit, bool isSinglePoint)
        {
            // The base update runs first with the same trace, limit and single-point flag; this
            // method only adds the lower line.
            base.DoUpdateLimit(trace, limit, isSinglePoint);

            // Create the lower limit trace
            WcdmaCommonUtil.AllocateArray(ref m_limitArrayLower, trace.Length);
            // The lower line mirrors the limit around zero: a 50 Hz limit pads the buffer with
            // -50.
            WcdmaCommonUtil.PadTraceArray(ref m_limitArrayLower, -limit);
            
            // Skips the trace update if the helpers left the buffer null.
            if (m_limitArrayLower != null)
            {
                if (!isSinglePoint)
                {
                    this.m_SlotDomainGraph.Traces[2].Update<double>(0.5, 1.0, m_limitArrayLower, m_limitArrayLower.Length, m_limitArrayLower.Length);
                }
                else
                {
                    // A single-point trace halves both leading Update arguments, passing 0.25 and
                    // 0.5 instead of 0.5 and 1.0.
                    this.m_SlotDomainGraph.Traces[2].Update<double>(0.25, 0.5, m_limitArrayLower, m_limitArrayLower.Length, m_limitArrayLower.Length);
                }

                // Switched on again after each update so the lower line stays on.
                this.m_SlotDomainGraph.Traces[2].On = true;
            }
        }
	}
}
