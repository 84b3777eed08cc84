/*
 * Builds a two-page soft panel of range preset keys for the frequency scan measurement, with six
 * CISPR keys on the first page and six MIL Std keys on the second. When a key is clicked, it calls
 * Previous and then runs whatever callback the data dictionary holds for that preset, so the panel
 * applies no settings itself. Changes to the scan, FM and remeasure stopped flags all go to one
 * handler, which enables or disables all twelve keys together. Clicking a disabled key posts an
 * advisory message, chosen from the range count and scan sequence read from the same shared data
 * dictionary.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.AgilentTmFramework;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Range Preset Panel Definition 
    /// </summary>
    public class RangePresetPanelInfo : SoftPanelInfo
    {
        #region Private data members

            /// <summary>
            /// Key handles for the CISPR page, kept as fields so that OnScanSequenceStateChanged
            /// can set Enabled on each of them after construction.
            /// </summary>
            private IImmediateActionSoftKeyInfo m_cisprA;
            private IImmediateActionSoftKeyInfo m_cisprB;
            private IImmediateActionSoftKeyInfo m_cisprC;
            private IImmediateActionSoftKeyInfo m_cisprD;
            private IImmediateActionSoftKeyInfo m_cisprCD;
            private IImmediateActionSoftKeyInfo m_cisprE;
            /// <summary>
            /// Key handles for the MIL Std page, which are always enabled or disabled together with
            /// the CISPR keys.
            /// </summary>
            private IImmediateActionSoftKeyInfo m_mil1k;
            private IImmediateActionSoftKeyInfo m_mil10k;
            private IImmediateActionSoftKeyInfo m_mil150k;
            private IImmediateActionSoftKeyInfo m_mil30M;
            private IImmediateActionSoftKeyInfo m_mil1G;
            private IImmediateActionSoftKeyInfo m_milMore1G;

            /// <summary>
            /// Kept only to obtain m_resources in the constructor.
            /// </summary>
            private ISAResourceManagerFactory factory;
            /// <summary>
            /// Message source used only by OnButton_DisabledClick to look up advisory text.
            /// </summary>
            private ISAResourceManager m_resources;

        #endregion

        /// <summary>
        /// Constructor that takes the data dictionary
        /// </summary>
        public RangePresetPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The constructor dereferences this result directly, so the factory service has to be
            // registered before this panel is created.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // The messages are later looked up with keys that carry this same name as a prefix.
            m_resources = factory.GetResourceManager("EMIReceiver");

            Name = "RangePresetPanel";
            Title = SoftpanelResources.RangePresetsTitle;
            HelpContext = 32270;

            // Keys added here come before the page break, so the CISPR keys make up the first
            // page.
            InitializePanel1();

            AddPageBreak();

            // The MIL Std keys are added after the break, which is why their Position values start
            // again at 0.
            InitializePanel2();

            // To enable or disable the soft-key according to whether the scan is stopped or not.
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            // All three flags share one handler, so a change to any of them re-evaluates every key
            // from the current values of all three flags, the range count and the scan sequence.
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Adds the six CISPR preset keys in order, giving each one supplemental text, a
        /// RangePreset tag, a slot from 0 to 5 and both click handlers.
        /// </summary>
        private void InitializePanel1()
        {
            // CISPR-A
            m_cisprA = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.CISPRA);
            m_cisprA.SetMultilineSupplemental(SoftpanelResources.CISPRASupp);
            // The click handlers below do not read ButtonData; each one looks up its callback
            // under its own data dictionary key.
            m_cisprA.ButtonData = RangePreset.CISPRA;
            // Sets the key's order within its page; the six CISPR keys use 0 through 5.
            m_cisprA.Position = 0;
            m_cisprA.Click += OnCisprAClick;
            // Every key shares this disabled-click handler, so the advisory message does not
            // depend on which key was pressed.
            m_cisprA.DisabledClick += OnButton_DisabledClick;

            // CISPR-B
            m_cisprB = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.CISPRB);
            m_cisprB.SetMultilineSupplemental(SoftpanelResources.CISPRBSupp);
            m_cisprB.ButtonData = RangePreset.CISPRB;
            m_cisprB.Position = 1;
            m_cisprB.Click += OnCisprBClick;
            m_cisprB.DisabledClick += OnButton_DisabledClick;

            // CISPR-C
            m_cisprC = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.CISPRC);
            m_cisprC.SetMultilineSupplemental(SoftpanelResources.CISPRCSupp);
            m_cisprC.ButtonData = RangePreset.CISPRC;
            m_cisprC.Position = 2;
            m_cisprC.Click += OnCisprCClick;
            m_cisprC.DisabledClick += OnButton_DisabledClick;

            // CISPR-D
            m_cisprD = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.CISPRD);
            m_cisprD.SetMultilineSupplemental(SoftpanelResources.CISPRDSupp);
            m_cisprD.ButtonData = RangePreset.CISPRD;
            m_cisprD.Position = 3;
            m_cisprD.Click += OnCisprDClick;
            m_cisprD.DisabledClick += OnButton_DisabledClick;

            // CISPR-CD
            m_cisprCD = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.CISPRCD);
            m_cisprCD.SetMultilineSupplemental(SoftpanelResources.CISPRCDSupp);
            m_cisprCD.ButtonData = RangePreset.CISPRCD;
            m_cisprCD.Position = 4;
            m_cisprCD.Click += OnCisprCDClick;
            m_cisprCD.DisabledClick += OnButton_DisabledClick;

            // CISPR-E
            m_cisprE = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.CISPRE);
            m_cisprE.SetMultilineSupplemental(SoftpanelResources.CISPRESupp);
            m_cisprE.ButtonData = RangePreset.CISPRE;
            m_cisprE.Position = 5;
            m_cisprE.Click += OnCisprEClick;
            m_cisprE.DisabledClick += OnButton_DisabledClick;
        }

        /// <summary>
        /// Adds the six MIL Std preset keys to the second page, matching InitializePanel1 slot for
        /// slot; each one takes a CISPR RangePreset value as its ButtonData.
        /// </summary>
        private void InitializePanel2()
        {
            // MIL Std 1kHz
            m_mil1k = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.MILStd1k);
            m_mil1k.SetMultilineSupplemental(SoftpanelResources.MILStd1kSupp);
            m_mil1k.ButtonData = RangePreset.CISPRA;
            m_mil1k.Position = 0;
            m_mil1k.Click += OnMILStd1kClick;
            m_mil1k.DisabledClick += OnButton_DisabledClick;

            // MIL Std 10kHz
            m_mil10k = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.MILStd10k);
            m_mil10k.SetMultilineSupplemental(SoftpanelResources.MILStd10kSupp);
            m_mil10k.ButtonData = RangePreset.CISPRB;
            m_mil10k.Position = 1;
            m_mil10k.Click += OnMILStd10kClick;
            m_mil10k.DisabledClick += OnButton_DisabledClick;

            // MIL Std 150kHz
            m_mil150k = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.MILStd150k);
            m_mil150k.SetMultilineSupplemental(SoftpanelResources.MILStd150kSupp);
            m_mil150k.ButtonData = RangePreset.CISPRC;
            m_mil150k.Position = 2;
            m_mil150k.Click += OnMILStd150kClick;
            m_mil150k.DisabledClick += OnButton_DisabledClick;

            // MIL Std 30MHz
            m_mil30M = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.MILStd30M);
            m_mil30M.SetMultilineSupplemental(SoftpanelResources.MILStd30MSupp);
            m_mil30M.ButtonData = RangePreset.CISPRD;
            m_mil30M.Position = 3;
            m_mil30M.Click += OnMILStd30MClick;
            m_mil30M.DisabledClick += OnButton_DisabledClick;

            // MIL Std 1GHz
            m_mil1G = AddImmediateActionKey(ImmediateActionStyle.Preset, SoftpanelResources.MILStd1G);
            m_mil1G.SetMultilineSupplemental(SoftpanelResources.MILStd1GSupp);
            m_mil1G.ButtonData = RangePreset.CISPRCD;
            m_mil1G.Position = 4;
            m_mil1G.Click += OnMILStd1GClick;
            m_mil1G.DisabledClick += OnButton_DisabledClick;

            // MIL Std >1GHz
            m_milMore1G = AddImmediateActionKey(ImmediateActionStyle.Animated, SoftpanelResources.MILStdMore1G);
            // This last key is created with the Animated style instead of Preset and gets no
            // supplemental text, unlike the other eleven keys.
            m_milMore1G.ButtonData = RangePreset.CISPRE;
            m_milMore1G.Position = 5;
            m_milMore1G.Click += OnMILStdMore1GClick;
            m_milMore1G.DisabledClick += OnButton_DisabledClick;
        }

        /// <summary>
        /// Explains why a pressed key is unavailable. With RangeNumberStateOn at 2 and ScanSequence
        /// at Measurement, the multiple-range message is posted. With RangeNumberStateOn at 1, or
        /// with any other sequence, the measurement-running message is posted instead.
        /// </summary>
        void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // If no message service is registered, the click is ignored without any message.
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            if (ms != null)
            {
                // Check RangeNumberStateOn to determine the selected scan is multiple-range or single-range.
                // "Multiple Rang" is enabled when user selects multiple-range scan or custom scan. 
                // Multiple-range scan requires multiple measurements to finish the whole scan.
                if (_dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn).Value > 1 &&
                    (ScanSequence)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence).Value == ScanSequence.Measurement)
                {
                    ms.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                }
                else
                {
                    ms.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                }
            }
        }

        #region Handling RangePreset softkeys based on measurement state.
        /// <summary>
        /// When the scan sequence state changes, the preset softkeys are enabled or disabled accordingly.
        /// </summary>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            // Every flag is read again on each event instead of being taken from the event
            // arguments, so the result reflects the combined state even when only one flag
            // changed.
            IBooleanParameter ScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter ReMeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IIntParameter RangeNumberStateOn = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;

            IEnumParameter scanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;

            // The keys are enabled unconditionally only when the scan, the FM measurement and the
            // remeasurement are all stopped.
            if (ScanStopped.Value  // when scan is stopped and the fm measurement is stopped or not
                && FMStopped.Value
                && ReMeasStopped.Value) // when remeasurement is stopped or not
            {
                m_cisprA.Enabled = true;
                m_cisprB.Enabled = true;
                m_cisprC.Enabled = true;
                m_cisprD.Enabled = true;
                m_cisprCD.Enabled = true;
                m_cisprE.Enabled = true;
                m_mil1k.Enabled = true;
                m_mil10k.Enabled = true;
                m_mil150k.Enabled = true;
                m_mil30M.Enabled = true;
                m_mil1G.Enabled = true;
                m_milMore1G.Enabled = true;
            }
            else
            {
                // Can be enabled only in single-range mode.
                bool enable = !ScanStopped.Value && RangeNumberStateOn.Value == 1 && (ScanSequence)scanSequence.Value == ScanSequence.Measurement; 
                // Example: a running scan with RangeNumberStateOn at 1 and the sequence at
                // Measurement gives true, so the presets stay usable during the scan. The same
                // scan with 3 ranges gives false. A stopped scan with FM still running also gives
                // false, because ScanStopped is true.
                m_cisprA.Enabled = enable;
                m_cisprB.Enabled = enable;
                m_cisprC.Enabled = enable;
                m_cisprD.Enabled = enable;
                m_cisprCD.Enabled = enable;
                m_cisprE.Enabled = enable;
                m_mil1k.Enabled = enable;
                m_mil10k.Enabled = enable;
                m_mil150k.Enabled = enable;
                m_mil30M.Enabled = enable;
                m_mil1G.Enabled = enable;
                m_milMore1G.Enabled = enable;
            }                
        }
        #endregion

        #region Event handlers for RangePreset softkeys
        /// <summary>
        /// All the handlers below follow the same pattern. Previous runs first, then the
        /// ImmediateAction stored under the preset's data dictionary key is fetched and its
        /// callback is invoked. DynamicInvoke passes no arguments, so the registered delegate must
        /// take none, and any exception it throws arrives wrapped in a TargetInvocationException.
        /// </summary>
        private void OnCisprAClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CisprA);
                // Both checks are needed because the entry is treated as optional and can also
                // exist without a callback. In either case, the click does nothing beyond
                // Previous.
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        /// <summary>
        /// Same flow as OnCisprAClick, keyed by NameStrings.CisprB.
        /// </summary>
        private void OnCisprBClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CisprB);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        private void OnCisprCClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CisprC);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        /// <summary>
        /// Same flow, keyed by NameStrings.CisprD.
        /// </summary>
        private void OnCisprDClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CisprD);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }
        
        private void OnCisprCDClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CisprCD);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        /// <summary>
        /// Same flow, keyed by NameStrings.CisprE; this is the last key on the first page.
        /// </summary>
        private void OnCisprEClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CisprE);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        /// <summary>
        /// The MIL Std handlers look up their own NameStrings entries and not the CISPR ones, even
        /// though their keys carry CISPR ButtonData values.
        /// </summary>
        private void OnMILStd1kClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MILStd_1kHz);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        private void OnMILStd10kClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MILStd_10kHz);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        private void OnMILStd150kClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MILStd_150kHz);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        /// <summary>
        /// Same flow, keyed by NameStrings.MILStd_30MHz.
        /// </summary>
        private void OnMILStd30MClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MILStd_30MHz);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        private void OnMILStd1GClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MILStd_1GHz);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }

        /// <summary>
        /// Handles the sixth key on the second page, the one created with the Animated style.
        /// </summary>
        private void OnMILStdMore1GClick(object sender, EventArgs e)
            {
                //Invoke the callback registered
                Previous();
                // As in the other handlers, if this callback is missing the click only performs
                // Previous.
                ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MILStd_More1GHz);
                if ((action != null) && (action.CallbackDelegate != null))
                action.CallbackDelegate.DynamicInvoke();
            }
        #endregion
    }
}
