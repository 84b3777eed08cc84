/*
 * Builds the two-page "Meas Setup" panel. The first page holds the averaging keys and a branch to
 * the Limits panel. After a page break come PN offset, a sync-type or long-code-mask branch
 * depending on the device, a radio config key or blank slot, spectrum inversion, a branch to
 * advanced setup and a Meas Preset key. AddKeys reads "Radio Device" once: BTS gets the Sync Type
 * branch and a blank key, any other device gets the Long Code Mask branch and the Radio Config
 * key. Handlers on "Sync Type" and "Long Code Mask" fill the readback of whichever branch key
 * exists and run again on each activation.
 */
namespace Agilent.SA.Measurements.Cdma2kRho
{
    using System;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Types;

    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        #region Member Data

        IActiveFunctionSoftKeyInfo m_AvgNumberButton;
        IRotarySoftKeyInfo m_AvgModeButton;
        IBranchSoftKeyInfo m_Limits;
        IActiveFunctionSoftKeyInfo m_PnOffsetButton;
        IOneOfNBranchSoftKeyInfo m_SyncTypeButton;
        IRotarySoftKeyInfo m_SpectrumButton;
        IGreenSoftKeyInfo m_RestoreButton;
        IBranchSoftKeyInfo m_Advanced;
        IOneOfNBranchSoftKeyInfo m_LongCodeMaskButton;
        IRotarySoftKeyInfo m_Rc1Rc2Button;        

        /// <summary>
        /// Kept only so the Meas Preset key can call Preset on it.
        /// </summary>
        RhoCdma2kMeasurement _theMeas;
        IEnumParameter _syncType;
        IEnumParameter<RadioDevice> _radioDevice;
        /// <summary>
        /// _radioDevice is read only inside AddKeys, so a later device change does not alter the
        /// keys this instance already built.
        /// </summary>
        IDoubleParameter _longCodeMask;
        #endregion

        #region Construction

        #region MeasSetupPanelInfo()

        /// <summary>
        /// MeasSetupPanelInfo constructor.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, RhoCdma2kMeasurement meas)
            : base(data, new object[] { data, meas })
        {
            _theMeas = meas;
            _syncType = data.SafeGet<IEnumParameter>("Sync Type");
            _radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            _longCodeMask = _dataDictionary.SafeGet<IDoubleParameter>("Long Code Mask");
            AddKeys();

            if (_syncType != null)
            {
                // Registered only when the parameter was found; the handler itself also skips work
                // when no Sync Type key was created.
                AddEventInfo(_syncType, new EventHandler(OnSyncTypeValueChanged), "AfterValueChanged", noisyEvent:true);
            }

            if (_longCodeMask != null)
            {
                AddEventInfo(_longCodeMask, new EventHandler(OnLongCodeMaskChanged), "AfterValueChanged", noisyEvent:true);
            }
            // Running both handlers on activation replaces the empty readbacks set in AddKeys with
            // text derived from the current values; the null checks avoid dereferencing a
            // parameter that was not found.
            this.ActiveContext = delegate(System.Object sender, System.EventArgs e)
            {
                if (_syncType != null) OnSyncTypeValueChanged(sender, e);
                if (_longCodeMask != null) OnLongCodeMaskChanged(sender, e);
            };
             
        }
        #endregion

        #endregion

        #region Private Methods

