/*
 * Builds a trigger-source softkey panel and keeps it in step with the instrument. The constructor
 * reads availability flags from the "PlatformDatabase" hashtable and fetches parameters from the
 * data dictionary. The protected virtual Add…Key methods each build one key whose BranchContext
 * names a setup panel type and a positional argument array; nothing in this class calls them
 * itself. AddEvents and ConnectEvents wire the handlers, which recompute each key's Enabled and
 * Visible state from the input port and measurement support. They also mirror the current trigger
 * source into the grouped Lxi and BasebandIQ keys. Keys that were never added stay null, so the
 * handlers that share them check for null first.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.Common;
using Agilent.SA.Data.Tables;
using Agilent.SA.Data;
using Agilent.SA.DataEditorControls;
using Agilent.SA.DataEditors;
using Agilent.SA.Display;
using Agilent.SA.FrameworkCore.FmtTrigger;
using Agilent.SA.FrameworkCore.FreqMaskTrigger;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasCore.PersistableConfigParameters;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.VSA.Steps.Interop;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.Measurements.Misc;
using System.Collections;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Holds the parameters, availability flags and softkey properties shared by the constructor,
    /// the Add…Key builders and the change handlers. All fields are protected, so derived panels
    /// read and reassign the same state.
    /// </summary>
    public class TriggerPanelBaseInfo : SoftPanelInfo
    {
        /// <summary>
        /// Comes from the system data service under "Input Port". Every enable and visibility
        /// decision casts its value to SignalInput.
        /// </summary>
        protected IEnumParameter m_inputPort;
        /// <summary>
        /// Taken from args[4] when the caller supplies one, otherwise from the dictionary entry
        /// "TriggerSource". BindLxi, the disabled-click handlers and UpdateFanOutButtons all read
        /// it.
        /// </summary>
        protected IEnumParameter m_triggerSource;
        protected IBooleanParameter m_enableTV;
        /// <summary>
        /// May be null when the dictionary has no "SupportedInputs" entry; UpdateBbiqActive treats
        /// null as BBIQ inactive.
        /// </summary>
        protected SupportedInputParameter m_supportedInput;
        /// <summary>
        /// Fetched only when TV triggering is enabled after the constructor's checks, so it stays
        /// null otherwise.
        /// </summary>
        protected IIntParameter m_tvLine;
        /// <summary>
        /// Fetched only when the PXI backplane trigger is available; otherwise null.
        /// </summary>
        protected IIntParameter m_pxiLine;
        /// <summary>
        /// A parameter created locally in BindLxi rather than taken from the dictionary. It holds
        /// Lan or Alarm and is kept equal to the main trigger source whenever that source is one of
        /// those two.
        /// </summary>
        protected IEnumParameter m_lxiTriggerSource;
        /// <summary>
        /// Read with SafeGetIfExists, so it may be absent. Changes to it and to
        /// m_externalSourceTrigger both rerun ExternalSourceState_ValueChanged.
        /// </summary>
        protected IEnumParameter m_externalSourceState;
        protected IEnumParameter m_externalSourceTrigger;
        /// <summary>
        /// The Enabled values of these flags are read once, when the external keys are built, and
        /// copied into their panel argument arrays.
        /// </summary>
        protected IBooleanParameter m_zeroSpanDelayCompExt1;
        protected IBooleanParameter m_zeroSpanDelayCompExt2;
        protected IBooleanParameter m_zeroSpanDelayCompExt3;
        protected IBooleanParameter m_zeroSpanDelayCompExt4;
        /// <summary>
        /// Frequency-mask trigger state. m_fmtAvail decides whether the Fmt and FmtEdit keys are
        /// shown and whether FmtEdit gets a branch panel at all.
        /// </summary>
        protected IBooleanParameter m_fmtAvail = null;
        protected IBooleanParameter m_fmtViewState = null;
        /// <summary>
        /// Stays null unless the dictionary contains "FmtTableEditorControl"; it is then passed to
        /// the FMT editor panel as is.
        /// </summary>
        protected TableEditorControl m_fmtTableEditorControl = null;
        protected IEnumParameter m_fmtMaskType = null;
        protected IListParameterArray m_fmtAbsFreqValues = null;
        protected IListParameterArray m_fmtAbsAmplValues = null;
        /// <summary>
        /// Not assigned anywhere in this class; the constructor stores args[5] in m_measView
        /// instead.
        /// </summary>
        protected MeasurementViewContainer m_measViewContainer = null;

        /// <summary>
        /// Copied from m_supportedInput.SupportsBBIQ in the constructor. It gates both AddBbiqKey
        /// and the BBIQ updates in the handlers.
        /// </summary>
        protected bool m_supportsBbiq = false;
        /// <summary>
        /// Recomputed by UpdateBbiqActive. UpdateFanOutButtons uses it to set the BasebandIQ key's
        /// final Enabled and Visible state.
        /// </summary>
        protected bool m_bbiqActive = false;
        /// <summary>
        /// Nothing in this class sets this to true. It is passed to the AutoHoldoff panel and
        /// decides whether OnHoldoffParam_ValueChanged picks its readback template by holdoff type.
        /// </summary>
        protected bool m_supportTriggerHoldoffType = false;
        protected bool m_isRfBurstRelAvailable = false;
        /// <summary>
        /// Availability flags read from the platform database with a default of false, so a missing
        /// entry hides the matching key. AddExternal1Key through AddProtocolFrameAlignedEventKey
        /// return early when their flag is false.
        /// </summary>
        protected bool m_trig2OutAvail = false;
        protected bool m_trig1Avail = false;
        protected bool m_trig3Avail = false;
        protected bool m_trig4Avail = false;
        protected bool m_RfBurstTriggerAvail = false;
        protected bool m_PeriodicTimerAvail = false;
        protected bool m_ProtocolEventAvail = false;
        protected bool m_ProtocolChanDetEventAvail = false;
        protected bool m_ProtocolFrameAlignedEventAvail = false;
        protected bool m_PxiBackplaneAvail = false;
        protected bool m_InternalAvail = false;

        /// <summary>
        /// Each softkey property is null until its Add method runs. Handlers such as
        /// OnTriggerSource_ValueChanged and UpdateFanOutButtons check for null before touching one.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo FreeRun { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Video { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Line { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Ext1 { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Ext2 { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Ext3 { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Ext4 { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo RfBurst { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo PeriodicTimer { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo ProtocolEvent { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo ProtocolChanDetEvent { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo ProtocolFrameAlignedEvent { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Lxi { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo BasebandIQ { get; set; }
        /// <summary>
        /// A plain branch key rather than a one-of-N selection: it opens the holdoff panel without
        /// naming a trigger source.
        /// </summary>
        protected IBranchSoftKeyInfo AutoHoldoff { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Tv { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Fmt { get; set; }
        protected IBranchSoftKeyInfo FmtEdit { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Pxi { get; set; }
        protected IOneOfNSelectionBranchSoftKeyInfo Internal { get; set; }

        /// <summary>
        /// Passes null args to the main constructor, so the trigger source comes from the
        /// dictionary and m_measView stays null.
        /// </summary>
        public TriggerPanelBaseInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// Read at the moment each key is built and passed as the "hasdelay" flag into the setup
        /// panels. A change only reaches keys built after it.
        /// </summary>
        protected bool m_isTrigDelayAvailable = true;
        /// <summary>
        /// The constructor sets this to false after BindLxi, so AddLxiKey creates a hidden key.
        /// Only OnInputPort_ValueChanged later sets Lxi.Visible, from LxiTriggerInContext.
        /// </summary>
        protected bool m_LxiVisible = true;
        protected string[] _holdoffParamKeys;
        /// <summary>
        /// Set from args[5] when it is present and not null.
        /// </summary>
        protected MeasurementViewContainer m_measView;

        /// <summary>
        /// args is positional: index 4 overrides the trigger-source parameter and index 5 supplies
        /// the view container. The constructor reads no lower indices itself. Field setup order
        /// matters: the input port, supported inputs and trigger source must exist before
        /// UpdateBbiqActive and BindLxi use them.
        /// </summary>
        public TriggerPanelBaseInfo (IDataDictionary data, object[] args) :
            base (data, args)
		{
		    // The input port comes from the instrument-wide system data service rather than from
		    // this measurement's data dictionary.
		    ISystemDataService systemData = InstrumentServiceProvider.GetService<ISystemDataService>();
            m_inputPort = (IEnumParameter)systemData["Input Port"];

            // Each availability lookup defaults to false. For example, a database without
            // "External3 Trigger Available" leaves m_trig3Avail false, and AddExternal3Key then
            // returns without creating Ext3.
            var platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_trig1Avail = platformDatabase.SafeGet("External1 Trigger Available", false);
            m_trig2OutAvail = platformDatabase.SafeGet("External2 Trigger Available", false);

            m_trig3Avail = platformDatabase.SafeGet("External3 Trigger Available",false);
            m_trig4Avail = platformDatabase.SafeGet("External4 Trigger Available",false);
            m_RfBurstTriggerAvail = platformDatabase.SafeGet("RFBurst Trigger Available", false);
            m_PeriodicTimerAvail = platformDatabase.SafeGet("Periodic Timer Available", false);
            m_ProtocolEventAvail = platformDatabase.SafeGet("Protocol Event Available", false);
            m_ProtocolChanDetEventAvail = platformDatabase.SafeGet("Protocol ChanDetection Event Available", false);
            m_ProtocolFrameAlignedEventAvail = platformDatabase.SafeGet("Protocol FrameAligned Event Available", false);
            m_PxiBackplaneAvail = platformDatabase.SafeGet("Pxi Backplane Trigger Available", false);
            m_InternalAvail = platformDatabase.SafeGet("Internal Trigger Available", false);

            // All three checks are needed. With a null args, fewer than five entries, or a null
            // fifth entry, the trigger source falls back to the "TriggerSource" dictionary entry.
            if (args != null && args.Length > 4 && args[4] != null)
		        m_triggerSource = (IEnumParameter)args[4];
		    else
		        m_triggerSource = _dataDictionary.SafeGet<IEnumParameter>("TriggerSource");

            // SafeGet can yield null here. The support flag is copied only when the parameter
            // exists, so m_supportsBbiq otherwise stays false.
            m_supportedInput = _dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");
            if (m_supportedInput != null)
                m_supportsBbiq = m_supportedInput.SupportsBBIQ;

            // Runs after m_inputPort and m_supportedInput are assigned, because it reads both.
            UpdateBbiqActive();
            
            // m_enableTV is a fresh BooleanParameter. It copies the value of "TV Trigger
            // Available" once, so later changes to that dictionary entry do not flow into it.
            m_enableTV = new BooleanParameter();
            m_enableTV.Value = _dataDictionary.SafeGet<IBooleanParameter>("TV Trigger Available").Value;

            // When the stepped-buckets limit applies, the periodic timer, internal trigger and TV
            // trigger are all forced off. Because this runs before the TV line lookup, m_tvLine
            // then stays null.
            if(InputOutputUtility.SteppedBucketsTriggerLimit(_dataDictionary))
            {
                m_PeriodicTimerAvail = false;
                m_InternalAvail = false;
                m_enableTV.Value = false;
            }

            // The TV line parameter is needed only for the Tv key's readback, so it is fetched
            // only when TV triggering survived the check above.
            if (m_enableTV.Value)
                m_tvLine = _dataDictionary.SafeGet<IIntParameter>("TV Trigger Line");

            // The PXI line parameter is likewise fetched only when the backplane trigger is
            // available, for the Pxi key's readback.
            if (m_PxiBackplaneAvail)
                m_pxiLine = _dataDictionary.SafeGet<IIntParameter>("Pxi Backplane Trigger Line");

            // These must be assigned before any external key is built, because AddExternal1Key and
            // the related methods dereference them to read Enabled.
            m_zeroSpanDelayCompExt1 = _dataDictionary.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp");
            m_zeroSpanDelayCompExt2 = _dataDictionary.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp");
            m_zeroSpanDelayCompExt3 = _dataDictionary.SafeGet<IBooleanParameter>("External3 Trigger Zero Span Delay Comp");
            m_zeroSpanDelayCompExt4 = _dataDictionary.SafeGet<IBooleanParameter>("External4 Trigger Zero Span Delay Comp");

            //Lxi control needs extra binding
            BindLxi();
            //and initial hidden
            m_LxiVisible = false;
            
            // BindLxi has already run at this point, after m_triggerSource was set, so
            // m_lxiTriggerSource now mirrors a Lan or Alarm source if one was active.
            m_externalSourceState = _dataDictionary.SafeGetIfExists<IEnumParameter>("SourceState");
            m_externalSourceTrigger = _dataDictionary.SafeGet<IEnumParameter>("SourceTriggerType");


            //fmt
            m_fmtAvail = _dataDictionary.SafeGet<IBooleanParameter>("Freq Mask Trigger Available");
            // Passed unchanged as the first argument of the FMT editor panel.
            m_fmtViewState = _dataDictionary.SafeGet<IBooleanParameter>("FmtViewState");
            
            // Checking Contains first leaves the field null instead of fetching a missing entry.
            if(_dataDictionary.Contains("FmtTableEditorControl"))
                m_fmtTableEditorControl = _dataDictionary.SafeGet<TableEditorControl>("FmtTableEditorControl");
                    
            // Its integer value serves as the index into m_fmtAbsFreqValues and m_fmtAbsAmplValues
            // in AddFmtEditorKey.
            m_fmtMaskType = _dataDictionary.SafeGet<IEnumParameter>("FmtMaskType");            
            m_fmtAbsFreqValues = _dataDictionary.SafeGet<IListParameterArray>("FmtAbsFreqValues");
            m_fmtAbsAmplValues = _dataDictionary.SafeGet<IListParameterArray>("FmtAbsAmplValues");

            // Uses the same guard pattern as index 4, one position further along.
            if (args != null && args.Length > 5 && args[5] != null)
                m_measView = (MeasurementViewContainer) args[5];
        }


        /// <summary>
        /// Free Run is an immediate-action key with no BranchContext: pressing it only selects
        /// TriggerSource.FreeRun. Position 0 places it first.
        /// </summary>
        protected virtual void AddFreeRunKey()
        {
            FreeRun = SoftKeyInfoFactory.CreateInstance(FreeRun);
            FreeRun.ButtonStyle = ImmediateActionStyle.Default;
            FreeRun.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.FreeRun));
            FreeRun.ButtonData = TriggerSource.FreeRun;
            FreeRun.Position = 0;
            FreeRun.UserEnabled = true;
            FreeRun.HelpContext = 3373;
            Add((ISoftKeyInfo) FreeRun);
        }

        /// <summary>
        /// Uses the standard video setup title; derived classes can call the overload to supply
        /// their own.
        /// </summary>
        protected virtual void AddVideoKey()
        {
            AddVideoKey(SoftpanelResources.VideoSetup);
        }

        /// <summary>
        /// The argument array is positional for TriggerSetupGenericPanelInfo: dictionary, title,
        /// four parameter names, the zero-span key (empty here), then flags. Inserting or
        /// reordering an entry shifts every later one.
        /// </summary>
        protected virtual void AddVideoKey(string videoPanelTitle)
        {
            Video = SoftKeyInfoFactory.CreateInstance(Video);
            Video.ButtonStyle =
                BranchStyle.PrimaryLabelSupplemental;
            Video.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.Video));
            // The supplemental line wraps the IF envelope resource in parentheses beneath the
            // primary label.
            Video.SetMultilineSupplemental("(" + SoftpanelResources.IFEnvelope + ")");

            Video.ButtonData = TriggerSource.Video;
            Video.Position = 1;
            Video.BranchContext =
                new SoftPanelActivationInfo(
                    typeof (TriggerSetupGenericPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        videoPanelTitle,
                        "Video Trigger Level",
                        "Video Trigger Slope",
                        "Video Trigger Delay",
                        "Video Trigger Delay State",
                        "", //svzero                        
                        true, //hasslope
                        true, //haslevel
                        true, //hasdelaystate
                        m_isTrigDelayAvailable,  // trigger delay
                        false, //disables trigger source
                        false // showeventinfo
                    });

            Video.UserEnabled = true;
            Video.HelpContext = 3374;
	        // Pressing the key while it is disabled posts only the generic KeyNotAvailable
	        // message, not an input-specific one.
	        Video.DisabledClick = OnVideoDisabledClick;
                                  
            Add(Video);            
        }

        /// <summary>
        /// Unlike Video, the Line panel has no slope or level. The two trailing flags turn on a
        /// secondary section holding the acquisitions-per-trigger and total-time parameters.
        /// </summary>
        protected virtual void AddLineKey()
        {
            Line = SoftKeyInfoFactory.CreateInstance(Line);
            Line.ButtonStyle = BranchStyle.Primary;
            Line.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.Line));
            Line.ButtonData = TriggerSource.Line;
            Line.Position = 2;
            Line.BranchContext =
                new SoftPanelActivationInfo(
                    typeof (TriggerSetupGenericPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        SoftpanelResources.LineSetup,
                        "Line Trigger Level",
                        "Line Trigger Slope",
                        "Line Trigger Delay",
                        "Line Trigger Delay State", 
                        "",//svzero
                        false, //hasslope
                        false, //haslevel                        
                        true, //hasdelaystate
                        m_isTrigDelayAvailable, //hasdelay
                        false, //disables trigger source
                        false, // showeventinfo
                        true, // adds a secondary param section                        
                        true, // now that the above is true, these are used to configure what is in that section
                        "LineTriggerAcqPerTrigger",
                        "LineTriggerTotalTime"
                    });

            Line.DisabledClick = OnLineDisabledClick;
            Line.UserEnabled = true;
            Line.HelpContext = 3379;
                    
            Add(Line);
        }

        /// <summary>
        /// Returns without creating a key when the platform lacks External 1, leaving Ext1 null.
        /// The zero-span Enabled flag is copied into the array at build time, so later changes do
        /// not alter an existing BranchContext.
        /// </summary>
        protected virtual void AddExternal1Key()
        {
            if (!m_trig1Avail)
                return;
            Ext1 = SoftKeyInfoFactory.CreateInstance(Ext1);
            Ext1.ButtonStyle = BranchStyle.Primary;
            Ext1.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.External1));
            Ext1.ButtonData = TriggerSource.External1;
            Ext1.Position = 3;
            Ext1.BranchContext =
                new SoftPanelActivationInfo(
                    typeof (TriggerSetupGenericPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        SoftpanelResources.Ext1Setup,
                        "External1 Trigger Level",
                        "External1 Trigger Slope",
                        "External1 Trigger Delay",
                        "External1 Trigger Delay State",
                        "External1 Trigger Zero Span Delay Comp", //svzero
                        true,  //hasslope
                        true, //haslevel
                        true, //hasdelaystate
                        m_isTrigDelayAvailable, //hasdelay
                        m_zeroSpanDelayCompExt1.Enabled, //showsvzero
                        m_zeroSpanDelayCompExt1.Enabled, // has svzero state
                        true, // false  => disables trigger source
                        true, // false  => showeventinfo
                        "External1TriggerAcqPerTrigger",
                        "External1TriggerTotalTime",
                    });

            // The handler posts a tracking-specific message or an input-based one, depending on
            // whether "SourceTrackingEnabled" exists.
            Ext1.DisabledClick = OnExt1DisabledClick;
            Ext1.HelpContext = 3382;
            Ext1.UserEnabled = true;
            Add(Ext1);
        }

        /// <summary>
        /// Follows the same pattern as External 1, gated by m_trig2OutAvail and placed at position
        /// 4 with the External 2 parameter names.
        /// </summary>
        protected virtual void AddExternal2Key()
        {
            if (!m_trig2OutAvail)
                return;
            Ext2 = SoftKeyInfoFactory.CreateInstance(Ext2);
            Ext2.ButtonStyle = BranchStyle.Primary;
            Ext2.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.External2));
            Ext2.ButtonData = TriggerSource.External2;
            Ext2.Position = 4;
            Ext2.BranchContext =
                new SoftPanelActivationInfo(
                    typeof (TriggerSetupGenericPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        SoftpanelResources.Ext2Setup,
                        "External2 Trigger Level",
                        "External2 Trigger Slope",
                        "External2 Trigger Delay",
                        "External2 Trigger Delay State",
                        "External2 Trigger Zero Span Delay Comp", //svzero
                        true,  //hasslope
                        true, //haslevel
                        true, //hasdelaystate
                        m_isTrigDelayAvailable, //hasdelay
                        m_zeroSpanDelayCompExt1.Enabled, //showsvzero
                        m_zeroSpanDelayCompExt1.Enabled, //has svzero state
                        true, // false  => disables use of trigger source
                        true, // false  => showeventinfo
                        "External2TriggerAcqPerTrigger",
                        "External2TriggerTotalTime",
                    });

            Ext2.DisabledClick = OnExt2DisabledClick;
            Ext2.HelpContext = 3386;
            Ext2.UserEnabled = true;
            Add(Ext2);
        }

        /// <summary>
        /// Gated by m_trig3Avail. It sets Enabled rather than UserEnabled and passes a shorter
        /// array than Ext1 and Ext2, with no trigger-source, event-info or secondary parameter
        /// entries.
        /// </summary>
        protected virtual void AddExternal3Key()
        {
            if (!m_trig3Avail)
                return;
            Ext3 = SoftKeyInfoFactory.CreateInstance(Ext3);
            Ext3.ButtonStyle = BranchStyle.Primary;
            Ext3.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.External3));
            Ext3.ButtonData = TriggerSource.External3;
            Ext3.Position = 0;
            Ext3.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(TriggerSetupGenericPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        SoftpanelResources.Ext3Setup,
                        "External3 Trigger Level",
                        "External3 Trigger Slope",
                        "External3 Trigger Delay",
                        "External3 Trigger Delay State",
                        "External3 Trigger Zero Span Delay Comp", //svzero
                        true,  //hasslope
                        true, //haslevel
                        true, //hasdelaystate
                        m_isTrigDelayAvailable, //hasdelay
                        m_zeroSpanDelayCompExt1.Enabled, //showsvzero
                        m_zeroSpanDelayCompExt1.Enabled, //has svzero state
                    });

            Ext3.DisabledClick = OnExt3DisabledClick;
            Ext3.HelpContext = 0;
            Ext3.Enabled = true;
            Add(Ext3);
        }

        /// <summary>
        /// Gated by m_trig4Avail and placed at position 1. Like Ext3, it sets Enabled and uses the
        /// shorter argument array.
        /// </summary>
        protected virtual void AddExternal4Key()
        {
            if (!m_trig4Avail)
                return;
            Ext4 = SoftKeyInfoFactory.CreateInstance(Ext4);
            Ext4.ButtonStyle = BranchStyle.Primary;
            Ext4.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.External4));
            Ext4.ButtonData = TriggerSource.External4;
            Ext4.Position = 1;
            Ext4.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(TriggerSetupGenericPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        SoftpanelResources.Ext3Setup,
                        "External4 Trigger Level",
                        "External4 Trigger Slope",
                        "External4 Trigger Delay",
                        "External4 Trigger Delay State",
                        "External4 Trigger Zero Span Delay Comp", //svzero
                        true,  //hasslope
                        true, //haslevel
                        true, //hasdelaystate
                        m_isTrigDelayAvailable, //hasdelay
                        m_zeroSpanDelayCompExt1.Enabled, //showsvzero
                        m_zeroSpanDelayCompExt1.Enabled, //has svzero state
                    });

            Ext4.DisabledClick = OnExt4DisabledClick;
            Ext4.HelpContext = 0;
            Ext4.Enabled = true;
            Add(Ext4);
        }

        /// <summary>
        /// Defaults the trigger-delay support to m_isTrigDelayAvailable as it stands when this is
        /// called.
        /// </summary>
        protected virtual void AddRfBurstKey(bool relLevelSupported)
        {
            AddRfBurstKey(relLevelSupported, m_isTrigDelayAvailable);
        }

        /// <summary>
        /// Returns early when the RF burst trigger is unavailable. The burst panel receives only
        /// three arguments: the dictionary, relative-level support and trigger-delay support.
        /// </summary>
        protected virtual void AddRfBurstKey(bool relLevelSupported, bool trigDelaySupported)
        {
            if (!m_RfBurstTriggerAvail)
                return;
            RfBurst = SoftKeyInfoFactory.CreateInstance(RfBurst);
            RfBurst.ButtonStyle =
                BranchStyle.PrimaryLabelSupplemental;
            RfBurst.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.RFBurst));
            RfBurst.SetMultilineSupplemental(
                "(" + SoftpanelResources.Wideband + ")");
            RfBurst.ButtonData = TriggerSource.RFBurst;
            RfBurst.Position = 5;
            RfBurst.BranchContext =
                new SoftPanelActivationInfo(typeof (TriggerSetupRfBurstPanelInfo), new object[] { _dataDictionary, relLevelSupported, trigDelaySupported });

            RfBurst.HelpContext = 3390;
	        RfBurst.DisabledClick = OnRfBurstDisabledClick;
            RfBurst.UserEnabled = true;
            Add(RfBurst);
        }

        protected virtual void AddPeriodicTimerKey()
        {
            if (!m_PeriodicTimerAvail)
                return;
            PeriodicTimer = SoftKeyInfoFactory.CreateInstance(PeriodicTimer);
            PeriodicTimer.ButtonStyle =
                BranchStyle.SecondaryLabelSecondarySupplemental;
            PeriodicTimer.SetMultilineLabels(
                SoftpanelResources.PeriodicTimer);
            PeriodicTimer.SetMultilineSupplemental(
                "(" + SoftpanelResources.FrameTrigger + ")");
            PeriodicTimer.ButtonData = TriggerSource.Periodic;
            PeriodicTimer.Position = 0;
            PeriodicTimer.BranchContext =
                new SoftPanelActivationInfo(typeof(TriggerPeriodicTimerPanelInfo), new object[]{ _dataDictionary, m_isTrigDelayAvailable, false });

            PeriodicTimer.UserEnabled = true;
            PeriodicTimer.HelpContext = 3397;
                    
            Add(PeriodicTimer);            
        }

        /// <summary>
        /// Enabled and Visible are computed once, when the key is built. Visible requires the input
        /// to support the source and the measurement support level to allow visibility; Enabled
        /// also requires that level to allow enabling. For example, a supported input with a
        /// visible-only level gives a shown but greyed key.
        /// </summary>
        protected virtual void AddProtocolEventKey()
        {
            if (!m_ProtocolEventAvail)
                return;
            ProtocolEvent = SoftKeyInfoFactory.CreateInstance(ProtocolEvent);
            ProtocolEvent.ButtonStyle = BranchStyle.Primary;
            ProtocolEvent.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.Protocol));
            ProtocolEvent.ButtonData = TriggerSource.Protocol;
            ProtocolEvent.Position = 4;
            ProtocolEvent.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(TriggerSetupEventPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        m_isTrigDelayAvailable,
                        4058,	// help context
                        "Protocol Event Delay",
                        "Protocol Event Delay State"
                    });
            ProtocolEvent.UserEnabled = true;
            ProtocolEvent.HelpContext = 4057;

            // The measurement support level is queried once and feeds both the visibility and the
            // enable decisions below.
            var measSupportLevel = TriggerUtils.MeasurementSupportsTriggerSource(_dataDictionary,
                                                                                     TriggerSource.Protocol);
            var inputSupportTrig = TriggerUtils.InputSupportsTriggerSource((SignalInput) m_inputPort.Value, TriggerSource.Protocol)
                                   && TriggerUtils.IsVisibleForMeasurement(measSupportLevel);
            
            ProtocolEvent.Enabled = TriggerUtils.IsEnabledForMeasurement(measSupportLevel) && inputSupportTrig;
            ProtocolEvent.Visible = inputSupportTrig;

            Add(ProtocolEvent);            
        }

        /// <summary>
        /// Follows the Protocol Event pattern at position 1, with the channel-detection delay
        /// parameter names and help contexts.
        /// </summary>
        protected virtual void AddProtocolChanDetEventKey()
        {
            if (!m_ProtocolChanDetEventAvail)
                return;
            ProtocolChanDetEvent = SoftKeyInfoFactory.CreateInstance(ProtocolChanDetEvent);
            ProtocolChanDetEvent.ButtonStyle = BranchStyle.Primary;
            ProtocolChanDetEvent.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.ProtocolChanDet));
            ProtocolChanDetEvent.ButtonData = TriggerSource.ProtocolChanDet;
            ProtocolChanDetEvent.Position = 1;
            ProtocolChanDetEvent.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(TriggerSetupEventPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        m_isTrigDelayAvailable,
                        4054,	// help context
                        "Protocol ChanDetection Event Delay",
                        "Protocol ChanDetection Event Delay State"
                    });
            ProtocolChanDetEvent.UserEnabled = true;
            ProtocolChanDetEvent.HelpContext = 4053;

            var measSupportLevel = TriggerUtils.MeasurementSupportsTriggerSource(_dataDictionary,
                                                                  TriggerSource.ProtocolChanDet);
            var inputSupportTrig = TriggerUtils.InputSupportsTriggerSource((SignalInput)m_inputPort.Value, TriggerSource.ProtocolChanDet)
                                   && TriggerUtils.IsVisibleForMeasurement(measSupportLevel);
            
            ProtocolChanDetEvent.Enabled = TriggerUtils.IsEnabledForMeasurement(measSupportLevel) && inputSupportTrig;
            ProtocolChanDetEvent.Visible = inputSupportTrig;

            Add(ProtocolChanDetEvent);
        }

        /// <summary>
        /// Follows the Protocol Event pattern at position 2, with the frame-aligned delay parameter
        /// names.
        /// </summary>
        protected virtual void AddProtocolFrameAlignedEventKey()
        {
            if (!m_ProtocolFrameAlignedEventAvail)
                return;
            ProtocolFrameAlignedEvent = SoftKeyInfoFactory.CreateInstance(ProtocolFrameAlignedEvent);
            ProtocolFrameAlignedEvent.ButtonStyle = BranchStyle.Primary;
            ProtocolFrameAlignedEvent.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.ProtocolFrameAligned));
            ProtocolFrameAlignedEvent.ButtonData = TriggerSource.ProtocolFrameAligned;
            ProtocolFrameAlignedEvent.Position = 2;
            ProtocolFrameAlignedEvent.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(TriggerSetupEventPanelInfo),
                    new object[]
                    {
                        _dataDictionary,
                        m_isTrigDelayAvailable,
                        4056,	// help context
                        "Protocol FrameAligned Event Delay",
                        "Protocol FrameAligned Event Delay State"
                    });
            ProtocolFrameAlignedEvent.UserEnabled = true;
            ProtocolFrameAlignedEvent.HelpContext = 4055;

            var measSupportLevel = TriggerUtils.MeasurementSupportsTriggerSource(_dataDictionary,
                                                                                 TriggerSource.ProtocolFrameAligned);
            var inputSupportTrig = TriggerUtils.InputSupportsTriggerSource((SignalInput)m_inputPort.Value, TriggerSource.ProtocolFrameAligned)
                                   && TriggerUtils.IsVisibleForMeasurement(measSupportLevel);

            ProtocolFrameAlignedEvent.Enabled = TriggerUtils.IsEnabledForMeasurement(measSupportLevel) && inputSupportTrig;
            ProtocolFrameAlignedEvent.Visible = inputSupportTrig;

            Add(ProtocolFrameAlignedEvent);
        }

        /// <summary>
        /// Built with no availability check. Visible comes from m_LxiVisible, which the constructor
        /// sets to false, and the LXI selection panel is opened without arguments. ButtonData
        /// starts as Lan and is later switched between Lan and Alarm.
        /// </summary>
        protected virtual void AddLxiKey()
        {
            Lxi = SoftKeyInfoFactory.CreateInstance(Lxi);
            Lxi.ButtonStyle =
                BranchStyle.PrimaryLabelSupplemental;
            Lxi.SetMultilineLabels(
                SoftpanelResources.LXITrigger);
            Lxi.SetMultilineSupplemental(
                EnumUtils.GetSoftkeyReadback(TriggerSource.Lan));
            Lxi.ButtonData = TriggerSource.Lan;
            Lxi.HelpContext = 3561;
            Lxi.Position = 1;
            Lxi.BranchContext =
                new SoftPanelActivationInfo(typeof (LxiSelectionPanelInfo));
            Lxi.UserEnabled = true;
            Lxi.Visible = m_LxiVisible;

            Add(Lxi);
        }

        /// <summary>
        /// Returns unless the supported-input parameter reports BBIQ support. ButtonData starts at
        /// the IF power burst source and is later updated to whichever BBIQ source is active.
        /// </summary>
        protected virtual void AddBbiqKey()
        {
            if (!m_supportsBbiq)
                return;
            BasebandIQ = SoftKeyInfoFactory.CreateInstance(BasebandIQ);
            BasebandIQ.ButtonStyle =
                BranchStyle.PrimaryLabelSupplemental;
            BasebandIQ.SetMultilineLabels(
                SoftpanelResources.BasebandIQ);
            BasebandIQ.SetMultilineSupplemental(
                EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqIFPowerBurst));
            BasebandIQ.ButtonData = TriggerSource.BbiqIFPowerBurst;
            BasebandIQ.BranchContext =
                new SoftPanelActivationInfo(typeof (BbiqTriggerPanelInfo));
            BasebandIQ.Position = 2;
            BasebandIQ.HelpContext = 29986;
            BasebandIQ.UserEnabled = true;

            Add(BasebandIQ);            
        }

        /// <summary>
        /// Has no ButtonData, so it does not take part in source selection. Position is assigned
        /// the same value twice.
        /// </summary>
        protected virtual void AddAutoHoldoffKey()
        {
            AutoHoldoff = SoftKeyInfoFactory.CreateInstance(AutoHoldoff);
            AutoHoldoff.ButtonStyle =
                BranchStyle.SecondaryLabelSecondarySupplemental;
            AutoHoldoff.SetMultilineLabels(
                SoftpanelResources.AutoHoldoff);
            AutoHoldoff.Position = 5;
            AutoHoldoff.BranchContext =
                new SoftPanelActivationInfo(typeof (AutoHoldoffPanelInfo),
                                            new object[] { _dataDictionary, m_supportTriggerHoldoffType });
            AutoHoldoff.Position = 5;
            AutoHoldoff.HelpContext = 29989;

            Add(AutoHoldoff);
        }

        /// <summary>
        /// Always added but visible only when m_enableTV is true. The readback line comes from
        /// TvLine_ValueChanged, and Enabled is kept in step with the Tv enum member by
        /// OnTvTrigger_EnabledChanged.
        /// </summary>
        protected virtual void AddTvKey()
        {
            Tv = SoftKeyInfoFactory.CreateInstance(Tv);
            Tv.ButtonStyle =
                BranchStyle.PrimaryLabelSupplemental;
            Tv.SetMultilineLabels(SoftpanelResources.TV);
            Tv.HelpContext = 3416;
            Tv.KeyState = SoftKeyStates.Enabled;
            Tv.Name = "m_tv";
            Tv.UserEnabled = true;
            Tv.ButtonData = TriggerSource.Tv;
            Tv.BranchContext =
                new SoftPanelActivationInfo(typeof (TvTriggerPanelInfo));
            Tv.Position = 3;
            Tv.Visible = false;
            
            if (m_enableTV.Value)
                Tv.Visible = true;

            Add(Tv);            
        }

        /// <summary>
        /// Visibility follows m_fmtAvail as read at build time. The setup panel is opened without
        /// arguments.
        /// </summary>
        protected virtual void AddFmtKey(MeasurementViewContainer theView)
        {
            Fmt = SoftKeyInfoFactory.CreateInstance(Fmt);
            Fmt.ButtonStyle = BranchStyle.Primary;
            Fmt.SetMultilineLabels(EnumUtils.GetSoftkeyLabel(TriggerSource.FreqMask));
            Fmt.ButtonData = TriggerSource.FreqMask;            
            Fmt.UserEnabled = true;
            Fmt.HelpContext = 51005;           
            Fmt.Position = 1;             
            Fmt.Visible = m_fmtAvail.Value;
            Fmt.BranchContext = new SoftPanelActivationInfo(typeof(FmtTriggerSetupPanelInfo));
            Add(Fmt);
        }

        /// <summary>
        /// The branch panel is attached only when FMT is available, so an unavailable FMT leaves a
        /// hidden key with no panel.
        /// </summary>
        protected virtual void AddFmtEditorKey(MeasurementViewContainer theView)
        {
            FmtEdit = SoftKeyInfoFactory.CreateInstance(FmtEdit);
            FmtEdit.ButtonStyle = BranchStyle.PrimaryLabelSupplemental;
            FmtEdit.SetMultilineLabels(SoftpanelResources.FMTEditor);            
            FmtEdit.HelpContext = 51044;
            FmtEdit.KeyState = SoftKeyStates.Enabled;
            FmtEdit.Name = "m_fmtEdit";
            FmtEdit.UserEnabled = true;            
            if (m_fmtAvail.Value)
            {
                // The mask type value picks the array element. For example, a mask type value of 1
                // reads the DisplayName of element 1 from both the frequency and amplitude arrays.
                FmtEdit.BranchContext =
                    new SoftPanelActivationInfo(typeof(FmtTriggerPanelInfo),
                                                m_fmtViewState,
                                                m_fmtTableEditorControl,
                                                m_fmtAbsFreqValues[(int) m_fmtMaskType.Value].DisplayName,
                                                m_fmtAbsAmplValues[(int)m_fmtMaskType.Value].DisplayName,
                                                SoftpanelResources.FMTSetup,
                                                theView);
            }
            FmtEdit.Position = 2;
            FmtEdit.Visible = m_fmtAvail.Value;
            Add(FmtEdit);
        }

        /// <summary>
        /// Added without checking m_PxiBackplaneAvail. It uses a PXI-specific panel whose array
        /// holds the line parameter name where the generic panels take a level name.
        /// </summary>
        protected virtual void AddPxiKey()
        {
            Pxi = SoftKeyInfoFactory.CreateInstance(Pxi);
            Pxi.ButtonStyle =
                BranchStyle.PrimaryLabelSupplemental;
            Pxi.SetMultilineLabels(
                EnumUtils.GetSoftkeyLabel(TriggerSource.Pxi));
            Pxi.ButtonData = TriggerSource.Pxi;
            Pxi.Position = 4;
            Pxi.BranchContext =
                new SoftPanelActivationInfo(typeof(PxiTriggerSetupPanelInfo),
                                            new object[]
                    {
                        _dataDictionary,                        
                        SoftpanelResources.PxiSetup,
                        "Pxi Backplane Trigger Line",
                        "Pxi Backplane Trigger Slope",
                        "Pxi Backplane Trigger Delay",
                        "Pxi Backplane Trigger Delay State",                        
                        true, //hasslope
                        true, //haslevel
                        m_isTrigDelayAvailable //hasdelaystate                        
                    });
            Pxi.DisabledClick = OnPxiDisabledClick;
            Pxi.UserEnabled = true;
            // The help context here is -1, where the other keys use positive values.
            Pxi.HelpContext = -1;

            Add(Pxi);
        }

        /// <summary>
        /// No availability flag is consulted here; m_InternalAvail is not read in this class. A
        /// null sits in the zero-span name slot, and both zero-span flags are false.
        /// </summary>
        protected virtual void AddInternalKey()
        {
            Internal = SoftKeyInfoFactory.CreateInstance(Internal);
            Internal.ButtonStyle = BranchStyle.Primary;
            Internal.SetMultilineLabels(EnumUtils.GetSoftkeyLabel(TriggerSource.Internal));
            Internal.ButtonData = TriggerSource.Internal;
            Internal.Position = 2;
            Internal.BranchContext = new SoftPanelActivationInfo(typeof(TriggerSetupGenericPanelInfo),
                                                             new object[]
                                                                {
                                                                    _dataDictionary,
                                                                    SoftpanelResources.InternalSetup,
                                                                    "Internal Trigger Level",
                                                                    "Internal Trigger Slope",
                                                                    "Internal Trigger Delay",
                                                                    "Internal Trigger Delay State",
                                                                    null,  //homEnabled,
                                                                    true, //hasslope
                                                                    true, //haslevel
                                                                    true, //hasdelaystate
                                                                    m_isTrigDelayAvailable, //hasdelay
                                                                    false, //showsvzero
                                                                    false // has svzero state
                                                                });
            Internal.DisabledClick = OnInternalDisabledClick;
            Internal.UserEnabled = true;
            Internal.HelpContext = 0;

            Add(Internal);            
        }

		/// <summary>
		/// Creates the LXI sub-selection parameter with Lan as both default and value. It copies
		/// the main trigger source only when that source is Lan or Alarm; for example, a FreeRun
		/// source leaves it at Lan.
		/// </summary>
		protected void BindLxi()
		{
		    m_lxiTriggerSource = new EnumParameter<TriggerSource>();
            m_lxiTriggerSource.DefaultValue = TriggerSource.Lan;
            m_lxiTriggerSource.Value = TriggerSource.Lan;

            // A null trigger-source parameter skips the copy, leaving Lan.
            if (m_triggerSource != null)
			{
				if ((TriggerSource)m_triggerSource.Value == TriggerSource.Lan || (TriggerSource)m_triggerSource.Value == TriggerSource.Alarm)
					m_lxiTriggerSource.Value = m_triggerSource.Value;
			}
		}

        /// <summary>
        /// Runs when the LXI sub-selection changes and copies the new value into Lxi.ButtonData. If
        /// the main trigger source is already Lan or Alarm, it re-checks the key and writes the
        /// sub-selection back to the main source. For example, main Lan with the sub-selection set
        /// to Alarm switches the main source to Alarm.
        /// </summary>
        private void LxiSourceChanged(object sender, EventArgs e)
        {
                if (m_lxiTriggerSource != null)
                {
                    Lxi.ButtonData = m_lxiTriggerSource.Value;

                if ((TriggerSource)m_triggerSource.Value == TriggerSource.Alarm || (TriggerSource)m_triggerSource.Value == TriggerSource.Lan)
                {
                    // we need to restore the keystate 
                    Lxi.KeyState = SoftKeyStates.Checked;
                    // make sure that our source remains correct
                    // in either direction, that we remain synced up
                    m_triggerSource.Value = m_lxiTriggerSource.Value;


                }
                // Chooses the supplemental readback from the sub-selection value.
                switch ((TriggerSource)m_lxiTriggerSource.Value)
                {
                    case TriggerSource.Alarm:
                        Lxi.SetMultilineSupplemental(
                               SoftpanelResources.Alarm);
                        break;
                    case TriggerSource.Lan:
                        Lxi.SetMultilineSupplemental(
                               SoftpanelResources.LANEvent);
                        break;
                    // Any value other than Alarm or Lan shows the Error resource.
                    default:
                        Lxi.SetMultilineSupplemental(
                               SoftpanelResources.Error);
                        break;
                };                
            }
        }

		/// <summary>
		/// Registers value-change handlers. One shared holdoff delegate serves five parameters, so
		/// a change to any of them rebuilds the whole AutoHoldoff readback. SourceState and
		/// SourceTriggerType share a single handler.
		/// </summary>
		protected virtual void AddEvents()
		{
            AddEventInfo(m_triggerSource, OnTriggerSource_ValueChanged, "AfterValueChanged", true);
            AddEventInfo(m_inputPort, OnInputPort_ValueChanged, "AfterValueChanged", true);
            // The periodic timer sync source is looked up directly in the dictionary, not through
            // a stored field.
            AddEventInfo(_dataDictionary["Periodic Timer Sync Source"], OnPeriodicTimerSyncSource_ValueChanged, "AfterValueChanged", true);

            var holdoffParamChanged = new EventHandler(OnHoldoffParam_ValueChanged);
            AddEventInfo(_dataDictionary["Automatic Trigger Time"], holdoffParamChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary["Automatic Trigger Time State"], holdoffParamChanged, "AfterValueChanged", false);
            AddEventInfo(_dataDictionary["Trigger Holdoff"], holdoffParamChanged, "AfterValueChanged", false);
            AddEventInfo(_dataDictionary["Trigger Holdoff State"], holdoffParamChanged, "AfterValueChanged", false);
            AddEventInfo(_dataDictionary["Trigger Holdoff Type"], holdoffParamChanged, "AfterValueChanged", false);

		    // This registration makes LXI sub-selection changes reach LxiSourceChanged.
		    AddEventInfo(m_lxiTriggerSource, LxiSourceChanged, "AfterValueChanged", true);
		    AddEventInfo(m_tvLine, TvLine_ValueChanged, "AfterValueChanged", true);
		    AddEventInfo(m_pxiLine, OnPxiLine_ValueChanged, "AfterValueChanged", true);
            AddEventInfo(m_externalSourceState, ExternalSourceState_ValueChanged, "AfterValueChanged", true);
            AddEventInfo(m_externalSourceTrigger, ExternalSourceState_ValueChanged, "AfterValueChanged", false);
		}

        /// <summary>
        /// Adds a subscription to the Tv enum member's EnabledChanged event on top of the base
        /// connections.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            var tvMembers = m_triggerSource.GetEnumMemberInfo(TriggerSource.Tv);
            tvMembers.EnabledChanged += OnTvTrigger_EnabledChanged;
        }

        /// <summary>
        /// Unsubscribes the Tv member before calling the base, the reverse of ConnectEvents, so the
        /// two stay paired.
        /// </summary>
        protected override void DisconnectEvents()
        {
            var tvMembers = m_triggerSource.GetEnumMemberInfo(TriggerSource.Tv);
            tvMembers.EnabledChanged -= OnTvTrigger_EnabledChanged;

            base.DisconnectEvents();
        }

        /// <summary>
        /// When "SourceTrackingEnabled" exists, this posts the External 1 member's
        /// DisabledErrorMessage only if tracking is on and the source trigger type is Ext1; any
        /// other state posts nothing. When the parameter is absent, it posts the input-based
        /// unavailable message instead.
        /// </summary>
        private void OnExt1DisabledClick(object sender, EventArgs e)
        {
            var tracking = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
		    if (tracking != null )
            {
                var triggerState = _dataDictionary.SafeGet<IEnumParameter>("SourceTriggerType").Value;
		        if (tracking.Value && (ExternalSourceTrigger)triggerState == ExternalSourceTrigger.Ext1)
            {
                var f = m_triggerSource.GetEnumMemberInfo(TriggerSource.External1);
                var message = InstrumentServiceProvider.GetService<IMessageService>();
                message.PostAdvisoryMsg(f.DisabledErrorMessage);
            }
            }
		    else
		        PostDisabledDueToInputMsg(TriggerSource.External1, (SignalInput) m_inputPort.Value);

            return;
        }

        /// <summary>
        /// Same decision as External 1, but matching ExternalSourceTrigger.Ext2 and using the
        /// External 2 member's message.
        /// </summary>
        private void OnExt2DisabledClick(object sender, EventArgs e)
        {
            var tracking = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
		    if (tracking != null )
            {
                var triggerState = _dataDictionary.SafeGet<IEnumParameter>("SourceTriggerType").Value;
                if (tracking.Value && (ExternalSourceTrigger)triggerState == ExternalSourceTrigger.Ext2)
            {
                var f = m_triggerSource.GetEnumMemberInfo(TriggerSource.External2);
                var message = InstrumentServiceProvider.GetService<IMessageService>();
                message.PostAdvisoryMsg(f.DisabledErrorMessage);
            }
            }
		    else
		        PostDisabledDueToInputMsg(TriggerSource.External2, (SignalInput) m_inputPort.Value);
            
        }

        /// <summary>
        /// Same decision as External 1, but matching Ext3 and using the External 3 member's
        /// message.
        /// </summary>
        private void OnExt3DisabledClick(object sender, EventArgs e)
        {
            var tracking = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            if (tracking != null)
            {
                var triggerState = _dataDictionary.SafeGet<IEnumParameter>("SourceTriggerType").Value;
                if (tracking.Value && (ExternalSourceTrigger)triggerState == ExternalSourceTrigger.Ext3)
                {
                    var f = m_triggerSource.GetEnumMemberInfo(TriggerSource.External3);
                    var message = InstrumentServiceProvider.GetService<IMessageService>();
                    message.PostAdvisoryMsg(f.DisabledErrorMessage);
                }
            }
            else
                PostDisabledDueToInputMsg(TriggerSource.External3, (SignalInput)m_inputPort.Value);

        }

        /// <summary>
        /// Same decision as External 1, but matching Ext4 and using the External 4 member's
        /// message.
        /// </summary>
        private void OnExt4DisabledClick(object sender, EventArgs e)
        {
            var tracking = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            if (tracking != null)
            {
                var triggerState = _dataDictionary.SafeGet<IEnumParameter>("SourceTriggerType").Value;
                if (tracking.Value && (ExternalSourceTrigger)triggerState == ExternalSourceTrigger.Ext4)
                {
                    var f = m_triggerSource.GetEnumMemberInfo(TriggerSource.External4);
                    var message = InstrumentServiceProvider.GetService<IMessageService>();
                    message.PostAdvisoryMsg(f.DisabledErrorMessage);
                }
            }
            else
                PostDisabledDueToInputMsg(TriggerSource.External4, (SignalInput)m_inputPort.Value);

        }

        /// <summary>
        /// Mirrors the Tv enum member's Enabled flag onto the Tv key. It does nothing if the key
        /// was never built.
        /// </summary>
        private void OnTvTrigger_EnabledChanged(object sender, EventArgs e)
        {
            // update softkey enabled state when member enabled state changes
            var memberInfo = m_triggerSource.GetEnumMemberInfo(TriggerSource.Tv);
            if (Tv != null)
                Tv.Enabled = memberInfo.Enabled;
        }
        /// <summary>
        /// The Line key can be disabled only for input reasons here, so it always posts the
        /// input-based message.
        /// </summary>
        private void OnLineDisabledClick(object sender, EventArgs e)
        {
            var input = (SignalInput)m_inputPort.Value;
            PostDisabledDueToInputMsg(TriggerSource.Line, input);
        }

        /// <summary>
        /// Posts the input-based message for the RF burst source; it is virtual so derived panels
        /// can replace the message.
        /// </summary>
        protected virtual void OnRfBurstDisabledClick(object sender, EventArgs e)
        {
            var input = (SignalInput)m_inputPort.Value;
            PostDisabledDueToInputMsg(TriggerSource.RFBurst, input);
        }

        /// <summary>
        /// Posts the generic not-available advisory through the instrument message service.
        /// </summary>
        protected virtual void OnVideoDisabledClick(object sender, EventArgs e)
        {
            var messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostAdvisoryMsg(CommonResources.KeyNotAvailable);
        }

        /// <summary>
        /// Uses the same tracking check as the external keys, matching ExternalSourceTrigger.Pxi.
        /// The early return only ends the tracking branch.
        /// </summary>
        private void OnPxiDisabledClick(object sender, EventArgs e)
        {
            var tracking = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            if (tracking != null)
            {
                var triggerState = _dataDictionary.SafeGet<IEnumParameter>("SourceTriggerType").Value;
                if (tracking.Value && (ExternalSourceTrigger)triggerState == ExternalSourceTrigger.Pxi)
                {
                    var f = m_triggerSource.GetEnumMemberInfo(TriggerSource.Pxi);
                    var message = InstrumentServiceProvider.GetService<IMessageService>();
                    message.PostAdvisoryMsg(f.DisabledErrorMessage);
                
                    return;
                }
            }
            else
                PostDisabledDueToInputMsg(TriggerSource.Pxi, (SignalInput)m_inputPort.Value);
        }

        /// <summary>
        /// Virtual, and posts the input-based message for the internal source.
        /// </summary>
        protected virtual void OnInternalDisabledClick(object sender, EventArgs e)
        {
            var input = (SignalInput)m_inputPort.Value;
            PostDisabledDueToInputMsg(TriggerSource.Internal, input);
        }

        /// <summary>
        /// The message text is built from both the trigger source and the input. For example, Line
        /// with the current port yields the formatted "not available with this input" advisory.
        /// </summary>
        protected virtual void PostDisabledDueToInputMsg(TriggerSource ts, SignalInput si)
        {
            var message = InstrumentServiceProvider.GetService<IMessageService>();
            message.PostAdvisoryMsg(TriggerUtils.FormatTriggerNotAvailableWithInputMsg(ts, si));
        }

        /// <summary>
        /// Called after the main trigger source changes. Any of the six BBIQ sources updates the
        /// BasebandIQ key's readback and ButtonData, while other sources leave that key as it is. A
        /// Lan or Alarm source is then copied into the LXI sub-selection.
        /// </summary>
        protected virtual void OnTriggerSource_ValueChanged(object sender, EventArgs e)
		{
            var param = (IEnumParameter) sender;

            if (m_supportsBbiq && BasebandIQ != null)
		    {
		        switch ((TriggerSource) param.Value)
		        {
                    case TriggerSource.BbiqMagRef:
                    case TriggerSource.BbiqMagMeasOk:
                    case TriggerSource.BbiqMagProcessOk:
                    case TriggerSource.BbiqPhProcessOk:
                    case TriggerSource.BbiqAcqDone:
                    case TriggerSource.BbiqIFPowerBurst:
                        {
                            BasebandIQ.SetMultilineSupplemental(
                                EnumUtils.GetSoftkeyReadback((TriggerSource) param.Value));
                            BasebandIQ.ButtonData = param.Value;
                            break;
                        }
		        }
		    }
            
            // if a LAN or Alarm source, make sure to update LXI state
            if ((TriggerSource) param.Value == TriggerSource.Lan || (TriggerSource) param.Value == TriggerSource.Alarm)
			{
                // This is the parameter LxiSourceChanged is registered on, so the LXI key's
                // readback follows.
                m_lxiTriggerSource.Value = param.Value;
			}
		}
    
		/// <summary>
		/// Reruns the enable and visibility rule for every source key against the new port, with
		/// null keys skipped inside SetTrigSourceKeyState. It then handles the BBIQ, Lxi and
		/// periodic timer keys and finally syncs the grouped keys.
		/// </summary>
		protected virtual void OnInputPort_ValueChanged(object sender, EventArgs e )
        {       
		    var port = (SignalInput) m_inputPort.Value;
            SetTrigSourceKeyState(Video, TriggerSource.Video, _dataDictionary, port);
            SetTrigSourceKeyState(Line, TriggerSource.Line, _dataDictionary, port);
            SetTrigSourceKeyState(Ext1, TriggerSource.External1, _dataDictionary, port);
            SetTrigSourceKeyState(Ext2, TriggerSource.External2, _dataDictionary, port);
            SetTrigSourceKeyState(Ext3, TriggerSource.External3, _dataDictionary, port);
            SetTrigSourceKeyState(Ext4, TriggerSource.External4, _dataDictionary, port);
            SetTrigSourceKeyState(RfBurst, TriggerSource.RFBurst, _dataDictionary, port);
		    SetTrigSourceKeyState(PeriodicTimer, TriggerSource.Periodic, _dataDictionary, port);
            SetTrigSourceKeyState(Pxi, TriggerSource.Pxi, _dataDictionary, port);
            SetTrigSourceKeyState(Internal, TriggerSource.Internal, _dataDictionary, port);

            if (m_supportsBbiq && BasebandIQ != null)
			{
                // True only when the port is Auxiliary. UpdateFanOutButtons at the end of this
                // method overwrites the BasebandIQ state again from m_bbiqActive.
                bool option56Licensed = (port == SignalInput.Auxiliary);

                BasebandIQ.Enabled = option56Licensed;
                BasebandIQ.Visible = option56Licensed;
			}

            // lxi
            bool inContext = LxiTriggerInContext(port);

            if (Lxi != null)
            {
                Lxi.Enabled = MeasSupportsLxiTrigger() && inContext;
                Lxi.Visible = inContext;
            }

            // platform port switching
            var platformData = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

		    // A missing entry counts as not installed, the same as in the constructor, which
		    // reads it with a default of false.
		    var secondSourceAvail = platformData.SafeGet("External2 Trigger Available", false);

            //Periodic Timer
            var measSupportLevel = TriggerUtils.MeasurementSupportsTriggerSource(_dataDictionary, TriggerSource.Periodic);
            // Reuses inContext and applies the same rule as SetTrigSourceKeyState to the periodic
            // timer key.
            inContext = TriggerUtils.InputSupportsTriggerSource((SignalInput)m_inputPort.Value, TriggerSource.Periodic)
                        && TriggerUtils.IsVisibleForMeasurement(measSupportLevel);
            if (PeriodicTimer != null)
            {
                PeriodicTimer.Enabled = TriggerUtils.IsEnabledForMeasurement(measSupportLevel) && inContext;
                PeriodicTimer.Visible = inContext;
            }


            UpdateFanOutButtons();
		}

        /// <summary>
        /// Copies the current trigger source onto whichever grouped key covers it: Lxi for Lan and
        /// Alarm, BasebandIQ for the six BBIQ sources. Other sources leave both keys unchanged. It
        /// then refreshes the BBIQ key's state unless that key was never built.
        /// </summary>
        private void UpdateFanOutButtons()
        {
            // set the lxi source to match the actual trigger source
            switch ((TriggerSource) m_triggerSource.Value)
            {
                case TriggerSource.Alarm:
                    if (Lxi != null)
                    {
                        Lxi.ButtonData = TriggerSource.Alarm;
                        Lxi.SetMultilineSupplemental(
                             EnumUtils.GetSoftkeyReadback(TriggerSource.Alarm));
                    }
                    break;
                case TriggerSource.Lan:
                    if (Lxi != null)
                    {
                        Lxi.ButtonData = TriggerSource.Lan;
                        Lxi.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.Lan));
                    }
                    break;
                case TriggerSource.BbiqMagRef:
                    if (BasebandIQ != null)
                    {
                        BasebandIQ.ButtonData = TriggerSource.BbiqMagRef;
                        BasebandIQ.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqMagRef));
                    }
                    break;
                case TriggerSource.BbiqMagMeasOk:
                    if (BasebandIQ != null)
                    {
                        BasebandIQ.ButtonData = TriggerSource.BbiqMagMeasOk;
                        BasebandIQ.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqMagMeasOk));
                    }
                    break;
                case TriggerSource.BbiqMagProcessOk:
                    if (BasebandIQ != null)
                    {
                        BasebandIQ.ButtonData = TriggerSource.BbiqMagProcessOk;
                        BasebandIQ.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqMagProcessOk));
                    }
                    break;
                case TriggerSource.BbiqPhProcessOk:
                    if (BasebandIQ != null)
                    {
                        BasebandIQ.ButtonData = TriggerSource.BbiqPhProcessOk;
                        BasebandIQ.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqPhProcessOk));
                    }
                    break;
                case TriggerSource.BbiqAcqDone:
                    if (BasebandIQ != null)
                    {
                        BasebandIQ.ButtonData = TriggerSource.BbiqAcqDone;
                        BasebandIQ.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqAcqDone));
                    }
                    break;
                case TriggerSource.BbiqIFPowerBurst:
                    if (BasebandIQ != null)
                    {
                        BasebandIQ.ButtonData = TriggerSource.BbiqIFPowerBurst;
                        BasebandIQ.SetMultilineSupplemental(
                                 EnumUtils.GetSoftkeyReadback(TriggerSource.BbiqIFPowerBurst));
                    }
                    break;
            }

            // Returning here skips UpdateBbiqActive, so m_bbiqActive keeps its previous value when
            // no BBIQ key exists.
            if (BasebandIQ == null)
                return;
            // check the bbiq key
            UpdateBbiqActive();
            if (BasebandIQ != null)
            {
                BasebandIQ.Enabled = m_bbiqActive;
                BasebandIQ.Visible = m_bbiqActive;
            }
        }

        /// <summary>
        /// Traced cases: a null supported-input parameter gives false, a parameter reporting no
        /// BBIQ support gives true, and otherwise the result is true only when the port is
        /// Auxiliary.
        /// </summary>
        protected void UpdateBbiqActive()
        {
            if(m_supportedInput == null)
            {
                m_bbiqActive = false;
                return;
            }

            if (!m_supportedInput.SupportsBBIQ)
            {
                m_bbiqActive = true;
                return;
            }

            // otherwise, only show it if the input port is BBIQ
            var port = (SignalInput)m_inputPort.Value;
            if (port == SignalInput.Auxiliary)
                m_bbiqActive = true;
            else
                m_bbiqActive = false;
        }

        /// <summary>
        /// Base hook that reports the LXI trigger as out of context for every input; derived panels
        /// override it.
        /// </summary>
        protected virtual bool LxiTriggerInContext(SignalInput inputPort)
        {
            return false;
        }

        /// <summary>
        /// Base hook that reports the measurement as not supporting the LXI trigger; derived panels
        /// override it.
        /// </summary>
        protected virtual bool MeasSupportsLxiTrigger()
        {
            return false;
        }
        
        /// <summary>
        /// Shared rule: Visible needs input support and a visible measurement level, and Enabled
        /// additionally needs an enabled level. An unsupported input therefore hides and disables
        /// the key whatever the measurement allows. A null key is ignored.
        /// </summary>
        internal static void SetTrigSourceKeyState(
            ISoftKeyInfo key, TriggerSource trigSource,
            IDataDictionary data, SignalInput input)
        {
            if (key == null)
                return;
            var measSupportLevel = TriggerUtils.MeasurementSupportsTriggerSource(data, trigSource);
            var inputSupportTrig = TriggerUtils.InputSupportsTriggerSource(input, trigSource)
                                   && TriggerUtils.IsVisibleForMeasurement(measSupportLevel);

            key.Enabled = TriggerUtils.IsEnabledForMeasurement(measSupportLevel) && inputSupportTrig;
            key.Visible = inputSupportTrig;
        }

        /// <summary>
        /// Writes the sync source readback in brackets into the periodic timer's second
        /// supplemental line, taking the value from the sender. It does nothing when the key is
        /// absent.
        /// </summary>
        protected void OnPeriodicTimerSyncSource_ValueChanged(object sender, EventArgs e)
        {
            if (PeriodicTimer == null)
                return;
            
            PeriodicTimer.SupplementalText2 = "[" + string.Format(SoftpanelResources.SyncValue, EnumUtils.GetSoftkeyReadback((Enum)((IEnumParameter)sender).Value)) + "]";
        }

        /// <summary>
        /// Rebuilds the whole AutoHoldoff readback from five parameters. The first slot is the
        /// automatic trigger time, or Off. The second slot is the holdoff time, or Off when holdoff
        /// is off. For example, with both states off the text becomes the Normal template filled
        /// with Off and Off, in brackets.
        /// </summary>
        protected void OnHoldoffParam_ValueChanged(object sender, EventArgs e)
        {
            if (AutoHoldoff == null)
                return;

            string trigTimeStr = null;

            if (_dataDictionary.SafeGet<IBooleanParameter>("Automatic Trigger Time State").Value)
            {
                trigTimeStr = _dataDictionary.SafeGet<ITimeParameter>("Automatic Trigger Time").FormattedValue;
            }
            else
            {
                trigTimeStr = SoftpanelResources.Off;
            }

            if (_dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value)
            {
                var param = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
                // The holdoff type selects the template only when m_supportTriggerHoldoffType is
                // true. A type outside the three cases leaves the text unchanged.
                if (m_supportTriggerHoldoffType)
                {
                    switch ((TriggerHoldoffType)_dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type").Value)
                    {
                        case TriggerHoldoffType.Above:
                            AutoHoldoff.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.AutoHoldoffAbove, trigTimeStr, param.FormattedValue) + "]");
                            break;
                        case TriggerHoldoffType.Below:
                            AutoHoldoff.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.AutoHoldoffBelow, trigTimeStr, param.FormattedValue) + "]");
                            break;
                        case TriggerHoldoffType.Normal:
                            AutoHoldoff.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.AutoHoldoffNormal, trigTimeStr, param.FormattedValue) + "]");
                            break;
                    }
                }
                else
                {
                    AutoHoldoff.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.AutoHoldoffNormal, trigTimeStr, param.FormattedValue) + "]");
                }
            }
            else
            {
                AutoHoldoff.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.AutoHoldoffNormal, trigTimeStr, SoftpanelResources.Off) + "]");
            }
        }

		/// <summary>
		/// Formats the TV line number into the Tv key's bracketed readback.
		/// </summary>
		private void TvLine_ValueChanged(object sender, EventArgs e)
		{
			Tv.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.LineValue, m_tvLine.Value.ToString()) + "]");
		}

		/// <summary>
		/// Formats the PXI line value into the Pxi key's bracketed readback.
		/// </summary>
		private void OnPxiLine_ValueChanged(object sender, EventArgs e)
		{
			Pxi.SetMultilineSupplemental("[" + string.Format(SoftpanelResources.PXiTriggerValue, m_pxiLine.Value) + "]");
		}

        /// <summary>
        /// A change to the external source state or trigger type reruns the shared enable rule. It
        /// covers only the external and PXI keys whose platform flag is set.
        /// </summary>
        protected void ExternalSourceState_ValueChanged(object sender, EventArgs e)
        {
            var port = (SignalInput)m_inputPort.Value;

            if (m_trig1Avail)
                SetTrigSourceKeyState(Ext1, TriggerSource.External1, _dataDictionary, port);

            if (m_trig2OutAvail)
                SetTrigSourceKeyState(Ext2, TriggerSource.External2, _dataDictionary, port);

            if (m_trig3Avail)
                SetTrigSourceKeyState(Ext3, TriggerSource.External3, _dataDictionary, port);

            if (m_trig4Avail)
                SetTrigSourceKeyState(Ext4, TriggerSource.External4, _dataDictionary, port);

            if (m_PxiBackplaneAvail)
                SetTrigSourceKeyState(Pxi, TriggerSource.Pxi, _dataDictionary, port);
        }
	}
}
