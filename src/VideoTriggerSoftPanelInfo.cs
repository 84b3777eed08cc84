/*
 * Builds the video trigger sub-panel that the input trigger setup panel opens. It holds one rotary
 * key with Pos and Neg elements for the list-sequencer video slope, and sets the panel's name,
 * title and help context.
 */
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.FlexibleCaptureMeasurement;
using Agilent.SA.Types;
using Keysight.SA.Data;

internal class VideoTriggerSoftPanelInfo : SoftPanelInfo
{
    private ResourceManager m_ResourceManager;
    private IRotarySoftKeyInfo m_TrigSlope;

    public VideoTriggerSoftPanelInfo(IDataDictionary _dataDictionary)
        : base(_dataDictionary)
    {
        // This is created before InitializeSoftkeys, which takes the key label, the element texts
        // and the title from it.
        m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));

        InitializeSoftkeys();
    }//*********************************************************************

    private void InitializeSoftkeys()
    {
        m_TrigSlope = SoftKeyInfoFactory.CreateInstance(m_TrigSlope);
        m_TrigSlope.ButtonStyle = RotaryStyle.SingleTextKey;
        m_TrigSlope.LabelText1 = m_ResourceManager.GetString("TrigSlope");
        // Pos is added before Neg, the same element order as the RF burst and external trigger 1
        // slope keys.
        m_TrigSlope.AddElement(m_ResourceManager.GetString("Pos"), Slope.Positive);
        m_TrigSlope.AddElement(m_ResourceManager.GetString("Neg"), Slope.Negative);
        // The as cast leaves the key without a bound parameter when the entry is not an
        // IEnumParameter.
        m_TrigSlope.SelectedEnumParameter = _dataDictionary["List Seq Video Trig Slope"] as IEnumParameter;
        m_TrigSlope.Position = 1;
        m_TrigSlope.HelpContext = 35241;
        Add(m_TrigSlope);

        Name = "RFBurstTriggerPanel";
        Title = m_ResourceManager.GetString("Video");
        HelpContext = 35240;
    }//*********************************************************************
}
