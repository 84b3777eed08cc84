/*
 * Builds a soft-key panel that chooses the LAN trigger detection mode for one event, which the
 * event string identifies. AddKeys creates Rise, Fall, High and Low selection keys. Each key
 * carries its LxiLanDetection value as ButtonData and calls Previous when clicked. BindParameters
 * then fetches that event's detection parameter from the keyed detection entry in the data
 * dictionary. It groups the four keys into a one-of-N list bound to that parameter and marks the
 * key matching the current value as selected. The constructor must run AddKeys before
 * BindParameters, because binding reads the key fields that AddKeys fills.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class LanTriggerDetectionPanelInfo : SoftPanelInfo
    {
        #region Fields
        IOneOfNSelectionSoftKeyInfo m_rise;
        IOneOfNSelectionSoftKeyInfo m_fall;
        IOneOfNSelectionSoftKeyInfo m_high;
        IOneOfNSelectionSoftKeyInfo m_low;
        OneOfNInfoList m_instrumentEvents;

        string m_eventString;
        IEnumParameter<LxiLanDetection> m_lanTriggerDetection;
        #endregion

        #region Construction
        /// <summary>
        /// The array handed to the base holds the same dictionary and event string that
        /// LanTriggerSetupPanelInfo passes in its SoftPanelActivationInfo for this type.
        /// </summary>
        public LanTriggerDetectionPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict, string eventString)
            : base(dict, new object[] { dict, eventString })
        {
            m_eventString = eventString;
            AddKeys();
            this.HelpContext = 3580;
            BindParameters();
        }
        #endregion

        private void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.DetectionTitle;
            m_rise = SoftKeyInfoFactory.CreateInstance(m_rise);
            m_rise.Name = "m_rise";
            m_rise.ButtonStyle = (ImmediateActionStyle)InstrEvtStyle.EVT_STYLE_BUTTON;
            m_rise.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Rise);
            // ButtonData holds the enum value itself, and BindParameters unboxes it as
            // LxiLanDetection to compare it with the parameter, so each key must keep a value of
            // that type.
            m_rise.ButtonData = LxiLanDetection.Rise;
            m_rise.Click = delegate(object sender, System.EventArgs e)
            {
                Previous();
            };
            Add(m_rise);

            m_fall = SoftKeyInfoFactory.CreateInstance(m_fall);
            m_fall.Name = "m_fall";
            m_fall.ButtonStyle = (ImmediateActionStyle)InstrEvtStyle.EVT_STYLE_BUTTON;
            m_fall.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Fall);
            m_fall.ButtonData = LxiLanDetection.Fall;
            m_fall.Click = delegate(object sender, System.EventArgs e)
            {
                Previous();
            };
            Add(m_fall);

            m_high = SoftKeyInfoFactory.CreateInstance(m_high);
            m_high.Name = "m_high";
            m_high.ButtonStyle = (ImmediateActionStyle)InstrEvtStyle.EVT_STYLE_BUTTON;
            m_high.SetMultilineLabels(ResourceCatalog.SoftpanelResources.High);
            m_high.ButtonData = LxiLanDetection.High;
            m_high.Click = delegate(object sender, System.EventArgs e)
            {
                Previous();
            };
            Add(m_high);

            m_low = SoftKeyInfoFactory.CreateInstance(m_low);
            m_low.Name = "m_low";
            m_low.ButtonStyle = (ImmediateActionStyle)InstrEvtStyle.EVT_STYLE_BUTTON;
            m_low.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Low);
            m_low.ButtonData = LxiLanDetection.Low;
            m_low.Click = delegate(object sender, System.EventArgs e)
            {
                Previous();
            };
            Add(m_low);
        }
        private void BindParameters()
        {
            KeyedEnumParameter<LxiLanDetection> param = _dataDictionary[LxiNames.detectionKey] as KeyedEnumParameter<LxiLanDetection>;
            // The keyed parameter holds one value per event, and the event string picks this
            // panel's entry; if the dictionary entry is not a KeyedEnumParameter<LxiLanDetection>,
            // the field stays null.
            if (param != null) m_lanTriggerDetection = param.GetKeyedParameter(m_eventString) as IEnumParameter<LxiLanDetection>;

            IOneOfNSelectionInfo[] buttons = { m_rise, m_fall, m_high, m_low };
            m_instrumentEvents = new OneOfNInfoList(buttons);
            m_instrumentEvents.BindParameter = m_lanTriggerDetection;
            OneOfNInfoListCollection.Add(m_instrumentEvents);

            // Initial selection: for a current value of Fall, m_fall becomes SelectSet and the
            // other three keys become SelectClear.
            LxiLanDetection val = m_lanTriggerDetection.Value;
            foreach (IOneOfNSelectionInfo info in buttons)
            {
                LxiLanDetection buttonType = (LxiLanDetection)info.ButtonData;
                if (buttonType == val)
                {
                    ((ISoftKeyInfo)info).KeyState = SoftKeyStates.SelectSet;
                }
                else
                {
                    ((ISoftKeyInfo)info).KeyState = SoftKeyStates.SelectClear;
                }
            }
        }
    }
}
