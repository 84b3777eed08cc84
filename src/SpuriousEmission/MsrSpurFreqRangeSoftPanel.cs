/*
 * Builds the soft panel for editing one frequency range of an MSR spurious emission range table.
 * The constructor reads the selected range number, which starts at 1, from the data dictionary and
 * converts it to a 0-based index. It then binds six keys to that index's elements in the frequency
 * type, absolute start and stop, offset start and stop, and offset side arrays. ConnectEvents
 * subscribes to changes of the selected range number, and the handler rebinds the same six keys to
 * the new index, so the panel follows the selection without being rebuilt. DisconnectEvents
 * removes that subscription.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.TriggerLibrary;
using Agilent.SA.FrameworkCommon.AppControl;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Common;
using Agilent.SA.Application.ParameterRangeChecking;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    public class MsrSpurFreqRangeSoftPanel : SoftPanelInfo
    {
        IRotarySoftKeyInfo _freqTypeKey;
        IActiveFunctionSoftKeyInfo _absStartFreqKey;
        IActiveFunctionSoftKeyInfo _absStopFreqKey;
        IActiveFunctionSoftKeyInfo _offsetStartFreqKey;
        IActiveFunctionSoftKeyInfo _offsetStopFreqKey;
        IOneOfNBranchSoftKeyInfo _offsetSideKey;

        /// <summary>
        /// Stored so that DisconnectEvents detaches the same delegate that ConnectEvents attached.
        /// </summary>
        private EventHandler _rangeIndexChanged;

        public MsrSpurFreqRangeSoftPanel(IDataDictionary dic, object[] args) : base(dic, args)
        {
            _freqTypeKey = SoftKeyInfoFactory.CreateInstance(_freqTypeKey);
            _absStartFreqKey = SoftKeyInfoFactory.CreateInstance(_absStartFreqKey);
            _absStopFreqKey = SoftKeyInfoFactory.CreateInstance(_absStopFreqKey);
            _offsetStartFreqKey = SoftKeyInfoFactory.CreateInstance(_offsetStartFreqKey);
            _offsetStopFreqKey = SoftKeyInfoFactory.CreateInstance(_offsetStopFreqKey);
            _offsetSideKey = SoftKeyInfoFactory.CreateInstance(_offsetSideKey);

            // SelectedRangeNumber counts from 1 while the arrays count from 0, so range 1 reads
            // element 0 and range 3 reads element 2. The number must therefore be at least 1 and
            // no larger than the length of every array indexed below.
            int rangeIndex = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).Value - 1;

            var rangeType = _dataDictionary.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[rangeIndex];
            
            _freqTypeKey.ButtonStyle = RotaryStyle.Default;
            _freqTypeKey.LabelText1 = "Freq Type";        // String Resource
            // The rotary key is given this range's frequency type parameter as its element and
            // also as its selection, so it works only on this range's entry.
            _freqTypeKey.AddElement(rangeType);
            _freqTypeKey.SelectedEnumParameter = rangeType;
            _freqTypeKey.HelpContext = 8583;

            _absStartFreqKey.ButtonStyle = ActiveFunctionStyle.Default;
            _absStartFreqKey.LabelText1 = "Abs Start Freq";        // String Resource

            // The absolute start and stop keys edit elements of the same arrays that
            // MsrSpurRangeTablePanelInfo reads for its key text. That panel watches those
            // elements, so an edit here updates its label.
            _absStartFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray)[rangeIndex];

            _absStartFreqKey.Enabled = true;
            _absStartFreqKey.KeyState = SoftKeyStates.Normal;
            _absStartFreqKey.UserEnabled = true;
            _absStartFreqKey.Visible = true;

            _absStartFreqKey.HelpContext = 8589;

            _absStopFreqKey.ButtonStyle = ActiveFunctionStyle.Default;
            _absStopFreqKey.LabelText1 = "Abs Stop Freq";        // String Resource

            _absStopFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray)[rangeIndex];

            _absStopFreqKey.Enabled = true;
            _absStopFreqKey.KeyState = SoftKeyStates.Normal;
            _absStopFreqKey.UserEnabled = true;
            _absStopFreqKey.Visible = true;

            _absStopFreqKey.HelpContext = 8590;

            // The offset keys use the rotary style and bind to the separate offset start and stop
            // arrays, not the absolute ones. As a result, each range holds both absolute and
            // offset values.
            _offsetStartFreqKey.ButtonStyle = ActiveFunctionStyle.Rotary;
            _offsetStartFreqKey.LabelText1 = "Offs Start Freq";   // String Resource
            _offsetStartFreqKey.SupplementalText = "(fr Op Band Edge)";  // String Resource

            _offsetStartFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray")[rangeIndex];

            _offsetStartFreqKey.Enabled = true;
            _offsetStartFreqKey.KeyState = SoftKeyStates.Normal;
            _offsetStartFreqKey.UserEnabled = true;
            _offsetStartFreqKey.Visible = true;

            _offsetStartFreqKey.HelpContext = 8584;

            _offsetStopFreqKey.ButtonStyle = ActiveFunctionStyle.Rotary;
            _offsetStopFreqKey.LabelText1 = "Offs Stop Freq";   // String Resource
            _offsetStopFreqKey.SupplementalText = "(fr Op Band Edge)";  // String Resource
            _offsetStopFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray")[rangeIndex];

            _offsetStopFreqKey.Enabled = true;
            _offsetStopFreqKey.KeyState = SoftKeyStates.Normal;
            _offsetStopFreqKey.UserEnabled = true;
            _offsetStopFreqKey.Visible = true;

            _offsetStopFreqKey.HelpContext = 8585;

            // Offset Side
            _offsetSideKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrSpurOffsetSidePanelInfo));
            // Pressing Offset Side branches to MsrSpurOffsetSidePanelInfo, which binds its two
            // choices to this range's element of the same offset side array.
            _offsetSideKey.ButtonStyle = OneOfNBranchStyle.Default;
            _offsetSideKey.Enabled = true;
            _offsetSideKey.KeyState = SoftKeyStates.Normal;
            _offsetSideKey.LabelText1 = "Offset Side";   // String Resource
            _offsetSideKey.UserEnabled = true;
            _offsetSideKey.Visible = true;
            _offsetSideKey.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray")[rangeIndex];

            _offsetSideKey.HelpContext = 8586;

            Add(_freqTypeKey);
            Add(_absStartFreqKey);
            Add(_absStopFreqKey);
            Add(_offsetStartFreqKey);
            Add(_offsetStopFreqKey);
            Add(_offsetSideKey);

            Title = "Freq Range";  // String Resource
            HelpContext = 8582;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _rangeIndexChanged = new EventHandler(OnRangeIndex_AfterValueChanged);
            // Only changes to the selected range number are watched, since that is the value that
            // moves the panel to other array elements.
            _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).AfterValueChanged +=
                _rangeIndexChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Detaches the handler stored by ConnectEvents, so the panel stops following the
            // selected range while it is disconnected.
            _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).AfterValueChanged -=
                _rangeIndexChanged;
        }

        /// <summary>
        /// The range index has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnRangeIndex_AfterValueChanged(object sender, EventArgs args)
        {
            // Recomputes the 0-based index the same way the constructor does. For example, moving
            // from range 2 to range 5 rebinds each key from element 1 to element 4.
            int rangeIndex = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).Value - 1;
            _freqTypeKey.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[rangeIndex];
            _absStartFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray)[rangeIndex];
            _absStopFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray)[rangeIndex];
            _offsetStartFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray")[rangeIndex];
            _offsetStopFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray")[rangeIndex];
            _offsetSideKey.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray")[rangeIndex];
        }
    }
}