        //add each key into the Meas Setup panel.
        private void AddKeys()
        {
            this.Title = "Meas Setup";
            // "_measSetup" is important for main menu panelinfo for providing scpi helpstring.
            this.Name = "_measSetup";
            this.HelpContext = 26364;

            m_AvgNumberButton = SoftKeyInfoFactory.CreateInstance(m_AvgNumberButton);
            m_AvgNumberButton.Name = "m_AvgNumberButton";
            m_AvgNumberButton.ButtonStyle = ActiveFunctionStyle.BinarySelection;
            m_AvgNumberButton.LabelText1 = "Avg Number";
            m_AvgNumberButton.BinaryLeftText = "On";
            m_AvgNumberButton.BinaryRightText = "Off";
            // The number and the on/off state are separate parameters bound to one binary key.
            m_AvgNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number"); ;
            m_AvgNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State"); ;
            // The toggle is seeded from the current "Average State" value at construction time.
            m_AvgNumberButton.BinaryToggle = _dataDictionary.SafeGet<IBooleanParameter>("Average State").Value;
            m_AvgNumberButton.HelpContext = 26365;
            this.Add(m_AvgNumberButton);


            m_AvgModeButton = SoftKeyInfoFactory.CreateInstance(m_AvgModeButton);
            m_AvgModeButton.Name = "m_AvgModeButton";
            m_AvgModeButton.ButtonStyle = RotaryStyle.Normal;
            m_AvgModeButton.LabelText1 = "Avg Mode";
            m_AvgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // Each element pairs a displayed label with the ExpRepeat value written to "Average
            // Mode".
            m_AvgModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exponential);
            m_AvgModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            m_AvgModeButton.HelpContext = 26366;
            this.Add(m_AvgModeButton);
            // Two blank keys pad the first page so the Limits branch comes after them, just before
            // the page break.
            AddBlankKey();
            AddBlankKey();

