/*
 * Builds the trace menus for a frequency scan measurement as soft-key panels driven by data
 * dictionary parameters. TracePanelInfo lays out two pages: a trace selector, four trace-type
 * keys, and branches to the view/blank, detector and copy/exchange panels. It re-reads parameters
 * whenever the selected trace, a trace's update or display flag, or a scan/FM/remeasure stop flag
 * changes, then refreshes labels, key bindings and enabled states. ViewBlankPanelInfo maps four
 * keys onto the two per-trace booleans, update and display, and lights the key that matches the
 * selected trace. Both classes turn the 1-based SelectedTrace into a 0-based array index by
 * subtracting one.
 */
using System.Diagnostics;
using System;

using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    // Softpanel for trace control keys
    public class TracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Trace selection key. It is built on page 1 and added again on page 2, and its three
        /// choices write 1, 2 or 3 into SelectedTrace.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo        m_selectTrace;

        /// <summary>
        /// The four trace-type keys are grouped in selections. Each key's ButtonData holds the
        /// TraceType it stands for, and its click handler writes that value for the selected trace.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo   m_clearWrite;
        private IOneOfNSelectionSoftKeyInfo   m_average;
        private IOneOfNSelectionSoftKeyInfo   m_maxHold;
        private IOneOfNSelectionSoftKeyInfo   m_minHold;
        /// <summary>
        /// UpdateContext rewrites m_viewBlank's supplemental text and m_detector's second
        /// supplemental text.
        /// </summary>
        private IBranchSoftKeyInfo            m_viewBlank;
        private IBranchSoftKeyInfo            m_detector;
        private IBranchSoftKeyInfo            m_copyExchange;

        //FreqScan measurement
        private FreqScanMeasurement           m_meas;
        /// <summary>
        /// Used only to look up advisory message text in OnButton_DisabledClick.
        /// </summary>
        private ISAResourceManager            m_resources;
        private ISAResourceManagerFactory     factory;


        // SpecData options
        private IEnumParameterArray           m_traceType;
        /// <summary>
        /// Per-trace update flags. Together with m_traceDisplay they form the pair that
        /// UpdateContext turns into the View/Blank label.
        /// </summary>
        private IBooleanParameterArray        m_traceUpdate;
        private IBooleanParameterArray        m_traceDisplay;
        /// <summary>
        /// Holds a 1-based trace number, so every array access in this class subtracts one.
        /// </summary>
        private IIntParameter                 m_selectedTrace;
        /// <summary>
        /// Group of trace-type keys. Its BindParameter is repointed at the selected trace's Trace
        /// Type entry so the highlighted key follows the trace.
        /// </summary>
        private OneOfNInfoList                selections;

        public TracePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] must be a FreqScanMeasurement; any other type makes this cast throw
            // InvalidCastException.
            m_meas = (FreqScanMeasurement)args[0];
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            // UpdateContext reads these cached parameters, so they must be assigned before the
            // call to UpdateContext below.
            m_traceType = this._dataDictionary.SafeGet<IEnumParameterArray>("Trace Type");
            m_traceDisplay = this._dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");           
            m_traceUpdate = this._dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            m_selectedTrace = this._dataDictionary.SafeGet<IIntParameter>("SelectedTrace");

            Name = "TracePanel";
            Title = SoftpanelResources.TraceDet;
            // Set the Context sensetive help for pressing "Alt + h" 
            this.HelpContext = 32377;

            // Page 1 creates selections and m_viewBlank, and page 2 creates m_detector.
            // UpdateContext dereferences all three, so both pages must be built before it runs.
            CreatePanelPage1();
            this.AddPageBreak();
            CreatePanelPage2();

            // Initial refresh, so that the labels and the trace-type binding match the current
            // trace before any change event fires.
            UpdateContext(this, null);

            this.AddEventInfo(
                _dataDictionary[NameStrings.SelectedTrace],
                new EventHandler(UpdateContext),
                "AfterValueChanged",
                true);

			// A change to any of the three stop flags recomputes which keys are enabled.
			// OnScanSequenceStateChanged is not called in this constructor, so enabled states are
			// first set when one of these flags changes.
			this.AddEventInfo(_dataDictionary[NameStrings.IsScanStopped],
                new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);

			this.AddEventInfo(_dataDictionary[NameStrings.IsFMStopped],
                new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);

			this.AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped],
                new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);

            IBooleanParameterArray traceUpdates = _dataDictionary.SafeGet("Trace Update") as IBooleanParameterArray;
            IBooleanParameterArray traceDisplays = _dataDictionary.SafeGet("Trace Display") as IBooleanParameterArray;

            // Watches the update and display flags of traces 1 to 3, the same traces m_selectTrace
            // offers. This keeps the View/Blank label current when those flags change elsewhere,
            // for example in ViewBlankPanelInfo.
            for (int i = 0; i < 3; i++)
            {
                this.AddEventInfo(traceUpdates[i],
                    new EventHandler(UpdateContext), "AfterValueChanged", true);
                this.AddEventInfo(traceDisplays[i],
                    new EventHandler(UpdateContext), "AfterValueChanged", true);
            }
        }


        /// <summary>
        /// Posts a settings-conflict error whose text comes from the limit-lines resource.
        /// </summary>
        private void OnTraceDisabledClick(Object sender, EventArgs e)
        {
            IMessageService service =
                   InstrumentServiceProvider.GetService<IMessageService>();

            service.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, CommonResources.LimitLinesOn);
        }


        private void CreatePanelPage1()
        {
            m_selectTrace = SoftKeyInfoFactory.CreateInstance(m_selectTrace);
            m_selectTrace.SetMultilineLabels(SoftpanelResources.SelectTrace);
            m_selectTrace.ButtonStyle = OneOfNBranchStyle.eSelectBranch;
            m_selectTrace.MenuTitle = SoftpanelResources.SelectTrace;
            // Choosing an entry writes its value, 1, 2 or 3, into SelectedTrace, which runs
            // UpdateContext through the event registered in the constructor.
            m_selectTrace.Param = _dataDictionary["SelectedTrace"] as IIntParameter;
            m_selectTrace.Add(1, SoftpanelResources.Trace + " 1",null,null,-1,null);
            m_selectTrace.Add(2, SoftpanelResources.Trace + " 2",null,null,-1,null);
            m_selectTrace.Add(3, SoftpanelResources.Trace + " 3",null,null,-1,null);
            m_selectTrace.Position = 0;
            m_selectTrace.HelpContext = 32379;
            Add(m_selectTrace);

            // create clear write type softkey
            m_clearWrite = AddOneOfnSelectionKey(ImmediateActionStyle.eSelection, SoftpanelResources.ClearWrite);
            // Ties this key to TraceType.Clear, the same value OnClearWriteClick writes.
            m_clearWrite.ButtonData = TraceType.Clear;
            m_clearWrite.HelpContext = 32380;
            m_clearWrite.UserEnabled = true;
            m_clearWrite.Click = OnClearWriteClick;
            m_clearWrite.Position = 1;
            // While OnScanSequenceStateChanged keeps this key disabled, pressing it posts an
            // advisory instead of changing the trace type.
            m_clearWrite.DisabledClick = OnButton_DisabledClick;

            // create average type softkey
            m_average = AddOneOfnSelectionKey(ImmediateActionStyle.eSelection, SoftpanelResources.TraceAverage);
            m_average.ButtonData = TraceType.Average;
            m_average.HelpContext = 32381;
            m_average.UserEnabled = true;
            m_average.Click = OnAverageClick;
            m_average.Position = 2;
            m_average.DisabledClick = OnButton_DisabledClick;

            // create max hold type softkey
            m_maxHold = AddOneOfnSelectionKey(ImmediateActionStyle.eSelection, SoftpanelResources.MaxHold);
            m_maxHold.ButtonData = TraceType.MaxHold;
            m_maxHold.HelpContext = 32382;
            m_maxHold.UserEnabled = true;
            m_maxHold.Click = OnMaxHoldClick;
            m_maxHold.Position = 3;
            m_maxHold.DisabledClick = OnButton_DisabledClick;

            // create min hold type softkey
            m_minHold = AddOneOfnSelectionKey(ImmediateActionStyle.eSelection, SoftpanelResources.MinHold);
            m_minHold.ButtonData = TraceType.MinHold;
            m_minHold.HelpContext = 32383;
            m_minHold.UserEnabled = true;
            m_minHold.Click = OnMinHoldClick;
            m_minHold.Position = 4;
            m_minHold.DisabledClick = OnButton_DisabledClick;

            // create trace branch softkey
            m_viewBlank = AddBranchKey(BranchStyle.eTab, SoftpanelResources.ViewBlank, null, null);
            // Opens ViewBlankPanelInfo, which edits the update/display pair of the selected trace.
            m_viewBlank.BranchContext = new SoftPanelActivationInfo(typeof(ViewBlankPanelInfo));
            m_viewBlank.HelpContext = 32384;
            m_viewBlank.Position = 5;

            // The group is bound to the Trace Type entry of the current trace; for example,
            // SelectedTrace 2 binds to Trace Type[1].
            int selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace).Value;
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_clearWrite, m_average, m_maxHold, m_minHold });
            selections.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("Trace Type")[selectedTrace-1];
            OneOfNInfoListCollection.Add(selections);
        }

        private void CreatePanelPage2()
        {
            m_detector = SoftKeyInfoFactory.CreateInstance(m_detector);
            m_copyExchange = SoftKeyInfoFactory.CreateInstance(m_copyExchange);
            // The same selector object is added again so trace selection is also on page 2,
            // keeping the Position 0 set on page 1.
            Add(m_selectTrace);
            // Its second supplemental text shows the selected trace's detector and is filled in by
            // UpdateContext.
            m_detector = AddBranchKey(BranchStyle.eBranchMenu, SoftpanelResources.Detector, SoftpanelResources.TraceInBracket, null);
            m_detector.BranchContext = new SoftPanelActivationInfo(typeof(TraceDetTypePanelInfo));
            m_detector.HelpContext = 32387;
            m_detector.Position = 1;
            m_detector.DisabledClick = OnButton_DisabledClick;

            m_copyExchange = AddBranchKey(BranchStyle.eSpan, SoftpanelResources.CopyExchange, null, null);
            m_copyExchange.HelpContext = 33027;
            m_copyExchange.Position = 5;
            // create copy/exchange branch softkey
            m_copyExchange.BranchContext = new SoftPanelActivationInfo(typeof(CopyExchangePanelInfo));
        }

        /// <summary>
        /// Refreshes everything that depends on the selected trace: the detector text, the
        /// trace-type binding and the View/Blank label. The first block looks parameters up by name
        /// each time, while the label block uses the fields cached in the constructor.
        /// </summary>
        private void UpdateContext(object sender, EventArgs e)
        {
            IIntParameter selectTrace = this._dataDictionary[NameStrings.SelectedTrace] as IIntParameter;

            if (selectTrace != null)
            {
                // Converts the 1-based selection into an array index, so trace 1 becomes index 0.
                int traceNum = selectTrace.Value - 1;
                IEnumParameterArray trcDet = (_dataDictionary["Detector"]) as IEnumParameterArray;
                if (trcDet != null)
                {
                    // When the dictionary has no Detector array, this is skipped and the previous
                    // text stays.
                    m_detector.SupplementalText2 = trcDet[traceNum].ToString();
                }
                // Rebinding makes the highlighted trace-type key show the newly selected trace's
                // setting instead of the previous trace's.
                selections.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("Trace Type")[traceNum];
            }

            // Label matches the ViewBlankPanelInfo key for the same pair: update on with display
            // on gives "Trace On", update on with display off "Background", update off with
            // display on "View", and both off "Blank".
            if (m_traceUpdate[m_selectedTrace.Value-1].Value) // True means updating
            {
                if (m_traceDisplay[m_selectedTrace.Value - 1].Value)
                {
                    m_viewBlank.SupplementalText = "Trace On";
                }
                else
                {
                    m_viewBlank.SupplementalText = "Background";
                }
            }
            else
            {
                if (m_traceDisplay[m_selectedTrace.Value - 1].Value)
                {
                    m_viewBlank.SupplementalText = "View";
                }
                else
                {
                    m_viewBlank.SupplementalText = "Blank";
                }
            }
        }

        /// <summary>
        /// Explains why a disabled key cannot be used. With more than one range on and scan
        /// sequence Total, it posts the multiple-range message, and in every other case the
        /// measurement-running message. Nothing is posted if no message service is registered.
        /// </summary>
        private void OnButton_DisabledClick(Object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            if (messageService != null)
            {
                if ((_dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn)).Value > 1)
                {
                    if ((ScanSequence)(_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence).Value) == ScanSequence.Total)
                        messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                    else
                        messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                }
                else
                    messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        /// <summary>
        /// Each of the four click handlers writes one TraceType for the selected trace; for
        /// example, with SelectedTrace 3, Max Hold sets Trace Type[2] to MaxHold.
        /// </summary>
        private void OnClearWriteClick(object sender, EventArgs e)
        {
            m_traceType[m_selectedTrace.Value-1].Value = TraceType.Clear;
        }

        private void OnAverageClick(object sender, EventArgs e)
        {
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.Average;
        }

        private void OnMinHoldClick(object sender, EventArgs e)
        {
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.MinHold;
        }

        private void OnMaxHoldClick(object sender, EventArgs e)
        {
            m_traceType[m_selectedTrace.Value - 1].Value = TraceType.MaxHold;
        }

        /// <summary>
        /// Sets the enabled state of the four trace-type keys and the detector key. The View/Blank
        /// and copy/exchange keys are not changed here.
        /// </summary>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter isScanStop = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter isFMStop = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter isRemeasStop = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;			
            IIntParameter rangeNumberOn = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter scanSeq = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;

            // When scan, FM and remeasure are all stopped, every one of the five keys is enabled.
            if (isScanStop.Value && isFMStop.Value && isRemeasStop.Value)
            {
                m_maxHold.Enabled = true;
                m_minHold.Enabled = true;
                m_clearWrite.Enabled = true;
                m_average.Enabled = true;
                m_detector.Enabled = true;
            }
            else
            {
                // Otherwise the keys stay usable only while the scan itself runs with exactly one
                // range on and scan sequence Total. For example, scan running, one range and Total
                // gives enabled, while scan stopped with FM running gives disabled.
                bool traceState = (!isScanStop.Value && (rangeNumberOn.Value == 1) && (ScanSequence)scanSeq.Value == ScanSequence.Total);

                m_maxHold.Enabled = traceState;
                m_minHold.Enabled = traceState;
                m_clearWrite.Enabled = traceState;
                m_average.Enabled = traceState;
                m_detector.Enabled = traceState;
            }
        }
    }


