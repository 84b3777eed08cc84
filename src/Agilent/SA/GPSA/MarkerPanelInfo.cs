/*
 * Builds a two-page soft-key panel for marker control, bound to a MarkerGroup taken from the
 * parameter table passed in the constructor arguments. The first page holds the selected-marker
 * branch, the four mode keys (Normal, Delta, Fixed, Off) and Properties. The second page holds
 * marker table, marker count, coupling and all-off keys. When the selected marker changes, a
 * handler rebinds the mode keys to that marker's mode parameter, refreshes the highlight and the
 * count readback, and moves the active-function knob to that marker's X position. The same
 * parameter table is handed on to every child panel this panel branches to.
 */
#region Using Directives
using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.WinForms;
using Agilent.SA.Application;
using System.Drawing;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;

#endregion

namespace Agilent.SA.GPSA
{

	public class MarkerPanelInfo : SoftPanelInfo
	{
		// cached Soft Keys
        private IOneOfNBranchSoftKeyInfo m_selectedMarker;
        private IOneOfNSelectionSoftKeyInfo m_normal;
        private IOneOfNSelectionSoftKeyInfo m_delta;
        private IOneOfNSelectionBranchSoftKeyInfo m_fixed;
        protected IBranchSoftKeyInfo m_properties;
        private IOneOfNSelectionSoftKeyInfo m_off;
        private IImmediateActionSoftKeyInfo m_allOff;
        private IRotarySoftKeyInfo m_coupleMarkers;

        /// <summary>
        /// Opens the marker count panel; its supplemental text shows "[On]" or "[Off]" for the
        /// selected marker's count state.
        /// </summary>
        protected IBranchSoftKeyInfo m_markerCount;
        protected IRotarySoftKeyInfo m_markerTableState;

        /// <summary>
        /// Count-state parameter that UpdateMarkerCountReadback is currently subscribed to; it
        /// starts as marker 1's and moves to the selected marker's in OnSelectMarkerValueChanged.
        /// </summary>
        private IBooleanParameter m_lastSelectedMarkerCount;

        // cached Parameters
        protected MarkerGroup m_markerParam;

        // storage for arguments needed to construct dialog
        protected Hashtable _paramGroup;

        /// <summary>
        /// The four mode keys in fixed order Normal, Delta, Fixed, Off; UpdateMarkerModeHL relies
        /// on indexes 0 to 3 matching that order.
        /// </summary>
        OneOfNInfoList _keyList;
        /// <summary>
        /// Built once as the localized On or Off text in square brackets, so the readback does not
        /// rebuild the strings on each update.
        /// </summary>
        private string _onReadback;
        private string _offReadback;

		#region Construction/Destruction

        /// <summary>
        /// The args must carry a Hashtable at index 1 with a "MarkerGroup" entry, because the
        /// marker parameter is read from it straight away and AddKeys dereferences it.
        /// </summary>
        public MarkerPanelInfo(IDataDictionary data, object[] args)
                         : base(data, args)
        {
            // Extract the Marker Group out of the args if available
            ExtractArgs(args);
            // tell base about the type of cached parameter
            m_markerParam = _paramGroup["MarkerGroup"] as MarkerGroup;
            // Marker 1's count state is taken first because ConnectEvents subscribes the readback
            // to index 0; the select handler moves this later.
            m_lastSelectedMarkerCount = m_markerParam.MarkerCountState[0];

            _onReadback = "[" + SoftpanelResources.On + "]";
            _offReadback = "[" + SoftpanelResources.Off + "]";

            // AddKeys needs m_markerParam and _paramGroup set above, and it creates the key list
            // that the activation delegate below uses.
            AddKeys();

            // On each activation the panel may turn on the selected marker once, then runs the
            // select handler so that binding, highlight, active function and count readback all
            // match the current marker.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                TurnFirstMarkerOn(sender, e);
                OnSelectMarkerValueChanged(this, null);
            };
        }

        #endregion

        #region Argument Extraction

