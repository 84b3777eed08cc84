/*
 * Builds a three-key soft panel (Off, low band, full range) that switches the internal preamp of
 * the scan range chosen by the SelectedRange parameter. Range numbers are 1-based, so every read
 * and write uses entry SelectedRange - 1 of the RangeIntPreampState and RangeIntPreampBand arrays
 * in the shared data dictionary. Key clicks write those entries. AfterValueChanged events on the
 * first ten entries of each array, and panel activation, run UpdatePanel, which reads the entries
 * back and sets which key is enabled and pressed. The constructor also tells the matching scan
 * table setup view to select its preamp control.
 */
using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class RangeInternalPreampPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The three keys form one one-of-N group built in the constructor; UpdatePanel sets their
        /// Enabled and KeyState, and their Click handlers write the preamp arrays.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _Off;
        IOneOfNSelectionSoftKeyInfo _Low;
        IOneOfNSelectionSoftKeyInfo _Full;
        /// <summary>
        /// The 1-based number of the range this panel edits: range 1 maps to array index 0, range
        /// 10 to index 9.
        /// </summary>
        IIntParameter _selectedRange;
        /// <summary>
        /// Stays null unless a view container is passed as args[0]; it is only used in the
        /// constructor to pick the setup view.
        /// </summary>
        FreqScanViewContainer m_vc;

        public RangeInternalPreampPanelInfo(IDataDictionary dic)
            : this(dic, null)
        { }

        /// <summary>
        /// args[0], when given, must be the FreqScanViewContainer; with no args, m_vc stays null
        /// and the SelectIntPreamp call below is skipped.
        /// </summary>
        public RangeInternalPreampPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This is read first because the view selection further down and every handler index
            // off its value.
            _selectedRange = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedRange);
            if (args != null && args.Length > 0 && (null != args[0]))
            {
                EventHandler vew = (args[0] as EventHandler);
                if (vew != null)
                {
                    vew(this, EventArgs.Empty);
                }
                // This hard cast throws InvalidCastException for any other non-null object, so
                // callers must pass the view container itself.
                m_vc = (FreqScanViewContainer)args[0];
            }
            // Off uses the navigation action style while Low and Full use the one-of-N style; all
            // three return to the previous panel after a press.
            _Off = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateActionStyleNavigation, SoftpanelResources.Off);
            _Off.UserEnabled = true;
            _Off.BranchContext = ReturnToPrevious;
            _Off.Click = new EventHandler(this.OnOff_Click);

            _Low = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateActionStyleOneOfN, SoftpanelResources.LowBand);
            _Low.UserEnabled = true;
            _Low.BranchContext = ReturnToPrevious;
            _Low.Click = new EventHandler(this.OnLow_Click);

            _Full = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateActionStyleOneOfN, SoftpanelResources.FullRange);
            _Full.BranchContext = ReturnToPrevious;
            _Full.UserEnabled = true;
            _Full.Click = new EventHandler(this.OnFull_Click);

            Title = SoftpanelResources.InternalPreampTitle;
            Name = this.ToString();
            HelpContext = 32265; // Internal preamp softkey

            // The table must hold both preamp limit entries as boxed doubles: a missing key yields
            // null, and either that or a value of another type makes the unboxing casts below
            // throw.
            Hashtable PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Show the band limit frequencies in square brackets
            IFrequencyParameter PreampMaxFreq = new FrequencyParameter();
            // Each limit goes through a FrequencyParameter so its bracketed text uses that type's
            // frequency formatting; the Full and Low keys use different format strings.
            PreampMaxFreq.FormatString = "{0:A4}Hz";
            PreampMaxFreq.Value = (double)PlatformDatabase["PreampMaxFreq"];
            _Full.SupplementalText = "[" + PreampMaxFreq.ToString() + "]";

            IFrequencyParameter PreampLowBandMaxFreq = new FrequencyParameter();
            PreampLowBandMaxFreq.FormatString = "{0:A3}Hz";
            PreampLowBandMaxFreq.Value = (double)PlatformDatabase["PreampLowBandMaxFreq"];
            _Low.SupplementalText = "[" + PreampLowBandMaxFreq.ToString() + "]";

            // The array order fixes the group order as Off, Low, Full.
            OneOfNInfoList FreqRefMode = new OneOfNInfoList(
                new IOneOfNSelectionInfo[3] { _Off, _Low, _Full });
            OneOfNInfoListCollection.Add(FreqRefMode);

            ActiveContext = new EventHandler(this.OnActivated);

            // Ranges 1 to 5 belong to the first setup view and 6 and above to the second; for
            // example SelectedRange 7 selects the preamp control in ScanTableSetupView2.
            if (m_vc != null && _selectedRange.Value < 6)
            {
                m_vc.ScanTableSetupView.ScanTableSetupControl.SelectIntPreamp();
            }
            else if (m_vc != null)
            {
                m_vc.ScanTableSetupView2.ScanTableSetupControl.SelectIntPreamp();
            }
            //Event Notification Setup
            IBooleanParameterArray RangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray RangeIntPreampBand = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            // Indices 0 to 9 cover ranges 1 to 10, so a change to any range's state or band
            // refreshes the panel, but UpdatePanel still shows only the selected range.
            for (int ii = 0; ii < 10; ii++)
            {
                AddEventInfo(RangeIntPreampState[ii], new EventHandler(UpdatePanel),
                             "AfterValueChanged", true);
                AddEventInfo(RangeIntPreampBand[ii], new EventHandler(UpdatePanel),
                             "AfterValueChanged", true);
            }
        }

        /// <summary>
        /// Refreshes the keys from the selected range before the soft panel's active function is
        /// cleared.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            UpdatePanel(sender, e);
            SoftPanel.CurrentActiveFunction = null;
        }

        private void UpdatePanel(object sender, EventArgs e)
        {
            IBooleanParameterArray RangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray RangeIntPreampBand = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            // SelectedRange 3 reads entry 2. Only the state entry is null-checked, so a band entry
            // must exist wherever a state entry does.
            int index = _selectedRange.Value - 1;
            IBooleanParameter preampState = RangeIntPreampState[index];
            IEnumParameter preampBand = RangeIntPreampBand[index];
            if (preampState != null)
            {
                // Visibility is set before the enable test, so the Full key is hidden whenever no
                // high band preamp is reported, even while all keys are disabled.
                _Full.Visible = PreampBandUtilities.HighbandPreampExists(_dataDictionary);
                // All three keys are enabled only when both the state and the band parameters are
                // enabled; otherwise all three are disabled and their pressed states are left as
                // they were.
                if (preampState.Enabled && preampBand.Enabled)
                {
                    _Off.Enabled = true;
                    _Low.Enabled = true;
                    _Full.Enabled = true;
                    // With the preamp on, Off is released and the band decides which of Low and
                    // Full is pressed; for example state true with band Full gives Off normal, Low
                    // normal, Full pressed. A band other than Low or Full leaves those two key
                    // states unchanged.
                    if (preampState.Value)
                    {
                        _Off.KeyState = SoftKeyStates.SoftKeyStateNormal;
                        if (preampBand.Value.Equals(PreampBand.Low))
                        {
                            _Low.KeyState = SoftKeyStates.SoftKeyStatePressed;
                            _Full.KeyState = SoftKeyStates.SoftKeyStateNormal;
                        }
                        else if (preampBand.Value.Equals(PreampBand.Full))
                        {
                            _Low.KeyState = SoftKeyStates.SoftKeyStateNormal;
                            _Full.KeyState = SoftKeyStates.SoftKeyStatePressed;
                        }
                    }
                    else
                    {
                        // With the preamp off, Off is pressed whatever band is stored.
                        _Off.KeyState = SoftKeyStates.SoftKeyStatePressed;
                        _Low.KeyState = SoftKeyStates.SoftKeyStateNormal;
                        _Full.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    }
                }
                else
                {
                    _Off.Enabled = false;
                    _Low.Enabled = false;
                    _Full.Enabled = false;
                }
            }

        }

        /// <summary>Updates the panel when the underling array's value changes.</summary>
        private void UpdatePanelPreampStateChanged(object sender, EventArgs e)
        {
            IBooleanParameterArray RangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray RangeIntPreampBand = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            // Unlike UpdatePanel, this finds the index from the sender, so the keys follow
            // whichever range raised the event; Enabled and Full visibility are not touched.
            int index = RangeIntPreampState.FindIndex(sender);
            IBooleanParameter preampState = RangeIntPreampState[index];
            IEnumParameter preampBand = RangeIntPreampBand[index];
            if (preampState != null)
            {
                if (preampState.Value)
                {
                    _Off.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    if (preampBand.Value.Equals(PreampBand.Low))
                    {
                        _Low.KeyState = SoftKeyStates.SoftKeyStatePressed;
                        _Full.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    }
                    else if (preampBand.Value.Equals(PreampBand.Full))
                    {
                        _Low.KeyState = SoftKeyStates.SoftKeyStateNormal;
                        _Full.KeyState = SoftKeyStates.SoftKeyStatePressed;
                    }
                }
                else
                {
                    _Off.KeyState = SoftKeyStates.SoftKeyStatePressed;
                    _Low.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    _Full.KeyState = SoftKeyStates.SoftKeyStateNormal;
                }
            }
        }

        /// <summary>Updates the panel when the underling array's value changes.</summary>
        private void UpdatePanelPreampBandChanged(object sender, EventArgs e)
        {
            IBooleanParameterArray RangeIntPreampState = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray RangeIntPreampBand = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            // Same key logic as the state-change handler, but the sender is looked up in the band
            // array.
            int index = RangeIntPreampBand.FindIndex(sender);
            IBooleanParameter preampState = RangeIntPreampState[index];
            IEnumParameter preampBand = RangeIntPreampBand[index];
            if (preampState != null)
            {
                if (preampState.Value)
                {
                    _Off.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    if (preampBand.Value.Equals(PreampBand.Low))
                    {
                        _Low.KeyState = SoftKeyStates.SoftKeyStatePressed;
                        _Full.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    }
                    else if (preampBand.Value.Equals(PreampBand.Full))
                    {
                        _Low.KeyState = SoftKeyStates.SoftKeyStateNormal;
                        _Full.KeyState = SoftKeyStates.SoftKeyStatePressed;
                    }
                }
                else
                {
                    _Off.KeyState = SoftKeyStates.SoftKeyStatePressed;
                    _Low.KeyState = SoftKeyStates.SoftKeyStateNormal;
                    _Full.KeyState = SoftKeyStates.SoftKeyStateNormal;
                }
            }
        }

        /// <summary>
        /// Turning the preamp off clears only the state entry; the band keeps its value until Low
        /// or Full overwrites it.
        /// </summary>
        private void OnOff_Click(object sender, EventArgs e)
        {
            IBooleanParameterArray myCollection = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IBooleanParameter prampstate = myCollection[_selectedRange.Value - 1];

            if (prampstate != null)
            {
                prampstate.Value = false;
            }
        }

        private void OnLow_Click(object sender, EventArgs e)
        {
            IBooleanParameterArray myCollection = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray myBandCollection = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            IBooleanParameter prampstate = myCollection[_selectedRange.Value - 1];
            IEnumParameter prampband = myBandCollection[_selectedRange.Value - 1];
            if ((prampstate != null) && (prampband != null))
            {
                // The state is set before the band; the constructor's AfterValueChanged
                // subscriptions on both arrays then refresh the keys.
                prampstate.Value = true;
                prampband.Value = PreampBand.Low;
            }
        }

        /// <summary>
        /// This matches OnLow_Click except that the band written is Full.
        /// </summary>
        private void OnFull_Click(object sender, EventArgs e)
        {
            IBooleanParameterArray myCollection = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            IEnumParameterArray myBandCollection = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            IBooleanParameter prampstate = myCollection[_selectedRange.Value - 1];
            IEnumParameter prampband = myBandCollection[_selectedRange.Value - 1];
            if ((prampstate != null) && (prampband != null))
            {
                prampstate.Value = true;
                prampband.Value = PreampBand.Full;
            }
        }
    }
}
