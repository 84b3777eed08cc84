/*
 * Frequency soft panel for the IF monitor spectrum measurement, adding measure-at-CF controls and
 * signal-list keys to the shared frequency panel. ExtractArgs takes the measurement from
 * constructor argument slot 2 and loads the EMIReceiver resource manager used for advisory and
 * error texts. InitializePanelInfo then lays out the extra keys at positions 2 to 6. Most click
 * handlers look up an ImmediateAction in the data dictionary and invoke its callback. The two
 * list-append handlers first check whether the signal list holds 2000 signals. If it does, they
 * ask whether to clear it: OK deletes all entries and then appends, and Cancel adds nothing.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    public class FrequencyPanelInfo : Agilent.SA.Measurements.FrequencyPanelInfo
    {
        /// <summary>
        /// Taken from slot 2; the list handlers use its signal list handler and measure-at-CF state
        /// factory.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;
        private IImmediateActionSoftKeyInfo m_measAtCf;
        private IBranchSoftKeyInfo m_measAtCfWindow;
        private IImmediateActionSoftKeyInfo m_measAtCfResultToList;
        protected IImmediateActionSoftKeyInfo m_cfToSignal, m_cfToList;
        /// <summary>
        /// Filled in ExtractArgs and used to look up message texts by key.
        /// </summary>
        private ISAResourceManager m_resources = null;
        private ISAResourceManagerFactory factory;
        private IMessageService msgService;
        /// <summary>
        /// Prompt shown by MacfToList_ButtonClick when the signal list is full; OnMetersToListClick
        /// builds the same text locally.
        /// </summary>
        private string message = "WARNING! There is not enough free space in Signal List.\n\n" +
            "Would you like to clear the Signal list before adding signals?\n\nPress ENTER to continue or ESC to Cancel.\n";
        public FrequencyPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // Cached here for the error posted by MacfToList_ButtonClick.
            msgService = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
        }

        protected override void ExtractArgs()
        {
            base.ExtractArgs();
            if ((ConstructorArgs).Length > 2)
            {
                if ((ConstructorArgs)[2] != null)
                {
                    m_meas = (MonitorSpectrumMeasurement) (ConstructorArgs)[2];
                }
            }
            // Resolved during argument extraction, before any handler can post a message through
            // m_resources.
            factory = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
        }

        public override void InitializePanelInfo()
        {
            // Moving the step key to position 1 leaves positions 2 to 6 for the keys added below.
            m_CFStep.Position = 1;
            m_measAtCf = AddImmediateActionKey(ImmediateActionStyle.Undefined, SoftpanelResources.MeasureAtCf);
            m_measAtCf.Position = 2;
            m_measAtCf.HelpContext = (int)HelpTopics.Mc_spec_measat_cf;
            m_measAtCf.Click = new System.EventHandler(MeasureAtCf_ButtonClick);
            // A press while the key is disabled posts the "measurement running" advisory instead
            // of measuring.
            m_measAtCf.DisabledClick = new System.EventHandler(MeasureAtCf_ButtonDisabledClick);
            m_measAtCfWindow = AddBranchKey(BranchStyle.Down, SoftpanelResources.MeasureAtCfWindow, null, null);
            m_measAtCfWindow.Position = 3;
            // Opens the measure-at-CF window settings panel.
            m_measAtCfWindow.BranchContext = new SoftPanelActivationInfo(typeof(MeasPresentation.Emi.IFMonitorSpectrum.SoftPanelInfos.MeasAtCfWindowPanelInfo));
            m_measAtCfWindow.HelpContext = (int)HelpTopics.Mc_spec_measat_cf_window;
            // The label is built once at initialization from MAMWindow and the MAMPosition enum
            // name, for example "[On, <position name>]".
            string measAtCfWindow = _dataDictionary.SafeGet<IBooleanParameter>("MAMWindow").Value ? "On" : "Off";
            string position = ((MAMWindowPosition)_dataDictionary.SafeGet<IEnumParameter>("MAMPosition").Value).ToString();
            m_measAtCfWindow.SupplementalText = "["+measAtCfWindow+", "+position+"]";

            m_measAtCfResultToList = AddImmediateActionKey(ImmediateActionStyle.Undefined, SoftpanelResources.MeasAtCfResultToList);
            m_measAtCfResultToList.Position = 4;
            m_measAtCfResultToList.Click = new System.EventHandler(MacfToList_ButtonClick);
            m_measAtCfResultToList.HelpContext = (int)HelpTopics.Mc_spec_measat_cf_result_to_list;


            m_cfToSignal = base.AddImmediateActionKey(ImmediateActionStyle.Default, SoftpanelResources.CFToSignal);
            // The bracketed supplemental texts distinguish replacing the signal from appending to
            // the list.
            m_cfToSignal.SetMultilineSupplemental(SoftpanelResources.ReplaceInBracket);
            m_cfToSignal.Click = new System.EventHandler(OnMetersToSignalClick);
            m_cfToSignal.UserEnabled = true;
            m_cfToSignal.Position = 5;
            m_cfToSignal.HelpContext = (int)HelpTopics.Mc_spec_cf_to_signal;


            m_cfToList = base.AddImmediateActionKey(ImmediateActionStyle.Default, SoftpanelResources.CFToList);
            m_cfToList.SetMultilineSupplemental(SoftpanelResources.AppendInBracket);
            m_cfToList.Click = new System.EventHandler(OnMetersToListClick);
            m_cfToList.UserEnabled = true;
            m_cfToList.Position = 6;
            m_cfToList.HelpContext = (int)HelpTopics.Mc_spec_cf_to_list;


        }
        protected void OnMetersToSignalClick(object sender, EventArgs e)
        {
            // If the action or its callback is absent, the press does nothing.
            ImmediateAction metersToSignal = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MetersToSignal);
            if (metersToSignal != null)
            {
                if (metersToSignal.CallbackDelegate != null)
                {
                    metersToSignal.CallbackDelegate.DynamicInvoke();
                }
            }
        }

        protected void OnMetersToListClick(object sender, EventArgs e)
        {
            IIntParameter numberOfSignal = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // 2000 is treated as a full list: at 1999 signals the append runs directly, and at
            // 2000 the user is prompted first.
            if (numberOfSignal.Value == 2000)
            {
            
                string message = "WARNING! There is not enough free space in Signal List." + "\n\n" +
                   "Would you like to clear the Signal list before adding signals?\n\nPress ENTER to continue or ESC to Cancel." + "\n";

                if (MessageBox.Show(message, "Not enough free space in Signal List",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // The list is emptied before the append so the new entries have room.
                    m_meas.SignalListDataHandler.DeleteAll(true);
                    ImmediateAction metersToList = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MetersToList);
                    if (metersToList != null)
                    {
                        if (metersToList.CallbackDelegate != null)
                        {
                            metersToList.CallbackDelegate.DynamicInvoke();
                        }
                    }
                }
            }

            else
            {
                // Below the limit the append runs without a prompt.
                ImmediateAction metersToList = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MetersToList);
                if (metersToList != null)
                {
                    if (metersToList.CallbackDelegate != null)
                    {
                        metersToList.CallbackDelegate.DynamicInvoke();
                    }
                }
            }
        }

        private void MeasureAtCf_ButtonClick(object sender, EventArgs e)
        {
            IBooleanParameter measAtCfEnabled = _dataDictionary["MAMActive"] as IBooleanParameter;
            // MAMActive is set before computing so the measurement knows measure-at-CF is active.
            measAtCfEnabled.Value = true;
            // The key is highlighted while the callback runs synchronously on the click, then
            // returns to Enabled.
            m_measAtCf.KeyState = SoftKeyStates.Highlighted;

            ImmediateAction computeMeasAtCf = m_meas.MeasAtCfStateFactory.MeasureAtCf;
            computeMeasAtCf.CallbackDelegate.DynamicInvoke();

            m_measAtCf.KeyState = SoftKeyStates.Enabled;
        }

        private void MeasureAtCf_ButtonDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                // The advisory text is looked up by key in the EMIReceiver resources.
                msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        private void MacfToList_ButtonClick(object sender, EventArgs e)
        {
            IIntParameter numberOfSignal = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // The result is sent only when MeasAtCfReady is true; otherwise an execution error is
            // posted.
            if (_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasAtCfReady).Value)
            {
                // The same 2000-signal limit and clear-first prompt as OnMetersToListClick.
                if (numberOfSignal.Value == 2000)
                {
                    
                    if (MessageBox.Show(message, "Not enough free space in Signal List",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        m_meas.SignalListDataHandler.DeleteAll(true);
                        ImmediateAction measAtCfToList = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MeasAtCfToList);
                        if (measAtCfToList != null)
                        {
                            if (measAtCfToList.CallbackDelegate != null)
                            {
                                measAtCfToList.CallbackDelegate.DynamicInvoke();
                            }
                        }
                    }
                }

                else
                {
                    ImmediateAction measAtCfToList = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MeasAtCfToList);
                    if (measAtCfToList != null)
                    {
                        if (measAtCfToList.CallbackDelegate != null)
                        {
                            measAtCfToList.CallbackDelegate.DynamicInvoke();
                        }
                    }
                }
            }
            else
            {
                msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.MeasAtCfNotReady"));
            }
        }
    }
}
