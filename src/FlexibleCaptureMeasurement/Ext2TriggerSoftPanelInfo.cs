/*
 * Builds the soft-key panel for the second external trigger input of the list sequencer. A level
 * key at position 0 is bound to "List Seq Ext2 Trig Level", and a two-state slope key at position
 * 1 is bound to "List Seq Ext2 Trig Slope".
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class Ext2TriggerSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        private IActiveFunctionSoftKeyInfo m_TrigLevel;
        private IRotarySoftKeyInfo m_TrigSlope;
        public Ext2TriggerSoftPanelInfo(IDataDictionary _dataDictionary)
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
            // The as cast yields null when the entry is not an IParameter.
            m_TrigLevel.SelectedDataParameter = _dataDictionary["List Seq Ext2 Trig Level"] as IParameter;
            m_TrigLevel.HelpContext = 35209;
            Add(m_TrigLevel);

            m_TrigSlope = SoftKeyInfoFactory.CreateInstance(m_TrigSlope);
            m_TrigSlope.ButtonStyle = RotaryStyle.OnOff;
            m_TrigSlope.LabelText1 = m_ResourceManager.GetString("TrigSlope");
            // Each element pairs a localized label with the Slope value it stands for, Positive
            // first and Negative second.
            m_TrigSlope.AddElement(m_ResourceManager.GetString("Pos"), Slope.Positive);
            m_TrigSlope.AddElement(m_ResourceManager.GetString("Neg"), Slope.Negative);
            m_TrigSlope.SelectedEnumParameter = _dataDictionary["List Seq Ext2 Trig Slope"] as IEnumParameter;
            m_TrigSlope.Position = 1;
            m_TrigSlope.HelpContext = 35208;
            Add(m_TrigSlope);

            // The panel's Name, Title and HelpContext are set at the end of InitializeSoftkeys,
            // after both keys have been added, and not in the constructor.
            Name = "Ext2TriggerPanel";
            Title = m_ResourceManager.GetString("External2");
            HelpContext = 35207;
        }
    }
}
