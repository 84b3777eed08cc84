/*
 * Routes the front-panel keys of the multi-carrier spurious emission view to its own panels. The
 * Frequency key and the default panel both use the activation info given to the constructor. The
 * Trigger key opens the extended trigger panel with fixed arguments, and Meas Setup opens the
 * multi-carrier setup panel with this container as its argument.
 */
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.ObjectModel;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class McSpurViewContainer : SpuriousEmissionViewContainer
    {
        private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        public McSpurViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView)
        {
            FreqPanelActiveInfo = freqPanelActiveInfo;

            // The default panel is the same activation info that the Frequency key later opens.
            DefaultPanel = FreqPanelActiveInfo;
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx), new object[] { true, false, true }));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        /// <summary>
        /// Special handling for Measurement Setup softkey
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // This container is passed as the panel's constructor argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McSpurMeasSetupPanelInfo),
                                                                new object[] { this }));
        }
    }
}
