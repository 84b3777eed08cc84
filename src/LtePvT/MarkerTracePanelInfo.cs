/*
 * Builds a soft panel for choosing which trace the selected marker reads, such as RF envelope, max
 * hold, min hold, the mask traces and, for the LteAdv view, a 70us RMS trace. Its one-of-N keys
 * form one group whose bound parameter is the selected marker's entry in the "MarkerTraceEnum"
 * array. Each key carries a MarkerTraceType as its ButtonData. ConnectEvents subscribes to boolean
 * state parameters that turn the hold and RMS keys on or off, and to "SelectedMarker" so the group
 * can be rebound. DisconnectEvents removes those same subscriptions. The ActiveContext handler
 * reruns the enable logic whenever the panel becomes active.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LtePvT
{
    public class MarkerTracePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_AverageTraceButton = null;
        IOneOfNSelectionSoftKeyInfo m_MaxHoldTraceButton = null;
        IOneOfNSelectionSoftKeyInfo m_MinHoldTraceButton = null;
        IOneOfNSelectionSoftKeyInfo m_UpperLimitMask_Btn = null;
        IOneOfNSelectionSoftKeyInfo m_LowerLimitMask_Btn = null;
        /// <summary>
        /// Stays null unless the view container is an LteAdvPvTViewContainer. Every handler that
        /// dereferences it runs only under that same check.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_70usRMSTraceButton = null;
        private IBooleanParameter _maxHoldState = null;
        private IBooleanParameter _minHoldState = null;
        private IBooleanParameter _rms70usTraceState = null;
        /// <summary>
        /// Indexed by marker number minus one, so one element per marker.
        /// </summary>
        private IEnumParameterArray _markerTraceArray = null;
        MarkerDataHandler _markerDataHandler = null;
        PvTViewContainer _pvtViewContainer = null;
        IIntParameter _selectedMarker = null;
        OneOfNInfoList _keylist;
        /// <summary>
        /// Fetched only for the LteAdv view; used to disable the 70us RMS key for non-downlink
        /// signals.
        /// </summary>
        IEnumParameter _linkType;
        public MarkerTracePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] must be a MarkerDataHandler. AddKeys calls it whenever "MarkerTraceEnum"
            // exists, so a null handler would throw there.
            if (args != null)
            {
                _markerDataHandler = (MarkerDataHandler)args[0];
            }

            // args[1] is optional. Without it the container stays null, every
            // LteAdvPvTViewContainer check fails, and the 70us RMS key and link-type handling are
            // left out.
            if (args != null && args.Length>1)
            {
                _pvtViewContainer=(PvTViewContainer)args[1];
            }
         
            // The array and the container must both be set before AddKeys: it binds the group to
            // this array and uses the container type to decide whether to create the RMS key.
            this._markerTraceArray = data["MarkerTraceEnum"] as Keysight.SA.Data.IEnumParameterArray;
            AddKeys();

            // AfterValueChanged fires only on a change, so this syncs the Enabled states with the
            // current values each time the panel is shown. The RMS handler runs before the
            // link-type handler so a non-downlink link type wins. For example, RMS state true with
            // an uplink link type first enables the key and then disables it. Each handler returns
            // early if ConnectEvents has not yet fetched its parameter.
            ActiveContext = new EventHandler(delegate(object sender, EventArgs e)
                {
                    OnMaxHoldState_ValueChanged(this, null);
                    OnMinHoldState_ValueChanged(this, null);
                    if (_pvtViewContainer is LteAdvPvTViewContainer)
                    {
                        OnRms70usTraceState_ValueChanged(this, null);

                        LinkType_ValueChanged(this, null);
                    }
                });
        }

        void AddKeys()
        {
            Title = "Marker Trace";
            Name = "_markerTrace";

            // With a null second label the key is a simple single-line key. Max Hold and Min Hold
            // pass "RF Envelope", so they become two-line toggles.
            m_AverageTraceButton = AddOneOfN("m_AverageTraceButton", "RF Envelope", null);
            m_UpperLimitMask_Btn = AddOneOfN("m_UpperLimitMask_Btn", "Upper Mask", null);
            m_LowerLimitMask_Btn = AddOneOfN("m_LowerLimitMask_Btn", "Lower Mask", null);
            m_MaxHoldTraceButton = AddOneOfN("m_MaxHoldTraceButton", "Max Hold", "RF Envelope");
            m_MinHoldTraceButton = AddOneOfN("m_MinHoldTraceButton", "Min Hold", "RF Envelope");
            if (_pvtViewContainer is LteAdvPvTViewContainer)
            {
                m_70usRMSTraceButton = AddOneOfN("m_70usRMSTraceButton", "70us RMS Trace", null);
                m_70usRMSTraceButton.ButtonData = MarkerTraceType.Error;
                m_70usRMSTraceButton.HelpContext = 40663;
            }
            // The group holds the RMS key only when it was created, giving six keys for the LteAdv
            // view and five otherwise.
            if (_pvtViewContainer is LteAdvPvTViewContainer)
                _keylist = new OneOfNInfoList(m_AverageTraceButton, m_UpperLimitMask_Btn, m_LowerLimitMask_Btn, m_MaxHoldTraceButton, m_MinHoldTraceButton, m_70usRMSTraceButton);
            else
                _keylist = new OneOfNInfoList(m_AverageTraceButton, m_UpperLimitMask_Btn, m_LowerLimitMask_Btn, m_MaxHoldTraceButton, m_MinHoldTraceButton);
            this.OneOfNInfoListCollection.Add(_keylist);
            if (_markerTraceArray != null)
            {
                // GetSelectedMarker is treated as one-based: marker 1 binds element 0, and marker
                // 3 binds element 2.
                _keylist.BindParameter = _markerTraceArray[_markerDataHandler.GetSelectedMarker() - 1];
            }

            m_AverageTraceButton.ButtonData = MarkerTraceType.Average;
            m_MaxHoldTraceButton.ButtonData = MarkerTraceType.MaxHold;
            m_MinHoldTraceButton.ButtonData = MarkerTraceType.MinHold;
            m_UpperLimitMask_Btn.ButtonData = MarkerTraceType.UpperLimitMask;
            m_LowerLimitMask_Btn.ButtonData = MarkerTraceType.LowerLimitMask;

            HelpContext = 40663;
            m_AverageTraceButton.HelpContext = 40663;
            m_UpperLimitMask_Btn.HelpContext = 40663;
            m_LowerLimitMask_Btn.HelpContext = 40663;
            m_MaxHoldTraceButton.HelpContext = 40663;
            m_MinHoldTraceButton.HelpContext = 40663;
            // The mask keys stay members of the group with their ButtonData set, but they are
            // hidden from view.
            m_UpperLimitMask_Btn.Visible = false;
            m_LowerLimitMask_Btn.Visible = false;
        }

        /// <summary>
        /// Creates a one-of-N key through the factory, names it, chooses a simple or two-line
        /// toggle style from label2, and adds it to the panel. Every key made here shares the same
        /// Click handler, which calls Previous.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2)
        {
            IOneOfNSelectionSoftKeyInfo ret = null;

            // Get a factory instance
            ret = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(ret);

            ret.Name = name;
            if (label2 == null)
            {
                ret.ButtonStyle = ImmediateActionStyle.Simple;
                ret.LabelText1 = label;
            }
            else
            {
                ret.ButtonStyle = ImmediateActionStyle.TwoLineToggle;
                ret.LabelText1 = label;
                ret.LabelText2 = label2;
            }

            ret.Click = new EventHandler(delegate(object sender, EventArgs e)
                {
                    this.Previous();
                });

            Add(ret);
            return ret;
        }

        protected override void ConnectEvents()
        {
            // A missing entry or a wrong type leaves the field null, so no subscription is made
            // and the matching handler does nothing.
            this._maxHoldState = _dataDictionary["PVT_MaxHoldState"] as IBooleanParameter;
            if (_maxHoldState != null)
            {
                _maxHoldState.AfterValueChanged += OnMaxHoldState_ValueChanged;
            }
            this._minHoldState = _dataDictionary["PVT_MinHoldState"] as IBooleanParameter;
            if (_minHoldState != null)
            {
                _minHoldState.AfterValueChanged += OnMinHoldState_ValueChanged;
            }          
            this._selectedMarker = _dataDictionary["SelectedMarker"] as IIntParameter;
            if (_selectedMarker != null)
            {
                _selectedMarker.AfterValueChanged += OnSelectedMarkerValueChanged;
            }

            // The link-type and 70us RMS parameters are fetched and subscribed only for the LteAdv
            // view, matching where the RMS key exists.
            if (_pvtViewContainer is LteAdvPvTViewContainer)
            {
                this._linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
                _linkType.AfterValueChanged += LinkType_ValueChanged;

                this._rms70usTraceState = _dataDictionary["PVT_70usRMSTraceState"] as IBooleanParameter;
                if (_rms70usTraceState != null)
                {
                    _rms70usTraceState.AfterValueChanged += OnRms70usTraceState_ValueChanged;
                }
            }

            // Base wiring runs after this class's own subscriptions are in place.
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents. The null checks cover parameters that were never found, and
            // the container check covers the LteAdv-only subscriptions.
            if (_maxHoldState != null)
            {
                _maxHoldState.AfterValueChanged -= OnMaxHoldState_ValueChanged;
            }
            if (_minHoldState != null)
            {
                _minHoldState.AfterValueChanged -= OnMinHoldState_ValueChanged;
            }
            if (_selectedMarker != null)
            {
                _selectedMarker.AfterValueChanged -= OnSelectedMarkerValueChanged;
            }       
            if (_pvtViewContainer is LteAdvPvTViewContainer)
            {
                if (_linkType != null)
                {
                    _linkType.AfterValueChanged -= LinkType_ValueChanged;
                }

                if (_rms70usTraceState != null)
                {
                    _rms70usTraceState.AfterValueChanged -= OnRms70usTraceState_ValueChanged;
                }
            }
            base.DisconnectEvents();
        }

        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            if (_maxHoldState != null)
            {
                // The key is enabled exactly when the max-hold state is true.
                this.m_MaxHoldTraceButton.Enabled = this._maxHoldState.Value;
            }
        }
        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            if (_minHoldState != null)
            {
                this.m_MinHoldTraceButton.Enabled = this._minHoldState.Value;
            }
        }

        private void OnRms70usTraceState_ValueChanged(object sender, EventArgs e)
        {
            if (_rms70usTraceState != null)
            {
                this.m_70usRMSTraceButton.Enabled = this._rms70usTraceState.Value;
            }
        }

        private void OnSelectedMarkerValueChanged(object sender, EventArgs e)
        {
            // Rebinds the group to the newly selected marker's entry, so the highlighted key shows
            // that marker's trace choice.
            if (_markerTraceArray != null)
            {
                _keylist.BindParameter = _markerTraceArray[_markerDataHandler.GetSelectedMarker() - 1];
            }
        }

        private void LinkType_ValueChanged(object sender, EventArgs e)
        {
            // Only disables the key and never enables it again. When the link type is downlink,
            // the key's state is left to OnRms70usTraceState_ValueChanged.
            if (_linkType != null && (LteLinkType)_linkType.Value != LteLinkType.Downlink)
            {
                m_70usRMSTraceButton.Enabled = false;
            }
        }
    }
}