        /// <summary>
        /// Extracts the parameter group table from the constructor arguments.
        /// </summary>
        /// <param name="args"></param>
        private void ExtractArgs(object[] args)
        {
            // Index 0 is not used here; if the table is absent or is not a Hashtable, _paramGroup
            // stays null.
            if ((args != null) && (args.Length > 1) && (args[1] != null))
            {
                _paramGroup = args[1] as Hashtable;
            }

        }

        #endregion

        /// <summary>
        /// Connect to events, being sure to disconnect first (unconditional disconnect followed by connect)
        /// to avoid multiple event registration.
        /// </summary>
        protected override void ConnectEvents()
        {
            if (m_markerParam != null)
            {
                // Changing the selected marker rebinds the mode keys and moves the count-readback
                // subscription.
                m_markerParam.SelectMarker.AfterValueChanged += new EventHandler(OnSelectMarkerValueChanged);
                m_markerParam.MarkerCountState[0].AfterValueChanged += new EventHandler(UpdateMarkerCountReadback);
                // Every marker's mode is watched, not only the selected one's, so the active
                // function updates whenever any mode changes.
                for (int i = 0; i < m_markerParam.MarkerModes.Size; i++)
                    m_markerParam.MarkerModes[i].AfterValueChanged += new EventHandler(OnMarkerModeChanged);
            }
            base.ConnectEvents();
        }

