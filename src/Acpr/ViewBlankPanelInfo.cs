/*
 * Builds a soft panel of four mutually exclusive keys that control how the currently selected
 * trace is updated and shown. Each key stands for one pair of values in two boolean arrays in the
 * data dictionary, an update flag and a visible flag, both indexed by the selected trace. A click
 * writes that pair through OnSelectionClick. UpdateSelection reads the pair back and lights the
 * matching key. UpdateSelection runs on panel activation and on any change to the selected trace
 * or to any flag, through handlers attached in ConnectEvents and removed in DisconnectEvents,
 * while the measurement method enables or disables all four keys together.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC;

namespace Agilent.SA.Measurements.Acpr {
    class ViewBlankPanelInfo:SoftPanelInfo{

        /// <summary>
        /// One help context is shared by the panel and by all four keys.
        /// </summary>
        private const int ViewBlankHelpContext = 7056;

        /// <summary>
        /// The four keys are created in InitializePanel. The same instances go into the one-of-N
        /// group, and OnSelectionClick compares their SoftKey against the click sender.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _traceOn;
        IOneOfNSelectionSoftKeyInfo _view;
        IOneOfNSelectionSoftKeyInfo _blank;
        IOneOfNSelectionSoftKeyInfo _background;

        /// <summary>
        /// InitializePanel must run before the OneOfNInfoList is built, because the list takes the
        /// current field values, and those fields are still null until InitializePanel assigns
        /// them.
        /// </summary>
        public ViewBlankPanelInfo(IDataDictionary dic):base(dic){

            // setup our panel
            InitializePanel();



            // create one of N control
            OneOfNInfoList oneOfN = new OneOfNInfoList(
                new IOneOfNSelectionInfo[]{
                    _traceOn,
                    _view,
                    _blank,
                    _background});

            // add the one of n control to the softpanel
            this.OneOfNInfoListCollection.Add(oneOfN);


        }

        /// <summary>
        /// All four keys are set up identically apart from label, supplemental text and name, so a
        /// new key needs the same properties set and must also be added to the one-of-N list in the
        /// constructor.
        /// </summary>
        private void InitializePanel() {
            // trace on
            this._traceOn = SoftKeyInfoFactory.CreateInstance(_traceOn);
            this._traceOn.BranchContext = ReturnToPrevious;
            this._traceOn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.MultiLine;
            this._traceOn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TraceOn);
            this._traceOn.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOnDisplayOn);
            // Every key shares one click handler, which tells the keys apart by comparing the
            // sender with each key's SoftKey.
            this._traceOn.Click = new EventHandler(OnSelectionClick);
            this._traceOn.Enabled = true;
            // Each key starts Off. Which key is actually On is decided later by UpdateSelection,
            // once the panel is activated.
            this._traceOn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this._traceOn.Name = "_traceOn";
            this._traceOn.UserEnabled = true;
            this._traceOn.HelpContext = ViewBlankHelpContext;

            // view
            this._view = SoftKeyInfoFactory.CreateInstance(_view);
            this._view.BranchContext = ReturnToPrevious;
            this._view.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.MultiLine;
            this._view.SetMultilineLabels(ResourceCatalog.SoftpanelResources.View);
            this._view.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOffDisplayOn);
            this._view.Click = new EventHandler(OnSelectionClick);
            this._view.Enabled = true;
            this._view.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this._view.Name = "_view";
            this._view.UserEnabled = true;
            this._view.HelpContext = ViewBlankHelpContext;

            // blank
            this._blank = SoftKeyInfoFactory.CreateInstance(_blank);
            this._blank.BranchContext = ReturnToPrevious;
            this._blank.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.MultiLine;
            this._blank.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Blank);
            this._blank.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOffDisplayOff);
            this._blank.Click = new EventHandler(OnSelectionClick);
            this._blank.Enabled = true;
            this._blank.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this._blank.Name = "_blank";
            this._blank.UserEnabled = true;
            this._blank.HelpContext = ViewBlankHelpContext;

            // background
            this._background = SoftKeyInfoFactory.CreateInstance(_background);
            this._background.BranchContext = ReturnToPrevious;
            this._background.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.MultiLine;
            this._background.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Background);
            // The supplemental texts follow the same two-flag table that OnSelectionClick writes:
            // background means update on and display off.
            this._background.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOnDisplayOff);
            this._background.Click = new EventHandler(OnSelectionClick);
            this._background.Enabled = true;
            this._background.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Off;
            this._background.Name = "_background";
            this._background.UserEnabled = true;
            this._background.HelpContext = ViewBlankHelpContext;

            // add to softpanel
            this.Add(this._traceOn);
            this.Add(this._view);
            this.Add(this._blank);
            this.Add(this._background);
            
            // setup the rest of the panel infomation
            this.Name = "ViewBlankPanel";
            this.Title = ResourceCatalog.SoftpanelResources.ViewBlankTitle;
            this.HelpContext = ViewBlankHelpContext;
            // OnActivated is attached as the panel's ActiveContext handler, so the enable state
            // and the lit key are refreshed from the dictionary at that point rather than kept
            // from an earlier visit.
            this.ActiveContext = new EventHandler(this.OnActivated);
        }

        /// <summary>
        /// Each lookup is null-checked, so a parameter missing from the dictionary simply gets no
        /// handler. Every element of both flag arrays is subscribed, not only the selected trace,
        /// so UpdateSelection also runs for changes to other traces and then just rereads the
        /// selected one.
        /// </summary>
        protected override void ConnectEvents() {
            base.ConnectEvents();
            // The method parameter is looked up by a literal name, which must stay the same as in
            // DisconnectEvents and OnMeasMethodChanged.
            IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") 
                                        as IEnumParameter;
            if (methodParam != null) {
                methodParam.AfterValueChanged += new EventHandler(OnMeasMethodChanged);
            }
            IIntParameter selectedTraceParam = _dataDictionary.SafeGet(
                                                AcprNameStrings.SelectedTrace) as IIntParameter;
            if (selectedTraceParam != null) {
                selectedTraceParam.AfterValueChanged += new EventHandler(UpdateSelection);
            }

            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceUpdateArray) 
                                                        as IBooleanParameterArray;
            if (traceUpdateArray != null) {
                foreach (IBooleanParameter param in traceUpdateArray) {
                    param.AfterValueChanged += new EventHandler(UpdateSelection);
                }
            }

            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceVisibleArray) 
                                                        as IBooleanParameterArray;
            if (traceVisibleArray != null) {
                foreach (IBooleanParameter param in traceVisibleArray) {
                    param.AfterValueChanged += new EventHandler(UpdateSelection);
                }
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents. Removing with a newly created delegate works because C# delegates
        /// compare equal when they share the same target and method.
        /// </summary>
        protected override void DisconnectEvents() {
            base.DisconnectEvents();
            IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") 
                                        as IEnumParameter;
            if (methodParam != null) {
                methodParam.AfterValueChanged -= new EventHandler(OnMeasMethodChanged);
            }
            IIntParameter selectedTraceParam = _dataDictionary.SafeGet(
                                                AcprNameStrings.SelectedTrace) as IIntParameter;
            if (selectedTraceParam != null) {
                selectedTraceParam.AfterValueChanged -= new EventHandler(UpdateSelection);
            }

            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceUpdateArray) 
                                                        as IBooleanParameterArray;
            if (traceUpdateArray != null) {
                foreach (IBooleanParameter param in traceUpdateArray) {
                    param.AfterValueChanged -= new EventHandler(UpdateSelection);
                }
            }

            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceVisibleArray) 
                                                        as IBooleanParameterArray;
            if (traceVisibleArray != null) {
                foreach (IBooleanParameter param in traceVisibleArray) {
                    param.AfterValueChanged -= new EventHandler(UpdateSelection);
                }
            }
        }

        /// <summary>
        /// The enable state is set first, then the lit key, so that both reflect the dictionary as
        /// it stands when the panel becomes active.
        /// </summary>
        private void OnActivated(object sender, EventArgs e) {
            this.OnMeasMethodChanged(sender, e);
            this.UpdateSelection(sender, e);
        }

        /// <summary>
        /// The selected trace number is one-based, so the array index is Value - 1; for example,
        /// selected trace 3 touches element 2 of each array. Nothing is written if the sender is
        /// not a SoftKey, if any of the three parameters is missing, or if the sender matches none
        /// of the four keys.
        /// </summary>
        private void OnSelectionClick(object sender, EventArgs e) {
            SoftKey softKey = sender as Agilent.SA.AppCommon.SoftKey;
            IIntParameter selectedTraceParam = _dataDictionary.SafeGet(
                                                AcprNameStrings.SelectedTrace) as IIntParameter;
            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceUpdateArray) 
                                                        as IBooleanParameterArray;
            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceVisibleArray) 
                                                        as IBooleanParameterArray;

            if (softKey != null && selectedTraceParam != null && traceUpdateArray != null 
                && traceVisibleArray != null) {
                // Writes the update flag before the visible flag. While handlers are connected,
                // each write fires UpdateSelection, so after the first write the lit key may
                // briefly reflect a mixed pair, and it is correct only after the second write.
                if (softKey == this._traceOn.SoftKey) {
                    // Trace on: update true, visible true.
                    traceUpdateArray[selectedTraceParam.Value - 1].Value = true;
                    traceVisibleArray[selectedTraceParam.Value - 1].Value = true;
                } else if (softKey == this._view.SoftKey) {
                    // View: update false, visible true.
                    traceUpdateArray[selectedTraceParam.Value - 1].Value = false;
                    traceVisibleArray[selectedTraceParam.Value - 1].Value = true;
                } else if (softKey == this._blank.SoftKey) {
                    // Blank: update false, visible false.
                    traceUpdateArray[selectedTraceParam.Value - 1].Value = false;
                    traceVisibleArray[selectedTraceParam.Value - 1].Value = false;
                } else if (softKey == this._background.SoftKey) {
                    // Background: update true, visible false.
                    traceUpdateArray[selectedTraceParam.Value - 1].Value = true;
                    traceVisibleArray[selectedTraceParam.Value - 1].Value = false;
                }
            }
        }

        /// <summary>
        /// Action on measurement method change
        /// </summary>
        private void OnMeasMethodChanged(object sender, EventArgs e) {
            // When the method parameter is missing, the keys keep whatever Enabled state they
            // already have.
            IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") 
                                        as IEnumParameter;
            if (methodParam != null) {
                // Eutra, Normal and NormalCA enable all four keys, while QuickMeasurement and
                // Advanced disable all four. Any other method value falls through the switch and
                // leaves the keys unchanged.
                switch ((AclrEnum.MeasurementMethod)methodParam.Value) {
                    case AclrEnum.MeasurementMethod.Eutra:
                    case AclrEnum.MeasurementMethod.Normal:
                    case AclrEnum.MeasurementMethod.NormalCA:
                        _traceOn.Enabled = true;
                        _view.Enabled = true;
                        _blank.Enabled = true;
                        _background.Enabled = true;
                        break;
                    case AclrEnum.MeasurementMethod.QuickMeasurement:
                    case AclrEnum.MeasurementMethod.Advanced:
                        _traceOn.Enabled = false;
                        _view.Enabled = false;
                        _blank.Enabled = false;
                        _background.Enabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Update state of selection key
        /// </summary>
        private void UpdateSelection(object sender, EventArgs e) {
            // Turns all four keys off and then turns exactly one on, chosen by the selected
            // trace's update and visible flags. For example, update false and visible true lights
            // View. If any parameter is missing, the key states are left untouched.
            IIntParameter selectedTraceParam = _dataDictionary.SafeGet(
                                                AcprNameStrings.SelectedTrace) as IIntParameter;
            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceUpdateArray)
                                                        as IBooleanParameterArray;
            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(
                                                        AcprNameStrings.TraceVisibleArray)
                                                        as IBooleanParameterArray;

            if (selectedTraceParam != null && traceUpdateArray != null 
                && traceVisibleArray != null) {

                // Clearing first guarantees that only one key is lit, even when the previous key
                // differed from the new one.
                this._traceOn.KeyState = SoftKeyStates.Off;
                this._view.KeyState = SoftKeyStates.Off;
                this._blank.KeyState = SoftKeyStates.Off;
                this._background.KeyState = SoftKeyStates.Off;

                // The outer test splits on the update flag and the inner test on the visible flag,
                // which gives the inverse of the table written in OnSelectionClick.
                if (traceUpdateArray[selectedTraceParam.Value - 1].Value) {
                    if (traceVisibleArray[selectedTraceParam.Value - 1].Value) {
                        this._traceOn.KeyState = SoftKeyStates.On;
                    } else {
                        this._background.KeyState = SoftKeyStates.On;
                    }
                } else {
                    if (traceVisibleArray[selectedTraceParam.Value - 1].Value) {
                        this._view.KeyState = SoftKeyStates.On;
                    } else {
                        this._blank.KeyState = SoftKeyStates.On;
                    }
                }
            }
        }
    }
}
