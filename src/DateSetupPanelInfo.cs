/*
 * Edits the alarm date and time for one event and offers an Apply key that converts the edited
 * values into epoch time. When the panel connects, the per-event year entry is bound to the date
 * key and the per-event double of the date-time entry is bound to the time key. Apply is enabled
 * only while the edited date and time differ from the stored epoch seconds and fraction.
 * testSynched recomputes this whenever any of those four values changes, and once at connect time.
 * DisconnectEvents removes the same four handlers, so the two calls are expected to pair up.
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
	/// Measurement soft panel for DateSetupPanelInfo
	/// /Keys added/Binds the parameters
	/// </summary>
	public class DateSetupPanelInfo : SoftPanelInfo
	{
        private string m_eventString;
        private IActiveFunctionSoftKeyInfo m_hms;
        private IImmediateActionSoftKeyInfo m_set;
        private IActiveFunctionSoftKeyInfo m_ymd;
        /// <summary>
        /// Looked up in ConnectEvents, so it is null before the panel connects, and Apply does
        /// nothing until then.
        /// </summary>
        private KeyedDateTimeParameter m_dateTime;

		/// <summary>
		/// Measurement soft panel for DateSetupPanelInfo
		/// /Keys added/Binds the parameters
		/// </summary>
		/// <param name="data"> Data Dictionary </param>
		/// <param name="eventString"> Name of the event </param>
		public DateSetupPanelInfo(IDataDictionary data, string eventString) : base(data, data, eventString)
		{
            m_eventString = eventString;
            AddKeys();
            HelpContext = Help.HIDC_SE_LXI_DATETIMESETUP;
            // Assigned after AddKeys because m_ymd is created there; the date key starts as the
            // active function.
            ActiveFunction = m_ymd;
        }
        private void AddKeys()
        {
            Title = SoftpanelResources.AlarmTimeTitle;
            //Added the buttons individually to the panel
            m_ymd = SoftKeyInfoFactory.CreateInstance(m_ymd);
            m_ymd.Name = "m_ymd";
            m_ymd.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            m_ymd.SetMultilineLabels(SoftpanelResources.DateYYYYMMDD);
            Add(m_ymd);

            m_hms = SoftKeyInfoFactory.CreateInstance(m_hms);
            m_hms.Name = "m_hms";
            m_hms.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            m_hms.SetMultilineLabels(SoftpanelResources.TimeHHMMSS);
            Add(m_hms);
            m_set = SoftKeyInfoFactory.CreateInstance(m_set);
            m_set.Name = "m_set";
            m_set.ButtonStyle = ImmediateActionStyle.NoEmphasis;
            m_set.SetMultilineLabels(SoftpanelResources.Apply);
            // Clicking the disabled Apply key posts an advisory explaining why it is off, if a
            // message service is available.
            m_set.DisabledClick = delegate(object sender, EventArgs e)
            {
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                if (ms != null)
                {
                    ms.PostAdvisoryMsg("Apply is turned off when Alarm Date and Time are already applied.");
                }
            };
            m_set.Click = delegate(object sender, EventArgs e)
            {
                if (m_dateTime != null)
                {
                    // The conversion runs for this event only; if it changes the epoch values, the
                    // handlers registered in ConnectEvents call testSynched, which can then
                    // disable Apply.
                    m_dateTime.CalculateEpochTime(m_eventString);
                }
            };
            Add(m_set);
        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_dateTime = _dataDictionary[LxiNames.alarmDateTimeKey] as KeyedDateTimeParameter;
            if (m_dateTime != null)
            {
                // Watching the stored epoch parts as well as the edited values lets the Apply
                // state update when either side changes.
                m_dateTime.EpochSecond.GetKeyedParameter(m_eventString).AfterValueChanged += testSynched;
                m_dateTime.EpochFraction.GetKeyedParameter(m_eventString).AfterValueChanged += testSynched;

                IParameter p = m_dateTime.GetKeyedParameter(m_eventString);
                IDoubleParameter dt = p as IDoubleParameter;
                if (dt != null)
                {
                    // Binding happens here rather than in the constructor, so it is redone on each
                    // connect.
                    m_hms.SelectedDataParameter = dt;
                    dt.AfterValueChanged += testSynched;
                }
            }
            KeyedIntParameter year = _dataDictionary[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (year != null)
            {
                IParameter p = year.GetKeyedParameter(m_eventString);
                IIntParameter param = p as IIntParameter;
                if (param != null)
                {
                    m_ymd.SelectedDataParameter = param;
                    param.AfterValueChanged += testSynched;
                }
            }
            // One direct call sets the initial Apply state, since no value change is guaranteed to
            // fire right after connect.
            testSynched();
        }

        protected override void DisconnectEvents()
        {
            if (m_dateTime != null)
            {
                // Each removal mirrors a subscription in ConnectEvents using the same lookups, so
                // the same handlers are taken off the same parameters.
                m_dateTime.EpochSecond.GetKeyedParameter(m_eventString).AfterValueChanged -= testSynched;
                m_dateTime.EpochFraction.GetKeyedParameter(m_eventString).AfterValueChanged -= testSynched;

                IParameter p = m_dateTime.GetKeyedParameter(m_eventString);
                IDoubleParameter dt = p as IDoubleParameter;
                if (dt != null)
                {
                    m_hms.SelectedDataParameter = dt;
                    dt.AfterValueChanged -= testSynched;
                }
            }
            KeyedIntParameter year = _dataDictionary[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (year != null)
            {
                IParameter p = year.GetKeyedParameter(m_eventString);
                IIntParameter param = p as IIntParameter;
                if (param != null)
                {
                    m_ymd.SelectedDataParameter = param;
                    param.AfterValueChanged -= testSynched;
                }
            }
            base.DisconnectEvents();
        }
        /// <summary>
        /// The optional arguments let ConnectEvents call it directly while it also serves as an
        /// AfterValueChanged handler.
        /// </summary>
        private void testSynched(object sender = null, EventArgs e = null)
        {
            // Apply is enabled only when the date and time do not match the epoch time, for
            // example after the year has been edited but not yet applied.
            m_set.Enabled = (!(m_dateTime.DateTimeMatchesEpochTime(m_eventString)));
        }
	}
}
