/*
 * Builds the three-page Measure Setup soft-key menu for the frequency scan measurement, binds its
 * keys to parameters in the data dictionary, and keeps their enabled state and readback text in
 * step with the measurement. The constructor unpacks its collaborators from args, creates each
 * page's keys in order, and only then subscribes to parameter changes. The change handlers
 * recompute which keys may be used from the scan, final-measure and remeasure stopped flags, the
 * range count, the scan sequence and the scan type. Clicks on disabled keys post an advisory
 * message chosen from the same state.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.SA.Science.Common.DetectorIntervalProvide;
using IParameter = Keysight.SA.Data.IParameter;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Key fields are protected so derived panels can reach them; each is assigned once while
        /// its page is built and read later by the change handlers.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_selectSignal;
        protected IBranchSoftKeyInfo m_signalList;
        protected IOneOfNMenuSoftKeyInfo m_stepControl;
        protected IBranchSoftKeyInfo m_scanTable;
        protected IBranchSoftKeyInfo m_scanSeq;
        protected IBranchSoftKeyInfo m_detector;
        protected IBranchSoftKeyInfo m_autoRange;
        protected IActiveFunctionSoftKeyInfo m_numberOfScans;
        protected IBranchSoftKeyInfo m_scanType;
        protected IBranchSoftKeyInfo m_limits;
        protected IOneOfNBranchSoftKeyInfo m_tuneListen;
        protected IBranchSoftKeyInfo m_lisnControl;
        protected IGreenSoftKeyInfo m_measPreset;

        private FreqScanViewContainer m_vc;
        private FreqScanMeasurement m_meas;
        private ISAResourceManager m_resources;
        /// <summary>
        /// Used once in the constructor to fetch the resource manager that supplies advisory
        /// message text.
        /// </summary>
        private ISAResourceManagerFactory factory;
        private ApplicationBase m_app;
        private SignalListTableControl m_signalListTableControl;

        /// <summary>
        /// Runs as a field initializer, before the constructor body, so the license result is
        /// already known when the third page decides whether to create the LISN key.
        /// </summary>
        private bool LISNLicense = LicenseUtil.IsFeatureLicensed("LISNLicense");

        /// <summary>
        /// args must hold, in this order, the measurement, the view container, the application and
        /// the signal list table control. A shorter array or a wrong type throws during these
        /// casts, before any key exists.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, object[] args) :
            base(data, args)
        {
            m_meas = (FreqScanMeasurement) args[0];
            m_vc = (FreqScanViewContainer) args[1];
            m_app = (ApplicationBase) args[2];
            m_signalListTableControl = (SignalListTableControl) args[3];
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Later lookups use keys with the "EMIReceiver." prefix, matching this resource
            // manager.
            m_resources = factory.GetResourceManager("EMIReceiver"); 
            // Each page break closes the current page, so the keys from each Initialize call land
            // on their own page in this order.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();
            AddPageBreak();
            InitializePanel3();
            // Subscriptions come last because every handler dereferences key fields that the three
            // Initialize calls assign.
            AddEventInfo();
        }

        private void InitializePanel1()
        {
            Name = "MeasSetupPanel1";
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = 32246;

            m_scanTable = SoftKeyInfoFactory.CreateInstance(m_scanTable);
            m_scanSeq = SoftKeyInfoFactory.CreateInstance(m_scanSeq);
            m_detector = SoftKeyInfoFactory.CreateInstance(m_detector);
            // Select Signal edits the integer "Selected Signal" parameter. It becomes the panel's
            // active function at the end of this method.
            m_selectSignal = AddActiveFunctionKey(ActiveFunctionStyle.ActiveFunction, SoftpanelResources.SelectSignal);
            m_selectSignal.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            m_selectSignal.KeyState = SoftKeyStates.OnSelectedKey;
            m_selectSignal.HelpContext = 32247;
            m_selectSignal.Position = 0;

            m_signalList = AddBranchKey(BranchStyle.Normal, SoftpanelResources.SignalList, null, null);
            m_signalList.Position = 1;
            m_signalList.DisabledClick = OnButton_DisabledClick;
            // The signal list page gets the view container, the application and the table control,
            // so it works on the same signal list as this measurement.
            m_signalList.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanSignalListPanelInfo), 
                                        new object[] {m_vc, m_app, m_signalListTableControl});
            m_signalList.HelpContext = 32399;

            // Step control is a two-choice menu bound to the StepTimeControl parameter. Picking an
            // entry writes the matching enum value to that parameter.
            m_stepControl = SoftKeyInfoFactory.CreateInstance(m_stepControl);
            m_stepControl.SetMultilineLabels(SoftpanelResources.StepControl);
            m_stepControl.ButtonStyle = OneOfNBranchStyle.OneOfNBranchMenu2Columns;
            m_stepControl.MenuTitle = SoftpanelResources.StepTimeCtrlTitle;
            m_stepControl.Param = _dataDictionary[NameStrings.StepTimeControl] as IParameter;
            m_stepControl.Add(StepTimeControl.StepSizeDwellTime, SoftpanelResources.StepSizeDwellTime, null, 
                SoftpanelResources.StepSizeDwellTime, 32256, null);
            m_stepControl.Add(StepTimeControl.ScanTimePoints, SoftpanelResources.ScanTimePoints, null, 
                SoftpanelResources.ScanTimePoints, 32256, null);
            m_stepControl.Position = 2;
            // Uses its own disabled-click handler, which explains why step control is unavailable
            // instead of posting only the generic running message.
            m_stepControl.DisabledClick = OnStepControl_DisabledClick;
            m_stepControl.HelpContext = 32256;
            Add(m_stepControl);

            m_scanTable = AddBranchKey(BranchStyle.Normal, SoftpanelResources.ScanTable, null, null);
            m_scanTable.Position = 3;
            m_scanTable.BranchContext = new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), 
                                        new object[] { m_vc });
            // Pressing the key also asks the view container to show the scan table setup,
            // alongside branching to the scan table page.
            m_scanTable.Click = OnScanTableClick;
            m_scanTable.HelpContext = 32250;

            // Created disabled; OnScanSequenceStateChanged later sets its enabled state from the
            // stopped flags.
            m_scanSeq = AddBranchKey(BranchStyle.Disabled, SoftpanelResources.ScanSequence, null, null);
            m_scanSeq.BranchContext = new SoftPanelActivationInfo(typeof(ScanSequencePanelInfo));
            m_scanSeq.Position = 4;
            m_scanSeq.DisabledClick = OnButton_DisabledClick;
            m_scanSeq.HelpContext = 32276;

            m_detector = AddBranchKey(BranchStyle.Disabled, SoftpanelResources.Detectors, SoftpanelResources.MeasureInBracket, null);
            m_detector.Position = 5;
            m_detector.BranchContext = new SoftPanelActivationInfo(typeof(DetectorsPanelInfo));
            m_detector.HelpContext = 32271;

            // Makes Select Signal the entry that receives input as soon as the first page opens.
            ActiveFunction = m_selectSignal;

        }

        private void InitializePanel2()
        {
            Name = "MeasSetupPanel2";
            Title = SoftpanelResources.MeasSetupTitle;

            // The four-line style leaves room for the "[Rng:…, Pre:…]" readback that
            // UpdateAutorangeReadback writes into the second supplemental line.
            m_autoRange = AddBranchKey(BranchStyle.FourLineBranch, SoftpanelResources.Autorange, SoftpanelResources.MeasureInBracket, null);
            m_autoRange.BranchContext = new SoftPanelActivationInfo(typeof(AutorangePanelInfo));
            m_autoRange.DisabledClick = OnButton_DisabledClick;
            m_autoRange.HelpContext = 33006;
            m_autoRange.Position = 0;

            m_numberOfScans = AddActiveFunctionKey(ActiveFunctionStyle.SelectableFunction, SoftpanelResources.NumberOfScans);
            m_numberOfScans.SetMultilineSupplemental(SoftpanelResources.AvgNumberInBracket);
            m_numberOfScans.SelectedDataParameter = _dataDictionary[NameStrings.NumberOfScans] as IIntParameter;
            m_numberOfScans.KeyState = SoftKeyStates.OnSelectedKey;
            m_numberOfScans.DisabledClick = OnButton_DisabledClick;
            m_numberOfScans.HelpContext = 32284;
            m_numberOfScans.Position = 1;

            m_scanType = AddBranchKey(BranchStyle.Disabled, SoftpanelResources.ScanType, null, null);
            m_scanType.BranchContext = new SoftPanelActivationInfo(typeof(ScanTypePanelInfo));
            m_scanType.HelpContext = 32248;
            m_scanType.Position = 2;
            m_scanType.DisabledClick = OnButton_DisabledClick;

            m_limits = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Limits, null, null);
            m_limits.Position = 3;
            m_limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo),
                                        new object[] { m_vc });
            m_limits.HelpContext = 32286;

            m_tuneListen = AddOneOfNBranchKey(OneOfNBranchStyle.OneOfNBranchMenu, 
                SoftpanelResources.AnalogDemodTuneListen, null, null, null);
            m_tuneListen.Position = 4;
            m_tuneListen.DisabledClick = OnButton_DisabledClick;
            m_tuneListen.HelpContext = 32315;
            m_tuneListen.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DemodType");
            // The tune-and-listen page receives two integer arrays as its activation arguments.
            // Their meaning is defined by that panel.
            m_tuneListen.BranchContext = new SoftPanelActivationInfo(typeof(AnalogDemodTLPanelInfo),
                new object[] { new int[] { 32315, 
                    32316, 
                    32318, 
                    32326, 
                    32328
                },
                new int[] { 32318,
                    32320,
                    32321, 
                    32322, 
                    32323,
                    32324,
                    32325
                }
            });
        }

        private void InitializePanel3()
        {
            Name = "MeasSetupPanel3";
            Title = SoftpanelResources.MeasSetupTitle;
            // Without the license the LISN key is never created and m_lisnControl stays null,
            // which the state handler checks for.
            if (LISNLicense)
            {
                m_lisnControl = AddBranchKey(BranchStyle.Disabled, SoftpanelResources.LISNControl, SoftpanelResources.MeasureInBracket, null);
                m_lisnControl.HelpContext = 33061;
                m_lisnControl.Position = 0;
                m_lisnControl.BranchContext = new SoftPanelActivationInfo(typeof(LisnControlPanelInfo));
                m_lisnControl.DisabledClick = OnButton_DisabledClick;
            }
            // Measure Preset sits at position 5 on the last page whether or not the LISN key
            // exists.
            m_measPreset = AddGreenKey(GreenButtonStyle.Normal, SoftpanelResources.MeasPreset);
            m_measPreset.Click = OnMeasPresetClick;
            m_measPreset.HelpContext = 33038;
            m_measPreset.Position = 5;

        }
        #region Soft Key Readback Text Update

        /// <summary>
        /// Joins the two auto-range flags into one readback. For example, range auto on and preamp
        /// auto off gives "[Rng:On, Pre:Off]".
        /// </summary>
        private void UpdateAutorangeReadback()
        {
            var finalMeasAutoRange = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalMeasAutoRange);
            var preampAutoRange = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalMeasAutoPreamp);
            var rngStr = finalMeasAutoRange.Value ? "On" : "Off";
            var preStr = preampAutoRange.Value ? "On" : "Off";
            m_autoRange.SupplementalText2 = "[Rng:" + rngStr + ", Pre:" + preStr + "]";

        }

        /// <summary>
        /// Only the three listed scan types set the text. Any other value leaves the previous
        /// readback in place.
        /// </summary>
        private void UpdateScanTypeReadback()
        {
            var scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);
            switch ((ScanType)scanType.Value)
            {
                case ScanType.Smooth:
                    m_scanType.SupplementalText = "Smooth";
                    break;
                case ScanType.Discrete:
                    m_scanType.SupplementalText = "Discrete";
                    break;
                case ScanType.TimeDomain:
                    m_scanType.SupplementalText = "Time Domain";
                    break;
            }
        }

        /// <summary>
        /// Maps the scan sequence to the short readback text. For Remeasure, the remeasure type
        /// picks a bracketed form, for example CurrentMeasurement gives "[Remeas, Curr]". Any
        /// unmatched sequence or remeasure type returns an empty string, which clears the readback.
        /// </summary>
        private string GetScanSequencySuppText(ScanSequence scanType, RemeasureType remeasType)
        {
            if (scanType == ScanSequence.ScanOnly)
            {
                return "Scan";
            }
            else if (scanType == ScanSequence.SearchOnly)
            {
                return "Search";
            }
            else if (scanType == ScanSequence.ScanSearchMeasure)
            {
                return "Scan-Srch-Meas";
            }
            else if (scanType == ScanSequence.ScanThenSearch)
            {
                return "Scan-Search";
            }
            else if (scanType == ScanSequence.ScanMeasureSearchMeasure)
            {
                return "Search-Meas";
            }
            else if (scanType == ScanSequence.Remeasure)
            {
                if (remeasType == RemeasureType.AllMeasurements)
                {
                    return "[Remeas, All]";
                }
                else if (remeasType == RemeasureType.CurrentMeasurement)
                {
                    return "[Remeas, Curr]";
                }
                else if (remeasType == RemeasureType.MarkedMeasurements)
                {
                    return "[Remeas, Marked]";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        #endregion
        private void AddEventInfo()
        {
            // The readback depends on both parameters, so a change to either one runs the same
            // handler.
            AddEventInfo(_dataDictionary[NameStrings.RemeasureType], OnScanSequenceChanged);
            AddEventInfo(_dataDictionary[NameStrings.ScanSequence], OnScanSequenceChanged);

            AddEventInfo(_dataDictionary["DemodType"], OnDemodTypeChanged);

            // Every flag that feeds the enable rules is watched, so a change in any of them
            // re-runs the full enablement pass.
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged);
            // Both flags appear in the one autorange readback, so either change rebuilds all of
            // its text.
            AddEventInfo(_dataDictionary[NameStrings.FinalMeasAutoRange], OnFinalMeasAutorangeChanged);
            AddEventInfo(_dataDictionary[NameStrings.FinalMeasAutoPreamp], OnFinalMeasAutorangeChanged);
            AddEventInfo(_dataDictionary[NameStrings.ScanType], OnScanTypeChanged);

        }

        /// <summary>
        /// Chooses the advisory for a press on the disabled step control key. It reads the same
        /// state as OnScanSequenceStateChanged, so the message matches the reason the key was
        /// turned off.
        /// </summary>
        private void OnStepControl_DisabledClick(object sender, EventArgs e)
        {
            var isScanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            var isFMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            var isRemeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            var numRanges = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
            var scanSequence = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            var scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);

            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

            // True when any of scan, final measure or remeasure is not stopped, that is, whenever
            // something is running.
            bool isMeasurementStopped = !(isScanStopped.Value && isFMStopped.Value && isRemeasStopped.Value);


            // If no message service is available, the press is ignored without any feedback.
            if (msgService != null)
            {
                // The time-domain message wins in two cases: time domain while anything runs, or
                // time domain during a single-range, scan-only scan that has not stopped.
                if ((ScanType)scanType.Value == ScanType.TimeDomain && !isMeasurementStopped ||
                    (ScanType)scanType.Value == ScanType.TimeDomain && numRanges.Value == 1 && (ScanSequence)scanSequence.Value == ScanSequence.ScanOnly && !isScanStopped.Value)
                {
                    msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain"));
                    return;
                }

                // Reached only when the time-domain test fails. For example, a scan-only scan over
                // 3 ranges that is still running gives the multiple-range message.
                if (numRanges.Value > 1 && (ScanSequence)scanSequence.Value == ScanSequence.ScanOnly
                    && !isScanStopped.Value)
                {
                    msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                    return;
                }
                // Any other disabled state falls through to the generic running message.
                msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        /// <summary>
        /// Shared disabled-click handler for the keys that are turned off while a measurement runs.
        /// </summary>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        /// <summary>
        /// The parameter lookups sit inside the delegate, so the text reflects the values current
        /// when the GUI thread runs the update, not when the event fired.
        /// </summary>
        private void OnScanSequenceChanged(object sender, EventArgs e)
        {
            //callback to GUI thread to update GUI
            this.ParentControl.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(delegate()
            {
                var scanSequenceParam = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
                var remeasureTypeParam = _dataDictionary[NameStrings.RemeasureType] as IEnumParameter;
                // Both parameters are looked up with "as", so a missing or non-enum parameter
                // skips the update instead of throwing.
                if (scanSequenceParam != null && remeasureTypeParam != null)
                {
                    ScanSequence scanType = (ScanSequence)(scanSequenceParam.Value);
                    RemeasureType remeasType = (RemeasureType)(remeasureTypeParam.Value);
                    m_scanSeq.SupplementalText = GetScanSequencySuppText(scanType, remeasType);
                }
            }));
        }

        private void OnScanTableClick(object sender, EventArgs e)
        {
            m_vc.ShowScanTableSetup();
        }

        /// <summary>
        /// Delegates the preset to the measurement. The panel's readbacks change only through the
        /// parameter events it subscribed to.
        /// </summary>
        private void OnMeasPresetClick(object sender, EventArgs e)
        {
            m_meas.Preset();
        }

        /// <summary>
        /// Recomputes which keys may be used. It is called by parameter events and also directly
        /// from OnScanTypeChanged, and it does not use the sender or event arguments.
        /// </summary>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            var isScanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            var isFMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            var isRemeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            var numRanges = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
            var scanSequence = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            var scanType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);

            // Same rule as the disabled-click handler: true when scan, final measure or remeasure
            // is still running.
            bool isMeasurementStopped = !(isScanStopped.Value && isFMStopped.Value && isRemeasStopped.Value);
            // Autorange is turned off only while final measure or remeasure runs. A running scan
            // on its own leaves it enabled.
            bool isAutoRangingRunning = !isFMStopped.Value || !isRemeasStopped.Value;

            // Scan sequence, detectors, scan type, tune-and-listen and LISN all take their enabled state
            // directly from isMeasurementStopped.
            m_scanSeq.Enabled = !isMeasurementStopped;
            m_detector.Enabled = !isMeasurementStopped;
            m_scanType.Enabled = !isMeasurementStopped;
            m_tuneListen.Enabled = !isMeasurementStopped;
            m_autoRange.Enabled = !isAutoRangingRunning;
            // m_lisnControl is null when the LISN license is absent, so it is set only if the key
            // was created.
            if (m_lisnControl != null)
            {
                m_lisnControl.Enabled = !isMeasurementStopped;
            }

            // While something runs, step control stays usable only during a single-range,
            // scan-only, non-time-domain scan. For example, 1 range with ScanOnly and Smooth
            // enables it, but 2 ranges disable it. When everything is stopped, only time domain
            // disables it.
            if (isMeasurementStopped)
            {
                m_stepControl.Enabled = !isScanStopped.Value && numRanges.Value == 1 &&
                    (ScanSequence)scanSequence.Value == ScanSequence.ScanOnly
                    && (ScanType)scanType.Value != ScanType.TimeDomain;
            }
            else
            {
                m_stepControl.Enabled = ((ScanType)scanType.Value != ScanType.TimeDomain);
            }
        }

        private void OnDemodTypeChanged(object sender, EventArgs e)
        {
            // The parameter is fetched now, but its Value is read later on the GUI thread. The
            // readback shows the enum member name through ToString.
            var m_demodType = _dataDictionary["DemodType"] as IEnumParameter;
            //callback to GUI thread to update GUI
            this.ParentControl.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(delegate()
            {
                m_tuneListen.SupplementalText = m_demodType.Value.ToString();
            }));
        }

        /// <summary>
        /// Steps the view container's panel stack back to the previous panel.
        /// </summary>
        private void AutoReturn(object sender, EventArgs e)
        {
            m_vc.PanelBase.Previous();
        }

        private void OnFinalMeasAutorangeChanged(object sender, EventArgs e)
        {
            UpdateAutorangeReadback();
        }

        /// <summary>
        /// Step control enablement depends on scan type, so the state pass runs again after the
        /// readback is updated.
        /// </summary>
        private void OnScanTypeChanged(object sender, EventArgs e)
        {
            UpdateScanTypeReadback();
            OnScanSequenceStateChanged(this, null);
        }
    }
}
