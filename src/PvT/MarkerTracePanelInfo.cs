/*
 * Builds the soft-key panel where the user picks which trace the selected marker reads: the RF
 * envelope, max hold, min hold, upper mask or lower mask. The constructor takes the measurement
 * mode and marker handler from args and looks up the per-marker enum array. It then builds five
 * one-of-N keys, grouped into one list that is bound to the array element for the selected marker.
 * ConnectEvents subscribes to three boolean state parameters, which enable or disable the matching
 * keys, and to the selected-marker parameter, which rebinds the list; DisconnectEvents removes the
 * same handlers. The delegate stored in ActiveContext re-runs the three enable handlers.
 */
using Agilent.SA.Application;
using Agilent.SA.Dsp;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.PvT
{
    public class MarkerTracePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_AverageTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_MaxHoldTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_MinHoldTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_UpperLimitMask_Btn;
        private IOneOfNSelectionSoftKeyInfo m_LowerLimitMask_Btn;
        /// <summary>
        /// Picks which enum type fills ButtonData and which help context is used; when args is null
        /// it keeps its default value.
        /// </summary>
        private MeasMode _measMode;
        private IBooleanParameter _maxHoldState = null;
        private IBooleanParameter _minHoldState = null;
        private IBooleanParameter _limitMaskState = null;
        /// <summary>
        /// Holds one enum parameter per marker, indexed by marker number minus one.
        /// </summary>
        private IEnumParameterArray _markerTraceArray = null;
        private MarkerDataHandler _markerDataHandler = null;
        private IIntParameter _selectedMarker = null;

        /// <summary>
        /// Groups the five keys so that a single selection is tied to the one bound parameter.
        /// </summary>
        private OneOfNInfoList _keylist;

        public MarkerTracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] must be a MeasMode and args[1] a MarkerDataHandler, or the casts throw
            // InvalidCastException.
            if (args != null)
            {
                _measMode = (MeasMode)args[0];
                _markerDataHandler = (MarkerDataHandler)args[1];
            }
            // Must be looked up before AddKeys runs, because AddKeys binds the key list to an
            // element of this array.
            _markerTraceArray = data["MarkerTraceEnum"] as IEnumParameterArray;        
            AddKeys();
            // Passing null EventArgs is harmless because the three handlers never read e; each
            // only refreshes Enabled from its state parameter.
            this.ActiveContext = delegate(object sender, EventArgs e)
            {
                OnMaxHoldState_ValueChanged(this, null);
                OnMinHoldState_ValueChanged(this, null);
                OnLimitMaskState_ValueChanged(this, null);
            };
        }

        private void AddKeys()
        {
            this.Title = "Marker Trace";
            this.Name = "_markerTrace";

            // A null third argument makes these single-label enum keys.
            m_AverageTraceButton = AddOneOfN("m_AverageTraceButton", "RF Envelope", null);
            m_UpperLimitMask_Btn = AddOneOfN("m_UpperLimitMask_Btn", "Upper Mask", null);
            m_LowerLimitMask_Btn = AddOneOfN("m_LowerLimitMask_Btn", "Lower Mask", null);
            // The non-null third argument makes AddOneOfN give these keys the two-line boolean
            // style, with "RF Envelope" as the second label.
            m_MaxHoldTraceButton = AddOneOfN("m_MaxHoldTraceButton", "Max Hold", "RF Envelope");
            m_MinHoldTraceButton = AddOneOfN("m_MinHoldTraceButton", "Min Hold", "RF Envelope");

            _keylist = new OneOfNInfoList(new IOneOfNSelectionInfo[]{
                m_AverageTraceButton, 
                m_UpperLimitMask_Btn,
                m_LowerLimitMask_Btn,
                m_MaxHoldTraceButton,
                m_MinHoldTraceButton,
                });

            this.OneOfNInfoListCollection.Add(_keylist);

            if (_markerTraceArray != null)
            {
                // Marker numbers are 1-based, so selected marker 3 binds array element 2.
                _keylist.BindParameter = _markerTraceArray[_markerDataHandler.GetSelectedMarker() - 1];
            }

            // Each mode uses its own enum type for the key values, so the keys match the mode's
            // parameter; in any other mode ButtonData stays unset.
            switch (_measMode)
            {
                case MeasMode.WiMax:
                    m_AverageTraceButton.ButtonData = MarkerTraceType_WiMAX.RFEnvelope;
                    m_MaxHoldTraceButton.ButtonData = MarkerTraceType_WiMAX.MaxHold;
                    m_MinHoldTraceButton.ButtonData = MarkerTraceType_WiMAX.MinHold;
                    m_UpperLimitMask_Btn.ButtonData = MarkerTraceType_WiMAX.UpperMask;
                    m_LowerLimitMask_Btn.ButtonData = MarkerTraceType_WiMAX.LowerMask;
                    break;
                case MeasMode.GsmEdge:
                case MeasMode.GsmConnectedMeasurement:
                    m_AverageTraceButton.ButtonData = MarkerTraceType_GsmEdge.RFEnvelope;
                    m_MaxHoldTraceButton.ButtonData = MarkerTraceType_GsmEdge.MaxHold;
                    m_MinHoldTraceButton.ButtonData = MarkerTraceType_GsmEdge.MinHold;
                    m_UpperLimitMask_Btn.ButtonData = MarkerTraceType_GsmEdge.UpperMask;
                    m_LowerLimitMask_Btn.ButtonData = MarkerTraceType_GsmEdge.LowerMask;
                    break;
            }

            // All five keys and the panel share one help number per mode; other modes leave
            // HelpContext unchanged.
            switch (_measMode)
            {              
                case MeasMode.GsmConnectedMeasurement:
                    HelpContext = 15041;
                    m_AverageTraceButton.HelpContext = 15041;
                    m_UpperLimitMask_Btn.HelpContext = 15041;
                    m_LowerLimitMask_Btn.HelpContext = 15041;
                    m_MaxHoldTraceButton.HelpContext = 15041;
                    m_MinHoldTraceButton.HelpContext = 15041;
                    break;
                case MeasMode.GsmEdge:
                    HelpContext = 11541;
                    m_AverageTraceButton.HelpContext = 11541;
                    m_UpperLimitMask_Btn.HelpContext = 11541;
                    m_LowerLimitMask_Btn.HelpContext = 11541;
                    m_MaxHoldTraceButton.HelpContext = 11541;
                    m_MinHoldTraceButton.HelpContext = 11541;
                    break;

                case (MeasMode.WiMax):
                    HelpContext = 20754;
                    m_AverageTraceButton.HelpContext = 20754;
                    m_UpperLimitMask_Btn.HelpContext = 20754;
                    m_LowerLimitMask_Btn.HelpContext = 20754;
                    m_MaxHoldTraceButton.HelpContext = 20754;
                    m_MinHoldTraceButton.HelpContext = 20754;
                    break;
            }//switch
           
        }

        /// <summary>
        /// Creates a key, sets its name and labels, and adds it to the panel. A null label2 selects
        /// the F7_Enum style with one label; otherwise the key uses the F5_6_Boolean style with
        /// both labels.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2)
        {
            IOneOfNSelectionSoftKeyInfo EnumKey = null;
            EnumKey = SoftKeyInfoFactory.CreateInstance(EnumKey);
            EnumKey.Name = name;

            if (label2 == null)
            {
                EnumKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.F7_Enum;
                EnumKey.LabelText1 = label;
            }
            else
            {
                EnumKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.F5_6_Boolean;
                EnumKey.LabelText1 = label;
                EnumKey.LabelText2 = label2;
            }

            // After any key is clicked, the handler calls Previous.
            EnumKey.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };

            Add(EnumKey);
            return EnumKey;
        }

        /// <summary>
        /// Each lookup uses "as", so a missing parameter, or one of the wrong type, leaves its
        /// field null and attaches no handler. The fields keep the looked-up references so that
        /// DisconnectEvents detaches from the same instances. The base method is called last.
        /// </summary>
        protected override void ConnectEvents()
        {
            _maxHoldState = _dataDictionary["PVT_MaxHoldState"] as IBooleanParameter;
            if (_maxHoldState != null)
            {
                _maxHoldState.AfterValueChanged += OnMaxHoldState_ValueChanged;
            }
            _minHoldState = _dataDictionary["PVT_MinHoldState"] as IBooleanParameter;
            if (_minHoldState != null)
            {
                _minHoldState.AfterValueChanged += OnMinHoldState_ValueChanged;
            }
            _limitMaskState = _dataDictionary["PVT_LimitMaskState"] as IBooleanParameter;
            if (_limitMaskState != null)
            {
                _limitMaskState.AfterValueChanged += OnLimitMaskState_ValueChanged;
            }
            _selectedMarker = _dataDictionary["SelectedMarker"] as IIntParameter;
            if (_selectedMarker != null)
            {
                _selectedMarker.AfterValueChanged += OnSelectedMarkerValueChanged;
            }
            base.ConnectEvents();
        }

        /// <summary>
        /// Detaches only where the field is non-null, which matches what ConnectEvents attached.
        /// </summary>
        protected override void DisconnectEvents()
        {
            if (_maxHoldState != null)
            {
                _maxHoldState.AfterValueChanged -= OnMaxHoldState_ValueChanged;
            }
            if (_minHoldState != null)
            {
                _minHoldState.AfterValueChanged -= OnMinHoldState_ValueChanged;
            }
            if (_limitMaskState != null)
            {
                _limitMaskState.AfterValueChanged -= OnLimitMaskState_ValueChanged;
            }
            if (_selectedMarker != null)
            {
                _selectedMarker.AfterValueChanged -= OnSelectedMarkerValueChanged;
            }
            base.DisconnectEvents();
        }

        /// <summary>
        /// Enabled simply mirrors the boolean, so max hold off greys out the Max Hold key. With no
        /// parameter, for example before ConnectEvents has run, the key is left as it is.
        /// </summary>
        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            if (_maxHoldState != null)
            {
                m_MaxHoldTraceButton.Enabled = _maxHoldState.Value;
            }
        }

        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            if (_minHoldState != null)
            {
                m_MinHoldTraceButton.Enabled = _minHoldState.Value;
            }
        }

        /// <summary>
        /// One flag controls both mask keys together.
        /// </summary>
        private void OnLimitMaskState_ValueChanged(object sender, EventArgs e)
        {
            if (_limitMaskState != null)
            {
                m_UpperLimitMask_Btn.Enabled = _limitMaskState.Value;
                m_LowerLimitMask_Btn.Enabled = _limitMaskState.Value;
            }
        }

        /// <summary>
        /// Updates the Marker Trace softkey to display the value of the trace type selected.
        /// for the selected marker.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedMarkerValueChanged(object sender, EventArgs e)
        {
            // Reads the marker number from _markerDataHandler rather than from sender, and rebinds
            // the existing list instead of rebuilding the keys.
            if (_markerTraceArray != null)
            {
                _keylist.BindParameter = _markerTraceArray[_markerDataHandler.GetSelectedMarker() - 1];
            }
        }
    }
}
