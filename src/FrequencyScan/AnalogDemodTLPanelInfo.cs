/*
 * Adapts the analog demod panel for the frequency scan. Its AM, FM, PM and Off buttons are
 * disabled while any of the scan, FM or remeasure stopped flags is false. A click on a disabled
 * button posts an advisory message. The FM button opens the frequency-scan FM demod panel, which
 * applies the same rule to its own button.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class AnalogDemodTLPanelInfo : Agilent.SA.Measurements.AnalogDemodTLPanelInfo
    {
        public AnalogDemodTLPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Element 1 of the constructor arguments is cast to an int array and passed on as the
            // only argument of the FM demod panel shown when FM is chosen.
            m_fm.BranchContext = new SoftPanelActivationInfo(typeof(FMDemodPanelInfo), new object[] { (int[])((object[])ConstructorArgs)[1] });

            // All four buttons share one disabled-click handler, so each shows the same message.
            m_am.DisabledClick = OnButton_DisabledClick;
            m_fm.DisabledClick = OnButton_DisabledClick;
            m_pm.DisabledClick = OnButton_DisabledClick;
            m_off.DisabledClick = OnButton_DisabledClick;

            //
            //Attach the events
            //
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            // All three flags call the same handler, so a change to any one of them refreshes
            // every button.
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

            // When no message service is available, the click does nothing.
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

            // The sequence counts as running if any flag is false. For example, scan stopped, FM
            // not stopped and remeasure stopped gives running, so all four buttons are disabled.
            bool isScanSequenceRunning = isScanStopped.Value == false
                            || isFMStopped.Value == false
                            || isRemeasStopped.Value == false;

            m_am.Enabled = !isScanSequenceRunning;
            m_fm.Enabled = !isScanSequenceRunning;
            m_pm.Enabled = !isScanSequenceRunning;
            m_off.Enabled = !isScanSequenceRunning;
        }

    }
}
