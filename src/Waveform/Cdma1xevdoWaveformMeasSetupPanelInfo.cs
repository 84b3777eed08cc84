/*
 * Adapts the waveform measurement-setup panel for 1xEV-DO: its Advanced key opens the 1xEV-DO
 * advanced panel and gets a help context of its own.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Waveform
{
    class Cdma1xevdoWaveformMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        public Cdma1xevdoWaveformMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void InitializeHelpID2()
        {
            // The base call comes first so the Advanced key's help context set here is the one
            // that stays.
            base.InitializeHelpID2();
            _Advanced.HelpContext = 9557;
        }

        protected override void CreateKeys2(object[] args)
        {
            // The base must create _Advanced before its branch can be replaced; the same args go
            // on to the advanced panel.
            base.CreateKeys2(args);
            // replace_branch _Advanced => AdvancedPanelInfo
            _Advanced.BranchContext = new SoftPanelActivationInfo(typeof(Cdma1xevdoWaveformAdvancedPanelInfo), args);
        }

    }
}
