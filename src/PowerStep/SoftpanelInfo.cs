/*
 * Builds the softkey panels for the power step display. The view panel toggles between the power
 * and phase result views, the scroll panel pages through the result tables, and the X-scale panel
 * points its keys at the scale parameters of the current view. Each panel reads the "Meas Type"
 * and view type parameters from the data dictionary and subscribes to their AfterValueChanged
 * events. ActiveContext delegates rerun the same handlers when a panel becomes active. The Scroll
 * key opens ScrollPanelInfo with the same dictionary and view container, and that panel keeps one
 * top row index per table, clamped to the row count and the visible capacity.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.PowerStep;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PowerStep
{
    /// <summary>
    /// Display panel with two mutually exclusive view keys (power and phase), a Slot Number rotary,
    /// a Chip Phase Trace on/off key and a Scroll branch key; the view keys follow both the view
    /// type and the measurement type.
    /// </summary>
    internal class PsViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Created in InitializePanel; both event handlers dereference these without null checks,
        /// so they must not fire before the panel is initialized.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_PowerGraphBtn;
        private IOneOfNSelectionSoftKeyInfo m_PhaseGraphBtn;
        private IRotarySoftKeyInfo m_SlotNumberBtn;
        private IRotarySoftKeyInfo m_ChipPhaseTraceBtn;
        private IBranchSoftKeyInfo m_ScrollBtn;

        IEnumParameter _viewType;
        IEnumParameter _measType;

        public PsViewDisplayPanelInfo(IDataDictionary data, PowerStepViewContainer theView)
            : base(data, theView)
        {
            _viewType = data.SafeGet<IEnumParameter>(NameStringDisplay.ViewType);
            _measType = data.SafeGet<IEnumParameter>("Meas Type");
            // Handlers are registered only for parameters the dictionary returned, but
            // ActiveContext still calls both handlers unconditionally.
            if (_measType != null)
            {
                AddEventInfo(_measType, OnMeasTypeChanged, "AfterValueChanged", true);
            }
            if (_viewType != null)
            {
                AddEventInfo(_viewType, OnViewTypeChanged, "AfterValueChanged", true);
            }
            // Rerunning both handlers on activation syncs the key states with the current
            // parameter values even if no change event fired while the panel was inactive; the
            // measurement type runs first so the phase key's Enabled flag is set before the
            // highlight is chosen.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                OnMeasTypeChanged(sender, e);
                OnViewTypeChanged(sender, e);
            };
            this.HelpContext = 16072;
        }

        /// <summary>
        /// Clears both highlights, then highlights the key matching the view: AllSlot, Summary and
        /// Prach map to the power key, PhaseError to the phase key; any other view value leaves
        /// both keys Normal.
        /// </summary>
        private void OnViewTypeChanged(object sender, EventArgs e)
        {
            m_PowerGraphBtn.KeyState = SoftKeyStates.Normal;
            m_PhaseGraphBtn.KeyState = SoftKeyStates.Normal;

            switch ((EnumViewType)_viewType.Value)
            {
                case EnumViewType.AllSlot:
                case EnumViewType.Summary:
                case EnumViewType.Prach:
                    m_PowerGraphBtn.KeyState = SoftKeyStates.Highlighted;
                    break;
                case EnumViewType.PhaseError:
                    m_PhaseGraphBtn.KeyState = SoftKeyStates.Highlighted;
                    break;
            }
        }

        /// <summary>
        /// Only the All measurement type enables the phase key; RFEnvelopeOnly and Prach disable
        /// it, and any other value leaves its Enabled state as it was.
        /// </summary>
        private void OnMeasTypeChanged(object sender, EventArgs e)
        {
            MeasTypeEnum measType = (MeasTypeEnum)_measType.Value;

            switch (measType)
            {
                case MeasTypeEnum.RFEnvelopeOnly:
                case MeasTypeEnum.Prach:
                    m_PhaseGraphBtn.Enabled = false;
                    break;
                case MeasTypeEnum.All:
                    m_PhaseGraphBtn.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// base.InitializePanel runs before the keys are built; each key is fully configured before
        /// Add puts it on the panel.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            m_PowerGraphBtn = SoftKeyInfoFactory.CreateInstance(m_PowerGraphBtn);
            m_PowerGraphBtn.Name = "m_PowerGraphBtn";
            m_PowerGraphBtn.ButtonStyle = ImmediateActionStyle.Toggle;
            m_PowerGraphBtn.LabelText1 = "Power Graph &&";
            m_PowerGraphBtn.LabelText2 = "Metrics";
            m_PowerGraphBtn.HelpContext = 16094;
            // ButtonData matches the value the Click handler writes to the view parameter, which
            // lets the one-of-N list bound below tie this key to AllSlot.
            m_PowerGraphBtn.ButtonData = EnumViewType.AllSlot;
            m_PowerGraphBtn.Click = delegate(object sender, EventArgs e)
            {
                this._viewType.Value = EnumViewType.AllSlot;
            };
            this.Add(m_PowerGraphBtn);

            m_PhaseGraphBtn = SoftKeyInfoFactory.CreateInstance(m_PhaseGraphBtn);
            m_PhaseGraphBtn.Name = "m_PhaseGraphBtn";
            m_PhaseGraphBtn.ButtonStyle = ImmediateActionStyle.Toggle;
            m_PhaseGraphBtn.LabelText1 = "Phase Graph &&";
            m_PhaseGraphBtn.LabelText2 = "Metrics";
            m_PhaseGraphBtn.UserEnabled = true;
            // The phase key starts disabled and is only turned on when OnMeasTypeChanged sees
            // MeasTypeEnum.All.
            m_PhaseGraphBtn.Enabled = false;
            m_PhaseGraphBtn.HelpContext = 16095;
            m_PhaseGraphBtn.ButtonData = EnumViewType.PhaseError;
            m_PhaseGraphBtn.Click = delegate(object sender, EventArgs e)
            {
                this._viewType.Value = EnumViewType.PhaseError;
            };
            this.Add(m_PhaseGraphBtn);

            m_SlotNumberBtn = SoftKeyInfoFactory.CreateInstance(m_SlotNumberBtn);
            m_SlotNumberBtn.Name = "m_SlotNumberBtn";
            m_SlotNumberBtn.ButtonStyle = RotaryStyle.Toggle;
            m_SlotNumberBtn.LabelText1 = "Slot Number";
            m_SlotNumberBtn.HelpContext = 16013;
            // The rotary reads and writes the dictionary's "Slot Number" enum, switching between
            // the Rel and Abs elements added next.
            m_SlotNumberBtn.SelectedEnumParameter =
                _dataDictionary.SafeGet<IEnumParameter>("Slot Number");
            m_SlotNumberBtn.AddElement("Rel", AbsRelEnum.Rel);
            m_SlotNumberBtn.AddElement("Abs", AbsRelEnum.Abs);
            this.Add(m_SlotNumberBtn);

            m_ChipPhaseTraceBtn = SoftKeyInfoFactory.CreateInstance(m_ChipPhaseTraceBtn);
            m_ChipPhaseTraceBtn.Name = "m_ChipPhaseTraceBtn";
            m_ChipPhaseTraceBtn.ButtonStyle = RotaryStyle.Status;
            m_ChipPhaseTraceBtn.LabelText1 = "Chip Phase";
            m_ChipPhaseTraceBtn.LabelText2 = "Trace";
            m_ChipPhaseTraceBtn.AddElement("On", "Off");
            m_ChipPhaseTraceBtn.HelpContext = 16014;
            // Bound to the "Chip Phase Trace State" boolean; the On/Off labels come from the
            // AddElement call above.
            m_ChipPhaseTraceBtn.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>("Chip Phase Trace State");
            this.Add(m_ChipPhaseTraceBtn);

            m_ScrollBtn = SoftKeyInfoFactory.CreateInstance(m_ScrollBtn);
            m_ScrollBtn.Name = "m_ScrollBtn";
            m_ScrollBtn.ButtonStyle = BranchStyle.Normal;
            m_ScrollBtn.LabelText1 = "Scroll";
            m_ScrollBtn.HelpContext = 16015;
            // The argument array matches the ScrollPanelInfo constructor (IDataDictionary,
            // PowerStepViewContainer), so the scroll panel works on the same dictionary and view
            // instance as this panel.
            m_ScrollBtn.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(ScrollPanelInfo), new object[] { _dataDictionary, _measView });
            this.Add(m_ScrollBtn);

            //Create SoftkeyInfo Lists that are mutually exclusive (one of the softkeys
            //in the list must be in highlighted state at all times)
            OneOfNInfoList psDisplayList =
                new OneOfNInfoList(
                        new IOneOfNSelectionInfo[] { m_PowerGraphBtn, m_PhaseGraphBtn });
            // Binding the list to the view parameter keeps exactly one of the two view keys
            // highlighted according to its value.
            psDisplayList.BindParameter = (IParameter)_viewType;
            this.OneOfNInfoListCollection.Add(psDisplayList);
        }
    }

    /// <summary>
    /// This view of scrolling for power
    /// </summary>
    internal class ScrollPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Six immediate-action keys; each one's ButtonData holds its PagingType, which
        /// OnScrollClick reads back to decide the scroll action.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_keyPrevPage;
        private IImmediateActionSoftKeyInfo m_keyNextPage;
        private IImmediateActionSoftKeyInfo m_keyScrollUp;
        private IImmediateActionSoftKeyInfo m_keyScrollDown;
        private IImmediateActionSoftKeyInfo m_keyFirstPage;
        private IImmediateActionSoftKeyInfo m_keyLastPage;

        IEnumParameter _viewType;
        IEnumParameter _measType;
        PowerStepViewContainer _measView;
        /// <summary>
        /// Remembered top row for each table: slot power, PRACH power and slot phase. They start at
        /// 0 and persist across clicks for the life of this panel instance, so switching tables
        /// does not reset another table's position.
        /// </summary>
        int m_powerMetricsTopItem;
        int m_prachMetricsTopItem;
        int m_phaseMetricsTopItem;

        public ScrollPanelInfo(IDataDictionary data, PowerStepViewContainer view)
            : base(data, data, view)
        {
            // Read once here; OnScrollClick casts their values on every click without a null
            // check.
            _viewType = data.SafeGet<IEnumParameter>(NameStringDisplay.ViewType);
            _measType = data.SafeGet<IEnumParameter>("Meas Type");
            this._measView = view;

            // Keys are built in the constructor, so the panel is complete as soon as the branch
            // key creates it.
            this.AddKeys();
        }

        private void AddKeys()
        {
            this.Title = "Scroll";
            this.Name = "_scroll";
            this.HelpContext = 16075;

            // Despite the helper's name, these are plain immediate-action keys, not a one-of-N
            // group; all six share a single click handler.
            m_keyPrevPage = this.AddOneOfN("m_keyPrevPage", "Prev Page");
            m_keyNextPage = this.AddOneOfN("m_keyNextPage", "Next Page");
            m_keyScrollUp = this.AddOneOfN("m_keyScrollUp", "Scroll Up");
            m_keyScrollDown = this.AddOneOfN("m_keyScrollDown", "Scroll Down");
            m_keyFirstPage = this.AddOneOfN("m_keyFirstPage", "First Page");
            m_keyLastPage = this.AddOneOfN("m_keyLastPage", "Last Page");

            // OnScrollClick casts these values to int and UpdateTopItem compares them with
            // (int)PagingType cases, so the enum's integer order must stay consistent.
            m_keyPrevPage.ButtonData = PagingEventArgs.PagingType.PrevPage;
            m_keyNextPage.ButtonData = PagingEventArgs.PagingType.NextPage;
            m_keyScrollUp.ButtonData = PagingEventArgs.PagingType.ScrollUp;
            m_keyScrollDown.ButtonData = PagingEventArgs.PagingType.ScrollDown;
            m_keyFirstPage.ButtonData = PagingEventArgs.PagingType.FirstPage;
            m_keyLastPage.ButtonData = PagingEventArgs.PagingType.LastPage;

            m_keyPrevPage.HelpContext = 16015;
            m_keyNextPage.HelpContext = 16016;
            m_keyScrollUp.HelpContext = 16017;
            m_keyScrollDown.HelpContext = 16018;
            m_keyFirstPage.HelpContext = 16019;
            m_keyLastPage.HelpContext = 16020;
        }

        /// <summary>
        /// Creates a Normal-style key, names and labels it, routes its Click to OnScrollClick with
        /// the key as sender, adds it to the panel and returns it so the caller can set ButtonData
        /// and HelpContext.
        /// </summary>
        private IImmediateActionSoftKeyInfo AddOneOfN(string name, string label)
        {
            IImmediateActionSoftKeyInfo key =
                SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(null);
            key.Name = name;
            key.LabelText1 = label;
            key.ButtonStyle = ImmediateActionStyle.Normal;
            key.Click = delegate(object sender, EventArgs e)
            {
                OnScrollClick(sender, e);
            };
            this.Add(key);
            return key;
        }

        /// <summary>
        /// Update the top item in the view 
        /// </summary>
        /// <param name="topItem">top item in the list view, passed by reference</param>
        /// <param name="presetNumber">the top item in the table</param>
        /// <param name="lastNumber">the index of the last item in the list</param>
        /// <param name="outOfTable">the number of items from the top row of the list view to the top of the table (first line with power value)</param>
        /// <param name="lineCapacity">the max items allowed in the list view</param>
        private void UpdateTopItem(int btnPressed, ref int topItem, ref int presetNumber, int lastNumber, int outOfTable ,int lineCapacity)
        {
            // Moves topItem for the pressed action and clamps it to the range 0 to lastNumber -
            // lineCapacity + 1. It then sets presetNumber to topItem + outOfTable, capped at
            // lastNumber. An empty table (lastNumber -1) is treated as index 0. PrevPage and
            // NextPage move by lineCapacity, ScrollUp adds 1 and ScrollDown subtracts 1, FirstPage
            // goes to 0, and LastPage goes to lastNumber and is then clamped.
            if (lastNumber < 0)
            {
                lastNumber = 0;
            }
            switch (btnPressed)
            {
                case (int)PagingEventArgs.PagingType.PrevPage:   // Page Up
                    topItem = topItem - lineCapacity;
                    break;
                case (int)PagingEventArgs.PagingType.NextPage:   //Page Down:
                    topItem = topItem + lineCapacity;
                    break;
                case (int)PagingEventArgs.PagingType.ScrollUp:
                    topItem = topItem + 1;
                    break;
                case (int)PagingEventArgs.PagingType.ScrollDown:
                    topItem = topItem - 1;
                    break;
                case (int)PagingEventArgs.PagingType.FirstPage:   // First Page
                    topItem = 0;
                    break;
                case (int)PagingEventArgs.PagingType.LastPage:    //Last Page
                    topItem = lastNumber;
                    break;
            }

            // Catches paging or scrolling below the first row.
            if (topItem < 0)       // Off limits 
            {
                topItem = 0;
            }

            // Keeps the last page full. For example, with lastNumber 29 and lineCapacity 10, a
            // NextPage from 15 gives 25, which is clamped to 20 so that rows 20 to 29 fill the
            // view.
            if (topItem > lastNumber - lineCapacity + 1)
            {
                topItem = lastNumber - lineCapacity + 1;
            }

            // Checked again because the upper clamp goes negative when the table has fewer rows
            // than fit. With lastNumber 4 and lineCapacity 10 it gives -5, which resets to 0.
            if (topItem < 0)       // Off limits 
            {
                topItem = 0;
            }
            // With topItem 20 and outOfTable 13, presetNumber becomes 33 and is then capped to 29.
            presetNumber = topItem + outOfTable;

            if (presetNumber > lastNumber)
            {
                presetNumber = lastNumber;
            }
        }

        /// <summary>
        /// Works out how many rows of the active table are visible, updates that table's stored top
        /// row through UpdateTopItem, and scrolls the table; it does nothing if the view container
        /// is null.
        /// </summary>
        private void OnScrollClick(object sender, EventArgs e)
        {
            // The sender is the key's button; its ButtonData is the PagingType set in AddKeys.
            int btnPressed = (int)((ImmediateActionButton)sender).ButtonData;
            // Each table branch recomputes capacity from the table height before it is used.
            int capacity = 13;
            int presetNumber = 0;
            // Index of the last slot row, taken from "Number Of Slots". The PRACH branch replaces
            // it with the preamble plus message count.
            int lastNumber = ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("Number Of Slots")).Value - 1;
            // Estimated row height in pixels. The int height divided by this double is a
            // floating-point division, so Ceiling sees the fraction.
            double tr1rowHeights = 19.4; //This is for me to figure out the text height for tr1, this number works for now

            switch ((EnumViewType)_viewType.Value)
            {
                case EnumViewType.AllSlot:
                case EnumViewType.Summary:
                case EnumViewType.Prach:
                    switch ((MeasTypeEnum)_measType.Value)
                    {
                        case MeasTypeEnum.All:
                        case MeasTypeEnum.RFEnvelopeOnly:
                            if (this._measView != null)
                            {
                                int resultListHeight = (int)this._measView.RfEnvelopeTextWindow.m_slotPowerResultsWindow.SlotPowerTable.Height;
                                // Example: a height of 200 gives 200 / 19.4 = 10.31, Ceiling gives
                                // 11, and minus 1 gives 10 full rows, so capacity is 13. capacity
                                // is passed as the outOfTable offset and maxFullRows as the page
                                // size.
                                int maxFullRows = (int)System.Math.Ceiling(resultListHeight / tr1rowHeights) - 1;
                                capacity = maxFullRows + 3;
                                this.UpdateTopItem(btnPressed, ref m_powerMetricsTopItem, ref presetNumber, lastNumber, capacity, maxFullRows);
                                // The row below is shown first and the stored top row second, so
                                // the second call leaves the view settled with
                                // m_powerMetricsTopItem on screen.
                                this._measView.RfEnvelopeTextWindow.m_slotPowerResultsWindow.SlotPowerTable.EnsureVisible(presetNumber);
                                this._measView.RfEnvelopeTextWindow.m_slotPowerResultsWindow.SlotPowerTable.EnsureVisible(m_powerMetricsTopItem);
                            }
                            break;
                        case MeasTypeEnum.Prach:
                            if (this._measView != null)
                            {
                                int resultListHeight = (int)this._measView.RfEnvelopeTextWindow.m_prachPowerResultsWindow.PrachPowerTable.Height;
                                int maxFullRows = (int)System.Math.Ceiling(resultListHeight / tr1rowHeights) - 1;
                                capacity = maxFullRows + 3;
                                // PRACH rows are the preambles followed by the messages, so the
                                // last index is their total minus 1. For example, 2 preambles and
                                // 3 messages give index 4.
                                lastNumber = ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("Number Of PRACH Preamble")).Value + ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("Number Of PRACH Message")).Value - 1; 
                                this.UpdateTopItem(btnPressed, ref m_prachMetricsTopItem, ref presetNumber, lastNumber, capacity, maxFullRows);
                                this._measView.RfEnvelopeTextWindow.m_prachPowerResultsWindow.PrachPowerTable.EnsureVisible(presetNumber);
                                this._measView.RfEnvelopeTextWindow.m_prachPowerResultsWindow.PrachPowerTable.EnsureVisible(m_prachMetricsTopItem);
                            }
                            break;
                    }
                    break;
                // The phase table keeps the slot-count lastNumber and its own stored top row, but
                // otherwise uses the same height-to-rows arithmetic as the power tables.
                case EnumViewType.PhaseError:
                    if (this._measView != null)
                    {
                        int resultListHeight = (int)this._measView.PhaseErrTextWindow.m_slotPhaseResultsWindow.SlotPhaseTable.Height;
                        int maxFullRows = (int)System.Math.Ceiling(resultListHeight / tr1rowHeights) - 1;
                        capacity = maxFullRows + 3;
                        this.UpdateTopItem(btnPressed, ref m_phaseMetricsTopItem, ref presetNumber, lastNumber, capacity, maxFullRows);
                        this._measView.PhaseErrTextWindow.m_slotPhaseResultsWindow.SlotPhaseTable.EnsureVisible(presetNumber);
                        this._measView.PhaseErrTextWindow.m_slotPhaseResultsWindow.SlotPhaseTable.EnsureVisible(m_phaseMetricsTopItem);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Carries a PagingType. Its values run 0 to 5 in the order PrevPage, NextPage, ScrollUp,
    /// ScrollDown, FirstPage, LastPage, and the int casts in ScrollPanelInfo compare against this
    /// numbering.
    /// </summary>
    internal class PagingEventArgs : EventArgs
    {
        internal enum PagingType { PrevPage = 0,
                                    NextPage ,
                                    ScrollUp,
                                    ScrollDown,
                                    FirstPage,
                                    LastPage
        };
        private PagingType m_pagingType;
        
        internal PagingType PagingTypeValue
        {
            get { return m_pagingType; }
        }

        internal PagingEventArgs(PagingType pagingType)
        {
            m_pagingType = pagingType;
        }
    }

    /// <summary>
    /// X-scale panel whose four keys (reference value, scale per division, reference position, auto
    /// scaling) are pointed at the RF envelope or the phase error X parameters, depending on the
    /// current view type.
    /// </summary>
    internal class PsXScalePanelInfo : Agilent.SA.Measurements.XScalePanelInfo
    {
        private ITimeParameter m_XRefLevel_RFEnv;
        private ITimeParameter m_XScalePerDiv_RFEnv;
        private IEnumParameter m_XRefPosition_RFEnv;
        private IBooleanParameter m_XAutoScale_RFEnv;

        private ITimeParameter m_XRefLevel_PhaseErr;
        private ITimeParameter m_XScalePerDiv_PhaseErr;
        private IEnumParameter m_XRefPosition_PhaseErr;
        private IBooleanParameter m_XAutoScale_PhaseErr;

        IEnumParameter _viewType;

        public PsXScalePanelInfo(IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 16066;
            this.RefValue.HelpContext = 16001;
            this.ScalePerDiv.HelpContext = 16002;
            this.RefPosition.HelpContext = 16003;
            this.AutoScaling.HelpContext = 16004;

            // Every X parameter is fetched once here; OnViewSwitched only swaps which set the keys
            // are bound to.
            _viewType = data.SafeGet<IEnumParameter>(NameStringDisplay.ViewType);

            m_XRefLevel_RFEnv = _dataDictionary.SafeGet<ITimeParameter>(NameStringDisplay.XRefValue_RFEnv);
            m_XScalePerDiv_RFEnv = _dataDictionary.SafeGet<ITimeParameter>(NameStringDisplay.XScalePerDiv_RFEnv);
            m_XRefPosition_RFEnv = _dataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.XRefPosition_RFEnv);
            m_XAutoScale_RFEnv = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.XAutoScale_RFEnv);

            m_XRefLevel_PhaseErr = _dataDictionary.SafeGet<ITimeParameter>(NameStringDisplay.XRefValue_PhaseErr);
            m_XScalePerDiv_PhaseErr = _dataDictionary.SafeGet<ITimeParameter>(NameStringDisplay.XScalePerDiv_PhaseErr);
            m_XRefPosition_PhaseErr = _dataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.XRefPosition_PhaseErr);
            m_XAutoScale_PhaseErr = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.XAutoScale_PhaseErr);

            if (_viewType != null)
            {
                AddEventInfo(_viewType, OnViewSwitched, "AfterValueChanged", true);
            }

            // On activation the keys are rebound to the current view, in case the view changed
            // while this panel was inactive.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                OnViewSwitched(sender, e);
            };
        }

        /// <summary>
        /// Because default shares the RF envelope branch, every view other than PhaseError,
        /// including unknown values, uses the RF envelope parameters. After rebinding, the
        /// reference value key becomes the active function.
        /// </summary>
        private void OnViewSwitched(object sender, EventArgs e)
        {
            switch ((EnumViewType)_viewType.Value)
            {
                case EnumViewType.AllSlot:
                case EnumViewType.Summary:
                case EnumViewType.Prach:
                default:
                    RefValue.SelectedDataParameter = m_XRefLevel_RFEnv;
                    ScalePerDiv.SelectedDataParameter = m_XScalePerDiv_RFEnv;
                    RefPosition.SelectedEnumParameter = m_XRefPosition_RFEnv;
                    AutoScaling.SelectedBooleanParameter = m_XAutoScale_RFEnv;
                    break;
                case EnumViewType.PhaseError:
                    RefValue.SelectedDataParameter = m_XRefLevel_PhaseErr;
                    ScalePerDiv.SelectedDataParameter = m_XScalePerDiv_PhaseErr;
                    RefPosition.SelectedEnumParameter = m_XRefPosition_PhaseErr;
                    AutoScaling.SelectedBooleanParameter = m_XAutoScale_PhaseErr;
                    break;
            }
            base.ActiveFunction = RefValue;
        }

        /// <summary>
        /// Configure the Reference Position soft key
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            // Builds the reference position rotary with Left, Center and Right elements mapped to
            // EnumXRefPosition. Its parameter binding is left to OnViewSwitched, which sets
            // SelectedEnumParameter on each view change.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.ToggleAlt;
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Normal;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement(SoftpanelResources.Left, EnumXRefPosition.Left);
            _refPosition.AddElement(SoftpanelResources.Center, EnumXRefPosition.Center);
            _refPosition.AddElement(SoftpanelResources.Right, EnumXRefPosition.Right);
        }
    }
}
