/*
 * Keeps the generic advanced waveform panel but gives its ADC dither and IF gain keys help
 * contexts of their own.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Waveform
{
    class Cdma1xevdoWaveformAdvancedPanelInfo : AdvancedPanelInfo
    {
        public Cdma1xevdoWaveformAdvancedPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void InitializeHelpID()
        {
            // The base call comes first so these two values override whatever it assigned.
            base.InitializeHelpID();
            _AdcDither.HelpContext = 9558;
            _IFGain.HelpContext = 9554;
        }
    }
}
