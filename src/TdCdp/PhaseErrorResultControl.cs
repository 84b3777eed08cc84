using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// An empty DesignerCategory keeps the Windows Forms designer from opening this class as a
    /// design surface.
    /// </summary>
    [DesignerCategory("")]
    public class PhaseErrorResultControl : ErrorResultControlBase
    {
        IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Reference of parent CDP measurement</param>
        /// <param name="display">Reference of parent ICdpViewContainer</param>
        /// <param name="view">View that uses this control</param>
        public PhaseErrorResultControl(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view)
            : base(parent, display, view)
        {
            Name = "Phase Error Result Control";
            InitializeComponent();

            // init parameters
            InitializeParameters();

            // Attach event handlers
            SetEventHandlers();

            // Init grahph settings
            InitializeTimeDomainGraph("Phase Error", YUnitType.Degrees);

            // Init trace
            m_trace = m_data.SafeGet<SAListParameter<double>>("Phase Error Vector");

            // Assign delegates
            InitParam = InitializeParameters;    // This has to assigned before calling Init function
            // InitializeParameters and SetEventHandlers already ran directly above; these
            // delegates hand the same methods to the base class for its later Init call.
            SetEvent = SetEventHandlers;        // This has to be assigned before calling Init function
            // PopulateGraph reads its data through this delegate, which here returns the
            // phase-error vector despite the method's name.
            GetTrace = GetEvmTrace;              // This has to be assigned before calling PopulateGraph function
            
            // this is called to make sure the trace is properly populated
            CdpTimeDomainGraph.Traces[0].Label.Name = "Phase Error";
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose and always before the
        /// base class cleans up.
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Binds the eight axis-scale fields to the entries suffixed "Phase"; unlike the other two
        /// graphs this one is set up in degrees, not percent.
        /// </summary>
        private void InitializeParameters()
        {
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
        }

        /// <summary>
        /// Looks the key up on every call rather than returning m_trace, so a replaced dictionary
        /// entry is still seen.
        /// </summary>
        private SAListParameter<double> GetEvmTrace()
        {
            return m_data.SafeGet<SAListParameter<double>>("Phase Error Vector");
        }
    }
}
