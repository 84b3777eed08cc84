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
    public class EvmResultControl : ErrorResultControlBase
    {
        IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Reference of parent CDP measurement</param>
        /// <param name="display">Reference of parent ICdpViewContainer</param>
        /// <param name="view">View that uses this control</param>
        public EvmResultControl(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view)
            :base(parent, display, view)
        {
            Name = "EVM Result Control";
            InitializeComponent();

            // init parameters
            InitializeParameters();

            // Attach event handlers
            SetEventHandlers();

            // Init grahph settings
            InitializeTimeDomainGraph("EVM", YUnitType.RatioPercent);

            // Init trace
            m_trace = m_data.SafeGet<SAListParameter<double>>("EVM Vector");

            // Assign delegates
            InitParam = InitializeParameters;    // This has to assigned before calling Init function
            // InitializeParameters and SetEventHandlers already ran directly above, so the graph
            // setup sees bound fields; these delegates hand the same methods to the base class for
            // its later Init call.
            SetEvent = SetEventHandlers;        // This has to be assigned before calling Init function
            // Trace lookup is kept as a delegate so PopulateGraph fetches the EVM vector through
            // this control's own key.
            GetTrace = GetEvmTrace;              // This has to be assigned before calling PopulateGraph function
            
            // this is called to make sure the trace is properly populated
            CdpTimeDomainGraph.Traces[0].Label.Name = "EVM";
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, never from the finalizer
        /// path, and always before the base class cleans up.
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
        /// Binds the eight axis-scale fields to the entries suffixed "Evm", so this graph scales
        /// independently of the magnitude and phase graphs.
        /// </summary>
        private void InitializeParameters()
        {
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
        }

        /// <summary>
        /// Looks the key up on every call instead of returning m_trace, so an entry replaced in the
        /// dictionary is still picked up.
        /// </summary>
        private SAListParameter<double> GetEvmTrace()
        {
            return m_data.SafeGet<SAListParameter<double>>("EVM Vector");
        }
    }
}
