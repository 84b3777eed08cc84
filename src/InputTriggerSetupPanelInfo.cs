/*
 * Builds the top-level input trigger setup panel of the list sequencer, with branch keys for
 * trigger holdoff, RF burst, video and up to four external triggers. Each key opens its own
 * sub-panel, built from this panel's constructor arguments. The constructor fetches the slope and
 * holdoff parameters, then InitializeSoftkeys reads platform availability flags, lays out the keys
 * and fills their bracketed supplemental texts from the Get...SupplementalText helpers.
 * ConnectEvents hooks each parameter's AfterValueChanged so that the same helpers rewrite those
 * texts when a value changes, and DisconnectEvents removes the hooks again.
 */
using System;
using System.Collections;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.FlexibleCaptureMeasurement;
using Agilent.SA.Types;
using Keysight.SA.Data;

internal class InputTriggerSetupPanelInfo : SoftPanelInfo
{
    private ResourceManager m_ResourceManager;
    /// <summary>
    /// These slope parameters are read by the supplemental-text helpers and watched by the change
    /// handlers. All six are fetched in the constructor, whether or not the matching key is ever
    /// created.
    /// </summary>
    IEnumParameter m_RFBurstTrigSlope;
    IEnumParameter m_VideoTrigSlope;
    IEnumParameter m_Ext1TrigSlope;
    IEnumParameter m_Ext2TrigSlope;
    IEnumParameter m_Ext3TrigSlope;
    IEnumParameter m_Ext4TrigSlope;
    /// <summary>
    /// The holdoff type and the on/off state together drive the two text lines of the holdoff key.
    /// </summary>
    IEnumParameter m_trigHoldoffType;
    IBooleanParameter m_trigHoldoffState;
    /// <summary>
    /// The branch keys are kept as fields so the change handlers can rewrite their texts. The
    /// external 3 and 4 keys stay null unless one of those triggers is available.
    /// </summary>
    IBranchSoftKeyInfo m_TriggerHoldoffSoftKey;
    IBranchSoftKeyInfo m_RFBurstTriggerSoftKey;
    IBranchSoftKeyInfo m_VideoTriggerSoftKey;
    IBranchSoftKeyInfo m_Ext1TriggerSoftKey;
    IBranchSoftKeyInfo m_Ext2TriggerSoftKey;
    IBranchSoftKeyInfo m_Ext3TriggerSoftKey;
    IBranchSoftKeyInfo m_Ext4TriggerSoftKey;

