/*
 * Builds the setup panel for one alarm event, whose name is passed in and used as the key into
 * every keyed parameter in the data dictionary. AddKeys creates the Time branch, Period,
 * Repetitions, Enabled, a blank slot, and the seconds and fraction keys. BindParameters then
 * attaches each key to its per-event parameter, skipping any key whose entry is missing or of
 * another type. The constructor then fetches the per-event date and time-of-day parameters and
 * registers OnDateTimeChanged on both, so the Time key's supplemental text follows those values.
 * The Time key opens DateSetupPanelInfo for the same event name, which edits the same year and
 * date-time entries.
 */
namespace Agilent.SA.Measurements
{
	using System;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

	/// <summary>
	/// Creates the buttons in the AlarmTriggerSetupPanel and binds it with the corresponding parameters
	/// </summary>
	public class AlarmTriggerSetupPanelInfo : SoftPanelInfo
	{
        private IActiveFunctionSoftKeyInfo m_timeSeconds;
        private IActiveFunctionSoftKeyInfo m_timeFraction;
        private IActiveFunctionSoftKeyInfo m_repeat;
        private IBranchSoftKeyInfo m_time;
        private IRotarySoftKeyInfo m_enabled;
        private IActiveFunctionSoftKeyInfo m_period;
        private DateParameter m_ymd;
        private ITimeOfDayParameter m_hms;
        /// <summary>
        /// Set first in the constructor, because AddKeys and BindParameters both read it.
        /// </summary>
        string m_eventString;

