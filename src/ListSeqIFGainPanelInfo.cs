/*
 * Builds the IF gain selection panel with a low-gain key and a high-gain key. Each key carries its
 * ListSequencerIFGain value as ButtonData. The constructor groups both keys in a one-of-N list
 * whose BindParameter is the list-sequencer IF gain parameter, and adds that list to the panel's
 * collection. Both keys use SoftPanelInfo.ReturnToPrevious as their branch context.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.FlexibleCaptureMeasurement;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Resources;

internal class IFGainPanelInfo : SoftPanelInfo
{
    IEnumParameter m_IFGain;

    private ResourceManager m_ResourceManager;
    private IOneOfNSelectionSoftKeyInfo m_LowGain;
    private IOneOfNSelectionSoftKeyInfo m_HighGain;
    //******************************************************************************
    public IFGainPanelInfo(IDataDictionary _dataDictionary)
        : base(_dataDictionary)
    {
        // This must be set before InitializeSoftkeys, which reads every label, supplemental text
        // and the title from it.
        m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));

        m_IFGain = _dataDictionary.SafeGet<IEnumParameter>("List Seq IF Gain");

        // This call must come before the list is built, because the key fields are null until
        // InitializeSoftkeys creates them. The list holds whatever references the fields hold at
        // that moment.
        InitializeSoftkeys();
        OneOfNInfoList list = new OneOfNInfoList();
        list.AddRange(new ISoftKeyInfo[] { m_LowGain, m_HighGain });
        list.BindParameter = m_IFGain;

        OneOfNInfoListCollection.Add(list);
    }
    //******************************************************************************
    private void InitializeSoftkeys()
    { 
        m_LowGain = SoftKeyInfoFactory.CreateInstance(m_LowGain);
        m_LowGain.ButtonStyle = ImmediateActionStyle.NoRadioButton;
        m_LowGain.BranchContext = SoftPanelInfo.ReturnToPrevious;
        m_LowGain.LabelText1 = m_ResourceManager.GetString("LowGain");
        m_LowGain.SupplementalText = m_ResourceManager.GetString("BestForLarge");
        m_LowGain.SupplementalText2 = m_ResourceManager.GetString("Signals");
        // ButtonData holds the enum value this key stands for within the one-of-N list bound to
        // the IF gain parameter.
        m_LowGain.ButtonData = ListSequencerIFGain.LowGain;
        m_LowGain.KeyState = SoftKeyStates.Ready;
        m_LowGain.HelpContext = 35214;
        Add(m_LowGain);

        m_HighGain = SoftKeyInfoFactory.CreateInstance(m_HighGain);
        m_HighGain.ButtonStyle = ImmediateActionStyle.LeftRadioButton;
        m_HighGain.BranchContext = SoftPanelInfo.ReturnToPrevious;
        m_HighGain.LabelText1 = m_ResourceManager.GetString("HighGain");
        m_HighGain.SupplementalText = m_ResourceManager.GetString("BestNoiseLevel");
        m_HighGain.ButtonData = ListSequencerIFGain.HighGain;
        m_HighGain.KeyState = SoftKeyStates.Ready;
        m_HighGain.HelpContext = 35215;
        Add(m_HighGain);

        Name = "IFGainPanel";
        Title = m_ResourceManager.GetString("IFGain");
        HelpContext = 35213;

    }
}
