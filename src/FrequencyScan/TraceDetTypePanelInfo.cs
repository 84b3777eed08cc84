using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Panel info class for the Detector menu
    /// </summary>
    /// 
    public class TraceDetTypePanelInfo : SoftPanelInfo
    {
        // define mutex selection keys (same as radio button)
        IOneOfNSelectionSoftKeyInfo m_peak;
        IOneOfNSelectionSoftKeyInfo m_quasiPeak;
        IOneOfNSelectionSoftKeyInfo m_emiAvg;
        IOneOfNSelectionSoftKeyInfo m_rmsAvg;
        IOneOfNSelectionSoftKeyInfo m_avg;
        IOneOfNSelectionSoftKeyInfo m_negPeak;

        /// <summary>
        /// Holds the one-based number of the trace the menu acts on; every detector lookup
        /// subtracts one to index the per-trace arrays.
        /// </summary>
        IIntParameter selectedTrace;

        OneOfNInfoList m_detList;

        ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;
       /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">reference to data dictionary</param>
        public TraceDetTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Must be read before the detector list is bound below, since the bound element
            // depends on its current value.
            this.selectedTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            this.factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            this.m_resources = factory.GetResourceManager("EMIReceiver");
            this.Name = "TraceDetTypePanelInfo";
            this.Title = SoftpanelResources.Detector;		// Set the Title
            this.HelpContext = 32387;
            // All six detector keys return to the previous menu on click and post an advisory when
            // pressed while greyed out.
            m_peak = AddOneOfnSelectionKey(ImmediateActionStyle.Continuous,
                SoftpanelResources.Peak);	// Add a one-of-n selection key to the collection
            m_peak.ButtonData = Types.Detector.Peak;
            m_peak.Position = 0;								// Position pressing the key
            m_peak.HelpContext = 33032;
            (m_peak as ISoftKeyInfo).UserEnabled = true;
            (m_peak as ISoftKeyInfo).Click += new EventHandler(OnClick);
            m_peak.DisabledClick += new EventHandler(OnDisabledClick);

            m_quasiPeak = AddOneOfnSelectionKey(ImmediateActionStyle.Continuous,
                SoftpanelResources.QuasiPeak);	// Add a one-of-n selection key to the collection
            m_quasiPeak.ButtonData = Types.Detector.QuasiPeak;
            m_quasiPeak.Position = 1;							// Position pressing the key
            m_quasiPeak.HelpContext = 33033;
            (m_quasiPeak as ISoftKeyInfo).UserEnabled = true;
            (m_quasiPeak as ISoftKeyInfo).Click += new EventHandler(OnClick);
            m_quasiPeak.DisabledClick += new EventHandler(OnDisabledClick);

            m_emiAvg = AddOneOfnSelectionKey(ImmediateActionStyle.Continuous,
                SoftpanelResources.EMIAverage);	// Add a one-of-n selection key to the collection
            m_emiAvg.ButtonData = Types.Detector.EMIAverage;
            m_emiAvg.Position = 2;								// Position pressing the key								
            m_emiAvg.HelpContext = 33034;
            (m_emiAvg as ISoftKeyInfo).UserEnabled = true;
            (m_emiAvg as ISoftKeyInfo).Click += new EventHandler(OnClick);
            m_emiAvg.DisabledClick += new EventHandler(OnDisabledClick);

            m_rmsAvg = AddOneOfnSelectionKey(ImmediateActionStyle.Continuous,
                SoftpanelResources.RMSAverage);	// Add a one-of-n selection key to the collection
            m_rmsAvg.ButtonData = Types.Detector.RMSAverage;
            m_rmsAvg.Position = 3;								// Position pressing the key
            m_rmsAvg.HelpContext = 33035;
            (m_rmsAvg as ISoftKeyInfo).UserEnabled = true;
            (m_rmsAvg as ISoftKeyInfo).Click += new EventHandler(OnClick);
            m_rmsAvg.DisabledClick += new EventHandler(OnDisabledClick);

            m_avg = AddOneOfnSelectionKey(ImmediateActionStyle.Continuous,
                SoftpanelResources.Average);	// Add a one-of-n selection key to the collection
            m_avg.ButtonData = Types.Detector.Average;
            m_avg.Position = 4;									// Position pressing the key
            m_avg.HelpContext = 33036;
            (m_avg as ISoftKeyInfo).UserEnabled = true;
            (m_avg as ISoftKeyInfo).Click += new EventHandler(OnClick);
            m_avg.DisabledClick += new EventHandler(OnDisabledClick);

            m_negPeak = AddOneOfnSelectionKey(ImmediateActionStyle.Continuous,
                SoftpanelResources.NegativePeak);	// Add a one-of-n selection key to the collection
            m_negPeak.ButtonData = Types.Detector.NegativePeak;
            m_negPeak.Position = 5;								// Position pressing the key
            m_negPeak.HelpContext = 33037;
            (m_negPeak as ISoftKeyInfo).UserEnabled = true;
            (m_negPeak as ISoftKeyInfo).Click += new EventHandler(OnClick);
            m_negPeak.DisabledClick += new EventHandler(OnDisabledClick);

            // Each time the menu becomes active, the key enable states are rebuilt from the
            // selected trace's detector.
            this.ActiveContext += new EventHandler(OnActiveContext);

            // add one-of-n key that the menu itself is bound to; button data specified in menu key defintion
            OneOfNInfoList detList = new OneOfNInfoList(m_peak, m_quasiPeak, m_emiAvg, m_rmsAvg,
                m_avg, m_negPeak);
            m_detList = detList;

            // The list is bound to the detector of the trace selected at construction time. A
            // later change of SelectedTrace rebinds the list and refreshes enable states.
            IEnumParameterArray detector = _dataDictionary.SafeGet<IEnumParameterArray>("Detector");
            // SelectedTrace is one-based, so trace 1 maps to element 0. A value of 0 or above the
            // array length would fail here.
            detList.BindParameter = detector[selectedTrace.Value - 1];
            this.OneOfNInfoListCollection.Add(detList);

            //Grayout the button if a trace is in visibile or off state
            IBooleanParameterArray dataArray1 = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            IBooleanParameterArray dataArray2 = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;

            // Changing the selected trace re-runs the enable logic so the greyed keys match that
            // trace's allowed detectors.
            this.AddEventInfo(_dataDictionary["SelectedTrace"], OnActiveContext, "AfterValueChanged", true);

            // Only the first three traces are watched, which matches the three traces offered in
            // the copy and exchange menus.
            for (int i = 0; i < 3; i++)
            {
                this.AddEventInfo(dataArray1[i], OnActiveContext, "AfterValueChanged", true);
                this.AddEventInfo(dataArray2[i], OnActiveContext, "AfterValueChanged", true);
            }
            //Grayout the button if a measurement is in progress
            this.AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// First re-enables the quasi-peak, EMI average, RMS average and average keys unless that
        /// detector is the current one. It then greys out every key whose enum member the trace's
        /// detector parameter reports as disabled.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
           
                IEnumParameterArray detectorValue = _dataDictionary.SafeGet<IEnumParameterArray>("Detector");
                m_detList.BindParameter = detectorValue[selectedTrace.Value - 1];

                // A key for the currently selected detector is left in its existing state here.
                // Only the GrayoutKey pass below can change it.
                if ((Agilent.SA.Types.Detector)detectorValue[selectedTrace.Value - 1]
                                               .Value != Agilent.SA.Types.Detector.QuasiPeak)
                {
                    (m_quasiPeak as ISoftKeyInfo).Enabled = true;
                    (m_quasiPeak as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
                }
                if ((Agilent.SA.Types.Detector)detectorValue[selectedTrace.Value - 1]
                                               .Value != Agilent.SA.Types.Detector.EMIAverage)
                {
                    (m_emiAvg as ISoftKeyInfo).Enabled = true;
                    (m_emiAvg as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
                }
                if ((Agilent.SA.Types.Detector)detectorValue[selectedTrace.Value - 1]
                                               .Value != Agilent.SA.Types.Detector.RMSAverage)
                {
                    (m_rmsAvg as ISoftKeyInfo).Enabled = true;
                    (m_rmsAvg as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
                }
                if ((Agilent.SA.Types.Detector)detectorValue[selectedTrace.Value - 1]
                                               .Value != Agilent.SA.Types.Detector.Average)
                {
                    (m_avg as ISoftKeyInfo).Enabled = true;
                    (m_avg as ISoftKeyInfo).KeyState = SoftKeyStates.Normal;
                }

                // This must run after the re-enable block, so that a disabled detector ends up
                // grayed even if it was just re-enabled. Peak and negative peak are never
                // re-enabled above; they can only be grayed.
                this.GrayoutKey(m_peak, detectorValue[selectedTrace.Value - 1]
                                               .GetEnumMemberInfo(Agilent.SA.Types.Detector.Peak)
                                               .Enabled);
                this.GrayoutKey(m_quasiPeak, detectorValue[selectedTrace.Value - 1]
                                               .GetEnumMemberInfo(Agilent.SA.Types.Detector.QuasiPeak)
                                               .Enabled);
                this.GrayoutKey(m_emiAvg, detectorValue[selectedTrace.Value - 1]
                                               .GetEnumMemberInfo(Agilent.SA.Types.Detector.EMIAverage)
                                               .Enabled);
                this.GrayoutKey(m_rmsAvg, detectorValue[selectedTrace.Value - 1]
                                               .GetEnumMemberInfo(Agilent.SA.Types.Detector.RMSAverage)
                                               .Enabled);
                this.GrayoutKey(m_avg, detectorValue[selectedTrace.Value - 1]
                                               .GetEnumMemberInfo(Agilent.SA.Types.Detector.Average)
                                               .Enabled);
                this.GrayoutKey(m_negPeak, detectorValue[selectedTrace.Value - 1]
                                               .GetEnumMemberInfo(Agilent.SA.Types.Detector.NegativePeak)
                                               .Enabled);
        }

        /// <summary>
        /// Grayout the given key and set its state, if the given state is false. 
        /// </summary>
        /// <param name="key">IOneOfNSelectionSoftKeyInfo for the detector key.</param>
        /// <param name="state">state to be set for grayoutkey.</param>
        private void GrayoutKey(IOneOfNSelectionSoftKeyInfo key, bool state)
        {
            // A true state leaves the key untouched, so this method only ever greys keys and never
            // re-enables them.
            if (state == false)
            {
                (key as ISoftKeyInfo).Enabled = false;
                (key as ISoftKeyInfo).KeyState = SoftKeyStates.Grayed;
            }
        }

        /// <summary>
        /// Event handler for measurement state change.
        /// If all of IsScanStopped, IsFMStopped and IsRemeasStopped are true, the keys are refreshed from the detector state.
        /// If IsScanStopped is false, RangeNumberStateOn is 1 and ScanSequence is set to RangeNumberOnly,
        /// the keys are enabled; otherwise they are disabled.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            // These parameters are cast without a null check. Each name must exist in the
            // dictionary with the matching type.
            IBooleanParameter scanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter remeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IIntParameter rangeNumber = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter scanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;

            // When every stage has stopped, enable states come from the detector rules instead of
            // being forced on or off.
            if (scanStopped.Value && FMStopped.Value && remeasStopped.Value)
            {
                this.OnActiveContext(this, null);
                return;
            }
            else if (scanStopped.Value == false && rangeNumber.Value == 1
                && ((ScanSequence)scanSequence.Value) == ScanSequence.RangeNumberOnly)
            {
                bool set = true;
                (m_peak as ISoftKeyInfo).Enabled = set;
                (m_quasiPeak as ISoftKeyInfo).Enabled = set;
                (m_emiAvg as ISoftKeyInfo).Enabled = set;
                (m_rmsAvg as ISoftKeyInfo).Enabled = set;
                (m_avg as ISoftKeyInfo).Enabled = set;
                (m_negPeak as ISoftKeyInfo).Enabled = set;
            }
            else
            {
                //Grayout the detector menu
                bool set = false;
                (m_peak as ISoftKeyInfo).Enabled = set;
                (m_quasiPeak as ISoftKeyInfo).Enabled = set;
                (m_emiAvg as ISoftKeyInfo).Enabled = set;
                (m_rmsAvg as ISoftKeyInfo).Enabled = set;
                (m_avg as ISoftKeyInfo).Enabled = set;
                (m_negPeak as ISoftKeyInfo).Enabled = set;
            }
        }

        /// <summary>
        /// The advisory text comes from the bargraph detector parameter, not the trace detector
        /// parameter bound to the list. The sender must be a OneOfNSelectionButton whose ButtonData
        /// is a Detector.
        /// </summary>
        private void OnDisabledClick(object sender, EventArgs e)
        {
            IEnumParameterArray bargraphDetectorArray = _dataDictionary.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            IMessageService Msg = InstrumentServiceProvider.GetService<IMessageService>();
            // If no message service is registered, the disabled click is silently ignored.
            if (Msg != null)
            {
                Msg.PostAdvisoryMsg(bargraphDetectorArray[selectedTrace.Value - 1].
                    GetEnumMemberInfo((Types.Detector)((OneOfNSelectionButton)sender).ButtonData).DisabledErrorMessage);
            }
        }

        /// <summary>
        /// Leaves the detector menu right after a selection.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