        /// <summary>
        /// Disconnect event registrations.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Each removal uses a new delegate over the same method and target, which matches and
            // removes the handler added in ConnectEvents.
            if (m_markerParam != null)
            {
                m_markerParam.SelectMarker.AfterValueChanged -= new EventHandler(OnSelectMarkerValueChanged);
                m_markerParam.MarkerCountState[0].AfterValueChanged -= new EventHandler(UpdateMarkerCountReadback);
                for (int i = 0; i < m_markerParam.MarkerModes.Size; i++)
                    m_markerParam.MarkerModes[i].AfterValueChanged -= new EventHandler(OnMarkerModeChanged);
            }
            base.DisconnectEvents();
        }

        #region SoftPanel Construction methods

        protected virtual void AddKeys()
        {
            // Add Keys to the panel & configure them
            Title = SoftpanelResources.MarkerTitle;

            // The factory is given the current, still-null field and returns the created key,
            // which replaces the field.
            m_selectedMarker = SoftKeyInfoFactory.CreateInstance(m_selectedMarker);
            m_normal = SoftKeyInfoFactory.CreateInstance(m_normal);
            m_delta = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_delta);
            m_fixed = SoftKeyInfoFactory.CreateInstance(m_fixed);
            m_off = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_off);
            m_properties = SoftKeyInfoFactory.CreateInstance(m_properties);

            HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkers;
            m_selectedMarker.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersSelected;
            m_normal.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersNormal;
            m_delta.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersDelta;
            m_fixed.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersFixed;
            m_off.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersOff;
            m_properties.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersProperties;

            m_selectedMarker.Name = "m_selectedMarker";
            m_selectedMarker.ButtonStyle = OneOfNBranchStyle.Oblong;
            m_selectedMarker.SetMultilineLabels(SoftpanelResources.SelectMarker);
            // The selected-marker branch opens SelectMarkerPanelInfo with the same dictionary and
            // parameter table, so that panel edits the same MarkerGroup.
            m_selectedMarker.BranchContext = new SoftPanelActivationInfo(typeof(SelectMarkerPanelInfo), new object[] { _dataDictionary, _paramGroup });

            // setting the selected data parameter will automatically set the text of the label to the display name of that data parameter.
            m_selectedMarker.SelectedDataParameter = m_markerParam.SelectMarker;
            Add(m_selectedMarker);

            m_normal.Name = "m_normal";
            m_normal.ButtonStyle = ImmediateActionStyle.Oblong;
            m_normal.SetMultilineLabels(SoftpanelResources.Normal);
            m_normal.ButtonData = MarkerMode.Normal;
            // Selecting Normal changes the bound mode, and this click handler then points the
            // active function at the marker's X position.
            m_normal.Click += delegate(Object sender, EventArgs e)
            {
                SetMarkerXActiveFunction();
            };
            Add(m_normal);

            m_delta.Name = "m_delta";
            m_delta.ButtonStyle = ImmediateActionStyle.Oblong;
            m_delta.SetMultilineLabels(SoftpanelResources.Delta);
            m_delta.ButtonData = MarkerMode.Delta;
            m_delta.Click += delegate(Object sender, EventArgs e)
            {
                SetMarkerXActiveFunction();
            };
            Add(m_delta);

            m_fixed.Name = "m_fixed";
            m_fixed.ButtonStyle = BranchStyle.Oblong;
            m_fixed.SetMultilineLabels(SoftpanelResources.Fixed);
            m_fixed.ButtonData = MarkerMode.Fixed;
            // Fixed has no click handler; it branches to the adjust panel, and
            // SetMarkerXActiveFunction clears the active function for Fixed mode.
            m_fixed.BranchContext = new SoftPanelActivationInfo(typeof(MarkerAdjustPanelInfo), new object[] { _dataDictionary, _paramGroup });
            Add(m_fixed);

            m_off.Name = "m_off";
            m_off.ButtonStyle = ImmediateActionStyle.Oblong;
            m_off.SetMultilineLabels(SoftpanelResources.Off);
            m_off.ButtonData = MarkerMode.Off;
            Add(m_off);

            // SelectMarker is 1-based: a value of 3 gives index 2, which selects MarkerModes[2].
            int selectedMarkerIndex = m_markerParam.SelectMarker.Value - 1;

            // The list makes the four keys act as one-of-N choices over the bound mode; the
            // binding set here is replaced each time the selected marker changes.
            _keyList = new OneOfNInfoList(m_normal, m_delta, m_fixed, m_off);
            _keyList.BindParameter = m_markerParam.MarkerModes[selectedMarkerIndex];
            OneOfNInfoListCollection.Add(_keyList);

            m_properties.Name = "m_properties";
            m_properties.ButtonStyle = BranchStyle.Oblong;
            m_properties.SetMultilineLabels(SoftpanelResources.Properties);
            m_properties.BranchContext = new SoftPanelActivationInfo(typeof(MarkerPropertiesPanelInfo), new object[] { _dataDictionary, _paramGroup });
            Add(m_properties);

            AddPageBreak();

            AddPage2();

        }

        private void AddPage2()
        {
            m_allOff = SoftKeyInfoFactory.CreateInstance(m_allOff);
            m_coupleMarkers = SoftKeyInfoFactory.CreateInstance(m_coupleMarkers);
            m_markerCount = SoftKeyInfoFactory.CreateInstance(m_markerCount);
            m_markerTableState = SoftKeyInfoFactory.CreateInstance(m_markerTableState);

            HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkers;
            m_markerCount.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersMarkerCountMkcnAndFcou;
            m_coupleMarkers.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersCoupled;
            m_allOff.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersAllMarkersOff;

            // The table key is a two-state On/Off toggle, and it is bound to the table state
            // parameter only when the key is visible.
            m_markerTableState.HelpContext = (int)ApplicationHelpContexts.GeneralSettingsMarkersMarkerOptions;
            m_markerTableState.Name = "m_markerTableState";
            m_markerTableState.ButtonStyle = RotaryStyle.TwoState;
            m_markerTableState.SetMultilineLabels(SoftpanelResources.MarkerTable);
            m_markerTableState.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

            m_markerTableState.Position = 0;
            m_markerTableState.UserEnabled = true;
            if (m_markerTableState.Visible)
            {
                m_markerTableState.SelectedBooleanParameter = m_markerParam.MarkerTableState;
                // A click on the key while it is disabled posts an execution error (131) with the
                // "state is off and can't be changed" message rather than changing the value.
                m_markerTableState.DisabledClick = delegate(object o, EventArgs e)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    string message = ApplicationResourceHelper.GetMessage(CommonResources.StateIsOffAndCantBeChanged);
                    messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError_131, message);
                };
            }
            Add(m_markerTableState);

            m_markerCount.Name = "m_markerCount";
            m_markerCount.ButtonStyle = BranchStyle.Vertical;
            m_markerCount.SetMultilineLabels(SoftpanelResources.MarkerCount);
            m_markerCount.Position = 1;
            m_markerCount.BranchContext = new SoftPanelActivationInfo(typeof(MarkerCountPanelInfo), new object[] { _dataDictionary, _paramGroup });
            // Sets the initial "[On]" or "[Off]" readback; m_markerCount must already exist here.
            UpdateMarkerCountReadback(this, null);
            // The count key is shown only when frequency counting is available.
            m_markerCount.Visible = IoUtils.IsFrequencyCountAvailable;
            Add(m_markerCount);

            m_coupleMarkers.Name = "m_coupleMarkers";
            m_coupleMarkers.ButtonStyle = RotaryStyle.SprungRight;
            m_coupleMarkers.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_coupleMarkers.SetMultilineLabels(SoftpanelResources.CoupleMarkers);
            m_coupleMarkers.Position = 2;
            if (m_coupleMarkers.Visible)
            {
                m_coupleMarkers.SelectedBooleanParameter = m_markerParam.MarkerCoupledState;
            }
            Add(m_coupleMarkers);

            m_allOff.Name = "m_allOff";
            m_allOff.ButtonStyle = ImmediateActionStyle.Oblong;
            m_allOff.SetMultilineLabels(SoftpanelResources.AllMarkersOff);
            // Position 5 leaves a gap after positions 0 to 2 on the second page.
            m_allOff.Position = 5;
            // After all markers are turned off, the select handler is rerun so that highlight,
            // active function and readback match the new state.
            m_allOff.Click += delegate(Object sender, EventArgs e)
            {
                m_markerParam.MarkerAllOff();
                OnSelectMarkerValueChanged(this, null);
            };
            Add(m_allOff);
        }

        /// <summary>
        /// Clears the highlight on all four mode keys, then highlights the one whose index matches
        /// the selected marker's mode; a mode outside the four leaves none highlighted.
        /// </summary>
        void UpdateMarkerModeHL()
        {
            int selectedMarkerIndex = SelectedMarkerIndex;
            ISoftKeyInfo tempKey;
            for (int i = 0; i < _keyList.Count; i++)
            {
                tempKey = _keyList[i] as ISoftKeyInfo;
                tempKey.KeyState = SoftKeyStates.NotHighlighted;
            }
            switch ((MarkerMode)m_markerParam.MarkerModes[selectedMarkerIndex].Value)
            {
                case MarkerMode.Normal:
                    tempKey = _keyList[0] as ISoftKeyInfo;
                    tempKey.KeyState = SoftKeyStates.Highlighted;
                    break;
                case MarkerMode.Delta:
                    tempKey = _keyList[1] as ISoftKeyInfo;
                    tempKey.KeyState = SoftKeyStates.Highlighted;
                    break;
                case MarkerMode.Fixed:
                    tempKey = _keyList[2] as ISoftKeyInfo;
                    tempKey.KeyState = SoftKeyStates.Highlighted;
                    break;
                case MarkerMode.Off:
                    tempKey = _keyList[3] as ISoftKeyInfo;
                    tempKey.KeyState = SoftKeyStates.Highlighted;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Event Handlers

        protected int SelectedMarkerIndex
        {
            get
            {
                // Converts the 1-based marker number to a 0-based array index, e.g. marker 1 gives
                // index 0.
                return (int)m_markerParam.SelectMarker.Value - 1;
            }
        }

        void OnSelectMarkerValueChanged(object sender, EventArgs e)
        {
            // The index is read once so that the rebinding, highlight and count subscription all
            // refer to the same marker.
            int selectedMarkerIndex = SelectedMarkerIndex;

            // update _keylist to bind to new marker mode
            _keyList.BindParameter = m_markerParam.MarkerModes[selectedMarkerIndex];

            UpdateMarkerModeHL();
            SetMarkerXActiveFunction();

            // When the selection moves to a marker with a different count-state parameter, the
            // readback handler is moved to it so that it follows only the selected marker.
            if (m_lastSelectedMarkerCount != m_markerParam.MarkerCountState[selectedMarkerIndex])
            {
                if (m_lastSelectedMarkerCount != null)
                    m_lastSelectedMarkerCount.AfterValueChanged -= new EventHandler(UpdateMarkerCountReadback);
                m_lastSelectedMarkerCount = m_markerParam.MarkerCountState[selectedMarkerIndex];
                m_lastSelectedMarkerCount.AfterValueChanged += new EventHandler(UpdateMarkerCountReadback);
            }
            // Runs even when the subscription did not move, so the readback always reflects the
            // newly selected marker.
            UpdateMarkerCountReadback(this, null);
        }

        void UpdateMarkerCountReadback(object sender, EventArgs e)
        {
            // Reads the current selection each time because the handler can be raised by a
            // count-state change as well as by a selection change.
            int selectedMarkerIndex = m_markerParam.SelectMarker.Value - 1;
            bool state = m_markerParam.MarkerCountState[selectedMarkerIndex].Value;
            m_markerCount.SupplementalText = state ? _onReadback : _offReadback;
        }

        void OnMarkerModeChanged(object sender, EventArgs e)
        {
            SetMarkerXActiveFunction();
        }

        /// <summary>
        ///  Sets which marker is now the active function.
        /// </summary>
        public void SetMarkerXActiveFunction()
        {
            if (m_markerParam != null)
            {
                // Reads the mode of the selected marker, e.g. SelectMarker 2 reads MarkerModes[1].
                MarkerMode markerMode = (MarkerMode)m_markerParam.MarkerModes[m_markerParam.SelectMarker.Value - 1].Value;

                // update name
                UpdateMarkerXDisplayName();

                // update parameter
                IParameter selectedObject;
                // In Off or Fixed mode there is no position for the knob to edit, so the active
                // function is cleared; Normal and Delta point it at the marker's X position.
                if (markerMode == MarkerMode.Off || markerMode == MarkerMode.Fixed)
                    selectedObject = null;
                else
                    selectedObject = m_markerParam.MarkerXPos[m_markerParam.SelectMarker.Value - 1];

                // SoftPanel is null until the panel is shown, so earlier calls only update the
                // display name.
                if (SoftPanel != null)
                {
                    SoftPanelContainer parent = SoftPanel.ParentControl as SoftPanelContainer;
                    parent.ActiveFunction.SelectedObject = selectedObject;
                }
            }

        }


        private void UpdateMarkerXDisplayName()
        {
            int selectedMarkerIndex = m_markerParam.SelectMarker.Value - 1;
            MarkerMode mode = (MarkerMode)m_markerParam.MarkerModes[selectedMarkerIndex].Value;
            // For marker index 1 in Delta mode the name becomes "Marker 2 Δ"; in any other mode it
            // becomes "Marker 2".
            if (mode == MarkerMode.Delta)
                m_markerParam.MarkerXPos[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1) + " Δ";
            else
                m_markerParam.MarkerXPos[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1);
        }



        /// The first time this panel is activated, put a marker into Normal mode.
        public virtual void TurnFirstMarkerOn(object sender, EventArgs e)
        {
            // SelectedMarkerToNormal acts as a one-shot flag: it is cleared after the first run,
            // even when the marker was already on, so later activations leave the mode alone.
            if (m_markerParam.SelectedMarkerToNormal.Value.Equals(true))
            {
                if (m_markerParam.MarkerModes[SelectedMarkerIndex].Value.Equals(MarkerMode.Off))
                {
                    // Only an Off marker is switched to Normal; a marker already in Normal, Delta
                    // or Fixed keeps its mode.
                    m_markerParam.MarkerModes[SelectedMarkerIndex].Value = MarkerMode.Normal;
                    SetMarkerXActiveFunction();
                }
                m_markerParam.SelectedMarkerToNormal.Value = false;
            }
        }

        #endregion

    }
}
