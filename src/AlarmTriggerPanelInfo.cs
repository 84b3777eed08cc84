/*
 * Builds the alarm trigger soft panel: one Disable All key followed by one branch key per name in
 * the alarm event list, each branch opening an AlarmTriggerSetupPanelInfo for that name. Each
 * event name serves as the key's Name and as the lookup key into the keyed enabled parameter.
 * ConnectEvents pairs every event key with its enabled flag through a StringUpdater and writes the
 * current state into the key's supplemental text. DisconnectEvents releases those updaters, so the
 * two calls are expected to alternate.
 */
namespace Agilent.SA.Measurements
{
	using System;
	using System.Collections.Generic;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Types;
    using Keysight.SA.Data;

	/// <summary>
	/// Class for alarm trigger soft panel
	/// Ceates the alarm event buttons and binds parameters
	/// </summary>
	public class AlarmTriggerPanelInfo : SoftPanelInfo
	{
        private IImmediateActionSoftKeyInfo m_disableAll;
        private IListParameter m_alarmEvents;
        /// <summary>
        /// Filled by BuildOneButton and walked by ConnectEvents; it stays empty when the event list
        /// is missing.
        /// </summary>
        private List<IBranchSoftKeyInfo> _alarmKeys;

        /// <summary>
        /// Holds the updaters made by ConnectEvents so that DisconnectEvents can release each one.
        /// </summary>
        private List<StringUpdater> _updaterList;

        //Constructor
		public AlarmTriggerPanelInfo(IDataDictionary data) : base(data)
        {
            // Both lists are created before BuildKeys runs, because BuildKeys appends to
            // _alarmKeys.
            _alarmKeys = new List<IBranchSoftKeyInfo>();
            _updaterList = new List<StringUpdater>();

            // If the entry is absent or is not a list parameter, no keys are built at all, and
            // ConnectEvents then has nothing to bind.
            m_alarmEvents = _dataDictionary[LxiNames.alarmEventKey] as IListParameter;
            if (m_alarmEvents != null)
            {
                BuildKeys();
            }
            HelpContext = Help.HIDC_SE_LXI_ALARM;
            //SoftPanel Label and name
            Title = SoftpanelResources.LXIAlarmTriggerTitle;
            Name = ("AlarmTriggerPanelInfo");
        }
        
        private void BuildKeys()
        {
            // If the list value does not come back as a string array, the method returns before
            // adding even the Disable All key; an empty array yields the Disable All key alone.
            string[] keys = (m_alarmEvents.Value.ToArray() as string[]);
            if(keys == null)
                return;
            
            //Disable button
            AddDisableAllButton();

            for (int i = 0; i < keys.Length; i++)
            {
                BuildOneButton(keys[i]);
            }
        }

        private void AddDisableAllButton()
        {
            m_disableAll = SoftKeyInfoFactory.CreateInstance(m_disableAll);
            m_disableAll.ButtonStyle = ImmediateActionStyle.NoEmphasis;
            m_disableAll.SetMultilineLabels(SoftpanelResources.DisableAll);
            // The enabled parameter is looked up at click time, and every per-event boolean in it
            // is cleared, not just those with keys on this panel.
            m_disableAll.Click = delegate (object sender, EventArgs e)
                {
                    KeyedBooleanParameter killEvt = _dataDictionary[LxiNames.triggerAlarmEnabledKey] as KeyedBooleanParameter;
                    if (killEvt != null)
                    {
                        foreach (IBooleanParameter p in killEvt)
                            p.Value = false;

                    }
                };
            m_disableAll.HelpContext = Help.HIDC_SE_LXI_ALARM_DISABLE_ALL;
            Add(m_disableAll);
        }

        private void BuildOneButton(string element)
        {
            IBranchSoftKeyInfo b = null;
            b = SoftKeyInfoFactory.CreateInstance(b);
            b.SetMultilineLabels(element);

            b.HelpContext = Help.HIDC_NULL;
            b.KeyState = SoftKeyStates.Enabled;
            // The label text is also the Name, which ConnectEvents uses to find this event's
            // enabled flag and which is passed to the setup panel as its event name.
            b.Name = element;
            b.ButtonStyle = BranchStyle.ValueEditorButton;
            b.BranchContext = new SoftPanelActivationInfo(typeof(AlarmTriggerSetupPanelInfo), _dataDictionary, b.Name);
            b.HelpContext = Help.HIDC_SE_LXI_ALARM;
            _alarmKeys.Add(b);
            Add(b);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The keyed parameter lookup is repeated for each key; when it fails, that key gets no
            // updater and no supplemental text.
            foreach (IBranchSoftKeyInfo key in _alarmKeys)
            {
                KeyedBooleanParameter keyedEnabled = _dataDictionary.SafeGet<KeyedBooleanParameter>(LxiNames.triggerAlarmEnabledKey);
                if (keyedEnabled != null)
                {
                    IBooleanParameter enableParam = keyedEnabled.GetKeyedParameter(key.Name) as IBooleanParameter;
                    StringUpdater u = new StringUpdater(key, enableParam, UpdateSupplemental);
                    _updaterList.Add(u);
                    // The text is set once here from the current value; for example, a true flag
                    // shows "[" + Enabled + "]".
                    key.SetMultilineSupplemental (UpdateSupplemental(enableParam));
                }
            }
        }

        protected override void DisconnectEvents()
        {
            foreach (StringUpdater u in _updaterList)
            {
                u.Release();
            }
            // Clearing the list lets a later ConnectEvents rebuild it without keeping updaters
            // that were already released.
            _updaterList.Clear();

            base.DisconnectEvents();
        }


        /// <summary>
        /// Returns the Error resource when the parameter is null or not boolean, which is what a
        /// key shows when its event name has no boolean entry.
        /// </summary>
        protected virtual string UpdateSupplemental(IParameter p)
        {
            IBooleanParameter b = p as IBooleanParameter;
            if (b != null)
            {
                if (b.Value)
                    return "[" + SoftpanelResources.Enabled + "]";
                else
                    return "[" + SoftpanelResources.Disabled + "]";
            }
            else
            {
                return SoftpanelResources.Error;
            }
        }
    }
}
