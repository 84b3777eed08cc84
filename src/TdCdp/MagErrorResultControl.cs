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
    public class MagErrorResultControl : ErrorResultControlBase
    {
        IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Reference of parent CDP measurement</param>
        /// <param name="display">Reference of parent ICdpViewContainer</param>
        /// <param name="view">View that uses this control</param>
        public MagErrorResultControl(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view)
            : base(parent, display, view)
        {
            Name = "Mag Error Result Control";
            InitializeComponent();

            // init parameters
            InitializeParameters();

            // Attach event handlers
            SetEventHandlers();

            // Init grahph settings
            InitializeTimeDomainGraph("Mag Error", YUnitType.RatioPercent);

            // Init trace
            m_trace = m_data.SafeGet<SAListParameter<double>>("Mag Error Vector");

            // Assign delegates
            InitParam = InitializeParameters;    // This has to assigned before calling Init function
            // InitializeParameters and SetEventHandlers already ran directly above; these
            // delegates hand the same methods to the base class for its later Init call.
            SetEvent = SetEventHandlers;        // This has to be assigned before calling Init function
            // PopulateGraph reads its data through this delegate, which here returns the
            // magnitude-error vector despite the method's name.
            GetTrace = GetEvmTrace;              // This has to be assigned before calling PopulateGraph function
            
            // this is called to make sure the trace is properly populated
            CdpTimeDomainGraph.Traces[0].Label.Name = "Mag Error";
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
        /// Binds the eight axis-scale fields to the entries suffixed "Mag", so this graph scales
        /// independently of the EVM and phase graphs.
        /// </summary>
        private void InitializeParameters()
        {
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
        }

        /// <summary>
        /// Looks the key up on every call rather than returning m_trace, so a replaced dictionary
        /// entry is still seen.
        /// </summary>
        private SAListParameter<double> GetEvmTrace()
        {
            return m_data.SafeGet<SAListParameter<double>>("Mag Error Vector");
        }
    }
}
