using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ListPowerStep
{
    /// <summary>
    /// LPS GSM specific view container, defines the contained form views and assigns them to the local constraints.
    /// </summary>
    public class GsmLPSViewContainer : LPSViewContainer
    {
        public GsmLPSViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo defPanel)
            :
            base(theMeas, parentView)
        {
            DefaultPanel = defPanel;
        }

        protected override void CreateMeasurementBar()
        {
            // The GSM-specific measurement bar replaces the base bar. The base initializer wires its
            // value-changed events and adds it to Controls.
            m_measBar = new GsmMeasBar(this.Measurement);
        }

        /// <summary>
        /// This empty override stops the base class from responding to Freq/Channel key changes in
        /// this view.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // GSM LPS inherits hardkey events and is not supposed to perform any action for Freq/Channel key changes.
            return;
        }
    }
}
