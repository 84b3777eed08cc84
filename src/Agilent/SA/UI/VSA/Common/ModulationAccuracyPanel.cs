/*
 * Builds the soft-key panels that drive markers in the vector signal analysis view: the main
 * marker menu, marker position entry, marker properties, the marker's trace choice and peak
 * search. Each panel configures its keys in InitializePanel, adds them in the order they should
 * appear, and reads or writes parameters held in the shared data dictionary. Keys tied to one
 * marker are rebound in OnActiveMarkerChanged, where MkrKey looks up the active marker's copy of a
 * parameter, so the keys always act on whichever marker is active. Branch keys open the other
 * panels through SoftPanelActivationInfo and pass along the same MeasViewContainer. Action keys
 * call immediate actions from the dictionary, handing the active marker index to those that take
 * one.
 */
using System;
using System.Resources;
using System.Collections.Generic;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Controls;
using Agilent.SA.Display;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Platform;
using Agilent.SA.Types;
using Agilent.SA.GraphEngine;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using System.Diagnostics;


namespace Agilent.SA.UI.VSA.Common
{
	/// <summary>
	/// The panel to control Markers.
	/// </summary>
	internal class MarkerPanel : MarkerDependentPanel
	{
		#region Fields
		/// <summary>
		/// Branch key that opens MarkerSelectPanel; it shows the selected marker number taken from
		/// the SelectedMarker parameter.
		/// </summary>
		private IOneOfNBranchSoftKeyInfo _marker;
		private IOneOfNSelectionSoftKeyInfo _normal;
		private IOneOfNSelectionSoftKeyInfo _delta;
		private IOneOfNSelectionSoftKeyInfo _fixed;
		private IOneOfNSelectionSoftKeyInfo _off;
		private IBranchSoftKeyInfo _properties;
		private IRotarySoftKeyInfo _table;
		private IBranchSoftKeyInfo _position;
		private IRotarySoftKeyInfo _couple;
		private IImmediateActionSoftKeyInfo _allOff;
		#endregion

		#region Constructors
		/// <summary>constructor for MarkerPanel() class.</summary>
		public MarkerPanel(IDataDictionary data, object[] args) : base(data, args) { }
		#endregion

		#region Overrides
		#region Implementation
		protected override void InitializePanel()
		{
            base.InitializePanel();

            ResourceManager resMgr = ResourceMgr;

			HelpContext = 25859;

            // Each key is configured before Add is called, and the calls to Add set the order of
            // keys on the panel.
            _marker.ButtonStyle = OneOfNBranchStyle.Half;
            // Passing this panel's MeasViewContainer lets the opened panel work on the same
            // measurement view.
            _marker.BranchContext = new SoftPanelActivationInfo(typeof(MarkerSelectPanel), new object[] { this.MeasViewContainer });
            _marker.SelectedDataParameter = _dataDictionary[NameStringMarker.SelectedMarker] as INumericParameter;
			Add(_marker);

            _normal.ButtonStyle = ImmediateActionStyle.Half;
            // ButtonData holds the MarkerMode value this key stands for, so the one-of-N group
            // built below can match the key to the mode parameter's value.
            _normal.ButtonData = MarkerMode.NormalOrActive;
            // Normal, Fixed and Off share OnOtherMarkerModeClicked, which clears the Delta press
            // counter; only Delta has its own handler.
            _normal.Click = new EventHandler(OnOtherMarkerModeClicked);
			_normal.HelpContext = 25725;
			Add(_normal);

			_delta.ButtonStyle = ImmediateActionStyle.Half;
			_delta.ButtonData = MarkerMode.Delta;
            _delta.Click = new EventHandler(OnDeltaMarkerModeClicked);
			_delta.HelpContext = 25725;
			Add(_delta);

			_fixed.ButtonStyle = ImmediateActionStyle.Half;
			_fixed.ButtonData = MarkerMode.Fixed;
            _fixed.Click = new EventHandler(OnOtherMarkerModeClicked);
            _fixed.HelpContext = 25725;
			Add(_fixed);

            _off.ButtonStyle = ImmediateActionStyle.Half;
			_off.ButtonData = MarkerMode.Off;
            _off.Click = new EventHandler(OnOtherMarkerModeClicked);
            _off.HelpContext = 25725;
            Add(_off);

            // The four mode keys form one exclusive group. It is the first list added to the
            // collection, and OnActiveMarkerChanged reaches it as index 0, so any list added ahead
            // of it would get the mode binding instead.
            OneOfNInfoList oNMode = new OneOfNInfoList();
            oNMode.AddRange(new ISoftKeyInfo[] { _normal, _delta, _fixed, _off });
            // The group is not bound to a parameter yet; OnActiveMarkerChanged sets BindParameter
            // once a marker is active.
            OneOfNInfoListCollection.Add(oNMode);


            _properties.ButtonStyle = BranchStyle.Quarter;
            _properties.BranchContext = new SoftPanelActivationInfo(typeof(MarkerPropertiesPanel), new object[] { this.MeasViewContainer });
            Add(_properties);

            _table.ButtonStyle = RotaryStyle.Quarter;
            _table.AddElement(ResString(resMgr, "_table_LeftLabel"), ResString(resMgr, "_table_RightLabel"));
            _table.SelectedBooleanParameter = _dataDictionary[NameStringMarker.MarkerTable] as IBooleanParameter;
			_table.HelpContext = 25737;	
            Add(_table);

			_position.ButtonStyle = BranchStyle.Quarter;
            _position.BranchContext = new SoftPanelActivationInfo(typeof(MarkerAdjustPanel), new object[] { this.MeasViewContainer });
            Add(_position);

            _couple.ButtonStyle = RotaryStyle.Double;
            _couple.AddElement(ResString(resMgr, "_couple_LeftLabel"), ResString(resMgr, "_couple_RightLabel"));
            _couple.SelectedBooleanParameter = _dataDictionary[NameStringMarker.MarkerCouple] as IBooleanParameter;
            _couple.HelpContext = 25738;
			Add(_couple);

            _allOff.ButtonStyle = ImmediateActionStyle.Half;
			// Position 5 places All Off at a fixed slot rather than the next free one.
			_allOff.Position = 5;
            _allOff.Click = new EventHandler(OnAllOffClicked);
            _allOff.HelpContext = 25739;
            Add(_allOff);
		}

