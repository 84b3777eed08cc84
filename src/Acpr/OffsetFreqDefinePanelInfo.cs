/*
 * Builds a soft panel of four mutually exclusive keys, each carrying one OffsetFreqDefineType
 * value, and groups them into a single OneOfNInfoList. The constructor takes the measurement from
 * its first argument, creates and configures the keys, then registers the group with the base
 * panel. When events are connected, the panel listens to the "Radio Device" parameter and binds
 * the group to element 0 or 1 of the "AcpOffsetFreqDefineArray" parameter, based on the
 * measurement mode and the device. The same four keys therefore edit either the base-station or
 * the mobile-station definition.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Types.Design;

namespace Agilent.SA.Measurements.Acpr {
	public class OffsetFreqDefinePanelInfo : SoftPanelInfo
	{
        #region Member variables

        /// <summary>
        /// The four selection keys. InitializePanel replaces each null field with an instance from
        /// SoftKeyInfoFactory, and the public properties below return those instances.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _center;
        protected IOneOfNSelectionSoftKeyInfo _closerEdge;
        protected IOneOfNSelectionSoftKeyInfo _carrierEdgeToCenter;
        protected IOneOfNSelectionSoftKeyInfo  _carrierEdgeToEdge;

	    /// <summary>
	    /// Measurement whose MeasurementMode decides the binding in UpdatePanel. It stays null if
	    /// the first constructor argument is missing or is not an AcprMeasurement.
	    /// </summary>
	    private AcprMeasurement _acpMeas;
	    /// <summary>
	    /// Group that makes the four keys one choice. Its BindParameter is the value that
	    /// SetupPanelWithBS and SetupPanelWithMS swap.
	    /// </summary>
	    private OneOfNInfoList _selections;
	
        #endregion //Member variables

        #region Constructor, Initialization

        public OffsetFreqDefinePanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs) {
		     // Only the first constructor argument is read, and any further arguments are ignored.
		     if ( constructorArgs!=null && constructorArgs.Length>0 )
                    _acpMeas = constructorArgs[0] as AcprMeasurement;

            // Must run before the group is built, because the group captures the key references as
            // they are now and would otherwise hold nulls. Since this call is virtual, an override
            // runs before a derived class's constructor body.
            InitializePanel();

            //Create the group to bind to the _selection parameter.
            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                                    _center,
                                    _closerEdge,
                                    _carrierEdgeToCenter,
                                    _carrierEdgeToEdge
                                    });

		    // No parameter is bound to the group yet. UpdatePanel sets BindParameter once events
		    // are connected.
		    base.OneOfNInfoListCollection.Add(_selections);
        }

	    protected virtual void InitializePanel() {
	        _center = SoftKeyInfoFactory.CreateInstance(_center);
            _closerEdge = SoftKeyInfoFactory.CreateInstance(_closerEdge);
            _carrierEdgeToCenter = SoftKeyInfoFactory.CreateInstance(_carrierEdgeToCenter);
            _carrierEdgeToEdge = SoftKeyInfoFactory.CreateInstance(_carrierEdgeToEdge);

            _center.Name = "_carrierCenter";
            // ButtonData is the OffsetFreqDefineType value this key writes into the bound
            // parameter. The other three keys follow the same pattern with their own value and
            // label.
            _center.ButtonData = OffsetFreqDefineType.TableCenterToMeasBWCenter;
            _center.ButtonStyle = ImmediateActionStyle.MeasImmediate;
            _center.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CarrierCenterToMeasBWCenter);
            _center.BranchContext = ReturnToPrevious;
            _center.Enabled = true;
            _center.KeyState = SoftKeyStates.Normal;
            Add(_center);

            _closerEdge.Name = "_closerEdge";
            _closerEdge.ButtonData = OffsetFreqDefineType.TableCenterToMeasBWEdge;
            _closerEdge.ButtonStyle = ImmediateActionStyle.MeasImmediate;
            _closerEdge.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CarrierCenterToMeasBWEdge);
            _closerEdge.BranchContext = ReturnToPrevious;
            _closerEdge.Enabled = true;
            _closerEdge.KeyState = SoftKeyStates.Normal;
            Add(_closerEdge);

	        _carrierEdgeToCenter.Name = "_carrierEdgeToCenter";
	        _carrierEdgeToCenter.ButtonData = OffsetFreqDefineType.TableEdgeToMeasBWCenter;
	        _carrierEdgeToCenter.ButtonStyle = ImmediateActionStyle.MeasImmediate;
	        _carrierEdgeToCenter.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CarrierEdgeToMeasBWCenter);
	        _carrierEdgeToCenter.BranchContext = ReturnToPrevious;
	        _carrierEdgeToCenter.Enabled = true;
	        _carrierEdgeToCenter.KeyState = SoftKeyStates.Normal;
	        Add(_carrierEdgeToCenter);

	        _carrierEdgeToEdge.Name = "carrierEdgeToEdge";
	        _carrierEdgeToEdge.ButtonData = OffsetFreqDefineType.TableEdgeToMeasBWEdge;
	        _carrierEdgeToEdge.ButtonStyle = ImmediateActionStyle.MeasImmediate;
	        _carrierEdgeToEdge.SetMultilineLabels(ResourceCatalog.SoftpanelResources.CarrierEdgeToMeasBWEdge);
	        _carrierEdgeToEdge.BranchContext = ReturnToPrevious;
	        _carrierEdgeToEdge.Enabled = true;
	        _carrierEdgeToEdge.KeyState = SoftKeyStates.Normal;
	        Add(_carrierEdgeToEdge);

	        this.Title = ResourceCatalog.SoftpanelResources.OffsetDefineTitle;
	        this.Name = "OffsetDefine";
	        this.HelpContext = (int)AcpHelp.OffsetDefine;

	    }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // If the entry is not an IEnumParameter<RadioDevice>, no handler is attached, and the
            // panel is bound only by the direct call below.
            var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
                radioDevice.AfterValueChanged += this.UpdatePanel;

            // Binds the group immediately, so the keys reflect the current device without waiting
            // for a change event.
            this.UpdatePanel(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Looks up the same parameter again so that the handler attached in ConnectEvents is
            // removed and a disconnected panel stops reacting to device changes.
            var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
                radioDevice.AfterValueChanged -= this.UpdatePanel;
        }

	    private void UpdatePanel(object sender, EventArgs e)
	    {
            // The binding work is handed to ControlsHelper.SafeBeginInvoke with ParentControl
            // instead of running inline in the event handler.
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                // Requires _acpMeas to be set, which means an AcprMeasurement must have been
                // passed as the first constructor argument.
                var measMode = _acpMeas.MeasurementMode;
                switch (measMode)
                {
                    // These modes always use the base-station element, whatever the radio device.
                    case MeasMode.SpeAcp:
                    case MeasMode.SpeMask:
                    case MeasMode.SpeCcdf:
                    case MeasMode.SpeObw:
                        SetupPanelWithBS();
                        break;
                    case MeasMode.WAcp:
                    case MeasMode.WMask:
                    case MeasMode.LteAcp:
                    case MeasMode.LteMask:
                    case MeasMode.D5GNRACLRMs:
                    case MeasMode.D5GNRObwMs:
                    case MeasMode.MsrAcp:
                    case MeasMode.MsrMask:
                    case MeasMode.MsrCcdf:
                    case MeasMode.MsrObw:
                        // For these modes the device decides: BTS binds element 0 and MS binds
                        // element 1. Any other device value, a missing parameter, or a mode
                        // outside both case groups leaves the current binding unchanged.
                        var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                        if (radioDevice != null)
                        {
                            switch (radioDevice.Value)
                            {
                                case RadioDevice.BTS:
                                    SetupPanelWithBS();
                                    break;
                                case RadioDevice.MS:
                                    SetupPanelWithMS();
                                    break;
                            }
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Binds the group to element 0 of the offset-define array, so picking a key writes its
        /// ButtonData into that element. Does nothing if the array entry is absent or has another
        /// type.
        /// </summary>
        private void SetupPanelWithBS()
        {
            // Index 0: Define for BS
            var offsetFreqDefineArray = _dataDictionary["AcpOffsetFreqDefineArray"] as IEnumParameterArray;
            if (offsetFreqDefineArray != null)
                _selections.BindParameter = offsetFreqDefineArray[0];
        }

        /// <summary>
        /// Same as SetupPanelWithBS but for element 1, so the four keys edit a separate setting
        /// while the device is MS.
        /// </summary>
        private void SetupPanelWithMS()
        {
            // Index 1: Define for MS
            var offsetFreqDefineArray = _dataDictionary["AcpOffsetFreqDefineArray"] as IEnumParameterArray;
            if (offsetFreqDefineArray != null)
                _selections.BindParameter = offsetFreqDefineArray[1];
        }

        #endregion //Constructor, Initialization

        #region Public properties

        /// <summary>
        /// Read-only access to the four keys. They are assigned during construction, so these
        /// properties return the instances configured in InitializePanel.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo CenterKeyIndo { get { return _center; } }

        public IOneOfNSelectionSoftKeyInfo CloserEdgeKeyInfo { get { return _closerEdge; } }

        public IOneOfNSelectionSoftKeyInfo CarrierEdgeToCenterKeyInfo { get { return _carrierEdgeToCenter; } }

        public IOneOfNSelectionSoftKeyInfo CarrierEdgeToEdgeKeyInfo { get { return _carrierEdgeToEdge; } }

        #endregion // Public properties

	}
}
