/*
 * Builds the setup soft-key panel for one LAN trigger event, titled with the event string plus "
 * Setup". AddKeys creates a branch key that opens LanTriggerDetectionPanelInfo for the same
 * dictionary and event, a delay function key, and an Enabled/Disabled pair whose ButtonData is
 * true and false. BindParameters looks up this event's entries in the keyed delay and enabled
 * parameters and binds the keys to them, skipping each binding whose lookup fails. SelectedState
 * keeps the pair's select states opposite and writes the chosen value. OnDetectionChanged rewrites
 * the detection key's supplemental label from a detection value.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class LanTriggerSetupPanelInfo : SoftPanelInfo
    {
        #region Fields
        IActiveFunctionSoftKeyInfo m_delay;
        IBranchSoftKeyInfo m_detection;
        string m_eventString;
        IOneOfNSelectionSoftKeyInfo m_enabled;
        IOneOfNSelectionSoftKeyInfo m_disabled;
        IBooleanParameter m_enabledParameter;
        #endregion		// Fields

        #region Construction
        public LanTriggerSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, string eventString)
            : base(data, new object[] { data, eventString })
        {
            m_eventString = eventString;
            this.Title = eventString + " Setup";
            AddKeys();
            BindParameters();
        }
        #endregion

        private void AddKeys()
        {
            m_detection = SoftKeyInfoFactory.CreateInstance(m_detection);
            m_detection.Name = "m_detection";
            m_detection.ButtonStyle = BranchStyle.Font;

            m_detection.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Detection);
            m_detection.HelpContext = 3580;
            // The activation arguments must match LanTriggerDetectionPanelInfo's constructor
            // (dictionary, then event string), so the child panel binds to the same event's
            // detection entry.
            m_detection.BranchContext =
                new SoftPanelActivationInfo(typeof(LanTriggerDetectionPanelInfo), new object[] { _dataDictionary, m_eventString });

            Add(m_detection);

            m_delay = SoftKeyInfoFactory.CreateInstance(m_delay);
            m_delay.Name = "m_delay";
            m_delay.ButtonStyle = ActiveFunctionStyle.Function;
            m_delay.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Delay);
            m_delay.HelpContext = 3582;

            Add(m_delay);

            m_enabled = SoftKeyInfoFactory.CreateInstance(m_enabled);
            m_enabled.Name = "m_enabled";
            m_enabled.ButtonStyle = (ImmediateActionStyle)InstrEvtStyle.EVT_STYLE_BUTTON;
            m_enabled.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Enabled);
            m_enabled.HelpContext = 3584;
            m_enabled.ButtonData = true;
            // The click passes the key's own ButtonData, so Enabled requests true as set above;
            // SelectedState both updates the key states and writes the parameter.
            m_enabled.Click = delegate(object sender, EventArgs e)
            {
                SelectedState((bool)m_enabled.ButtonData);
            };
            Add(m_enabled);

            m_disabled = SoftKeyInfoFactory.CreateInstance(m_disabled);
            m_disabled.Name = "m_disabled";
            m_disabled.ButtonStyle = (ImmediateActionStyle)InstrEvtStyle.EVT_STYLE_BUTTON;
            m_disabled.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Disabled);
            m_disabled.ButtonData = false;
            m_disabled.HelpContext = 3584;
            m_disabled.Click = delegate(object sender, EventArgs e)
            {
                SelectedState((bool)m_disabled.ButtonData);
            };
            Add(m_disabled);
        }
        private void BindParameters()
        {
            KeyedTimeParameter delayParam = _dataDictionary[LxiNames.delayKey] as KeyedTimeParameter;
            if (delayParam != null)
            {
                // Each keyed parameter maps an event string to its own parameter; if the delay
                // entry or its per-event value is missing or is not a time parameter, m_delay is
                // left unbound.
                IParameter p = delayParam.GetKeyedParameter(m_eventString);
                ITimeParameter timeParam = p as ITimeParameter;
                if (timeParam != null)
                {
                    m_delay.SelectedDataParameter = timeParam;
                }
            }

            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_enabled, m_disabled });

            // bind enabled
            KeyedBooleanParameter enabledKeyParam = _dataDictionary[LxiNames.triggerLanEnabledKey] as KeyedBooleanParameter;
            if (enabledKeyParam != null)
            {
                m_enabledParameter = enabledKeyParam.GetKeyedParameter(m_eventString) as IBooleanParameter;
                if (m_enabledParameter != null)
                {
                    oneOfNList.BindParameter = m_enabledParameter;
                }
            }
            // The list is registered even when no enabled parameter was found, in which case it
            // has no bound parameter.
            OneOfNInfoListCollection.Add(oneOfNList);

            if (m_enabledParameter != null)
            {
                // Syncs the keys to the stored value at construction, and through SelectedState
                // this also writes that same value back to the parameter.
                SelectedState(m_enabledParameter.Value);
            }
        }

        #region Event Handlers
        /// <summary>
        /// Sets the select state of both keys and then writes val to the enabled parameter.
        /// The write is skipped when no enabled parameter is bound.
        /// </summary>
        private void SelectedState(bool val)
        {
            // The two keys are always set to opposite states, so exactly one of Enabled or
            // Disabled shows as selected.
            if (val)
            {
                m_enabled.KeyState = SoftKeyStates.SelectSet;
                m_disabled.KeyState = SoftKeyStates.SelectClear;
            }
            else
            {
                m_enabled.KeyState = SoftKeyStates.SelectClear;
                m_disabled.KeyState = SoftKeyStates.SelectSet;
            }

            if (m_enabledParameter != null)
                m_enabledParameter.Value = val;
        }

        private void OnDetectionChanged(object sender, EventArgs ea)
        {
            // Only a sender that is an IEnumParameter is handled; its Value is cast to
            // LxiLanDetection, and any value outside the four cases leaves the label unchanged.
            IEnumParameter e = sender as IEnumParameter;
            if (e != null)
            {
                switch ((LxiLanDetection)e.Value)
                {
                    case LxiLanDetection.Low:
                        m_detection.SetMultilineSupplemental("[" + ResourceCatalog.SoftpanelResources.Low + "]");
                        break;

                    case LxiLanDetection.High:
                        // The supplemental text wraps the mode's label in brackets; for example,
                        // High gives "[" plus the High resource string plus "]".
                        m_detection.SetMultilineSupplemental("[" + ResourceCatalog.SoftpanelResources.High + "]");
                        break;
                    case LxiLanDetection.Rise:
                        m_detection.SetMultilineSupplemental("[" + ResourceCatalog.SoftpanelResources.Rise + "]");
                        break;
                    case LxiLanDetection.Fall:
                        m_detection.SetMultilineSupplemental("[" + ResourceCatalog.SoftpanelResources.Fall + "]");
                        break;
                }
            }
        }
        #endregion // Event Handlers
    }
}