		/// <summary>
		/// Creates the buttons based on max no. of events and binds the parameters
		/// </summary>
		/// <param name="data"> Data Dictionary </param>
		/// <param name="eventString"> Name of the event </param>
		public AlarmTriggerSetupPanelInfo(IDataDictionary data, string eventString) : base (data, data, eventString)
		{
            m_eventString = eventString;

            // For an event named A, the title becomes "A Setup".
            Title = eventString + " Setup";
            AddKeys();
            // Binding must come after AddKeys, since it assigns parameters to keys that AddKeys
            // creates.
            BindParameters();

            KeyedIntParameter year = _dataDictionary[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (year != null)
            {
                // The year entry is read as a keyed int parameter, but its per-event value is
                // taken as a DateParameter; if that cast fails, m_ymd stays null and
                // OnDateTimeChanged never writes text.
                m_ymd = year.GetKeyedParameter(m_eventString) as DateParameter;
                AddEventInfo(m_ymd, OnDateTimeChanged, "AfterValueChanged",true);

            }
            KeyedDateTimeParameter dateTime = _dataDictionary[LxiNames.alarmDateTimeKey] as KeyedDateTimeParameter;
            if (dateTime != null)
            {
                m_hms = dateTime.GetKeyedParameter(m_eventString) as ITimeOfDayParameter;
                 // Both registrations point at the same handler, which does nothing until both
                 // fields are non-null.
                 AddEventInfo(m_hms, OnDateTimeChanged, "AfterValueChanged", false);
            }
        }

        //Added buttons individually to the panel
        private void AddKeys()
        {
            m_time = SoftKeyInfoFactory.CreateInstance(m_time);
            m_time.Name = "m_time";
            m_time.ButtonStyle = BranchStyle.LiveEdit;
            m_time.SetMultilineLabels(SoftpanelResources.Time);
            // This resource text stays on the key until OnDateTimeChanged first writes the actual
            // date and time.
            m_time.SetMultilineSupplemental(SoftpanelResources.DateTimeSupp);
            // Passing the same event name makes the date panel edit this event's entries.
            m_time.BranchContext = new SoftPanelActivationInfo(typeof(DateSetupPanelInfo), _dataDictionary, m_eventString);
            Add(m_time);

            m_period = SoftKeyInfoFactory.CreateInstance(m_period);
            m_period.Name = "m_period";
            m_period.ButtonStyle = ActiveFunctionStyle.ValueEditor;
            m_period.SetMultilineLabels(SoftpanelResources.Period);
            Add(m_period);
            m_repeat = SoftKeyInfoFactory.CreateInstance(m_repeat);
            m_repeat.Name = "m_repeat";
            m_repeat.ButtonStyle = ActiveFunctionStyle.ValueEditor;
            m_repeat.SetMultilineLabels(SoftpanelResources.Repetitions);
            Add(m_repeat);
            m_enabled = SoftKeyInfoFactory.CreateInstance(m_enabled);
            m_enabled.Name = "m_enabled";
            m_enabled.ButtonStyle = RotaryStyle.TwoStateLive;
            m_enabled.SetMultilineLabels(SoftpanelResources.Enabled);
            Add(m_enabled);
            AddBlankKey();
            m_timeSeconds = SoftKeyInfoFactory.CreateInstance(m_timeSeconds);
            m_timeSeconds.Name = "m_timeSeconds";
            m_timeSeconds.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            m_timeSeconds.SetMultilineLabels(SoftpanelResources.TimeSeconds);
            Add(m_timeSeconds);
            m_timeFraction = SoftKeyInfoFactory.CreateInstance(m_timeFraction);
            m_timeFraction.Name = "m_timeFraction";
            m_timeFraction.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            m_timeFraction.SetMultilineLabels(SoftpanelResources.TimeFraction);
            Add(m_timeFraction);
        }

        //Binds all the parameters in the setup panel with the keys
        private void BindParameters()
        {
            KeyedBooleanParameter kbool = _dataDictionary[LxiNames.triggerAlarmEnabledKey] as KeyedBooleanParameter;
            if (kbool != null)
            {
                IBooleanParameter bp = kbool.GetKeyedParameter(m_eventString) as IBooleanParameter;
                if (bp != null)
                {
                    // The two choices are added only when the event's boolean exists, so without
                    // it the Enabled key has no elements and no binding.
                    m_enabled.AddElement(SoftpanelResources.True,SoftpanelResources.False);
                    m_enabled.SelectedBooleanParameter = bp;
                }
            }

            KeyedTimeParameter ktime = _dataDictionary[LxiNames.alarmSecondsKey] as KeyedTimeParameter;
            if (ktime != null)
            {
                // The seconds, fraction and period keys are read the same way from three different
                // dictionary entries, reusing ktime; each missing entry simply leaves its key
                // unbound.
                IParameter param = ktime.GetKeyedParameter(m_eventString);

                ITimeParameter t = param as ITimeParameter;
                if (t != null)
                {
                    m_timeSeconds.SelectedDataParameter = t;
                }
            }

             ktime = _dataDictionary[LxiNames.alarmFractionKey] as KeyedTimeParameter;
            if (ktime != null)
            {
                IParameter param = ktime.GetKeyedParameter(m_eventString);
                
                ITimeParameter t = param as ITimeParameter;
                if (t != null)
                {
                    m_timeFraction.SelectedDataParameter = t;
                }
            }

            ktime = _dataDictionary[LxiNames.periodKey] as KeyedTimeParameter;
            if (ktime != null)
            {
                IParameter param = ktime.GetKeyedParameter(m_eventString);
                ITimeParameter t = param as ITimeParameter;
                if (t != null)
                {
                    m_period.SelectedDataParameter = t;
                }
            }

            // Repetitions is the only integer binding on this panel.
            KeyedIntParameter kint = _dataDictionary[LxiNames.repetitionsKey] as KeyedIntParameter;
            if (kint != null)
            {
                IParameter param = kint.GetKeyedParameter(m_eventString);
                IIntParameter p = param as IIntParameter;
                if (p != null)
                {
                    m_repeat.SelectedDataParameter = p;
                }
            }    
        }

        /// <summary>
        /// The text is only updated once both m_ymd and m_hms are set, and is split across
        /// two supplemental lines.
        /// </summary>
        private void OnDateTimeChanged(object sender, EventArgs e)
        {
            // Either field can be null when its dictionary entry is missing or has another type,
            // and then the key keeps its earlier text.
            if (m_ymd == null || m_hms == null)
            {
                return;
            }
            // The text is split across two lines: with date text D and time text T, the key shows
            // "[D," above "T]".
            m_time.SupplementalText = "[" + m_ymd.FormattedString + ",";
            m_time.SupplementalText2 = m_hms.FormattedString + "]";
        }
	}
}
