/*
 * Extends the shared frequency panel with two APD action keys, FreqToSignal and FreqToList. Each
 * click looks up an ImmediateAction of the same name in the data dictionary and runs its callback.
 * Before appending, the FreqToList click checks whether the signal list is full and, if so, asks
 * the user whether to clear it first.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
    public class ApdFreqPanelInfo : FrequencyPanelInfo
    {
        protected IImmediateActionSoftKeyInfo m_freqToSignal;
        protected IImmediateActionSoftKeyInfo m_freqToList;
        private ApdMeasurement m_meas;

        /// <summary>
        /// The base gets a fixed argument array, not args; args[0] must be the ApdMeasurement, or
        /// the as cast leaves m_meas null and only the full-list path uses it.
        /// </summary>
        public ApdFreqPanelInfo(IDataDictionary data, Object[] args) : base(data, new object[] { 48020 })
        {
            m_meas = args[0] as ApdMeasurement;

            m_freqToSignal = AddImmediateActionKey((ImmediateActionStyle)3,
                                                   ResourceCatalog.SoftpanelResources.FreqToSignal);
            m_freqToSignal.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.ReplaceInBracket);
            m_freqToSignal.Click = OnFreqToSignalClick;
            m_freqToSignal.UserEnabled = true;
            m_freqToSignal.Position = 5;
            m_freqToSignal.HelpContext = 48129;

            m_freqToList = AddImmediateActionKey((ImmediateActionStyle)3,
                                                 ResourceCatalog.SoftpanelResources.FreqToList);
            m_freqToList.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.AppendInBracket);
            m_freqToList.Click = OnFreqToListClick;
            m_freqToList.UserEnabled = true;
            m_freqToList.Position = 6;
            m_freqToList.HelpContext = 48130;
        }

        protected void OnFreqToSignalClick(Object sender, EventArgs e)
        {
            // When no action is registered or its callback is null, the click has no effect.
            ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("FreqToSignal");
            if (action != null && action.CallbackDelegate != null)
                action.CallbackDelegate.DynamicInvoke();
        }

        protected void OnFreqToListClick(Object sender, EventArgs e)
        {
            // If there is not enough space in the Signal List, warn the user because the operation will fail
            if (_dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal").Value == ApdMeasurement.SIGNALLIST_SIZE)
            {
                string msg = "WARNING! There is not enough free space in Signal List.\n\n"
                    + "Would you like to clear the Signal list before adding signals?\n\n"
                    + "Press ENTER to continue or ESC to Cancel.\n";

                // OK clears the list and then appends; Cancel leaves the list untouched and
                // appends nothing.
                if (System.Windows.Forms.MessageBox.Show(msg, "Not enough free space in Signal List", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                {
                    m_meas.SignalListDataHandler.DeleteAll(true);
                    ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("FreqToList");
                    if (action != null && action.CallbackDelegate != null)
                        action.CallbackDelegate.DynamicInvoke();
                }
            }
            else
            {
                // The same lookup and invoke as the OK path, without clearing.
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("FreqToList");
                if (action != null && action.CallbackDelegate != null)
                    action.CallbackDelegate.DynamicInvoke();
            }
        }
    }
}
