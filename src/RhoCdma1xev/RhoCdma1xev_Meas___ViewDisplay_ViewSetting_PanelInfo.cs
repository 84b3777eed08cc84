/*
 * Builds the view-setting soft-key menu. It holds one branch key to the vector/constellation
 * sub-panel, two numeric keys bound to chip-offset and I/Q-chips parameters, and four on/off
 * rotary keys. Apart from the branch key, every key is tied to its parameter through a
 * data-dictionary binding set in InitializeSoftPanelInfo, so the class has no click handlers. The
 * branch key's readback follows the IQ Polar Vec Constln parameter: changes made while events are
 * connected are posted to the UI thread, and the ActiveContext callback forces a refresh.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Plot;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentationCommon;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    public class RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo : SoftPanelInfo
    {
		#region Private Members
        /// <summary>
        /// Null after the one-argument constructor; it is passed on in the vector/constellation
        /// branch key's activation info.
        /// </summary>
        private MeasurementBase _theMeas;
		private System.Resources.ResourceManager _res;
		private IOneOfNBranchSoftKeyInfo _IQPolarVecConstlnButton;
		private IActiveFunctionSoftKeyInfo _ChipOffsetButton;
		private IActiveFunctionSoftKeyInfo _IQChipsButton;
		private IRotarySoftKeyInfo _Rot45degreeButton;
		private IRotarySoftKeyInfo _InterpolationButton;
		private IRotarySoftKeyInfo _FullVectorButton;
		private IRotarySoftKeyInfo _ChipDescramblingButton;

		/// <summary>
		/// Read only for the branch key's readback; this panel never writes it.
		/// </summary>
		private IEnumParameter _IQPolarVecConstln;
		#endregion

		#region Constructor
        /// <summary>
        /// Calls the base with the data dictionary alone and leaves _theMeas null.
        /// </summary>
        public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data)
            : base(data)
        {
			_theMeas = null;
			_res = new System.Resources.ResourceManager(
				"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());
			_IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
			InitializeSoftPanelInfo(data);
        }

        public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data, object[] args)
            : base(data,args)
        {
			// Here the measurement is args[0], whereas the view-display panel takes it from
			// args[1]. This matches that panel's polar-graph and quad-view branch keys, which pass
			// only the measurement.
			_theMeas = (MeasurementBase)args[0];
			_res = new System.Resources.ResourceManager(
				"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());
			// Must be fetched before ConnectEvents subscribes to it and before OnActiveContext
			// reads it.
			_IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
			InitializeSoftPanelInfo(data);
		}
		#endregion

		#region Private Methods
		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			// Each field is null when passed in and is replaced by the factory's result before any
			// property is set.
			_IQPolarVecConstlnButton					= SoftKeyInfoFactory.CreateInstance(_IQPolarVecConstlnButton);
			_ChipOffsetButton					= SoftKeyInfoFactory.CreateInstance(_ChipOffsetButton);
			_IQChipsButton					= SoftKeyInfoFactory.CreateInstance(_IQChipsButton);
			_Rot45degreeButton					= SoftKeyInfoFactory.CreateInstance(_Rot45degreeButton);
			_InterpolationButton					= SoftKeyInfoFactory.CreateInstance(_InterpolationButton);
			_FullVectorButton					= SoftKeyInfoFactory.CreateInstance(_FullVectorButton);
			_ChipDescramblingButton					= SoftKeyInfoFactory.CreateInstance(_ChipDescramblingButton);

			_IQPolarVecConstlnButton.SetMultilineLabels(_res.GetString("IQPolarVecConstln")); 
			_IQPolarVecConstlnButton.BranchContext = 
				new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo), _theMeas);
			_IQPolarVecConstlnButton.Position = 0;
			_IQPolarVecConstlnButton.HelpContext = 28293;

			_ChipOffsetButton.SetMultilineLabels(_res.GetString("ChipOffset"));
			// Active-function keys bind numeric parameters, while the rotary keys below bind
			// on/off parameters.
			_ChipOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Disp_Chip Offset"); 
			_ChipOffsetButton.Position = 1;
			_ChipOffsetButton.HelpContext = 28294;

			_IQChipsButton.SetMultilineLabels(_res.GetString("IQChips"));
			_IQChipsButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Disp_IQ Chips"); 
			_IQChipsButton.Position = 2;
			_IQChipsButton.HelpContext = 28295;

			_Rot45degreeButton.SetMultilineLabels(_res.GetString("Rot45degree"));
			_Rot45degreeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree"); 
			_Rot45degreeButton.Position = 3;
			_Rot45degreeButton.HelpContext = 28296;

			_FullVectorButton.SetMultilineLabels(_res.GetString("FullVector"));
			_FullVectorButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector"); 
			_FullVectorButton.Position = 4;
			_FullVectorButton.HelpContext = 28297;

			_InterpolationButton.SetMultilineLabels(_res.GetString("Interpolation"));
			_InterpolationButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation"); 
			_InterpolationButton.Position = 5;
			_InterpolationButton.HelpContext = 28298;

			_ChipDescramblingButton.SetMultilineLabels(_res.GetString("ChipDescrambling"));
			_ChipDescramblingButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Chip Descrambling"); 
			_ChipDescramblingButton.Position = 6;
			_ChipDescramblingButton.HelpContext = 28299;

			// Add order decides the key sequence: Interpolation is added before Full Vector,
			// although their Position values are 5 and 4.
			Add(_IQPolarVecConstlnButton);
			Add(_ChipOffsetButton);
			Add(_IQChipsButton);
			Add(_Rot45degreeButton);
			Add(_InterpolationButton);
			Add(_FullVectorButton);
			Add(_ChipDescramblingButton);

			// The name and title come from this panel's own resource file, not from
			// SoftpanelResources.
			Name = _res.GetString("ViewSetting");
			Title = _res.GetString("ViewSetting");
			ActiveContext = OnActiveContext;
         }

        /// <summary>
        /// Subscribes after the base call and must be mirrored by DisconnectEvents, which removes
        /// an equal delegate.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _IQPolarVecConstln.AfterValueChanged += new EventHandler(On_IQPolarVecConstln_ValueChanged);
     }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _IQPolarVecConstln.AfterValueChanged -= new EventHandler(On_IQPolarVecConstln_ValueChanged);
        }

		/// <summary>
		/// The value is read inside the posted lambda, so the readback uses whatever the parameter
		/// holds when the UI thread runs it.
		/// </summary>
		void On_IQPolarVecConstln_ValueChanged(object sender, EventArgs e)
        {
            ParentControl.SafeBeginInvoke(
                () =>
                {
					Do_IQPolarVecConstln_ValueChanged(
						(Enum_RhoCdma1xev_Disp_IQPolarVecConstln)_IQPolarVecConstln.Value);
                });
        }
		private void Do_IQPolarVecConstln_ValueChanged(Enum_RhoCdma1xev_Disp_IQPolarVecConstln val)
        {
			switch (val)
            {
				// The default case falls through to VecConstln, so any value not listed reads back
				// as the VecConstln label.
				default:
				case Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln:
					_IQPolarVecConstlnButton.Readback1 = _res.GetString("VecConstln");
					break;
				case Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Constellation:
					_IQPolarVecConstlnButton.Readback1 = _res.GetString("Constellation");
					break;
				case Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector:
					_IQPolarVecConstlnButton.Readback1 = _res.GetString("Vector");
					break;
			}
		}
		/// <summary>
		/// Calls the handler directly with a null sender, so the readback reflects changes made
		/// while events were disconnected.
		/// </summary>
		void OnActiveContext(object sender, EventArgs e)
        {
			On_IQPolarVecConstln_ValueChanged(null, EventArgs.Empty);
		}
		#endregion
	}
}
