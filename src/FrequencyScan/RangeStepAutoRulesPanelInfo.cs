/*
 * Shows a soft panel of two active one-of-N keys that choose the auto step mode, points per RBW or
 * log percent, for the currently selected scan range. Range-specific data lives in arrays indexed
 * by selected range minus one, and UpdateContext rebinds both keys and the one-of-N list to those
 * elements whenever SelectedRange changes. Key enabling follows scan type: points per RBW is
 * unavailable in TimeDomain and log percent only works in Swept. The scan, FM and remeasure stop
 * flags narrow this further while a sequence runs. Clicking a disabled key posts an advisory
 * message naming the likeliest reason.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using System;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Panel for the range step auto rules soft keys.
    /// </summary>
    public class RangeStepAutoRulesPanelInfo : SoftPanelInfo
    {
        #region Private Fields
        /// <summary>
        /// Soft key for selecting points per rbw.
        /// </summary>
        protected IActiveOneOfNSelectionSoftKeyInfo m_pointsRBW;

        /// <summary>
        /// Soft key for selecting log percent.
        /// </summary>
        protected IActiveOneOfNSelectionSoftKeyInfo m_logPercent;

        /// <summary>
        /// Title if panel is docked.
        /// </summary>
        private string m_activeFunctionString;

        /// <summary>
        /// Resource manager for the "EMIReceiver" resource set, used only to look up the advisory
        /// message text posted by the disabled-click handlers.
        /// </summary>
        private ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;
        /// <summary>
        /// View container whose two setup views split the ranges: ranges below 6 use
        /// ScanTableSetupView and the rest use ScanTableSetupView2.
        /// </summary>
        private FreqScanViewContainer m_vc;

        /// <summary>
        /// One-of-N list currently bound to the selected range's auto step mode.
        /// </summary>
        private OneOfNInfoList m_oneOfNList;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor expects args to hold at least two entries, with args[1] a
        /// FreqScanViewContainer; a different type makes the cast throw InvalidCastException.
        /// </summary>
        public RangeStepAutoRulesPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            m_activeFunctionString = args[0].ToString(); // Used to hide pop up title when docked
            m_vc = (FreqScanViewContainer)args[1]; // View container holding the scan table setup views

            Name = "RangeStepAutoRulesPanelInfo";
            Title = SoftpanelResources.AutoRulesTitle;

            HelpContext = 32261;

            // Set up soft keys
            m_pointsRBW = SoftKeyInfoFactory.CreateInstance(m_pointsRBW);
            m_logPercent = SoftKeyInfoFactory.CreateInstance(m_logPercent);

            m_pointsRBW.SetMultilineLabels(SoftpanelResources.PointsPerRBW);
            m_pointsRBW.ButtonData = RangeAutoStepMode.PointsPerRBW;
            m_pointsRBW.UserEnabled = true;
            m_pointsRBW.Position = 0;
            m_pointsRBW.HelpContext = 33042;
            // HiddenLabel keeps the key's label hidden, and SetMultilineLabels supplies the text
            // shown on the key itself.
            m_pointsRBW.ButtonStyle = ActiveOneOfNSelectionStyle.HiddenLabel;
            // DisabledClick runs instead of a selection when the key is disabled, so the user gets
            // an explanation rather than no response.
            m_pointsRBW.DisabledClick = OnPPRBWDisabledClick;

            Add(m_pointsRBW);

            m_logPercent.SetMultilineLabels(SoftpanelResources.LogPercentOfFreq);
            m_logPercent.ButtonData = RangeAutoStepMode.LogPercent;
            m_logPercent.UserEnabled = true;
            m_logPercent.Position = 1;
            m_logPercent.HelpContext = 32263;
            m_logPercent.ButtonStyle = ActiveOneOfNSelectionStyle.HiddenLabel;
            m_logPercent.DisabledClick = OnLogPercentDisabledClick;

            Add(m_logPercent);

            // OnActivated runs whenever the panel becomes the active context, so the lit key and
            // the active function are refreshed from the stored mode each time.
            ActiveContext += OnActivated;

            // Select PPRBW in the setup view that shows the selected range
            IIntParameter selectedRangeParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedRange);
            // Selected range is 1-based: a value of 5 selects points per RBW in the first setup
            // view, and 6 selects it in the second.
            if (selectedRangeParameter.Value < 6)
                m_vc.ScanTableSetupView.ScanTableSetupControl.SelectPPRBW();
            else
                m_vc.ScanTableSetupView2.ScanTableSetupControl.SelectPPRBW();


            // Hook up the on-change events
            AddEventInfo(_dataDictionary[NameStrings.SelectedRange], OnSelectedRangeChanged, "AfterValueChanged", true);
            // A scan type change re-enables or disables the keys through ToggleLogPercent and
            // TooglePPRBW.
            AddEventInfo(_dataDictionary[NameStrings.ScanType], OnScanTypeChanged, "AfterValueChanged", true);
            // All three stop flags share one handler, because the enable rule depends on all three
            // together.
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
        }

        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter scanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter remeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IIntParameter rangeNumberStateOn = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter scanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
            IEnumParameter scanType = _dataDictionary[NameStrings.ScanType] as IEnumParameter;

            // When the scan, FM and remeasure runs have all stopped, only scan type decides:
            // points per RBW is enabled except in TimeDomain, and log percent only in Swept.
            if (scanStopped.Value == true && FMStopped.Value == true && remeasStopped.Value == true)
            {
                m_pointsRBW.Enabled = (ScanType)scanType.Value != ScanType.TimeDomain;
                m_logPercent.Enabled = (ScanType)scanType.Value == ScanType.Swept;
            }
            else
            {
                // While anything runs, the keys stay usable only if the scan itself is running,
                // exactly one range is on and the sequence is All. For example, with a Swept scan
                // running, one range on and sequence All, both keys are enabled; with two ranges
                // on, both are disabled.
                bool emiRecieverNotActive = scanStopped.Value == false
                                            && rangeNumberStateOn.Value == 1
                                            && (ScanSequence)scanSequence.Value == ScanSequence.All;
                m_pointsRBW.Enabled = (ScanType)scanType.Value != ScanType.TimeDomain && emiRecieverNotActive;
                m_logPercent.Enabled = (ScanType)scanType.Value == ScanType.Swept && emiRecieverNotActive;

            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
            IEnumParameterArray rangeStepAutoMode = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode);
            IIntParameter selectedRange = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedRange);
            IEnumParameter scanType = _dataDictionary[NameStrings.ScanType] as IEnumParameter;

            // A selected range of 1 reads element 0 of the mode array.
            int index = selectedRange.Value - 1; // offset for array: starting at 0
            IEnumParameter mode = rangeStepAutoMode[index] as IEnumParameter;

            if ((ScanType)scanType.Value == ScanType.Swept) // Log Percent applies only to Swept
            {
                // Any stored mode other than PointsPerRBW lights the log percent key and makes it
                // the active function.
                if (mode.Value.Equals(RangeAutoStepMode.PointsPerRBW))
                {
                    m_pointsRBW.KeyState = SoftKeyStates.Yes;
                    ActiveFunction = m_pointsRBW;
                    m_logPercent.KeyState = SoftKeyStates.Off;
                }
                else
                {
                    m_pointsRBW.KeyState = SoftKeyStates.Off;
                    m_logPercent.KeyState = SoftKeyStates.Yes;
                    ActiveFunction = m_logPercent;
                }
            }
            else
            {
                // Outside Swept scans the panel always shows points per RBW and disables log
                // percent, whatever mode is stored; the log percent key state itself is left as it
                // was.
                m_pointsRBW.KeyState = SoftKeyStates.Yes;
                ActiveFunction = m_pointsRBW;
                m_logPercent.Enabled = false;
            }
        }

        private void OnScanTypeChanged(object sender, EventArgs e)
        {
            ToggleLogPercent();
            // Both toggles reset a key that ends up enabled to Off, so after a scan type change no
            // key is lit until OnActivated runs again.
            TooglePPRBW();
        }

        private void OnSelectedRangeChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        /// <summary>
        /// The checks run in a fixed order and the first match picks the message: a stopped
        /// TimeDomain scan gives the time-domain message, then more than one range on with sequence
        /// All gives the multiple-range message, and anything else gives the measurement-running
        /// message.
        /// </summary>
        private void OnPPRBWDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                if (messageService != null)
                {
                    //New variables are added to account for Range 1 PPRBW editability in ranged scanning when scan sequence soft key is set to "ALL".
                    IEnumParameter scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);
                    IBooleanParameter scanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
                    IBooleanParameter FMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
                    IBooleanParameter remeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
                    IIntParameter rangeNumberState = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
                    IEnumParameter scanSequence = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);

                    if ((ScanType)scanType.Value == ScanType.TimeDomain && scanStopped.Value && FMStopped.Value && remeasStopped.Value)
                    {
                        messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain"));
                    }
                    else if (rangeNumberState.Value > 1 && (ScanSequence)scanSequence.Value == ScanSequence.All)
                    {
                       messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                    }
                    else
                    {
                        messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same check order as OnPPRBWDisabledClick, but the first check is any scan type
        /// other than Swept with everything stopped.
        /// </summary>
        private void OnLogPercentDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                //New variables are added to account for Range 1 PPRBW editability in ranged scanning when scan sequence soft key is set to "ALL".
                IEnumParameter scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);
                IBooleanParameter scanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
                IBooleanParameter FMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
                IBooleanParameter remeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
                IIntParameter rangeNumberState = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
                IEnumParameter scanSequence = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);

                if ((ScanType)scanType.Value != ScanType.Swept && scanStopped.Value && FMStopped.Value && remeasStopped.Value )
                {
                    messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.NoLogPercentInSweptScan"));
                }
                else if (rangeNumberState.Value > 1 && (ScanSequence)scanSequence.Value == ScanSequence.All)
                {
                        messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                }
                else
                {
                    messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                }
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Toggles LogPercent softkey
        /// </summary>
        private void ToggleLogPercent()
        {
            // Enabling log percent also sets its key state to Off, so a Swept scan starts with log
            // percent unselected.
            IEnumParameter scanType = _dataDictionary[NameStrings.ScanType] as IEnumParameter;

            // Enable LogPercent only if scan type is Swept
            if ((ScanType)scanType.Value == ScanType.Swept)
            {
                m_logPercent.Enabled = true;
                m_logPercent.KeyState = SoftKeyStates.Off;
            }
            else
                m_logPercent.Enabled = false;
        }

        /// <summary>
        /// Toggles PPRBW softkey
        /// </summary>
        private void TooglePPRBW()
        {
            // Enabling points per RBW also sets its key state to Off, so a non-TimeDomain scan
            // starts with points per RBW unselected.
            IEnumParameter scanType = _dataDictionary[NameStrings.ScanType] as IEnumParameter;

            // Enable PPRBW only if scan type is not Time Domain
            if ((ScanType)scanType.Value == ScanType.TimeDomain)
                m_pointsRBW.Enabled = false;
            else
            {
                m_pointsRBW.Enabled = true;
                m_pointsRBW.KeyState = SoftKeyStates.Off;
            }
        }

        /// <summary>
        /// Updates Parameter data binding when range switches
        /// </summary>
        private void UpdateContext()
        {
            // Each range switch points both keys at the array elements for that range and replaces the
            // one-of-N list with one that binds the selection to that range's auto step mode element. For
            // example, range 4 uses element 3 of the RangePPRBW, RangeLogPercent and
            // RangeAutoStepMode arrays.
            IIntParameter selectedRange = _dataDictionary[NameStrings.SelectedRange] as IIntParameter;
            // If the entry is missing or is not an IIntParameter, nothing is rebound and the keys
            // keep their previous range's parameters.
            if (selectedRange != null)
            {
                int index = selectedRange.Value - 1; // offset for array: starting at 0

                IIntParameterArray pprbwParameterArray = _dataDictionary[NameStrings.RangePPRBW] as IIntParameterArray;
                m_pointsRBW.SelectedDataParameter = pprbwParameterArray[index];

                IDoubleParameterArray logPercentParameterArray = _dataDictionary[NameStrings.RangeLogPercent] as IDoubleParameterArray;
                m_logPercent.SelectedDataParameter = logPercentParameterArray[index];

                // The old list is removed first so the collection holds only one list for these
                // keys; otherwise the previous range's mode element would stay bound alongside the
                // new one. On the first call the field is still null and nothing is removed.
                if (m_oneOfNList != null)
                    OneOfNInfoListCollection.Remove(m_oneOfNList);
                OneOfNInfoList OneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_pointsRBW, m_logPercent });
                IEnumParameter rangeStepAutoMode = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeAutoStepMode)[index];
                OneOfNList.BindParameter = rangeStepAutoMode;
                OneOfNInfoListCollection.Add(OneOfNList);
                // The new list is stored here so the next range change can remove it.
                m_oneOfNList = OneOfNList;
            }
        }
        #endregion
    }
}
