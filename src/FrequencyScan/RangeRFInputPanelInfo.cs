/*
 * Builds a two-key soft panel that chooses which RF input port, Input1 or Input2, the selected
 * scan range uses. The selected range is 1-based, so clicks write entry SelectedRange - 1 of the
 * RangeInput array, and UpdatePanel reads that entry back when the panel is activated. Changes to
 * any of the first ten RangeInput entries re-mark the pressed key through
 * UpdatePanelRFInputChanged. Changes to the scan, FM and remeasure stopped flags re-decide whether
 * the keys are enabled. Pressing a disabled key posts an advisory message that depends on the scan
 * setup.
 */
using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Soft panel for selecting the RF input port of the selected range.
    /// </summary>
    public class RangeRFInputPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _input1;
        IOneOfNSelectionSoftKeyInfo _input2;
        /// <summary>
        /// The 1-based range number; range 1 maps to RangeInput index 0.
        /// </summary>
        IIntParameter _selectedRange;
        /// <summary>
        /// Set only from args[0] and used only in the constructor to choose the setup view.
        /// </summary>
        FreqScanViewContainer m_vc;

        /// <summary>
        /// RangeRFInputPanelInfo constructor.
        /// </summary>
        public RangeRFInputPanelInfo(IDataDictionary dic)
            : this(dic, null)
        { }

        /// <summary>
        /// As in the preamp panel, args[0] is the FreqScanViewContainer; without it the SelectRFInput
        /// call below is skipped.
        /// </summary>
        public RangeRFInputPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Title = SoftpanelResources.RfInputPort;

            Name = "RangeRFInputPanelInfo";
            HelpContext = 32268;// RF Input softkey  

            _selectedRange = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedRange);

            if (args != null && args.Length > 0 && (null != args[0]))
            {
                EventHandler vew = (args[0] as EventHandler);
                if (vew != null)
                {
                    vew(this, EventArgs.Empty);
                }
                // This hard cast throws InvalidCastException for any non-null args[0] that is not
                // a FreqScanViewContainer.
                m_vc = (FreqScanViewContainer)args[0];
            }

            _input1 = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateActionStyleOneOfN,
                        SoftpanelResources.RFInput);
            _input1.UserEnabled = true;
            _input1.BranchContext = ReturnToPrevious;
            _input1.Click = new EventHandler(this.OnInput1_Click);
            // Both keys share one disabled-click handler, which posts a message instead of
            // changing the input.
            _input1.DisabledClick = new EventHandler(this.OnButton_DisabledClick);

            // The Input1 key's bracketed text comes from the FreqMax entry, which must be a boxed
            // double or the cast throws; the Input2 key uses a fixed resource string instead.
            Hashtable PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IFrequencyParameter PreampMaxFreq = new FrequencyParameter();
            PreampMaxFreq.FormatString = "{0:A4}Hz";
            PreampMaxFreq.Value = (double)PlatformDatabase["FreqMax"];
            _input1.SupplementalText = "[" + PreampMaxFreq.ToString() + "]";

            _input2 = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateActionStyleOneOfN,
                        SoftpanelResources.RFInput2);
            _input2.SetMultilineSupplemental(SoftpanelResources.OneGHzInSquareBracket);
            _input2.UserEnabled = true;
            _input2.BranchContext = ReturnToPrevious;
            _input2.Click = new EventHandler(this.OnInput2_Click);
            _input2.DisabledClick = new EventHandler(this.OnButton_DisabledClick);

            // Set up OneOfN behavior
            OneOfNInfoList TraceThree =
                        new OneOfNInfoList(new IOneOfNSelectionInfo[2]{_input1,_input2}
                                       );
            OneOfNInfoListCollection.Add(TraceThree);

            ActiveContext = new EventHandler(this.OnActivated);

            // The views split as in the preamp panel: SelectedRange 1 to 5 use ScanTableSetupView,
            // 6 and above use ScanTableSetupView2.
            if (m_vc != null && _selectedRange.Value < 6)
            {
                m_vc.ScanTableSetupView.ScanTableSetupControl.SelectRFInput();
            }
            else if (m_vc != null)
            {
                m_vc.ScanTableSetupView2.ScanTableSetupControl.SelectRFInput();
            }

            //Event Notification Setup
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(this.OnScanSequenceStateChanged),
                "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(this.OnScanSequenceStateChanged),
                "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(this.OnScanSequenceStateChanged),
                "AfterValueChanged", true);

            IEnumParameterArray RangeInputArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            // These subscriptions are made only when the array is found; indices 0 to 9 cover
            // ranges 1 to 10.
            if (RangeInputArray != null)
            {
                for (int i = 0; i < 10; i++)
                {
                    AddEventInfo(RangeInputArray[i], new EventHandler(this.UpdatePanelRFInputChanged),
                    "AfterValueChanged", true);
                }
            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
            UpdatePanel(sender, e);
            SoftPanel.CurrentActiveFunction = null;
        }

        private void UpdatePanel(object sender, EventArgs e)
        {
            IEnumParameterArray RangeInputArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            // SelectedRange 2 reads entry 1. A value other than Input1 or Input2 leaves both key
            // states as they were, and Enabled is not set here.
            int index = _selectedRange.Value - 1;
            IEnumParameter rfinput = RangeInputArray[index];
            if (rfinput != null)
            {
                if (rfinput.Value.Equals(RFInput.Input1))
                {
                    _input1.KeyState = SoftKeyStates.SoftKeyStatePressed;
                    _input2.KeyState = SoftKeyStates.SoftKeyStateNormal;
                }
                else if (rfinput.Value.Equals(RFInput.Input2))
                {
                    _input1.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    _input2.KeyState = SoftKeyStates.SoftKeyStatePressed;
                }
            }   
        }

        private void UpdatePanelRFInputChanged(object sender, EventArgs e)
        {
            IEnumParameterArray RangeInputArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            // FindIndex maps the event's sender back to its range index, so the keys show the
            // input of the range that raised the event.
            int index = RangeInputArray.FindIndex(sender);
            IEnumParameter rfinput = RangeInputArray[index];
            if (rfinput != null)
            {
                if (rfinput.Value.Equals(RFInput.Input1))
                {
                    _input1.KeyState = SoftKeyStates.SoftKeyStatePressed;
                    _input2.KeyState = SoftKeyStates.SoftKeyStateNormal;
                }
                else if (rfinput.Value.Equals(RFInput.Input2))
                {
                    _input1.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    _input2.KeyState = SoftKeyStates.SoftKeyStatePressed;
                }
            } 
        }

        /// <summary>
        /// Writes only the selected range's entry; the RangeInput subscription then re-marks the
        /// pressed key.
        /// </summary>
        private void OnInput1_Click(object sender, EventArgs e)
        {
            IEnumParameterArray myCollection = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            IEnumParameter rfinput = myCollection[_selectedRange.Value - 1];
            if (rfinput != null)
            {
                rfinput.Value = RFInput.Input1;
            }
        }

        private void OnInput2_Click(object sender, EventArgs e)
        {
            IEnumParameterArray myCollection = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            IEnumParameter rfinput = myCollection[_selectedRange.Value - 1];
            if (rfinput != null)
            {
                rfinput.Value = RFInput.Input2;
            }
        }

        /// <summary>
        /// All five parameters must exist in the dictionary with these types, since their values
        /// are read directly.
        /// </summary>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter stopState = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter fmStopState = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter remeasStopState = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IIntParameter numberRangeOn = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter scanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
            // When scan, FM and remeasure are all stopped, both keys are enabled. Otherwise they
            // are enabled only while a scan runs with exactly one range on in Range sequence. For
            // example, a running scan with RangeNumberStateOn 1 and sequence Range enables them;
            // the same with 2 ranges on, or with the scan stopped but FM still running, disables
            // them.
            if (stopState.Value && fmStopState.Value && remeasStopState.Value)
            {
                _input1.Enabled = true;
                _input2.Enabled = true;
            }
            else
            {
                bool enableControl = (!stopState.Value) && (numberRangeOn.Value == 1)
                    && ((ScanSequence)scanSequence.Value == ScanSequence.Range);
                _input1.Enabled = enableControl;
                _input2.Enabled = enableControl;
            }
        }

        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // The resource manager is fetched before the message service check, so a factory must
            // be registered even when no message is posted.
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager rm = factory.GetResourceManager("EMIReceiver");

            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                // More than one range on in Range sequence, for example RangeNumberStateOn 3,
                // gives the MultipleRangeScanning advisory; any other setup gives
                // MeasurementRunning.
                bool multipleRangeScan = (_dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn).Value > 1)
                    && ((ScanSequence)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence).Value == ScanSequence.Range);
                if (multipleRangeScan)
                {
                    messageService.PostAdvisoryMsg(rm.GetMessage("EMIReceiver.MultipleRangeScanning"));
                }
                else
                {
                    messageService.PostAdvisoryMsg(rm.GetMessage("EMIReceiver.MeasurementRunning"));
                }
            }
        }
    }
}
