/*
 * Builds a soft-key menu of three one-of-N keys that choose the PvT time reference. The time
 * reference is not one parameter but one element of the "PvT_TimeRefArray" enum-parameter array,
 * chosen by the current "PvT_RadioDevice" value. For that reason, each click handler and the
 * change handler fetch the element again before they write or read it. A click writes its
 * TimeRefType and returns with Previous(). A value change or menu activation moves the check mark
 * on the UI thread.
 */
using System;
using System.Resources;
using System.Text;
using System.Reflection;
using Agilent.SA.Utils.Validation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC.PvT1xev;
using System.Windows.Forms;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// Summary description for PVT_Meas_MeasSetup_MeasSetup_TimeReference_PanelInfo.
    /// </summary>
    public class PVT_Meas_MeasSetup_MeasSetup_TimeReference_PanelInfo : SoftPanelInfo
    {
        private MeasurementBase _theMeas;
        private ResourceManager _res;

        /// <summary>
        /// Its enum value, cast to int, picks which element of the time-reference array is in use.
        /// </summary>
        private IEnumParameter _radioDevice;
        /// <summary>
        /// This cached element can belong to an earlier radio-device value, so the handlers below
        /// replace it before they use it.
        /// </summary>
        private IEnumParameter _TimeReference;

        private IOneOfNSelectionSoftKeyInfo _BurstRisingButton;
        private IOneOfNSelectionSoftKeyInfo _BurstCenterButton;
        private IOneOfNSelectionSoftKeyInfo _TriggerButton;

        public PVT_Meas_MeasSetup_MeasSetup_TimeReference_PanelInfo(IDataDictionary data) : base(data)
        {
            _theMeas = null;
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                Assembly.GetExecutingAssembly());
            _radioDevice = _dataDictionary.SafeGet<IEnumParameter>("PvT_RadioDevice");
            // _radioDevice must be fetched before this line, because its value is the array index.
            // For example, a radio-device value whose integer is 1 selects element [1].
            _TimeReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int) _radioDevice.Value];

            InitializeSoftPanelInfo(data);
        }

        public PVT_Meas_MeasSetup_MeasSetup_TimeReference_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _theMeas = (MeasurementBase)args[0];
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                Assembly.GetExecutingAssembly());
            _radioDevice = _dataDictionary.SafeGet<IEnumParameter>("PvT_RadioDevice");
            _TimeReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int) _radioDevice.Value];
            
            InitializeSoftPanelInfo(data);
        }
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            _BurstRisingButton = SoftKeyInfoFactory.CreateInstance(_BurstRisingButton);
            _BurstCenterButton = SoftKeyInfoFactory.CreateInstance(_BurstCenterButton);
            _TriggerButton = SoftKeyInfoFactory.CreateInstance(_TriggerButton);
    		
			_BurstRisingButton.Name = _res.GetString("BurstRising");
			_BurstRisingButton.SetMultilineLabels(_res.GetString("BurstRising"));
			_BurstRisingButton.ButtonData = TimeRefType.BurstRising;
			_BurstRisingButton.Click = On_BurstRisingButton_Clicked;
			_BurstRisingButton.HelpContext = 28758;
			_BurstRisingButton.Position = 0;


			_BurstCenterButton.Name = _res.GetString("BurstCenter");
			_BurstCenterButton.SetMultilineLabels(_res.GetString("BurstCenter"));
			_BurstCenterButton.ButtonData = TimeRefType.BurstCenter;
			_BurstCenterButton.Click = On_BurstCenterButton_Clicked;
			_BurstCenterButton.HelpContext = 28758;
			_BurstCenterButton.Position = 1;


			// Unlike the other two keys, the Trigger label comes from the shared ResourceCatalog
			// rather than from _res.
			_TriggerButton.Name = ResourceCatalog.SoftpanelResources.Trigger;
			_TriggerButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Trigger);
			_TriggerButton.ButtonData = TimeRefType.Trigger;
			_TriggerButton.Click = On_TriggerButton_Clicked;
			_TriggerButton.HelpContext = 28758;
			_TriggerButton.Position = 2;


			Add(_BurstRisingButton);
			Add(_BurstCenterButton);
			Add(_TriggerButton);


			this.Name = _res.GetString("TimeRef");
            this.Title = _res.GetString("TimeRef");
            this.HelpContext = 28758;
            this.ActiveContext = OnActiveContext;

            OneOfNInfoList controlList = new OneOfNInfoList();
			controlList.Add(_BurstRisingButton);
			controlList.Add(_BurstCenterButton);
			controlList.Add(_TriggerButton);

            // The key list is bound to the whole array entry, not to the single element held in
            // _TimeReference.
            controlList.BindParameter = data["PvT_TimeRefArray"] as IParameter;
            OneOfNInfoListCollection.Add(controlList);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The handler is attached to the element that _TimeReference holds when ConnectEvents
            // runs.
            _TimeReference.AfterValueChanged += On_TimeReference_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // The handler is removed from whichever element _TimeReference holds when this runs,
            // and the handlers below may have reassigned that field.
            _TimeReference.AfterValueChanged -= On_TimeReference_ValueChanged;
        }

        private void On_TimeReference_ValueChanged(object sender, EventArgs e)
		{
            // The element is fetched again so that the check mark follows the element for the
            // current radio device.
            _TimeReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int)_radioDevice.Value];
			
            ControlsHelper.SafeBeginInvoke( ParentControl,
            () =>
            {
                // The lambda runs later on ParentControl's thread and reads _TimeReference at that
                // point.
                Update_TimeReference_Collection_SoftKeys((TimeRefType)_TimeReference.Value);
            });
		}

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Activation calls the change handler with a null sender, so the menu shows the
            // current value even if it changed while events were disconnected.
            this.On_TimeReference_ValueChanged(null, EventArgs.Empty);
        }

        //Update button visuals
        private void Update_TimeReference_Collection_SoftKeys(TimeRefType val)
        {
            // All three keys are cleared first. The switch then checks exactly one key, or none
            // when the value is not one of the three cases.
            _BurstRisingButton.KeyState = SoftKeyStates.None;
			_BurstCenterButton.KeyState = SoftKeyStates.None;
			_TriggerButton.KeyState = SoftKeyStates.None;
			
            switch(val)
            {
                case TimeRefType.BurstRising:    _BurstRisingButton.KeyState = SoftKeyStates.Check; break;
                case TimeRefType.BurstCenter:    _BurstCenterButton.KeyState = SoftKeyStates.Check; break;
                case TimeRefType.Trigger:    _TriggerButton.KeyState = SoftKeyStates.Check; break;
            }
        }

        #region Key On_Click handlers

		private void On_BurstRisingButton_Clicked(object sender, EventArgs e)
		{
			// The element is fetched again before the write, so the choice goes to the element for
			// the radio device that is current now.
			_TimeReference= _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int)_radioDevice.Value];
            _TimeReference.Value = TimeRefType.BurstRising;
			// The menu returns only after the write is done; the other two handlers follow the
			// same order.
			Previous();
		}

		private void On_BurstCenterButton_Clicked(object sender, EventArgs e)
		{
			_TimeReference= _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int)_radioDevice.Value];
            _TimeReference.Value = TimeRefType.BurstCenter;
			Previous();
		}

		private void On_TriggerButton_Clicked(object sender, EventArgs e)
		{
			_TimeReference= _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(int)_radioDevice.Value];
			_TimeReference.Value = TimeRefType.Trigger;
			Previous();
		}
    	#endregion

    }
}
