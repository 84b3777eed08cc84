/*
 * Attenuation panel for spot frequency that, after the base adjust-attenuation handling, asks the
 * current measurement to pre-adjust attenuation for minimum clipping.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.SpotFrequency
{
    internal class SpotFreqAttenuationPanelInfo : AttenuationPanelInfo
    {
        public SpotFreqAttenuationPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args) { }


        protected override void AdjustAtten_Clicked(object sender,EventArgs e)
        {
            base.AdjustAtten_Clicked(sender, e);
            IApplicationContainer appCont = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (appCont != null)
            {
                // The current measurement must be a SpotFrequencyMeasurement, otherwise this cast
                // throws.
                SpotFrequencyMeasurement meas = (SpotFrequencyMeasurement)((IApplication)appCont.CurrentApplication).CurrentMeasurement;
                meas.PreAdjustAttenForMinClip();
            }
        }


    }
}
