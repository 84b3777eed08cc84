/*
 * Builds the trigger holdoff panel for the list sequencer. Position 0 holds a single key that
 * carries both the holdoff on/off state ("List Seq Trig Holdoff State") and the holdoff time
 * ("List Seq Trig Holdoff Time"). Position 1 branches to TrigHoldoffTypePanelInfo and shows the
 * current holdoff type as bracketed supplemental text.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    class TriggerHoldoffSoftPanelInfo:SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;
        private IEnumParameter m_trigHoldoffTypeParm;

        private IActiveFunctionSoftKeyInfo m_TrigHoldoffTimeKey;        
        private IBranchSoftKeyInfo m_trigHoldoffTypeKey;

        public TriggerHoldoffSoftPanelInfo(IDataDictionary _dataDictionary)  
            : base(_dataDictionary)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));
            // This parameter is fetched before InitializeSoftkeys, because
            // GetTrigHoldoffTypeSupplementalText reads its Value while the type key is being
            // built.
            m_trigHoldoffTypeParm = _dataDictionary.SafeGet<IEnumParameter>("List Seq Trig Holdoff Type");
            InitializeSoftkeys();            
        }

        private void InitializeSoftkeys()
        {
            m_TrigHoldoffTimeKey = SoftKeyInfoFactory.CreateInstance(m_TrigHoldoffTimeKey);
            m_TrigHoldoffTimeKey.LabelText1 = m_ResourceManager.GetString("TrigHoldoff");
            m_TrigHoldoffTimeKey.BinaryLeftText = m_ResourceManager.GetString("On");
            m_TrigHoldoffTimeKey.BinaryRightText = m_ResourceManager.GetString("Off");
            m_TrigHoldoffTimeKey.ButtonStyle = ActiveFunctionStyle.NonViewableOnOff;
            m_TrigHoldoffTimeKey.KeyState = SoftKeyStates.Normal;
            m_TrigHoldoffTimeKey.Position = 0;
            m_TrigHoldoffTimeKey.UserEnabled = true;
            m_TrigHoldoffTimeKey.Visible = true;
            // The key binds two parameters: the boolean goes with the On/Off texts set above, and
            // the data parameter supplies the time value.
            m_TrigHoldoffTimeKey.SelectedBooleanParameter = _dataDictionary["List Seq Trig Holdoff State"] as IBooleanParameter;
            m_TrigHoldoffTimeKey.SelectedDataParameter = _dataDictionary["List Seq Trig Holdoff Time"] as IParameter;
            m_TrigHoldoffTimeKey.HelpContext = 35339;
            Add(m_TrigHoldoffTimeKey);

            m_trigHoldoffTypeKey = SoftKeyInfoFactory.CreateInstance(m_trigHoldoffTypeKey);
            m_trigHoldoffTypeKey.ButtonStyle = BranchStyle.TextReadBack;
            m_trigHoldoffTypeKey.LabelText1 = m_ResourceManager.GetString("TrigHoldoffType");
            // The text is computed from the parameter's value at the moment the key is built.
            m_trigHoldoffTypeKey.SupplementalText = GetTrigHoldoffTypeSupplementalText();
            m_trigHoldoffTypeKey.BranchContext = new SoftPanelActivationInfo(typeof(TrigHoldoffTypePanelInfo));
            m_trigHoldoffTypeKey.Position = 1;
            m_trigHoldoffTypeKey.HelpContext = 35340;
            Add(m_trigHoldoffTypeKey);

            Name = "TriggerHoldoffPanel";
            Title = m_ResourceManager.GetString("TrigHoldoff");
            HelpContext = 35338;

        }

        /// <summary>
        /// Below gives "[Below]" and Above gives "[Above]"; any other value leaves the empty
        /// string, so no bracketed type is shown.
        /// </summary>
        private string GetTrigHoldoffTypeSupplementalText()
        {
            string sTemp = "";
            if ((ListSequencerTrigHoldoffType)m_trigHoldoffTypeParm.Value == ListSequencerTrigHoldoffType.Below)
            {
                sTemp = "[Below]";
            }
            else if ((ListSequencerTrigHoldoffType)m_trigHoldoffTypeParm.Value == ListSequencerTrigHoldoffType.Above)
            {
                sTemp = "[Above]";
            }

            return sTemp;
        }
    }
}
