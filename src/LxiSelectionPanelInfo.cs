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
	/// A soft panel for LxiSelectionPanelInfo.Shows the lxi event has choson from the concrete class of LanTriggerPanelInfo
	/// and AlarmTriggerPanelInfo.
	/// Creates the buttons based on max no. of events and binds the parameters 
	/// </summary>
	public class LxiSelectionPanelInfo : SoftPanelInfo
	{
        private IEnumParameter _lxiTriggerSource;
        private IEnumParameter _triggerSource;

        private IOneOfNSelectionBranchSoftKeyInfo _lanTrigger;
        private IOneOfNSelectionBranchSoftKeyInfo _alarmTrigger;

		/// <summary>
        /// LXI Trigger SoftPanel
		/// </summary>
		/// <param name="data"> The Data Dictionary </param>
		public LxiSelectionPanelInfo(IDataDictionary data) : base(data)
		{
            // Parameters are bound before the keys are created, so ConfigureOneOfN, which runs
            // inside AddKeys, binds the one-of-N list to _lxiTriggerSource.
			BindParameters();
            AddKeys();
            // Both handlers are registered after binding, so the initial copy from TriggerSource
            // in BindParameters does not go through OnTriggerSourceChanged.
            AddEventInfo(_triggerSource, OnTriggerSourceChanged, "AfterValueChanged",true);
            AddEventInfo(_lxiTriggerSource, SourceChanged, "AfterValueChanged",true);
		}

        private void AddKeys()
        {
            //Title
            Title = SoftpanelResources.LXITriggerTitle;

            //Lan Event Trigger Key
            _lanTrigger = SoftKeyInfoFactory.CreateInstance(_lanTrigger);
            _lanTrigger.ButtonStyle = BranchStyle.ValueEditorButton;
            _lanTrigger.SetMultilineLabels(SoftpanelResources.LANEvent);
            _lanTrigger.HelpContext = 3577;
            _lanTrigger.ButtonData = TriggerSource.LanEvent;
            // The LAN key opens its panel with the event list key and the enable key, which
            // LanTriggerPanelInfo passes to its base class.
            _lanTrigger.BranchContext = new SoftPanelActivationInfo(typeof(LanTriggerPanelInfo), _dataDictionary, LxiNames.lanEventKey, LxiNames.triggerLanEnabledKey);
            Add(_lanTrigger);

            //Alarm trigger key
            _alarmTrigger = SoftKeyInfoFactory.CreateInstance(_alarmTrigger);
            _alarmTrigger.ButtonStyle = BranchStyle.ValueEditorButton;
            _alarmTrigger.SetMultilineLabels(SoftpanelResources.Alarm);
            _alarmTrigger.HelpContext = Help.HIDC_SE_LXI_TRIGGER_ALARM;
            _alarmTrigger.ButtonData = TriggerSource.Alarm;
            // The alarm panel gets only its type; the panel reads the alarm keys from the data
            // dictionary itself.
            _alarmTrigger.BranchContext = new SoftPanelActivationInfo(typeof(AlarmTriggerPanelInfo));
            Add(_alarmTrigger);

            ConfigureOneOfN();
        }

        protected virtual void ConfigureOneOfN()
        {
            OneOfNInfoList l = new OneOfNInfoList(_lanTrigger, _alarmTrigger);
            l.BindParameter = _lxiTriggerSource;
            OneOfNInfoListCollection.Add(l);
        }

        private void BindParameters()
        {
            // This is a local enum that only mirrors the shared TriggerSource and is limited to
            // LAN and alarm, so the one-of-N pair always has one of its two keys selected.
            _lxiTriggerSource = new EnumParameter<TriggerSource>(true, null);
            _lxiTriggerSource.DefaultValue= TriggerSource.LanEvent;
            _lxiTriggerSource.Value= TriggerSource.LanEvent;

            _triggerSource = _dataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            if (_triggerSource != null)
            {
                // Any other source, such as a non-LXI trigger, leaves the local value at LanEvent
                // rather than selecting neither key.
                if ((TriggerSource)_triggerSource.Value == TriggerSource.Alarm || (TriggerSource)_triggerSource.Value == TriggerSource.LanEvent)
                {
                    _lxiTriggerSource.Value = _triggerSource.Value;
                }
            }

            // SourceChanged has an empty body, so this call has no effect.
            SourceChanged(this, null);
        }

        //Method to connect the TriggerSource parameter to the LXI Trigger Soft Panel
        private void OnTriggerSourceChanged(object sender, EventArgs e)
        {
            IEnumParameter theSender  =sender as IEnumParameter;
            if (theSender != null)
            {
                //Filter for Alarm and Lan Events only
                if ((TriggerSource)theSender.Value == TriggerSource.Alarm || (TriggerSource)theSender.Value == TriggerSource.LanEvent)
                {
                    _lxiTriggerSource.Value = theSender.Value;
                }
            }
        }


       private void SourceChanged(object sender, EventArgs e)
        { }
	}
}