        /// <summary>
        /// Rebinds the mode group to the newly active marker's MarkerMode parameter, then activates
        /// the panel again at its current page so the highlighted mode shows that marker's state.
        /// </summary>
        protected override void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);

            OneOfNInfoList oNMode = OneOfNInfoListCollection[0];
            oNMode.BindParameter = MkrKey(NameStringMarker.MarkerMode) as IEnumParameter;
            this.SoftPanel.Activate(this, this.CurrentPage);
        }

		private void OnAllOffClicked(object sender, EventArgs args)
		{
            // All Off runs the shared AllOffMarker action with no marker index, so it affects
            // markers as a whole rather than only the active one.
            VsaImmediateAction allOff = _dataDictionary[NameStringMarker.AllOffMarker] as VsaImmediateAction;
			allOff.DoCallback();
		}

        /// <summary>
        /// Counts consecutive presses of the Delta key. Any other mode key sets it back to zero, so
        /// only a repeated Delta press does extra work.
        /// </summary>
        int _deltaCount = 0;
        private void OnDeltaMarkerModeClicked(object sender, EventArgs args)
        {
            // Post-increment runs the test on the old value. The first Delta press sees 0 and only
            // lets the group set Delta, leaving the count at 1. The second press sees 1 and
            // toggles the mode.
            if (_deltaCount++ > 0)
            {
                // Toggle marker mode to reset the reference
                IEnumParameter markerModeParam = MkrKey(NameStringMarker.MarkerMode) as IEnumParameter;

                // Writing Delta over a value that is already Delta would not change it. Passing
                // through NormalOrActive first makes two real value changes, and the second one
                // takes the marker back into Delta.
                markerModeParam.Value = MarkerMode.NormalOrActive;
                markerModeParam.Value = MarkerMode.Delta;
            }
        }

        /// <summary>
        /// Pressing Normal, Fixed or Off ends a run of Delta presses, so the next Delta press only
        /// selects the mode and does not toggle.
        /// </summary>
        private void OnOtherMarkerModeClicked(object sender, EventArgs args)
        {
            _deltaCount = 0;
        }
		#endregion
		#endregion
	}

    /// <summary>
    /// The panel to control Marker Position.
    /// </summary>
    internal class MarkerAdjustPanel : MarkerDependentPanel
    {
        #region Fields
        private IActiveFunctionSoftKeyInfo _mkrX;
        private IActiveFunctionSoftKeyInfo _mkrZ;
        private IActiveFunctionSoftKeyInfo _mkrY;
        private IActiveFunctionSoftKeyInfo _mkrImag;
        #endregion

        #region Constructors
        /// <summary>constructor for MarkerAdjustPanel() class.</summary>
        public MarkerAdjustPanel(IDataDictionary data, object[] args) : base(data, args) { }
        #endregion

        #region Overrides
        #region Implementation
        /// <summary>
        /// The four keys are added here without parameters; OnActiveMarkerChanged binds each one to
        /// the active marker's parameter and sets whether it is enabled.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager resMgr = ResourceMgr;

            HelpContext = 25726;

            _mkrX.ButtonStyle = ActiveFunctionStyle.Half;
            _mkrX.UserEnabled = true;
            _mkrX.HelpContext = 25727;
            Add(_mkrX);

            _mkrZ.ButtonStyle = ActiveFunctionStyle.Half;
            _mkrZ.UserEnabled = true;
            _mkrZ.HelpContext = 25730;
            Add(_mkrZ);

            _mkrY.ButtonStyle = ActiveFunctionStyle.Half;
            _mkrY.UserEnabled = true;
            _mkrY.HelpContext = 25728;
            Add(_mkrY);

            _mkrImag.ButtonStyle = ActiveFunctionStyle.Double;
            _mkrImag.UserEnabled = true;
            _mkrImag.HelpContext = 25729;
            Add(_mkrImag);
        }

        /// <summary>
        /// Enable rules: X needs the marker to be on. Z also needs a view with a Z axis. Y needs
        /// Fixed mode, and the imaginary part needs Fixed mode and a view with imaginary Y. For
        /// example, a Delta marker on a view without Z has only X enabled.
        /// </summary>
        protected override void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);

            // MkrKey returns the mode parameter of the active marker, so the rules below follow
            // the marker that has just become active.
            Agilent.SA.Measurements.VSA.MarkerMode mode = (Agilent.SA.Measurements.VSA.MarkerMode)(MkrKey(NameStringMarker.MarkerMode) as IEnumParameter).Value;
            IMarkerView mkrView = this.Marker;

            // The mode is compared as uint on both sides, so only the numeric value of each mode
            // matters in these tests.
            _mkrX.Enabled = (uint)mode != (uint)MarkerMode.Off;
            // The parameter is bound even when the key is disabled, so the key is already bound if
            // a later mode change enables it.
            _mkrX.SelectedDataParameter = MkrKey(NameStringMarker.MarkerXScpi) as INumericParameter;

            _mkrZ.Enabled = (mode != (Agilent.SA.Measurements.VSA.MarkerMode)MarkerMode.Off) && mkrView.IsZ;
            _mkrZ.SelectedDataParameter = MkrKey(NameStringMarker.MarkerZScpi) as INumericParameter;

            _mkrY.Enabled = (uint)mode == (uint)MarkerMode.Fixed;
            _mkrY.SelectedDataParameter = MkrKey(NameStringMarker.MarkerY) as INumericParameter;

            _mkrImag.Enabled = (uint)mode == (uint)MarkerMode.Fixed && mkrView.IsYImag;
            _mkrImag.SelectedDataParameter = MkrKey(NameStringMarker.MarkerYImag) as INumericParameter;
        }

        /// <summary>
        /// Marker mode changes are handled by <see cref="OnActiveMarkerChanged"/>.
        /// </summary>
        protected override void OnMarkerModeChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Builds a new ResourceManager on every get, keyed to MarkerPanel, so this panel reads
        /// labels from the same resource set as the main marker panel.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(MarkerPanel)); }
        }

		/// <summary>Responds to connecting to events.</summary>
        /// <remarks>Each Panel should Add any Registered/Data object events here that need to be connected.</remarks>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Subscribes to the Y coordinate of the active trace, because changing it can change
            // IsYImag and so whether the imaginary key is enabled.
            IParameter param = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YCoordinate, this.ActiveTrcInx);
            param.AfterValueChanged += new EventHandler(OnActiveMarkerChanged);

            // A mode change also reruns the enable rules, which is why the empty
            // OnMarkerModeChanged above adds nothing of its own.
            param = MkrKey(NameStringMarker.MarkerMode) as IParameter;
            param.AfterValueChanged += new EventHandler(OnActiveMarkerChanged);
        }

        /// <summary>Respond to disconnecting events </summary>
        /// <remarks>Each Panel should Add any Registered/Data object events here that need to be Disconnected.</remarks>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Disconnect must find the same parameter instances that were subscribed, so it
            // repeats the lookups with the same trace index and marker key. A new EventHandler for
            // the same target and method compares equal, so -= removes the earlier subscription.
            IParameter param = MeasUtil.StateIndex1(_dataDictionary, NameStringTrace.YCoordinate, this.ActiveTrcInx);
            // Null checks here let the disconnect go on when a lookup finds nothing. ConnectEvents
            // has no such checks and expects both lookups to succeed.
            if (param != null)
                param.AfterValueChanged -= new EventHandler(OnActiveMarkerChanged);

            param = MkrKey(NameStringMarker.MarkerMode) as IParameter;
            if (param != null)
                param.AfterValueChanged -= new EventHandler(OnActiveMarkerChanged);
        }
		#endregion
		#endregion

	}

    /// <summary>
    /// The panel to control Marker Properties.
    /// </summary>
    internal class MarkerPropertiesPanel : MarkerDependentPanel
    {
        #region Fields
        private IOneOfNBranchSoftKeyInfo _marker;
        private IOneOfNBranchSoftKeyInfo _relative;
        private IRotarySoftKeyInfo _complex;
        private IOneOfNBranchSoftKeyInfo _trace;
        private IRotarySoftKeyInfo _count;
        #endregion

        #region Constructors
        /// <summary>constructor for MarkerPropertiesPanel() class.</summary>
        public MarkerPropertiesPanel(IDataDictionary data, object[] args) : base(data, args) { }


        #endregion

        #region Overrides
        #region Implementation
        /// <summary>
        /// Only the marker select key is bound here, because it uses the global SelectedMarker. The
        /// other keys depend on the marker and are bound in OnActiveMarkerChanged.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager resMgr = ResourceMgr;

            HelpContext = 25864;

            _marker.ButtonStyle = OneOfNBranchStyle.Half;
            _marker.BranchContext = new SoftPanelActivationInfo(typeof(MarkerSelectPanel), new object[] { this.MeasViewContainer });
            _marker.SelectedDataParameter = _dataDictionary[NameStringMarker.SelectedMarker] as INumericParameter;
            Add(_marker);

            _relative.ButtonStyle = OneOfNBranchStyle.Half;
            _relative.BranchContext = new SoftPanelActivationInfo(typeof(RelativeMarkerSelectPanel), new object[] { this.MeasViewContainer });
            _relative.HelpContext = 25732;
            Add(_relative);

            _complex.ButtonStyle = RotaryStyle.Double;
            // These elements carry MarkerPolar values, so the rotary maps its two positions to the
            // Linear and Log enum values. The table, couple and count rotaries use two text labels
            // bound to a boolean parameter instead.
            _complex.AddElement(ResString(resMgr, "_complex_LeftLabel"), MarkerPolar.Linear);
            _complex.AddElement(ResString(resMgr, "_complex_RightLabel"), MarkerPolar.Log);
            _complex.HelpContext = 25733;
            Add(_complex);

            _trace.ButtonStyle = OneOfNBranchStyle.Half;
            _trace.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTraceSelectPanel), new object[] { this.MeasViewContainer });
            _trace.HelpContext = 25734;
            Add(_trace);

            _count.ButtonStyle = RotaryStyle.Quarter;
            _count.AddElement(ResString(resMgr, "_count_LeftLabel"), ResString(resMgr, "_count_RightLabel"));
            _count.HelpContext = 25735;
            Add(_count);
        }

        /// <summary>
        /// Called when the active marker is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            // Rebinds every marker-specific key to the new active marker's reference marker, polar
            // format, trace number and count parameters.
            base.OnActiveMarkerChanged(sender, e);
            _relative.SelectedDataParameter = MkrKey(NameStringMarker.MarkerRef) as INumericParameter;
            _complex.SelectedEnumParameter = MkrKey(NameStringMarker.MarkerPolar) as IEnumParameter;
            _trace.SelectedDataParameter = MkrKey(NameStringMarker.MarkerTraceNum) as INumericParameter;
            _count.SelectedBooleanParameter = MkrKey(NameStringMarker.MarkerCount) as IBooleanParameter;
        }
        #endregion

        #region Implementation
        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(MarkerPanel)); }
        }

		#endregion
		#endregion

    }

    /// <summary>
    /// The panel to control Marker Trace.
    /// </summary>
    internal class MarkerTraceSelectPanel : OneOfNTraceSelectPanel
    {
        #region Constructors
        /// <summary>constructor for MarkerTraceSelectPanel() class.</summary>
        public MarkerTraceSelectPanel(IDataDictionary data)
            : base(data)
        {
            HelpContext = 25734;
        }

        /// <summary>
        /// This overload matches the constructor signature with an args array used for the other
        /// panels. It sets the same help context as the dictionary-only constructor.
        /// </summary>
        public MarkerTraceSelectPanel(IDataDictionary data, object[] args)
            : base(data)
        {
            HelpContext = 25734;
        }

        /// <summary>
        /// The lookup runs on every get, so the panel always edits the trace number of the marker
        /// selected at that moment.
        /// </summary>
        protected override IParameter Param
        {
            get
            {
                // SelectedMarker is a 1-based marker number, while the MarkerTraceNum array is
                // 0-based. For example, marker 3 reads array[2], and a value of 0 would give index
                // -1.
                int selectedMarkerIndex = ((IParameter<int>)(_dataDictionary .SafeGet<IIntParameter>(NameStringMarker .SelectedMarker))).Value;
                IParameterArray array = _dataDictionary[NameStringMarker.MarkerTraceNum] as IParameterArray;
                return array[selectedMarkerIndex - 1];
            }
        }
        #endregion


        /// <summary>
        /// Builds a new ResourceManager on each get, keyed to MarkerPanel, so labels come from the
        /// main marker panel's resources.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(MarkerPanel)); }
        }
    }

    /// <summary>
    /// The panel to control Marker Peak Search.
    /// </summary>
    internal class MarkerPeakSearchPanel : MarkerDependentPanel
    {
        #region Fields
        private IOneOfNBranchSoftKeyInfo _marker;
        private IImmediateActionSoftKeyInfo _nextLower;
        private IImmediateActionSoftKeyInfo _nextHigher;
        private IImmediateActionSoftKeyInfo _nextRight;
        private IImmediateActionSoftKeyInfo _nextLeft;
        private IImmediateActionSoftKeyInfo _mkrToCF;
        private IRotarySoftKeyInfo _contSearch;
        private IImmediateActionSoftKeyInfo _minSearch;
        private IImmediateActionSoftKeyInfo _mkrToRefLvl;
        #endregion

        #region Constructors
        /// <summary>constructor for MarkerPeakSearchPanel() class.</summary>
        public MarkerPeakSearchPanel(IDataDictionary data, object[] args) : base(data, args) { }
        #endregion

        #region Overrides

        /// <summary>
        /// Sets up the SoftKey Panel.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager resMgr = ResourceMgr;
            // A single handler serves every action key. Each key's ButtonData holds the dictionary
            // name of the action it runs, so adding a search key only needs a new ButtonData
            // value.
            EventHandler handler = new EventHandler(OnButtonClick);

            HelpContext = 25865;

            _marker.ButtonStyle = OneOfNBranchStyle.Half;
            _marker.BranchContext = new SoftPanelActivationInfo(typeof(MarkerSelectPanel), new object[] { this.MeasViewContainer });
            _marker.SelectedDataParameter = _dataDictionary[NameStringMarker.SelectedMarker] as INumericParameter;
            // InAllPages keeps the marker select key on every page of this panel, so the active
            // marker can be changed from any page.
            _marker.InAllPages = true;
            Add(_marker);

            _nextLower.ButtonStyle = ImmediateActionStyle.Thin;
            _nextLower.ButtonData = NameStringMarker.MarkerMoveLower;
            _nextLower.Click = handler;
            _nextLower.HelpContext = 25741;
            Add(_nextLower);

            _nextHigher.ButtonStyle = ImmediateActionStyle.Thick;
            _nextHigher.ButtonData = NameStringMarker.MarkerMoveHigher;
            _nextHigher.Click = handler;
            _nextHigher.HelpContext = 25742;
            Add(_nextHigher);

            _nextRight.ButtonStyle = ImmediateActionStyle.Half;
            _nextRight.ButtonData = NameStringMarker.MarkerMoveRight;
            _nextRight.Click = handler;
            _nextRight.HelpContext = 25743;
            Add(_nextRight);

            _nextLeft.ButtonStyle = ImmediateActionStyle.Half;
            _nextLeft.ButtonData = NameStringMarker.MarkerMoveLeft;
            _nextLeft.Click = handler;
            _nextLeft.HelpContext = 25744;
            Add(_nextLeft);

            _mkrToCF.ButtonStyle = ImmediateActionStyle.Half;
            _mkrToCF.ButtonData = NameStringMarker.MarkerToCF;
            _mkrToCF.Click = handler;
            // A press while the key is disabled, for example on a marker whose X axis is not
            // frequency, goes to OnFreqDisabledClick instead of the action handler.
            _mkrToCF.DisabledClick = new EventHandler(OnFreqDisabledClick);
            _mkrToCF.HelpContext = 25869;
            Add(_mkrToCF);

            _contSearch.ButtonStyle = RotaryStyle.Double;
            _contSearch.AddElement(ResString(resMgr, "_contSearch_LeftLabel"), ResString(resMgr, "_contSearch_RightLabel"));
            // Continuous search, minimum search and marker to reference level take the explicit
            // slots 3, 4 and 5.
            _contSearch.Position = 3;
            _contSearch.HelpContext = 25745;
            Add(_contSearch);

            _minSearch.ButtonStyle = ImmediateActionStyle.Half;
            _minSearch.ButtonData = NameStringMarker.MarkerMoveMin;
            _minSearch.Position = 4;
            _minSearch.Click = handler;
            _minSearch.HelpContext = 25746;
            Add(_minSearch);

            _mkrToRefLvl.ButtonStyle = ImmediateActionStyle.Half;
            _mkrToRefLvl.Position = 5;
            _mkrToRefLvl.ButtonData = NameStringMarker.MarkerToRef;
            _mkrToRefLvl.Click = handler;
            _mkrToRefLvl.HelpContext = 25867;
            Add(_mkrToRefLvl);
        }

        /// <summary>
        /// Enable states are refreshed first, and then the continuous search toggle is rebound to
        /// the new active marker's MarkerTrackPeak parameter.
        /// </summary>
        protected override void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);

            RefreshEnable();
            _contSearch.SelectedBooleanParameter = MkrKey(NameStringMarker.MarkerTrackPeak) as IBooleanParameter;
        }
        #endregion

		#region Implementation
		/// <summary>
		/// Handles the soft key Click events.
		/// </summary>
		/// <param name="sender">Observable object responsible for calling the event.</param>
		/// <param name="args">Passes the event arguments to handling procedure.</param>
		private void OnButtonClick(object sender, EventArgs args)
		{
			// The cast expects the sender to be an ImmediateActionButton whose ButtonData is a
			// string action name.
			ImmediateActionButton button = sender as ImmediateActionButton;

			//find out which button was clicked first
			string actionName = (string)button.ButtonData;	// Action Name
			// For example, the Next Left key carries MarkerMoveLeft, so its press runs that
			// integer action with the active marker's index.
			VsaImmediateActionInt action = _dataDictionary[actionName] as VsaImmediateActionInt;
			action.DoCallback(this.ActiveMkrInx);
		}

        /// <summary>
        /// Marker to center frequency needs the marker on and an X axis in frequency. Marker to
        /// reference level needs only the marker on. A marker that is off disables both keys.
        /// </summary>
        private void RefreshEnable()
        {
            bool mkrOn = this.IsMkrOn;
            bool mkrIsFreq = this.IsXFreq;
            bool mkrIsDelta = this.IsXDelta;

            _mkrToCF.Enabled = (mkrOn) && (mkrIsFreq);
            _mkrToRefLvl.Enabled = (mkrOn);
        }

        /// <summary>
        /// Reads the mode before the base call so it can tell afterwards whether turning the marker
        /// on changed the mode.
        /// </summary>
        protected override void TurnOnMarker()
        {
            IEnumParameter markerModeParam = MkrKey(NameStringMarker.MarkerMode) as IEnumParameter;
            MarkerMode oldMkrMode = (MarkerMode)markerModeParam.Value;
            // If the marker was already on, the mode stays the same and no peak search runs. Only
            // a real change, such as Off to another mode, falls into the block below.
            base.TurnOnMarker();

            // If turning a marker On also
            //  forced the Mode from OFF to ON, peak search now
            if (oldMkrMode != (MarkerMode)markerModeParam.Value)
            {
                // The peak search is run for the active marker through the same kind of integer
                // action as the search keys.
                VsaImmediateActionInt action = _dataDictionary[NameStringMarker.MarkerMovePeak] as VsaImmediateActionInt;
                action.DoCallback(this.ActiveMkrInx);
            }
        }

		#endregion

    }
}
