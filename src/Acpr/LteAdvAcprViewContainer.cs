/*
 * Provides FDD and TDD variants of McAcprViewContainer. The abstract LteAdvAcprViewContainer only
 * forwards its constructor arguments. Each concrete class changes just the measurement-setup key,
 * opening its own setup panel for the same ACPR measurement. All other keys and all display
 * handling are inherited unchanged.
 */
using Agilent.SA.Application;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Acpr
{
    public abstract class LteAdvAcprViewContainer : McAcprViewContainer
    {
        public LteAdvAcprViewContainer(IMeasurement theMeas, Application.Controls.IApplicationView parentView, SoftPanelActivationInfo FreqPanelActiveInfo)
        : base(theMeas, parentView, FreqPanelActiveInfo)
        { }
    }

    public class LteAdvFDDAcprViewContainer : LteAdvAcprViewContainer
    {
        public LteAdvFDDAcprViewContainer(IMeasurement theMeas, Application.Controls.IApplicationView parentView, SoftPanelActivationInfo FreqPanelActiveInfo)
        : base(theMeas, parentView, FreqPanelActiveInfo)
        { }

        /// <summary>
        /// Opens LteAdvFDDMeasSetupPanelInfo instead of the base McMeasSetupPanelInfo, passing
        /// m_acprMeasurement as its only argument.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LteAdvFDDMeasSetupPanelInfo), new object[] { m_acprMeasurement }));
        }
    }

    public class LteAdvTDDAcprViewContainer : LteAdvAcprViewContainer
    {
        public LteAdvTDDAcprViewContainer(IMeasurement theMeas, Application.Controls.IApplicationView parentView, SoftPanelActivationInfo FreqPanelActiveInfo)
        : base(theMeas, parentView, FreqPanelActiveInfo)
        { }
        
        /// <summary>
        /// Same as the FDD variant, but opens LteAdvTDDMeasSetupPanelInfo.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LteAdvTDDMeasSetupPanelInfo), new object[] { m_acprMeasurement }));
        }
    }
}
