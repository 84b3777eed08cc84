/*
 * Builds a soft panel with two radio-button keys that choose whether mechanical attenuation is
 * excluded or included, bound to the "Auto Set Rf Level Rules" enum parameter from the data
 * dictionary. The constructor loads label strings, creates the keys through InitializeSoftkeys,
 * then groups them into a one-of-N list tied to that parameter. The keys must exist before the
 * list is built, because the list holds the key fields themselves.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Measurements.FlexibleCaptureMeasurement;

internal class AutoParamsPanelInfo : SoftPanelInfo
{
    #region Private Fields

    private IEnumParameter m_AutoRules;
    private ResourceManager m_ResourceManager;
    private IOneOfNSelectionSoftKeyInfo m_excludeMechAtten;
    private IOneOfNSelectionSoftKeyInfo m_includeMechAtten;
    #endregion


    /// <summary>
    /// Constructor of the auto setup params panel
    /// </summary>
    /// <param name="_dataDictionary"></param>
    public AutoParamsPanelInfo(IDataDictionary _dataDictionary)
        : base(_dataDictionary)
    {            
        // Label strings are looked up in the resources tied to FlexCapMeasSetupPanelInfo, not this
        // class, so every key name used below must exist there.
        m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));           
        m_AutoRules = _dataDictionary.SafeGet<IEnumParameter>("Auto Set Rf Level Rules");
        // Must run before the group is built: until it does, both key fields are still null.
        InitializeSoftkeys();

        OneOfNInfoList _autoRulesInfo = new OneOfNInfoList();
        _autoRulesInfo.AddRange(new ISoftKeyInfo[] { m_excludeMechAtten, m_includeMechAtten });
        // Binding to the parameter makes the two keys one choice over m_AutoRules rather than
        // independent buttons.
        _autoRulesInfo.BindParameter = m_AutoRules;
        base.OneOfNInfoListCollection.Add(_autoRulesInfo);           
    }


    /// <summary>
    /// Creates and adds soft keys for setup panel in their order of appearance
    /// </summary>
    private void InitializeSoftkeys()
    {
        //Mech atten rule soft keys
        m_excludeMechAtten = SoftKeyInfoFactory.CreateInstance(m_excludeMechAtten);
        m_excludeMechAtten.ButtonStyle = ImmediateActionStyle.RadioButton;
        m_excludeMechAtten.BranchContext = SoftPanelInfo.ReturnToPrevious;
        m_excludeMechAtten.LabelText1 = m_ResourceManager.GetString("Exclude");
        m_excludeMechAtten.LabelText2 = m_ResourceManager.GetString("MechAtten");
        // ButtonData carries the rule value this key stands for, which tells the two radio keys
        // apart in the bound group.
        m_excludeMechAtten.ButtonData = ListSequencerAutoRfLevelRules.ExcludeMechAtten;
        m_excludeMechAtten.KeyState = default(SoftKeyStates);
        m_excludeMechAtten.HelpContext = 35172;
        this.Add(m_excludeMechAtten);

        m_includeMechAtten = SoftKeyInfoFactory.CreateInstance(m_includeMechAtten);
        m_includeMechAtten.ButtonStyle = ImmediateActionStyle.RadioButton;
        m_includeMechAtten.BranchContext = SoftPanelInfo.ReturnToPrevious;
        m_includeMechAtten.LabelText1 = m_ResourceManager.GetString("Include");
        m_includeMechAtten.LabelText2 = m_ResourceManager.GetString("MechAtten");
        m_includeMechAtten.ButtonData = ListSequencerAutoRfLevelRules.IncludeMechAtten;
        m_includeMechAtten.KeyState = default(SoftKeyStates);
        m_includeMechAtten.HelpContext = 35177;
        this.Add(m_includeMechAtten);

        // The panel's own name, title and help context are set after both keys have been added.
        base.Name = "AutoRules";
        base.Title = m_ResourceManager.GetString("AutoRules");
        base.HelpContext = 35171;
    }
}
