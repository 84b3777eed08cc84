/*
 * Builds a soft-key menu of five one-of-N keys that choose the PvT region stored in the
 * "PvT_RegionSelection" enum parameter. Each key carries one PvTRegion value and a click handler
 * that writes that value to the parameter and returns to the previous menu. The same five keys
 * form a OneOfNInfoList bound to that parameter. When the parameter changes while events are
 * connected, or when the menu becomes active, the check mark moves to the matching key on the UI
 * thread.
 */
using System;
using System.Resources;
using System.Text;
using System.Reflection;
using Agilent.SA.Utils.Validation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PvT1xev;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System.Windows.Forms;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// Summary description for PVT_Meas_MeasSetup_MeasSetup_RegionLimits_Region_PanelInfo.
    /// </summary>
    public class PVT_Meas_MeasSetup_MeasSetup_RegionLimits_Region_PanelInfo : SoftPanelInfo
    {
        private MeasurementBase _theMeas;
        private ResourceManager _res;

        /// <summary>
        /// The region parameter that the click handlers write and the check marks reflect; it is
        /// fetched once in each constructor and kept for the life of the menu.
        /// </summary>
        private IEnumParameter _Region;

        private IOneOfNSelectionSoftKeyInfo _RegionAButton;
        private IOneOfNSelectionSoftKeyInfo _RegionBButton;
        private IOneOfNSelectionSoftKeyInfo _RegionCButton;
        private IOneOfNSelectionSoftKeyInfo _RegionDButton;
        private IOneOfNSelectionSoftKeyInfo _RegionEButton;

        public PVT_Meas_MeasSetup_MeasSetup_RegionLimits_Region_PanelInfo(IDataDictionary data) : base(data)
        {
            _theMeas = null;
            // Labels for the keys and the menu title come from this resource set in the executing
            // assembly; ResourceManager.GetString returns null for a key it cannot find.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                Assembly.GetExecutingAssembly());
            _Region = _dataDictionary.SafeGet<IEnumParameter>("PvT_RegionSelection");

            // This must run after _res and _Region are assigned, because it reads _res for every
            // label.
            InitializeSoftPanelInfo(data);
        }

        public PVT_Meas_MeasSetup_MeasSetup_RegionLimits_Region_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args must hold a MeasurementBase at index 0: an empty array throws
            // IndexOutOfRangeException and any other type throws InvalidCastException.
            _theMeas = (MeasurementBase)args[0];
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                Assembly.GetExecutingAssembly());
            _Region = _dataDictionary.SafeGet<IEnumParameter>("PvT_RegionSelection");

            InitializeSoftPanelInfo(data);
        }
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            // Each field is still null here; it is passed to the factory and then replaced with
            // the key the factory returns.
            _RegionAButton = SoftKeyInfoFactory.CreateInstance(_RegionAButton);
            _RegionBButton = SoftKeyInfoFactory.CreateInstance(_RegionBButton);
            _RegionCButton = SoftKeyInfoFactory.CreateInstance(_RegionCButton);
            _RegionDButton = SoftKeyInfoFactory.CreateInstance(_RegionDButton);
            _RegionEButton = SoftKeyInfoFactory.CreateInstance(_RegionEButton);
    		
			_RegionAButton.Name = _res.GetString("RegionA");
			_RegionAButton.SetMultilineLabels(_res.GetString("RegionA"));
			// This ButtonData value must match the case in Update_Region_Collection_SoftKeys and
			// the value written in On_RegionAButton_Clicked; the same rule holds for keys B to E.
			_RegionAButton.ButtonData = PvTRegion.PvT_Output;
			_RegionAButton.Click = On_RegionAButton_Clicked;
			_RegionAButton.HelpContext = 28742;
			// Positions 0 to 4 set the order of the five keys.
			_RegionAButton.Position = 0;


			_RegionBButton.Name = _res.GetString("RegionB");
			_RegionBButton.SetMultilineLabels(_res.GetString("RegionB"));
			_RegionBButton.ButtonData = PvTRegion.PvT_EpS;
			_RegionBButton.Click = On_RegionBButton_Clicked;
			_RegionBButton.HelpContext = 28742;
			_RegionBButton.Position = 1;


			_RegionCButton.Name = _res.GetString("RegionC");
			_RegionCButton.SetMultilineLabels(_res.GetString("RegionC"));
			_RegionCButton.ButtonData = PvTRegion.MccOut;
			_RegionCButton.Click = On_RegionCButton_Clicked;
			_RegionCButton.HelpContext = 28742;
			_RegionCButton.Position = 2;


			_RegionDButton.Name = _res.GetString("RegionD");
			_RegionDButton.SetMultilineLabels(_res.GetString("RegionD"));
			_RegionDButton.ButtonData = PvTRegion.PLT;
			_RegionDButton.Click = On_RegionDButton_Clicked;
			_RegionDButton.HelpContext = 28742;
			_RegionDButton.Position = 3;


			_RegionEButton.Name = _res.GetString("RegionE");
			_RegionEButton.SetMultilineLabels(_res.GetString("RegionE"));
			_RegionEButton.ButtonData = PvTRegion.MccTx;
			_RegionEButton.Click = On_RegionEButton_Clicked;
			_RegionEButton.HelpContext = 28742;
			_RegionEButton.Position = 4;


			Add(_RegionAButton);
			Add(_RegionBButton);
			Add(_RegionCButton);
			Add(_RegionDButton);
			Add(_RegionEButton);


			this.Name = _res.GetString("Region");
            this.Title = _res.GetString("Region");
            this.HelpContext = 28742;
            // A value changed while events were disconnected is picked up here, because activation
            // runs the same refresh as a change event.
            this.ActiveContext = OnActiveContext;

            OneOfNInfoList controlList = new OneOfNInfoList();
			controlList.Add(_RegionAButton);
			controlList.Add(_RegionBButton);
			controlList.Add(_RegionCButton);
			controlList.Add(_RegionDButton);
			controlList.Add(_RegionEButton);

            // If the entry is not an IParameter, the "as" cast leaves the list unbound (null) and
            // throws no exception.
            controlList.BindParameter = data["PvT_RegionSelection"] as IParameter;
            OneOfNInfoListCollection.Add(controlList);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The subscription lasts only between ConnectEvents and the matching DisconnectEvents
            // below.
            _Region.AfterValueChanged += On_Region_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _Region.AfterValueChanged -= On_Region_ValueChanged;
        }

        private delegate void Region_ValueChanged_Delegate();
        private void On_Region_ValueChanged(object sender, EventArgs e)
		{
			// The refresh is queued onto ParentControl's thread and runs later, so _Region.Value
			// is read when the lambda runs, not when the event fires.
			ControlsHelper.SafeBeginInvoke( ParentControl,
            () =>
            {
				Update_Region_Collection_SoftKeys((PvTRegion)_Region.Value);
            });
		}

        private void OnActiveContext(object sender, EventArgs e)
        {
            this.On_Region_ValueChanged(null, EventArgs.Empty);
        }

        //Update button visuals
        private void Update_Region_Collection_SoftKeys(PvTRegion val)
        {
            // All five keys are cleared first so that at most one stays checked. For example,
            // MccOut checks only key C, and a value outside the five cases leaves no key checked.
            _RegionAButton.KeyState = SoftKeyStates.None;
			_RegionBButton.KeyState = SoftKeyStates.None;
			_RegionCButton.KeyState = SoftKeyStates.None;
			_RegionDButton.KeyState = SoftKeyStates.None;
			_RegionEButton.KeyState = SoftKeyStates.None;
			
            switch(val)
            {
                case PvTRegion.PvT_Output:    _RegionAButton.KeyState = SoftKeyStates.Check; break;
                case PvTRegion.PvT_EpS:    _RegionBButton.KeyState = SoftKeyStates.Check; break;
                case PvTRegion.MccOut:    _RegionCButton.KeyState = SoftKeyStates.Check; break;
                case PvTRegion.PLT:    _RegionDButton.KeyState = SoftKeyStates.Check; break;
                case PvTRegion.MccTx:    _RegionEButton.KeyState = SoftKeyStates.Check; break;
            }
        }

        #region Key On_Click handlers

		private void On_RegionAButton_Clicked(object sender, EventArgs e)
		{
			// The handler writes the new region before it leaves the menu with Previous(); the
			// other four handlers use the same order.
			_Region.Value = PvTRegion.PvT_Output;
			Previous();
		}

		private void On_RegionBButton_Clicked(object sender, EventArgs e)
		{
			_Region.Value = PvTRegion.PvT_EpS;
			Previous();
		}

		private void On_RegionCButton_Clicked(object sender, EventArgs e)
		{
			_Region.Value = PvTRegion.MccOut;
			Previous();
		}

		private void On_RegionDButton_Clicked(object sender, EventArgs e)
		{
			_Region.Value = PvTRegion.PLT;
			Previous();
		}

		private void On_RegionEButton_Clicked(object sender, EventArgs e)
		{
			_Region.Value = PvTRegion.MccTx;
			Previous();
		}
    	#endregion

    }
}
