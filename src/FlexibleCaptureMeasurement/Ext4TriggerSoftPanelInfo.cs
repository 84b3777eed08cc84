/*
 * Builds the soft-key panel for the fourth external trigger input of the list sequencer. A level
 * key at position 0 is bound to "List Seq Ext4 Trig Level", and a slope rotary at position 1
 * switches "List Seq Ext4 Trig Slope" between Positive and Negative.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class Ext4TriggerSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        private IActiveFunctionSoftKeyInfo m_TrigLevel;
        private IRotarySoftKeyInfo m_TrigSlope;
        public Ext4TriggerSoftPanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));
            InitializeSoftkeys();
        }

        private void InitializeSoftkeys()
        {
            m_TrigLevel = SoftKeyInfoFactory.CreateInstance(m_TrigLevel);
            m_TrigLevel.LabelText1 = m_ResourceManager.GetString("TrigLevel");
            m_TrigLevel.ButtonStyle = ActiveFunctionStyle.KeyWindow;            
            m_TrigLevel.KeyState = SoftKeyStates.Normal;
            m_TrigLevel.Position = 0;
            m_TrigLevel.UserEnabled = true;
            m_TrigLevel.Visible = true;
            // A missing entry or an entry of another type turns into null through the as cast.
            m_TrigLevel.SelectedDataParameter = _dataDictionary["List Seq Ext4 Trig Level"] as IParameter;
            m_TrigLevel.HelpContext = 37050;
            Add(m_TrigLevel);

            m_TrigSlope = SoftKeyInfoFactory.CreateInstance(m_TrigSlope);
            m_TrigSlope.ButtonStyle = RotaryStyle.OnOff;
            m_TrigSlope.LabelText1 = m_ResourceManager.GetString("TrigSlope");
            // The order of the AddElement calls fixes the order of the elements: Pos with
            // Slope.Positive first, then Neg with Slope.Negative.
            m_TrigSlope.AddElement(m_ResourceManager.GetString("Pos"), Slope.Positive);
            m_TrigSlope.AddElement(m_ResourceManager.GetString("Neg"), Slope.Negative);
            m_TrigSlope.SelectedEnumParameter = _dataDictionary["List Seq Ext4 Trig Slope"] as IEnumParameter;
            m_TrigSlope.Position = 1;
            m_TrigSlope.HelpContext = 37051;
            Add(m_TrigSlope);

            // Name, Title and HelpContext are assigned here, after both keys have been added, and
            // not in the constructor.
            Name = "Ext4TriggerPanel";
            Title = m_ResourceManager.GetString("External4");
            HelpContext = 37049;
        }
    }
}
