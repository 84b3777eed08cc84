/*
 * Builds the gate view setup softpanel with two active-function keys, gate view sweep time and
 * gate view start time. The constructor reads from args[0] whether start time is supported and
 * creates both keys. It then binds them to data dictionary parameters; this must follow AddKeys,
 * since binding writes to the key objects. When no "GateView" parameter is found, both keys are
 * hidden. Otherwise sweep time becomes the active function, and start time is bound only when it
 * is supported.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog.files;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Softpanel information for the gate view setup
    /// </summary>
    public class GateViewSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The panel convert this to softpanel when displayed
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_gateViewSweepTime;
        /// <summary>
        /// Start-time key, visible only when m_startSupported is true and a GateView parameter
        /// exists.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_gateViewStartTime;
        /// <summary>
        /// Taken from args[0] in the constructor.
        /// </summary>
        protected bool m_startSupported;


        public GateViewSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args must hold a bool at index 0; the cast throws otherwise.
            m_startSupported = (bool)args[0];
            AddKeys();
            BindParameters();
        }


        private void AddKeys()
        {
            this.Title = Application.ResourceCatalog.SoftpanelResources.GateViewSetupTitle;
            this.HelpContext = 4038;

            // Gate Sweep
            m_gateViewSweepTime = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_gateViewSweepTime);
            m_gateViewSweepTime.Name = "m_gateViewSweepTime";
            m_gateViewSweepTime.HelpContext = 3305;
            m_gateViewSweepTime.ButtonStyle = ActiveFunctionStyle.Context;
            m_gateViewSweepTime.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.GateViewSweepTime);
            this.Add(m_gateViewSweepTime);


            // Gate Sweep Start
            m_gateViewStartTime = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_gateViewStartTime); ;
            m_gateViewStartTime.Name = "m_gateViewSweepStart";
            m_gateViewStartTime.HelpContext = 4039;
            m_gateViewStartTime.ButtonStyle = ActiveFunctionStyle.Context;
            m_gateViewStartTime.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.GateViewStartTime);
            // BindParameters can still clear this visibility when the GateView parameter is
            // absent.
            m_gateViewStartTime.Visible = m_startSupported;
            this.Add(m_gateViewStartTime);
        }

        /// <summary> Handle measurement change in the middle of the panel being displayed </summary>
        protected void BindParameters()
        {
            // Only the presence of this parameter is checked; its value is not read here.
            IBooleanParameter gateView = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
            if(gateView != null)
            {
                m_gateViewSweepTime.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("GateViewSweepTime");
                this.ActiveFunction = m_gateViewSweepTime;
                if (m_startSupported == true)
                {
                    // When start time is unsupported, that key gets no bound parameter and stays
                    // hidden, as set in AddKeys.
                    m_gateViewStartTime.SelectedDataParameter = _dataDictionary.SafeGet< ITimeParameter>("GateViewStartTime");
                }
            }
            else
            {
                m_gateViewSweepTime.Visible = false;
                m_gateViewStartTime.Visible = false;
            }

        }
    }
}