            m_Limits = SoftKeyInfoFactory.CreateInstance(m_Limits);
            m_Limits.Name = "m_Limits";
            m_Limits.ButtonStyle = BranchStyle.Normal;
            m_Limits.LabelText1 = "Limits";
            m_Limits.HelpContext = 26367;
            // Opens MeasSetupLimitsPanelInfo, whose own help context matches the 26367 set here.
            m_Limits.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupLimitsPanelInfo));
            this.Add(m_Limits);

            AddPageBreak();

            m_PnOffsetButton = SoftKeyInfoFactory.CreateInstance(m_PnOffsetButton);
            m_PnOffsetButton.Name = "m_PnOffsetButton";
            m_PnOffsetButton.ButtonStyle = ActiveFunctionStyle.Normal;
            m_PnOffsetButton.LabelText1 = "PN Offset";
            m_PnOffsetButton.HelpContext = 26374;
            m_PnOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("PN Offset");
            this.Add(m_PnOffsetButton);

            // Example: with "Radio Device" set to BTS, only the Sync Type branch is created and
            // m_LongCodeMaskButton stays null; with any other device, the reverse holds.
            if (_radioDevice.Value == RadioDevice.BTS)
            {
                m_SyncTypeButton = SoftKeyInfoFactory.CreateInstance(m_SyncTypeButton);
                m_SyncTypeButton.Name = "m_SyncTypeButton";
                m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.StackedMultiLine;
                m_SyncTypeButton.LabelText1 = "Sync Type";
                // Left empty until OnSyncTypeValueChanged fills it.
                m_SyncTypeButton.Readback1 = "";
                m_SyncTypeButton.HelpContext = 26376;
                m_SyncTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(SyncTypeBtsPanelInfo));
                this.Add(m_SyncTypeButton);
            }
            else
            {
                m_LongCodeMaskButton = SoftKeyInfoFactory.CreateInstance(m_LongCodeMaskButton);
                m_LongCodeMaskButton.Name = "m_LongCodeMaskButton";
                m_LongCodeMaskButton.ButtonStyle = OneOfNBranchStyle.MultiLine;
                m_LongCodeMaskButton.LabelText1 = "Long Code";
                m_LongCodeMaskButton.LabelText2 = "Mask";
                m_LongCodeMaskButton.Readback1 = "";

                m_LongCodeMaskButton.BranchContext = new SoftPanelActivationInfo(typeof(LongCodeMaskPanelInfo));
                this.Add(m_LongCodeMaskButton);
            }
            
            // Each branch adds exactly one key, a blank key for BTS or Radio Config otherwise, so
            // Spectrum, Advanced and Meas Preset land in the same positions for both layouts.
            if (_radioDevice.Value == RadioDevice.BTS)
            {
                AddBlankKey();
            }
            else
            {
                m_Rc1Rc2Button = SoftKeyInfoFactory.CreateInstance(m_Rc1Rc2Button);
                m_Rc1Rc2Button.Name = "m_Rc1Rc2Button";
                m_Rc1Rc2Button.ButtonStyle = RotaryStyle.Normal;
                m_Rc1Rc2Button.LabelText1 = "Radio Config";
                m_Rc1Rc2Button.HelpContext = 26378;
                m_Rc1Rc2Button.AddElement("cdma2000", RadioConfig.CDMA2000);
                m_Rc1Rc2Button.AddElement("IS95", RadioConfig.IS95);
                // The same "Radio Config" parameter that the Limits panel watches to enable or
                // disable its timing, phase and code domain keys.
                m_Rc1Rc2Button.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Radio Config");
                this.Add(m_Rc1Rc2Button);
            }

            m_SpectrumButton = SoftKeyInfoFactory.CreateInstance(m_SpectrumButton);
            m_SpectrumButton.Name = "m_SpectrumButton";
            m_SpectrumButton.ButtonStyle = RotaryStyle.Normal;
            m_SpectrumButton.LabelText1 = "Spectrum";
            m_SpectrumButton.HelpContext = 26379;
            m_SpectrumButton.AddElement("Normal", SpectrumType.Normal);
            m_SpectrumButton.AddElement("Invert", SpectrumType.Invert);
            m_SpectrumButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Spectrum Inversion");
            this.Add(m_SpectrumButton);

            m_Advanced = SoftKeyInfoFactory.CreateInstance(m_Advanced);
            m_Advanced.Name = "m_Advanced";
            m_Advanced.ButtonStyle = BranchStyle.Normal;
            m_Advanced.LabelText1 = "Advanced";
            m_Advanced.HelpContext = 26380;
            m_Advanced.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupAdvancedPanelInfo));
            this.Add(m_Advanced);
            
            AddRestoreKey();
            
        }

        //Restore: restore Meas Setup panel to it's default.
        private void AddRestoreKey()
        {
            m_RestoreButton = SoftKeyInfoFactory.CreateInstance(m_RestoreButton);
            m_RestoreButton.Name = "m_RestoreButton";
            m_RestoreButton.ButtonStyle = GreenButtonStyle.Normal;
            m_RestoreButton.LabelText1 = "Meas Preset";
            m_RestoreButton.HelpContext = 26389;
            m_RestoreButton.Click = delegate(System.Object sender, System.EventArgs e)
            {
                // Resets the whole measurement through the measurement object, not just the keys
                // on this panel.
                _theMeas.Preset();
            };
            this.Add(m_RestoreButton);
        }

        private void OnSyncTypeValueChanged(object sender, System.EventArgs e)
        {
            // For non-BTS layouts m_SyncTypeButton is null, so the value is read but nothing is
            // shown.
            SyncType syncTypeValue = (SyncType)_syncType.Value;
            if (m_SyncTypeButton != null)
            {
                // Internal shows "F-PICH" and clears the supplemental text; TxDiv shows "TxDiv"
                // with "F-PICH" below; any other value leaves the text as it was.
                switch (syncTypeValue)
                {
                    case SyncType.Internal:
                        m_SyncTypeButton.Readback1 = "F-PICH";
                        m_SyncTypeButton.SupplementalText = "";
                        break;
                    case SyncType.TxDiv:
                        m_SyncTypeButton.Readback1 = "TxDiv";
                        m_SyncTypeButton.SupplementalText = "F-PICH";
                        break;
                    default:
                        break;
                }
            }
        }

        private void OnLongCodeMaskChanged(object sender, System.EventArgs e)
        {
            // The mask is stored as a double; the cast to long drops any fractional part before it
            // is converted to a bit array and then to the hex string shown.
            long longCodeMask = (long)_longCodeMask.Value;
            int[] longCodeMaskValue_bin = DisplayUtilities.GetBinLongCodeMask(longCodeMask);
            string longCodeMaskValue_hex = DisplayUtilities.GetHexLongCodeMask(longCodeMaskValue_bin);

            // Only the non-BTS layout has this key; for BTS the computed string is discarded.
            if (m_LongCodeMaskButton != null)
            {
                m_LongCodeMaskButton.Readback1 = longCodeMaskValue_hex;
            }

        }
        #endregion

    }
}
