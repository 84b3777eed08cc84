/*
 * Builds the soft panel for external trigger 1, which holds a trigger level key and a rotary slope
 * key. Both keys are bound to list-sequencer entries in the data dictionary, and the panel also
 * gets its name, title and help context. The constructor creates the resource manager before it
 * calls InitializeSoftkeys, which reads every label from it.
 */
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.FlexibleCaptureMeasurement;
using Agilent.SA.Types;
using Keysight.SA.Data;

internal class Ext1TriggerSoftPanelInfo : SoftPanelInfo
{
    private ResourceManager m_ResourceManager;
    private IActiveFunctionSoftKeyInfo m_TrigLevel;
    private IRotarySoftKeyInfo m_TrigSlope;

    public Ext1TriggerSoftPanelInfo(IDataDictionary _dataDictionary)
        : base(_dataDictionary)
    {
        m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));

        // This must run after the resource manager is assigned, because every label and the title
        // below are looked up through it.
        InitializeSoftkeys();
    }//*********************************************************************

    private void InitializeSoftkeys()
    {
        m_TrigLevel = SoftKeyInfoFactory.CreateInstance(m_TrigLevel);
        m_TrigLevel.LabelText1 = m_ResourceManager.GetString("TrigLevel");
        m_TrigLevel.ButtonStyle = ActiveFunctionStyle.Default;
        m_TrigLevel.KeyState = SoftKeyStates.Ready;
        m_TrigLevel.Position = 0;
        m_TrigLevel.UserEnabled = true;
        m_TrigLevel.Visible = true;
        // The as cast leaves the parameter null when the dictionary entry is not an IParameter.
        m_TrigLevel.SelectedDataParameter = _dataDictionary["List Seq Ext1 Trig Level"] as IParameter;
        m_TrigLevel.HelpContext = 35206;
        Add(m_TrigLevel);

        m_TrigSlope = SoftKeyInfoFactory.CreateInstance(m_TrigSlope);
        m_TrigSlope.ButtonStyle = RotaryStyle.SingleTextKey;
        m_TrigSlope.LabelText1 = m_ResourceManager.GetString("TrigSlope");
        // Each element pairs a resource label with the Slope value it stands for, and Pos is added
        // before Neg.
        m_TrigSlope.AddElement(m_ResourceManager.GetString("Pos"), Slope.Positive);
        m_TrigSlope.AddElement(m_ResourceManager.GetString("Neg"), Slope.Negative);
        m_TrigSlope.SelectedEnumParameter = _dataDictionary["List Seq Ext1 Trig Slope"] as IEnumParameter;
        m_TrigSlope.Position = 1;
        m_TrigSlope.HelpContext = 35205;
        Add(m_TrigSlope);

        Name = "Ext1TriggerPanel";
        Title = m_ResourceManager.GetString("External1");
        HelpContext = 35204;
    }//*********************************************************************
}
