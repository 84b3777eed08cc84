/*
 * Adapts the FM demod panel for the frequency scan so that its de-emphasis button is disabled
 * while any of the scan, FM or remeasure stopped flags is false. A click on the disabled button
 * posts the same measurement-running advisory as the analog demod panel. The state is recomputed
 * after each change to any of the three flags.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FMDemodPanelInfo : Agilent.SA.Measurements.FMDemodPanelInfo
    {
        public FMDemodPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            //Overwrite m_deEmphasis DisabledClick
            m_deEmphasis.DisabledClick = OnButton_DisabledClick;
            //
            //Attach the events
            //
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            // These are the same three triggers the analog demod panel uses, so the two panels
            // change state together.
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged, "AfterValueChanged", true); 
        }
        
        //
        //Show the message when the soft key state is disabled and the softkey is clicked
        //
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            //
            //get the message from the resource manager
            //
            ISAResourceManagerFactory ResMFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager ResM = ResMFactory.GetResourceManager("EMIReceiver");
            IMessageService _msgService = InstrumentServiceProvider.GetService<IMessageService>();

            // The resource manager is fetched on each click, and the message is posted only if a
            // message service is available.
            if (_msgService != null)
            {
                _msgService.PostAdvisoryMsg(ResM.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter isScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter isFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter isRemeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            // De-emphasis becomes enabled only when all three flags are true, that is, when every
            // part of the scan sequence has stopped.
            bool isScanSequenceRunning = isScanStopped.Value == false
                            ||isFMStopped.Value == false
                            || isRemeasStopped.Value == false;

            m_deEmphasis.Enabled = !isScanSequenceRunning;
        }
    }
}
