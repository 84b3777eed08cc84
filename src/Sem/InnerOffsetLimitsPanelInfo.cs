/*
 * Builds the SEM inner-offset limits soft panel by specializing OffsetLimitsPanelInfoBase. The
 * inherited helpers create the common offset keys, and this class overrides every dictionary key
 * name with an "InnerOffset" variant so those keys find inner-offset parameters. InitializePanel
 * lays the keys out over three pages and adds two cumulate-mask keys that only this panel has. The
 * BS and MS context overrides call the base version, then rebind the cumulate-mask keys to element
 * 0 or 1 of their parameter arrays. The args constructor stores the SemMeasurement before
 * building, because the limits branch key hands that measurement to its sub-panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Diagnostics;

namespace Agilent.SA.Measurements.Sem
{
    public class InnerOffsetLimitsPanelInfo : OffsetLimitsPanelInfoBase
    {
        /// <summary>
        /// These two keys are created during InitializePanel, but their parameters are assigned
        /// only in UpdateContextInner.
        /// </summary>
        private IRotarySoftKeyInfo _cumulateMaskEnable;
        private IActiveFunctionSoftKeyInfo _cumulativeMaskStopFreq;

        #region Constructors and Private Methods

        public InnerOffsetLimitsPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // Any exception while building is only written to the trace, so construction still
            // succeeds and leaves a partly built panel.
            try
            {
                InitializePanel();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

        public InnerOffsetLimitsPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // Runs before InitializePanel so that AddLimitsBranchKey captures the measurement
            // passed in args.
            ExtractArgs(args);
            try
            {
                InitializePanel();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

        private void ExtractArgs(object[] args)
        {
            // Only args[0] is read. If args is null or empty, or args[0] is not a SemMeasurement,
            // _semMeas keeps its earlier value.
            if (args != null && args.Length > 0)
            {
                SemMeasurement semMeasurement = args[0] as SemMeasurement;
                if (semMeasurement != null)
                {
                    _semMeas = semMeasurement;
                }
            }
        }

        private void InitializePanel()
        {
            Name = "OffsetLimitsPanel";
            Title = SoftpanelResources.OffsetLimitsTitle;
            HelpContext = 9091;

            // First page: offset selection, start and stop frequency, sweep time, sweep type and
            // side. Each helper receives its own help context.
            AddOffsetKey(9092);
            AddOffsetStartFreqKey(9093);
            AddOffsetStopFreqKey(9094);
            AddOffsetSweepTimeKey(9095);
            AddOffsetSweepTypeKey(9113);
            AddOffsetSideKey(9096);

            AddPageBreak();

            // Puts the _offset key created by AddOffsetKey at the head of the second page.
            Add(_offset);
            AddOffsetResBWKey(9097);
            AddOffsetMeasBWKey(9098);
            AddOffsetVbwKey(9099);
            AddOffsetVbwRbwRatioKey(9100);
            AddLimitsBranchKey(9101);

            AddPageBreak();

            // Third page: the frequency-definition menu and the two cumulate-mask keys.
            // AddEventInfos runs last, after every key exists.
            AddOffsetFreqDefineKey(9107);
            AddCumulateMaskEnable();
            AddCumulativeMaskRange();
            AddEventInfos();
        }
        #endregion

        protected override void AddOffsetKey(int helpContext)
        {
            base.AddOffsetKey(helpContext);
            // Sends the key to OffsetPanelInfo with the dictionary, help context 9092 and the
            // inner offset-selection key name, so that panel works on the inner offsets.
            _offset.BranchContext = new SoftPanelActivationInfo(typeof(OffsetPanelInfo), new object[] { _dataDictionary, 9092, OffsetSelectionKey });
            _offset.LabelText1 = "Select";
            _offset.LabelText2 = "Inner Offset";
            _offset.HelpContext = helpContext;
        }

        protected override void AddLimitsBranchKey(int helpContext)
        {
            base.AddLimitsBranchKey(helpContext);
            // The sub-panel receives whatever _semMeas holds when this runs. With the one-argument
            // constructor, that is only what the base class left in the field.
            _limitsBranchKey.BranchContext =
                    new SoftPanelActivationInfo(typeof(InnerOffsetLimitsKeyPanelInfo), new object[] { _semMeas });
        }

        protected override void AddOffsetFreqDefineKey(int helpContext)
        {
            // Does not call the base version. It builds its own one-of-N menu that lists the six
            // inner-offset definition types.
            _offsetFreqDefine = SoftKeyInfoFactory.CreateInstance(_offsetFreqDefine);
            _offsetFreqDefine.ButtonStyle = OneOfNBranchStyle.Small;
            _offsetFreqDefine.SetMultilineLabels(SoftpanelResources.OffsetFreqDefine);
            _offsetFreqDefine.HelpContext = helpContext;
            _offsetFreqDefine.Enabled = true;
            _offsetFreqDefine.KeyState = SoftKeyStates.StaticEnabled;
            var menu = new OneOfNMenuInfo
            {
                HelpContext = helpContext,
                Title = SoftpanelResources.OffsetDefineTitle,
                StateObject = OffsetFreqDefine[RadioDeviceIndex.Value],
            };
            menu.Add(InnerOffsetFreqDefineType.CarrierCenterToMeasBWCenter, SoftpanelResources.CarrierCenterToMeasBWCenter,
                     null, null, helpContext);
            menu.Add(InnerOffsetFreqDefineType.CarrierCenterToMeasBWEdge, SoftpanelResources.CarrierCenterToMeasBWEdge,
                     null, null, helpContext);
            menu.Add(InnerOffsetFreqDefineType.CarrierEdgeToMeasBWCenter, SoftpanelResources.CarrierEdgeToMeasBWCenter,
                     null, null, helpContext);
            menu.Add(InnerOffsetFreqDefineType.CarrierEdgeToMeasBWEdge, SoftpanelResources.CarrierEdgeToMeasBWEdge,
                     null, null, helpContext);
            menu.Add(InnerOffsetFreqDefineType.FaceEdgeToMeasBwCenter, SoftpanelResources.SubblockEdgeToMeasBwCenter,
                     null, null, helpContext);
            menu.Add(InnerOffsetFreqDefineType.FaceEdgeToMeasBwEdge, SoftpanelResources.SubblockEdgeToMeasBwEdge,
                     null, null, helpContext);
            _offsetFreqDefine.OneOfNMenuInfo = menu;
            // Opens the choice menu automatically when the key is pressed.
            _offsetFreqDefine.AutoExpandOneOfNMenu = true;
            _offsetFreqDefine.Name = "_innerOffsetFreqDefine";
            Add(_offsetFreqDefine);
        }

        private void AddCumulateMaskEnable()
        {
            _cumulateMaskEnable = SoftKeyInfoFactory.CreateInstance(_cumulateMaskEnable);
            _cumulateMaskEnable.ButtonStyle = RotaryStyle.Simple;
            _cumulateMaskEnable.SetMultilineLabels("Cumulate Mask");
            _cumulateMaskEnable.HelpContext = 9109;
            _cumulateMaskEnable.KeyState = SoftKeyStates.StaticEnabled;
            // Starts unselected and not user-enabled. Its boolean parameter is attached only
            // later, by UpdateContextInner.
            _cumulateMaskEnable.SelectedKeyState = false;
            _cumulateMaskEnable.UserEnabled = false;
            _cumulateMaskEnable.Visible = true;
            _cumulateMaskEnable.Enabled = true;
            _cumulateMaskEnable.Name = "_cumulateMaskEnable";
            Add(_cumulateMaskEnable);
        }

        private void AddCumulativeMaskRange()
        {
            _cumulativeMaskStopFreq = SoftKeyInfoFactory.CreateInstance(_cumulativeMaskStopFreq);
            _cumulativeMaskStopFreq.ButtonStyle = ActiveFunctionStyle.Simple;
            // The newline splits the label into two lines.
            _cumulativeMaskStopFreq.SetMultilineLabels("Cumulate Mask\nStop Frequency");
            _cumulativeMaskStopFreq.HelpContext = 9110;
            _cumulativeMaskStopFreq.KeyState = SoftKeyStates.StaticEnabled;
            _cumulativeMaskStopFreq.UserEnabled = true;
            _cumulativeMaskStopFreq.Visible = true;
            _cumulativeMaskStopFreq.Enabled = true;
            _cumulativeMaskStopFreq.Name = "_cumulativeMaskStopFreq";
            Add(_cumulativeMaskStopFreq);
        }
        /// <summary>
        /// The base class looks up its parameters through these names. Each setting has a BTS name
        /// and an MS name, and the auto variants have their own entries.
        /// </summary>
        protected override string OffsetSelectionKey { get { return "InnerOffsetSelection"; } }
        protected override string OffsetStartFrequencyBtsKey { get { return "InnerOffsetStartFrequencyBTS"; } }
        protected override string OffsetStateBtsKey { get { return "InnerOffsetStateBTS"; } }
        protected override string OffsetStopFrequencyBtsKey { get { return "InnerOffsetStopFrequencyBTS"; } }
        protected override string OffsetSweepTimeBtsKey { get { return "InnerOffsetSweepTimeBTS"; } }
        protected override string OffsetSweepTimeAutoBtsKey { get { return "InnerOffsetSweepTimeAutoBTS"; } }
        protected override string OffsetSideBtsKey { get { return "InnerOffsetSideBTS"; } }
        protected override string OffsetResolutionBwBtsKey { get { return "InnerOffsetResolutionBWBTS"; } }
        protected override string OffsetResolutionBwAutoBtsKey { get { return "InnerOffsetResolutionBWAutoBTS"; } }
        protected override string OffsetMeasBwBtsKey { get { return "InnerOffsetMeasBWBTS"; } }
        protected override string OffsetVideoBwBtsKey { get { return "InnerOffsetVideoBWBTS"; } }
        protected override string OffsetVideoBwAutoBtsKey { get { return "InnerOffsetVideoBWAutoBTS"; } }
        protected override string OffsetVbwRbwRatioBtsKey { get { return "InnerOffsetVbwRbwRatioBTS"; } }
        protected override string OffsetVbwRbwRatioAutoBtsKey { get { return "InnerOffsetVbwRbwRatioAutoBTS"; } }
        protected override string OffsetSweepTypeBtsKey { get { return "InnerOffsetSweepTypeBTS"; } }
        protected override string OffsetSweepTypeAutoBtsKey { get { return "InnerOffsetSweepTypeAutoBTS"; } }

        protected override string OffsetStartFrequencyMsKey { get { return "InnerOffsetStartFrequencyMS"; } }
        protected override string OffsetStateMsKey { get { return "InnerOffsetStateMS"; } }
        protected override string OffsetStopFrequencyMsKey { get { return "InnerOffsetStopFrequencyMS"; } }
        protected override string OffsetSweepTimeMsKey { get { return "InnerOffsetSweepTimeMS"; } }
        protected override string OffsetSweepTimeAutoMsKey { get { return "InnerOffsetSweepTimeAutoMS"; } }
        protected override string OffsetSideMsKey { get { return "InnerOffsetSideMS"; } }
        protected override string OffsetResolutionBwMsKey { get { return "InnerOffsetResolutionBWMS"; } }
        protected override string OffsetResolutionBwAutoMsKey { get { return "InnerOffsetResolutionBWAutoMS"; } }
        protected override string OffsetMeasBwMsKey { get { return "InnerOffsetMeasBWMS"; } }
        protected override string OffsetVideoBwMsKey { get { return "InnerOffsetVideoBWMS"; } }
        protected override string OffsetVideoBwAutoMsKey { get { return "InnerOffsetVideoBWAutoMS"; } }
        protected override string OffsetVbwRbwRatioMsKey { get { return "InnerOffsetVbwRbwRatioMS"; } }
        protected override string OffsetVbwRbwRatioAutoMsKey { get { return "InnerOffsetVbwRbwRatioAutoMS"; } }
        protected override string OffsetSweepTypeMsKey { get { return "InnerOffsetSweepTypeMS"; } }
        protected override string OffsetSweepTypeAutoMsKey { get { return "InnerOffsetSweepTypeAutoMS"; } }
        /// <summary>
        /// Supplies the enum array that the frequency-definition menu reads its state from.
        /// </summary>
        protected override IEnumParameterArray OffsetFreqDefine { get { return
            _dataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray"); } }

        protected override void UpdateContextWithBS()
        {
            base.UpdateContextWithBS();
            // Index 0 of the inner cumulate-mask arrays belongs to the BS context.
            UpdateContextInner(0);
        }
        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();
            // Index 1 of the same arrays belongs to the MS context.
            UpdateContextInner(1);
        }

        /// <summary>
        /// Requires InitializePanel to have created both cumulate-mask keys. Each call rebinds both
        /// keys to the deviceIndex element of the InnerCumulateMaskEnable and
        /// InnerCumulateMaskStopFreq arrays.
        /// </summary>
        private void UpdateContextInner(int deviceIndex)
        {
            _cumulateMaskEnable.SelectedBooleanParameter = (_dataDictionary.SafeGet<
                IBooleanParameterArray>("InnerCumulateMaskEnable"))[deviceIndex];
            // The rotary texts are reassigned on every call, in the order On, Off.
            _cumulateMaskEnable.RotaryTexts = new System.Collections.Generic.List<string>() { "On", "Off" };
            _cumulativeMaskStopFreq.SelectedDataParameter = (_dataDictionary.SafeGet<
                IFrequencyParameterArray>("InnerCumulateMaskStopFreq"))[deviceIndex];
        }
    }
}