// Softpanel for trace view/blank keys
    public class ViewBlankPanelInfo : SoftPanelInfo
    {
        // Keys
        protected IOneOfNSelectionSoftKeyInfo m_traceOn;
        /// <summary>
        /// Each key stands for one combination of the selected trace's update and display flags,
        /// stored in its ButtonData.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_view;
        protected IOneOfNSelectionSoftKeyInfo m_blank;
        protected IOneOfNSelectionSoftKeyInfo m_background;


        /// <summary>
        /// Read and written at index SelectedTrace minus one, as in TracePanelInfo.
        /// </summary>
        private IBooleanParameterArray m_traceDisplay;
        private IBooleanParameterArray m_traceUpdate;
        private IIntParameter          m_selectedTrace;


        public ViewBlankPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ViewBlankPanelInfo";
            Title = SoftpanelResources.TraceDet;
            // Set the Context sensetive help for pressing "Alt + h" 
            this.HelpContext = 32384;

            m_traceDisplay = this._dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            m_traceUpdate = this._dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            m_selectedTrace = this._dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
            // create trace on softkey
            m_traceOn = AddOneOfnSelectionKey(ImmediateActionStyle.eOneOfNSelection, SoftpanelResources.TraceOn);
            m_traceOn.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOn);
            m_traceOn.ButtonData = UpdateDisplayType.UpdateOnDisplayOn;
            m_traceOn.Position = 0;
            m_traceOn.Click = OnSelectionClick;

            // create View softkey
            m_view = AddOneOfnSelectionKey(ImmediateActionStyle.eOneOfNSelection, SoftpanelResources.View);
            m_view.SetMultilineSupplemental(SoftpanelResources.UpdateOffDisplayOn);
            m_view.ButtonData = UpdateDisplayType.UpdateOffDisplayOn;
            m_view.Position = 1;
            m_view.Click = OnSelectionClick;

            // create Blank softkey
            m_blank = AddOneOfnSelectionKey(ImmediateActionStyle.eOneOfNSelection, SoftpanelResources.Blank);
            m_blank.SetMultilineSupplemental(SoftpanelResources.UpdateOffDisplayOff);
            m_blank.ButtonData = UpdateDisplayType.UpdateOffDisplayOff;
            m_blank.Position = 2;
            m_blank.Click = OnSelectionClick;

            // create Background softkey
            m_background = AddOneOfnSelectionKey(ImmediateActionStyle.eOneOfNSelection, SoftpanelResources.Background);
            m_background.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOff);
            m_background.ButtonData = UpdateDisplayType.UpdateOnDisplayOff;
            m_background.Position = 3;
            m_background.Click = OnSelectionClick;

            // No BindParameter is set on this group, so UpdateViewBlankHighlight sets the
            // highlight by hand.
            OneOfNInfoList selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_traceOn, m_view, m_blank, m_background });
            OneOfNInfoListCollection.Add(selections);

            // The highlight is recomputed each time this panel becomes active, through
            // OnActivated.
            ActiveContext = OnActivated;

            this.AddEventInfo(
                _dataDictionary[NameStrings.SelectedTrace],
                new EventHandler(UpdateViewBlankHighlight),
                "AfterValueChanged",
                true);

            // Any change to the selected trace or to the flags of traces 1 to 3 re-lights the
            // matching key.
            for (int i = 0; i < 3; i++)
            {
                this.AddEventInfo(m_traceUpdate[i],
                    new EventHandler(UpdateViewBlankHighlight), "AfterValueChanged", true);
                this.AddEventInfo(m_traceDisplay[i],
                    new EventHandler(UpdateViewBlankHighlight), "AfterValueChanged", true);
            }
        }


        private void OnActivated(object sender, EventArgs e)
        {
            UpdateViewBlankHighlight(sender, e);
        }

        /// <summary>
        /// Writes the update/display pair for the pressed key: Trace On sets true/true, View
        /// false/true, Blank false/false and Background true/false. Previous() is called even when
        /// the sender is not a SoftKey or matches no key.
        /// </summary>
        private void OnSelectionClick(object sender, EventArgs e)
        {
            SoftKey keypress = sender as SoftKey;
            if (keypress != null && m_selectedTrace != null && m_traceUpdate != null && m_traceDisplay != null)
            {
                if (keypress == m_traceOn.SoftKey)
                {
                    m_traceUpdate[m_selectedTrace.Value - 1].Value = true;
                    m_traceDisplay[m_selectedTrace.Value - 1].Value = true;
                }
                else if (keypress == m_view.SoftKey)
                {
                    m_traceUpdate[m_selectedTrace.Value - 1].Value = false;
                    m_traceDisplay[m_selectedTrace.Value - 1].Value = true;
                }
                else if (keypress == m_blank.SoftKey)
                {
                    m_traceUpdate[m_selectedTrace.Value - 1].Value = false;
                    m_traceDisplay[m_selectedTrace.Value - 1].Value = false;
                }
                else if (keypress == m_background.SoftKey)
                {
                    m_traceUpdate[m_selectedTrace.Value - 1].Value = true;
                    m_traceDisplay[m_selectedTrace.Value - 1].Value = false;
                }
            }
            Previous();
        }

        /// <summary>
        /// Clears all four keys, then lights exactly one, chosen by the selected trace's two flags;
        /// for example, update false and display true lights View.
        /// </summary>
        private void UpdateViewBlankHighlight(object sender, EventArgs e)
        {
            // Turn off all highlights
            m_traceOn.KeyState = SoftKeyStates.eOff;
            m_view.KeyState = SoftKeyStates.eOff;
            m_blank.KeyState = SoftKeyStates.eOff;
            m_background.KeyState = SoftKeyStates.eOff;

            if (m_traceUpdate[m_selectedTrace.Value - 1].Value) // True means updating
            {
                if(m_traceDisplay[m_selectedTrace.Value - 1].Value)
                    m_traceOn.KeyState = SoftKeyStates.eOn;
                else
                    m_background.KeyState = SoftKeyStates.eOn;
            }
            else // Not updating
            {
                if (m_traceDisplay[m_selectedTrace.Value - 1].Value)
                    m_view.KeyState = SoftKeyStates.eOn;
                else
                    m_blank.KeyState = SoftKeyStates.eOn;
            }
        }
    }
}
