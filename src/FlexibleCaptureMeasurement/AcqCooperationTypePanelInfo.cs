/*
 * Builds a soft-key panel offering six mutually exclusive choices for the list sequencer's active
 * cooperation type. The constructor first loads the resource strings and looks up the enum
 * parameter, then calls InitializeSoftkeys, which creates, configures and adds each key. Only
 * after that does it group the six keys into one OneOfNInfoList bound to that parameter, with each
 * key's ButtonData being the enum value it stands for. Only the SwitchMimo key is shown or hidden,
 * decided once at construction.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class AcqCooperationTypePanelInfo : SoftPanelInfo
    {
        private IEnumParameter m_CooperationType;
        private ResourceManager m_ResourceManager;

        IOneOfNSelectionSoftKeyInfo m_Normal;
        IOneOfNSelectionSoftKeyInfo m_Primary;
        IOneOfNSelectionSoftKeyInfo m_Lower;
        IOneOfNSelectionSoftKeyInfo m_Upper;
        IOneOfNSelectionSoftKeyInfo m_Range;
        IOneOfNSelectionSoftKeyInfo m_SwitchMimo;

        public AcqCooperationTypePanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            // The ResourceManager is built from the acquisition setup panel's type, so every label
            // and the title here are looked up in that type's resource set rather than one named
            // after this class.
            m_ResourceManager = new ResourceManager(typeof(FlexCapAcquisitionSetupPanelInfo));
            // The 'as' cast gives null instead of throwing when the entry is missing or is not an
            // IEnumParameter, and that value becomes the list's BindParameter below.
            m_CooperationType = _dataDictionary["List Seq Active Cooperation type"] as IEnumParameter;
            // This must run before the list is built, because the six key fields stay null until
            // InitializeSoftkeys assigns them.
            InitializeSoftkeys();

            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            // The array order sets the key order inside the one-of-N group, matching the order in
            // which InitializeSoftkeys adds them.
            oneOfNList.AddRange(new ISoftKeyInfo[] { m_Normal, m_Primary, m_Lower, m_Upper,m_Range,m_SwitchMimo });
            oneOfNList.BindParameter = m_CooperationType;
            OneOfNInfoListCollection.Add(oneOfNList);

        }
        private void InitializeSoftkeys()
        {
            // The field is passed to the factory while it still holds its default null, and the
            // returned instance is stored back into it.
            m_Normal = SoftKeyInfoFactory.CreateInstance(m_Normal);
            m_Normal.ButtonStyle = ImmediateActionStyle.Normal;
            // Every key in this panel uses ReturnToPrevious as its branch context.
            m_Normal.BranchContext = ReturnToPrevious;
            m_Normal.LabelText1 = m_ResourceManager.GetString("Normal");
            // ButtonData is the ListSequencerCooperationType value this key represents within the
            // group bound to the parameter.
            m_Normal.ButtonData = ListSequencerCooperationType.Normal;
            m_Normal.KeyState = SoftKeyStates.Normal;
            m_Normal.HelpContext = 35333;
            Add(m_Normal);

            m_Primary = SoftKeyInfoFactory.CreateInstance(m_Primary);
            m_Primary.ButtonStyle = ImmediateActionStyle.Normal;
            m_Primary.BranchContext = ReturnToPrevious;
            m_Primary.LabelText1 = m_ResourceManager.GetString("Primary");
            m_Primary.ButtonData = ListSequencerCooperationType.Primary;
            m_Primary.KeyState = SoftKeyStates.Normal;
            m_Primary.HelpContext = 35334;
            Add(m_Primary);

            m_Lower = SoftKeyInfoFactory.CreateInstance(m_Lower);
            m_Lower.ButtonStyle = ImmediateActionStyle.Normal;
            m_Lower.BranchContext = ReturnToPrevious;
            m_Lower.LabelText1 = m_ResourceManager.GetString("Lower");
            m_Lower.ButtonData = ListSequencerCooperationType.Lower;
            m_Lower.KeyState = SoftKeyStates.Normal;
            m_Lower.HelpContext = 35335;
            Add(m_Lower);

            m_Upper = SoftKeyInfoFactory.CreateInstance(m_Upper);
            m_Upper.ButtonStyle = ImmediateActionStyle.Normal;
            m_Upper.BranchContext = ReturnToPrevious;
            m_Upper.LabelText1 = m_ResourceManager.GetString("Upper");
            m_Upper.ButtonData = ListSequencerCooperationType.Upper;
            m_Upper.KeyState = SoftKeyStates.Normal;
            m_Upper.HelpContext = 35336;
            Add(m_Upper);

            m_Range = SoftKeyInfoFactory.CreateInstance(m_Range);
            m_Range.ButtonStyle = ImmediateActionStyle.Normal;
            m_Range.BranchContext = ReturnToPrevious;
            m_Range.LabelText1 = m_ResourceManager.GetString("Range");
            m_Range.ButtonData = ListSequencerCooperationType.Range;
            m_Range.KeyState = SoftKeyStates.Normal;
            m_Range.HelpContext = 35337;
            Add(m_Range);

            m_SwitchMimo = SoftKeyInfoFactory.CreateInstance(m_SwitchMimo);
            m_SwitchMimo.ButtonStyle = ImmediateActionStyle.Normal;
            m_SwitchMimo.BranchContext = ReturnToPrevious;
            m_SwitchMimo.LabelText1 = m_ResourceManager.GetString("SwitchMimo");
            m_SwitchMimo.ButtonData = ListSequencerCooperationType.SwitchMimo;
            m_SwitchMimo.KeyState = SoftKeyStates.Normal;
            // SwitchMimo is the only key whose UserEnabled, Enabled and Visible are set here, and
            // availability is computed just once, when the panel is constructed.
            m_SwitchMimo.UserEnabled = true;
            m_SwitchMimo.Enabled = FlexCapCommonFunctions.CheckSwitchMimoAvailable(false);
            // Visible copies Enabled, so when CheckSwitchMimoAvailable(false) returns false the
            // key is hidden, not merely disabled.
            m_SwitchMimo.Visible = m_SwitchMimo.Enabled;
            m_SwitchMimo.HelpContext = 37041;
            Add(m_SwitchMimo);

            // Add in the title and help ID
            Name = "AcqCooperationTypePanelInfo";
            // The title text comes from the "AcqIntegration" resource key, not from a key named
            // after cooperation type.
            Title = m_ResourceManager.GetString("AcqIntegration");
            HelpContext = 35341;
        }
    }
}