    public InputTriggerSetupPanelInfo(IDataDictionary _dataDictionary)
        : base(_dataDictionary)
    {
        m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));

        // These must be fetched before InitializeSoftkeys, because the helpers it calls read each
        // Value to build the first key texts.
        m_RFBurstTrigSlope = _dataDictionary.SafeGet<IEnumParameter>("List Seq RF Burst Trig Slope");
        m_VideoTrigSlope = _dataDictionary.SafeGet<IEnumParameter>("List Seq Video Trig Slope");
        m_Ext1TrigSlope = _dataDictionary.SafeGet<IEnumParameter>("List Seq Ext1 Trig Slope");
        m_Ext2TrigSlope = _dataDictionary.SafeGet<IEnumParameter>("List Seq Ext2 Trig Slope");
        m_Ext3TrigSlope = _dataDictionary.SafeGet<IEnumParameter>("List Seq Ext3 Trig Slope");
        m_Ext4TrigSlope = _dataDictionary.SafeGet<IEnumParameter>("List Seq Ext4 Trig Slope");
        m_trigHoldoffType = _dataDictionary.SafeGet<IEnumParameter>("List Seq Trig Holdoff Type");
        m_trigHoldoffState = _dataDictionary.SafeGet<IBooleanParameter>("List Seq Trig Holdoff State");

        InitializeSoftkeys();
    }

    private void InitializeSoftkeys()
    {
        // Availability comes from the platform database table in the system data dictionary, not
        // from this panel's own dictionary.
        ISystemDataService sysDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
        Hashtable hashTable = sysDataService.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

        // Each entry is unboxed straight to bool, so the table must hold a boolean under all four
        // keys. An absent entry would throw here.
        bool bExt1TriggerAvailable = (bool)hashTable["External1 Trigger Available"];
        bool bExt2TriggerAvailable = (bool)hashTable["External2 Trigger Available"];
        bool bExt3TriggerAvailable = (bool)hashTable["External3 Trigger Available"];
        bool bExt4TriggerAvailable = (bool)hashTable["External4 Trigger Available"];

        m_TriggerHoldoffSoftKey = SoftKeyInfoFactory.CreateInstance(m_TriggerHoldoffSoftKey);
        m_TriggerHoldoffSoftKey.ButtonStyle = BranchStyle.Large;
        m_TriggerHoldoffSoftKey.LabelText1 = m_ResourceManager.GetString("TrigHoldoff");
        // Holdoff text is set here and refreshed by UpdateTrigHoldoff when type or state changes.
        m_TriggerHoldoffSoftKey.SupplementalText = GetTrigHoldoffTypeSupplementalText();
        m_TriggerHoldoffSoftKey.SupplementalText2 = GetTrigHoldoffStateSupplementalText();
        // Pressing the key opens TriggerHoldoffSoftPanelInfo, built from this panel's
        // ConstructorArgs. Every branch key below passes them the same way.
        m_TriggerHoldoffSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(TriggerHoldoffSoftPanelInfo), this.ConstructorArgs);
        m_TriggerHoldoffSoftKey.Position = 0;
        m_TriggerHoldoffSoftKey.HelpContext = -1;
        Add(m_TriggerHoldoffSoftKey);

        m_RFBurstTriggerSoftKey = SoftKeyInfoFactory.CreateInstance(m_RFBurstTriggerSoftKey);
        m_RFBurstTriggerSoftKey.ButtonStyle = BranchStyle.Large;
        m_RFBurstTriggerSoftKey.LabelText1 = m_ResourceManager.GetString("RFBurst");
        // The RF burst and video keys show a fixed first line and put the slope on
        // SupplementalText2. The external keys put the slope on their first supplemental line, and
        // the change handlers keep to the same split.
        m_RFBurstTriggerSoftKey.SupplementalText = m_ResourceManager.GetString("Wideband");
        m_RFBurstTriggerSoftKey.SupplementalText2 = GetRFBurstTriggerSupplementalText();
        m_RFBurstTriggerSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(RFBurstTriggerSoftPanelInfo), this.ConstructorArgs);
        m_RFBurstTriggerSoftKey.Position = 1;
        m_RFBurstTriggerSoftKey.HelpContext = 35202;
        Add(m_RFBurstTriggerSoftKey);

        m_VideoTriggerSoftKey = SoftKeyInfoFactory.CreateInstance(m_VideoTriggerSoftKey);
        m_VideoTriggerSoftKey.ButtonStyle = BranchStyle.Large;
        m_VideoTriggerSoftKey.LabelText1 = m_ResourceManager.GetString("Video");
        m_VideoTriggerSoftKey.SupplementalText = m_ResourceManager.GetString("IFEnvelope");
        m_VideoTriggerSoftKey.SupplementalText2 = GetVideoTriggerSupplementalText();
        m_VideoTriggerSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(VideoTriggerSoftPanelInfo), this.ConstructorArgs);
        m_VideoTriggerSoftKey.Position = 2;
        m_VideoTriggerSoftKey.HelpContext = 35240;
        Add(m_VideoTriggerSoftKey);

        m_Ext1TriggerSoftKey = SoftKeyInfoFactory.CreateInstance(m_Ext1TriggerSoftKey);
        // The keys at positions 3 and 4 are always created and added, and are only hidden when the
        // platform lacks that trigger. Their fields are therefore never null after construction.
        m_Ext1TriggerSoftKey.ButtonStyle = BranchStyle.Medium;
        m_Ext1TriggerSoftKey.LabelText1 = m_ResourceManager.GetString("External1");
        m_Ext1TriggerSoftKey.SupplementalText = GetExt1TriggerSupplementalText();
        m_Ext1TriggerSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(Ext1TriggerSoftPanelInfo), this.ConstructorArgs);
        m_Ext1TriggerSoftKey.Position = 3;
        m_Ext1TriggerSoftKey.Visible = bExt1TriggerAvailable;
        m_Ext1TriggerSoftKey.HelpContext = 35204;
        Add(m_Ext1TriggerSoftKey);

        m_Ext2TriggerSoftKey = SoftKeyInfoFactory.CreateInstance(m_Ext2TriggerSoftKey);
        m_Ext2TriggerSoftKey.ButtonStyle = BranchStyle.Medium;
        m_Ext2TriggerSoftKey.LabelText1 = m_ResourceManager.GetString("External2");
        m_Ext2TriggerSoftKey.SupplementalText = GetExt2TriggerSupplementalText();
        m_Ext2TriggerSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(Ext2TriggerSoftPanelInfo), this.ConstructorArgs);
        m_Ext2TriggerSoftKey.Position = 4;
        m_Ext2TriggerSoftKey.Visible = bExt2TriggerAvailable;
        m_Ext2TriggerSoftKey.HelpContext = 35207;
        Add(m_Ext2TriggerSoftKey);

        // A second page is built only when trigger 3 or 4 exists. For example, flags false for 3
        // and true for 4 give a second page with key 3 hidden at position 0 and key 4 visible at
        // position 1. With both false, neither key is created and both fields stay null.
        if (bExt3TriggerAvailable || bExt4TriggerAvailable)
        {
            // Keys added after this break use positions 0 and 1 again, this time on the second
            // page.
            AddPageBreak();

            m_Ext3TriggerSoftKey = SoftKeyInfoFactory.CreateInstance(m_Ext3TriggerSoftKey);
            m_Ext3TriggerSoftKey.ButtonStyle = BranchStyle.Medium;
            m_Ext3TriggerSoftKey.LabelText1 = "External 3";
            m_Ext3TriggerSoftKey.SupplementalText = GetExt3TriggerSupplementalText();
            m_Ext3TriggerSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(Ext3TriggerSoftPanelInfo), this.ConstructorArgs);
            m_Ext3TriggerSoftKey.Position = 0;
            m_Ext3TriggerSoftKey.Visible = bExt3TriggerAvailable;
            m_Ext3TriggerSoftKey.HelpContext = 37046;
            Add(m_Ext3TriggerSoftKey);

            m_Ext4TriggerSoftKey = SoftKeyInfoFactory.CreateInstance(m_Ext4TriggerSoftKey);
            m_Ext4TriggerSoftKey.ButtonStyle = BranchStyle.Medium;
            m_Ext4TriggerSoftKey.LabelText1 = "External 4";
            m_Ext4TriggerSoftKey.SupplementalText = GetExt4TriggerSupplementalText();
            m_Ext4TriggerSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(Ext4TriggerSoftPanelInfo), this.ConstructorArgs);
            m_Ext4TriggerSoftKey.Position = 1;
            m_Ext4TriggerSoftKey.Visible = bExt4TriggerAvailable;
            m_Ext4TriggerSoftKey.HelpContext = 37049;
            Add(m_Ext4TriggerSoftKey);
        }

        Name = "InputTriggerSetupPanel";
        Title = m_ResourceManager.GetString("InputTriggerSetup");
        HelpContext = 35201;
    }

    /// <summary>
    /// Maps the holdoff type to [Below] or [Above]. Any other value leaves the empty string, which
    /// blanks the key's first supplemental line. The cast assumes the parameter holds a
    /// ListSequencerTrigHoldoffType value.
    /// </summary>
    private string GetTrigHoldoffTypeSupplementalText()
    {
        string instrTypeText = "";

        if ((ListSequencerTrigHoldoffType)m_trigHoldoffType.Value == ListSequencerTrigHoldoffType.Below)
        {
            instrTypeText = "[Below]";
        }
        else if ((ListSequencerTrigHoldoffType)m_trigHoldoffType.Value == ListSequencerTrigHoldoffType.Above)
        {
            instrTypeText = "[Above]";
        }

        return instrTypeText;
    }

    /// <summary>
    /// Gives [Off] when the state is false and [On] when it is true. The else-if always matches
    /// once reached, so the empty default is never returned.
    /// </summary>
    private string GetTrigHoldoffStateSupplementalText()
    {
        string instrTypeText = "";

        if (!m_trigHoldoffState.Value)
        {
            instrTypeText = "[Off]";
        }
        else if (m_trigHoldoffState.Value)
        {
            instrTypeText = "[On]";
        }

        return instrTypeText;
    }

    /// <summary>
    /// Only Slope.Negative gives [Neg], and Positive or any other value falls through to [Pos]. The
    /// video helper and the four external helpers below repeat this rule, each reading its own
    /// slope field.
    /// </summary>
    private string GetRFBurstTriggerSupplementalText()
    {
        string instrTypeText = "";

        if ((Slope)m_RFBurstTrigSlope.Value == Slope.Negative)
        {
            instrTypeText = "[Neg]";
        }
        else
        {
            instrTypeText = "[Pos]";
        }

        return instrTypeText;
    }

    private string GetVideoTriggerSupplementalText()
    {
        string instrTypeText = "";

        if ((Slope)m_VideoTrigSlope.Value == Slope.Negative)
        {
            instrTypeText = "[Neg]";
        }
        else
        {
            instrTypeText = "[Pos]";
        }

        return instrTypeText;
    }

    private string GetExt1TriggerSupplementalText()
    {
        string instrTypeText = "";

        if ((Slope)m_Ext1TrigSlope.Value == Slope.Negative)
        {
            instrTypeText = "[Neg]";
        }
        else
        {
            instrTypeText = "[Pos]";
        }

        return instrTypeText;
    }
    private string GetExt2TriggerSupplementalText()
    {
        string instrTypeText = "";

        if ((Slope)m_Ext2TrigSlope.Value == Slope.Negative)
        {
            instrTypeText = "[Neg]";
        }
        else
        {
            instrTypeText = "[Pos]";
        }

        return instrTypeText;
    }
    /// <summary>
    /// The result is used only where key 3 was created: inside the second-page block and in the
    /// null-guarded handler.
    /// </summary>
    private string GetExt3TriggerSupplementalText()
    {
        string instrTypeText = "";

        if ((Slope)m_Ext3TrigSlope.Value == Slope.Negative)
        {
            instrTypeText = "[Neg]";
        }
        else
        {
            instrTypeText = "[Pos]";
        }

        return instrTypeText;
    }
    private string GetExt4TriggerSupplementalText()
    {
        string instrTypeText = "";

        if ((Slope)m_Ext4TrigSlope.Value == Slope.Negative)
        {
            instrTypeText = "[Neg]";
        }
        else
        {
            instrTypeText = "[Pos]";
        }

        return instrTypeText;
    }

    /// <summary>
    /// Subscribes to the six slope parameters and the holdoff parameters so the branch-key texts
    /// follow changes made on the sub-panels or elsewhere.
    /// </summary>
    protected override void ConnectEvents()
    {
        // The base subscriptions run first, then eight are added. Holdoff type and holdoff state
        // share one handler because it rewrites both holdoff lines at once.
        base.ConnectEvents();

        m_RFBurstTrigSlope.AfterValueChanged += new EventHandler(UpdateRFBurstTriggerSlope);
        m_VideoTrigSlope.AfterValueChanged += new EventHandler(UpdateVideoTriggerSlope);
        m_Ext1TrigSlope.AfterValueChanged += new EventHandler(UpdateExt1TriggerSlope);
        m_Ext2TrigSlope.AfterValueChanged += new EventHandler(UpdateExt2TriggerSlope);
        m_Ext3TrigSlope.AfterValueChanged += new EventHandler(UpdateExt3TriggerSlope);
        m_Ext4TrigSlope.AfterValueChanged += new EventHandler(UpdateExt4TriggerSlope);
        m_trigHoldoffType.AfterValueChanged += new EventHandler(UpdateTrigHoldoff);
        m_trigHoldoffState.AfterValueChanged += new EventHandler(UpdateTrigHoldoff);
    }//*********************************************************************


    protected override void DisconnectEvents()
    {
        base.DisconnectEvents();

        // Removal with a newly built delegate works because C# delegate equality compares target
        // object and method. Each line therefore cancels the matching subscription in
        // ConnectEvents. A subscription added there without a removal here would keep the handler
        // firing for this panel.
        m_RFBurstTrigSlope.AfterValueChanged -= new EventHandler(UpdateRFBurstTriggerSlope);
        m_VideoTrigSlope.AfterValueChanged -= new EventHandler(UpdateVideoTriggerSlope);
        m_Ext1TrigSlope.AfterValueChanged -= new EventHandler(UpdateExt1TriggerSlope);
        m_Ext2TrigSlope.AfterValueChanged -= new EventHandler(UpdateExt2TriggerSlope);
        m_Ext3TrigSlope.AfterValueChanged -= new EventHandler(UpdateExt3TriggerSlope);
        m_Ext4TrigSlope.AfterValueChanged -= new EventHandler(UpdateExt4TriggerSlope);
        m_trigHoldoffType.AfterValueChanged -= new EventHandler(UpdateTrigHoldoff);
        m_trigHoldoffState.AfterValueChanged -= new EventHandler(UpdateTrigHoldoff);
    }//*********************************************************************

    /// <summary>
    /// Only the second text line is rewritten, matching where the slope was placed at construction.
    /// The first line keeps its fixed resource text.
    /// </summary>
    private void UpdateRFBurstTriggerSlope(object sender, EventArgs e)
    {
        m_RFBurstTriggerSoftKey.SupplementalText2 = GetRFBurstTriggerSupplementalText();
    }//*********************************************************************

    private void UpdateVideoTriggerSlope(object sender, EventArgs e)
    {
        m_VideoTriggerSoftKey.SupplementalText2 = GetVideoTriggerSupplementalText();
    }//*********************************************************************

    /// <summary>
    /// External keys show the slope on their first supplemental line. No null check is needed here,
    /// since keys 1 and 2 are always created, even when hidden.
    /// </summary>
    private void UpdateExt1TriggerSlope(object sender, EventArgs e)
    {
        m_Ext1TriggerSoftKey.SupplementalText = GetExt1TriggerSupplementalText();
    }//*********************************************************************

    private void UpdateExt2TriggerSlope(object sender, EventArgs e)
    {
        m_Ext2TriggerSoftKey.SupplementalText = GetExt2TriggerSupplementalText();
    }//*********************************************************************
    private void UpdateExt3TriggerSlope(object sender, EventArgs e)
    {
        // This key is created only when trigger 3 or 4 is available, while the handler is always
        // subscribed, so a missing key is skipped.
        if (m_Ext3TriggerSoftKey != null)
        {
            m_Ext3TriggerSoftKey.SupplementalText = GetExt3TriggerSupplementalText();
        }
    }
    /// <summary>
    /// This uses the same guard as trigger 3, because key 4 is absent when neither trigger 3 nor
    /// trigger 4 is available.
    /// </summary>
    private void UpdateExt4TriggerSlope(object sender, EventArgs e)
    {
        if (m_Ext4TriggerSoftKey != null)
        {
            m_Ext4TriggerSoftKey.SupplementalText = GetExt4TriggerSupplementalText();
        }
    }
    /// <summary>
    /// Either holdoff parameter changing refreshes both lines. For example, type Above with state
    /// true shows [Above] and [On].
    /// </summary>
    private void UpdateTrigHoldoff(object sender, EventArgs e)
    {
        m_TriggerHoldoffSoftKey.SupplementalText = GetTrigHoldoffTypeSupplementalText();
        m_TriggerHoldoffSoftKey.SupplementalText2 = GetTrigHoldoffStateSupplementalText();
    }
}
