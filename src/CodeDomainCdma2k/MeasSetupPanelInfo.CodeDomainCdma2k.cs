/*
 * Builds the Meas Setup soft panel for the CDMA2000 code domain measurement and keeps two of its
 * key labels current. The constructor first reads the radio device, long code mask and sync type
 * parameters, because AddKeys and the ActiveContext handler both depend on them. Most keys are
 * bound by name to a parameter in the data dictionary. The radio device value at build time
 * decides which keys exist: RpBs gets I/Q Branch and Long Code Mask, while any other device gets a
 * blank slot and Sync Type. On each activation the panel rewrites the label of whichever of those
 * two keys applies, and the Meas Preset key calls the measurement's Preset.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Scpi.Command;
using Agilent.SA.Types;
using Keysight.SA.Application;
using Keysight.SA.Application.ResourceCatalog;
using Keysight.SA.Display.SoftKey;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Cdma2000 BTS measurement setup panel
    /// </summary>
    class MeasSetupPanelInfo : SoftPanelInfo
    {

        /// <summary>
        /// Creates the measurement setup panel.
        /// </summary>
        /// <param name="data">data dictionary of the measurement</param>
        /// <param name="meas">the measurement</param>
        public MeasSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, CdpCdma2kMeasurement meas)
            : base(data, new object[] { data, meas })
        {
                      
            // The radio device has to be read before AddKeys, which uses it to choose between the
            // RpBs and the other key layout.
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>(
                             "Radio Device");
            _theMeas = meas;
            _longCodeMask = data.SafeGet<IDoubleParameter>(
                             NameStrings.LongCodeMask);
            _syncType = data.SafeGet<IEnumParameter>(
                             NameStrings.SyncTypeBs);

            // Keys are created after all three parameters are stored, since both refresh helpers
            // read those fields.
            AddKeys();
            // The branch checks the radio device each time the panel is activated, but the keys
            // were built from its value at construction. If the two differ, the helper it calls
            // finds its key null and does nothing.
            this.ActiveContext += new EventHandler((o, e) =>
            {
                if (_radioDevice.Value == RadioDevice.RpBs)
                {
                    OnLongCodeMaskChanged(o, e);
                }
                else
                {
                    OnSyncTypeValueChanged(o, e);
                };
            });
        }

        IActiveFunctionSoftKeyInfo m_keyCodeNumber;
        IActiveFunctionSoftKeyInfo m_keyMeasInterval;
        IActiveFunctionSoftKeyInfo m_keyMeasOffset;
        IRotarySoftKeyInfo m_keyMeasType;
        IActiveFunctionSoftKeyInfo m_keyCodeLength;
        /// <summary>
        /// Created only when the radio device was RpBs at construction; otherwise this field stays
        /// null.
        /// </summary>
        IRotarySoftKeyInfo m_keyIqBranch;
        /// <summary>
        /// Created only for RpBs; its labels are filled by OnLongCodeMaskChanged.
        /// </summary>
        IOneOfNBranchSoftKeyInfo m_keyLongCodeMask;
        IActiveFunctionSoftKeyInfo m_keyCaptureInterval;
        /// <summary>
        /// Created only when the radio device was not RpBs; its labels are filled by
        /// OnSyncTypeValueChanged.
        /// </summary>
        IBranchSoftKeyInfo m_keySyncType;     
        IActiveFunctionSoftKeyInfo m_keyPNOffset;
        IGreenSoftKeyInfo m_keyRestoreDefault;
        IBranchSoftKeyInfo m_keyAdvanced;
        IRotarySoftKeyInfo m_keySpectrum;

        IEnumParameter<RadioDevice> _radioDevice;
        IEnumParameter _syncType;
        CdpCdma2kMeasurement _theMeas;
        IDoubleParameter _longCodeMask;

        /// <summary>
        /// Keys appear in the order they are added. Each radio-device branch adds exactly one entry
        /// at the fourth and at the eighth position, so both layouts have 18 entries and every
        /// later key keeps the same position.
        /// </summary>
        private void AddKeys()
        {   
            this.Title = ResourceCatalog.SoftpanelResources.MeasSetup;
            this.Name = "_measSetup";
            this.HelpContext = 26238;

            // Meas Type
            this.m_keyMeasType = SoftKeyInfoFactory.CreateInstance(this.m_keyMeasType);
            this.m_keyMeasType.Name = "m_keyMeasType";
            this.m_keyMeasType.ButtonStyle = RotaryStyle.Single;
            this.m_keyMeasType.LabelText1 = "Meas Type";
            // The rotary key's "Abs" and "Rel" choices write MeasResultsType.Absolute and
            // MeasResultsType.Relative to the MeasType parameter bound below.
            this.m_keyMeasType.AddElement("Abs", MeasResultsType.Absolute);
            this.m_keyMeasType.AddElement("Rel", MeasResultsType.Relative);
            this.m_keyMeasType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
            this.m_keyMeasType.HelpContext = 26239;
            this.Add(this.m_keyMeasType);
            
            // CodeLength
            this.m_keyCodeLength = SoftKeyInfoFactory.CreateInstance(this.m_keyCodeLength);
            this.m_keyCodeLength.Name = "m_keyCodeLength";
            this.m_keyCodeLength.ButtonStyle = ActiveFunctionStyle.ValueOnSecondLabel;
            this.m_keyCodeLength.LabelText1 = "Walsh Code";
            this.m_keyCodeLength.LabelText2 = "Length";
            this.m_keyCodeLength.SelectedDataParameter =
                _dataDictionary.SafeGet<IIntParameter>(NameStrings.CodeLength);
            this.m_keyCodeLength.HelpContext = 26240;
            this.Add(this.m_keyCodeLength);

            // CodeNumber
            this.m_keyCodeNumber = SoftKeyInfoFactory.CreateInstance(this.m_keyCodeNumber);
            this.m_keyCodeNumber.Name = "m_keyCodeNumber";
            this.m_keyCodeNumber.ButtonStyle = ActiveFunctionStyle.ValueOnSecondLabel;
            this.m_keyCodeNumber.LabelText1 = "Walsh Code";
            this.m_keyCodeNumber.LabelText2 = "Number";
            this.m_keyCodeNumber.SelectedDataParameter =
                _dataDictionary.SafeGet<IIntParameter>(NameStrings.CodeNumber);
            this.m_keyCodeNumber.HelpContext = 26241;
            this.Add(this.m_keyCodeNumber);

            // The fourth slot holds the I/Q Branch selector for RpBs and a blank key otherwise,
            // which keeps Meas Interval in the same slot in both layouts.
            if (_radioDevice.Value == RadioDevice.RpBs)
            {
                // IqBranch
                this.m_keyIqBranch = SoftKeyInfoFactory.CreateInstance(this.m_keyIqBranch);
                this.m_keyIqBranch.Name = "m_keyIqBranch";
                this.m_keyIqBranch.ButtonStyle = RotaryStyle.Double;
                this.m_keyIqBranch.LabelText1 = "I/Q Branch";
                // Three choices, I, Q and IQ combined, map to DemodIqBranchType values on the
                // IqBranch parameter.
                this.m_keyIqBranch.AddElement("I", DemodIqBranchType.IBranch);
                this.m_keyIqBranch.AddElement("Q", DemodIqBranchType.QBranch);
                this.m_keyIqBranch.AddElement("IQC", DemodIqBranchType.IqCombined);
                this.m_keyIqBranch.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IqBranch);
                this.m_keyIqBranch.HelpContext = 26242;
                this.Add(this.m_keyIqBranch);
            }
            else
            {
                //blank
                this.AddBlankKey();
            }

            // MeasInterval
            this.m_keyMeasInterval = SoftKeyInfoFactory.CreateInstance(this.m_keyMeasInterval);
            this.m_keyMeasInterval.Name = "m_keyMeasInterval";
            this.m_keyMeasInterval.ButtonStyle = ActiveFunctionStyle.Single;
            this.m_keyMeasInterval.LabelText1 = "Meas Interval";
            this.m_keyMeasInterval.SelectedDataParameter =
                _dataDictionary.SafeGet<IIntParameter>(NameStrings.MeasInterval);
            this.m_keyMeasInterval.HelpContext = 26243;
            this.Add(this.m_keyMeasInterval);

            // MeasOffset
            this.m_keyMeasOffset = SoftKeyInfoFactory.CreateInstance(this.m_keyMeasOffset);
            this.m_keyMeasOffset.Name = "m_keyMeasOffset";
            this.m_keyMeasOffset.ButtonStyle = ActiveFunctionStyle.Single;
            this.m_keyMeasOffset.LabelText1 = "Meas Offset";
            this.m_keyMeasOffset.SelectedDataParameter =
                _dataDictionary.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            this.m_keyMeasOffset.HelpContext = 26244;
            this.Add(this.m_keyMeasOffset);

            // Pn Offset
            this.m_keyPNOffset = SoftKeyInfoFactory.CreateInstance(this.m_keyPNOffset);
            this.m_keyPNOffset.Name = "m_keyPNOffset";
            this.m_keyPNOffset.ButtonStyle = ActiveFunctionStyle.Single;
            this.m_keyPNOffset.LabelText1 = "PN Offset";
            this.m_keyPNOffset.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.PNOffset);
            this.m_keyPNOffset.HelpContext = 26245;
            this.Add(this.m_keyPNOffset);

            // The eighth slot holds either the Long Code Mask branch or the Sync Type branch,
            // never both.
            if (_radioDevice.Value == RadioDevice.RpBs)
            {
                // LongCodeMask
                this.m_keyLongCodeMask = SoftKeyInfoFactory.CreateInstance(this.m_keyLongCodeMask);
                this.m_keyLongCodeMask.Name = "m_keyLongCodeMask";
                this.m_keyLongCodeMask.ButtonStyle = OneOfNBranchStyle.Single;
                this.m_keyLongCodeMask.LabelText1 = "Long Code";
                this.m_keyLongCodeMask.LabelText2 = "Mask";
                // Starts empty; the hex mask text is filled in when the panel is activated.
                this.m_keyLongCodeMask.SupplementalText = "";
                // Opens LongCodeMaskPanelInfo with no extra arguments.
                m_keyLongCodeMask.BranchContext = new SoftPanelActivationInfo(typeof(LongCodeMaskPanelInfo));
                this.m_keyLongCodeMask.HelpContext = 26247;
                this.Add(this.m_keyLongCodeMask);
            }
            else
            {
                // Sync Type
                this.m_keySyncType = SoftKeyInfoFactory.CreateInstance(this.m_keySyncType);
                this.m_keySyncType.Name = "m_keySyncType";
                this.m_keySyncType.ButtonStyle = BranchStyle.ValueOnSecondLabel;
                this.m_keySyncType.LabelText1 = "Sync Type";
                // Both supplemental lines start empty and are set by OnSyncTypeValueChanged when
                // the panel is activated.
                this.m_keySyncType.SupplementalText = "";
                this.m_keySyncType.SupplementalText2 = "";
                this.m_keySyncType.BranchContext = new SoftPanelActivationInfo(typeof(SyncTypeBtsPanelInfo));
                this.m_keySyncType.HelpContext = 26246;
                this.Add(this.m_keySyncType);
            }

            // Three blank keys fill the positions between the eighth slot and Capture Interval.
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();

            // Capture Interval
            this.m_keyCaptureInterval = SoftKeyInfoFactory.CreateInstance(this.m_keyCaptureInterval);
            this.m_keyCaptureInterval.Name = "m_keyCaptureInterval";
            this.m_keyCaptureInterval.ButtonStyle = ActiveFunctionStyle.Single;
            this.m_keyCaptureInterval.LabelText1 = "Capture Intvl";
            this.m_keyCaptureInterval.SelectedDataParameter =
                _dataDictionary.SafeGet<IIntParameter>(NameStrings.CapturalInterval);
            this.m_keyCaptureInterval.HelpContext = 26248;
            this.Add(this.m_keyCaptureInterval);

            // Three more blanks separate Capture Interval from Spectrum.
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();

            // Sprectrum
            this.m_keySpectrum = SoftKeyInfoFactory.CreateInstance(this.m_keySpectrum);
            this.m_keySpectrum.Name = "m_keySpectrum";
            this.m_keySpectrum.ButtonStyle = RotaryStyle.Single;
            this.m_keySpectrum.LabelText1 = "Spectrum";
            // "Normal" and "Invert" map to SpectrumType.Norm and SpectrumType.Inv on the Spectrum
            // parameter.
            this.m_keySpectrum.AddElement("Normal", SpectrumType.Norm);
            this.m_keySpectrum.AddElement("Invert", SpectrumType.Inv);
            this.m_keySpectrum.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Spectrum);
            this.m_keySpectrum.HelpContext = 26249;
            this.Add(this.m_keySpectrum);   

            // Restore Default
            this.m_keyRestoreDefault = SoftKeyInfoFactory.CreateInstance(this.m_keyRestoreDefault);
            this.m_keyRestoreDefault.Name = "m_keyRestoreDefault";
            this.m_keyRestoreDefault.ButtonStyle = GreenButtonStyle.SingleLabel;
            this.m_keyRestoreDefault.LabelText1 = "Meas Preset";
            // The click handler calls Preset on the measurement passed to the constructor.
            this.m_keyRestoreDefault.Click += new EventHandler((o, e) => { _theMeas.Preset(); });
            m_keyRestoreDefault.HelpContext = 26250;
            this.Add(this.m_keyRestoreDefault);

            // Advanced
            this.m_keyAdvanced = SoftKeyInfoFactory.CreateInstance(this.m_keyAdvanced);
            this.m_keyAdvanced.Name = "m_keyAdvanced";
            this.m_keyAdvanced.ButtonStyle = BranchStyle.Single;
            this.m_keyAdvanced.LabelText1 = "Advanced";
            // Opens AdvancedPanelInfo with no extra arguments.
            this.m_keyAdvanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));
            this.m_keyAdvanced.HelpContext = 26251;
            this.Add(this.m_keyAdvanced);

        }


        #region OnPropertyChanged helpers
        /// <summary>
        /// CodeMask
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLongCodeMaskChanged(object sender, EventArgs e)
        {
            // The mask is held as a double parameter; the cast to long drops any fractional part
            // before it is converted.
            long mask = (long)_longCodeMask.Value;

            // The mask becomes a binary digit array and then a hex string, which is used as both
            // the supplemental text and Readback1 of the key.
            int[] maskBinValue = CalculateUtil.GetBinLongCodeMask(mask);
            string maskHexValue = CalculateUtil.GetHexLongCodeMask(maskBinValue);

             // This key exists only in the RpBs layout, so this null check is what makes the call
             // a no-op in the other layout.
             if (this.m_keyLongCodeMask != null)
            {
                this.m_keyLongCodeMask.SupplementalText = maskHexValue;
                this.m_keyLongCodeMask.Readback1 = maskHexValue;
            }
        }

        /// <summary>
        /// Maps the base-station sync type to the two label lines of the Sync Type key.
        /// </summary>
        private void OnSyncTypeValueChanged(object sender, EventArgs e)
        {
            DemodSyncTypeBs syncTypeValue;
            syncTypeValue = (DemodSyncTypeBs)_syncType.Value;

            if (this.m_keySyncType != null)
            {
                // Only two values are handled. NormalF_PICH shows "F-PICH" on one line and
                // TxDiversityF_PICH shows "TxDiv" over "F-PICH". Any other value leaves the labels
                // as they were.
                switch (syncTypeValue)
                {
                    case DemodSyncTypeBs.NormalF_PICH:
                        this.m_keySyncType.SupplementalText = "F-PICH";
                        this.m_keySyncType.SupplementalText2 = "";
                        break;
                    case DemodSyncTypeBs.TxDiversityF_PICH:
                        this.m_keySyncType.SupplementalText = "TxDiv";
                        this.m_keySyncType.SupplementalText2 = "F-PICH";
                        break;
                }
            }
        }
        #endregion
    }
}
