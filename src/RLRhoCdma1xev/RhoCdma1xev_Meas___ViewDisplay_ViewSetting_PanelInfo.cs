/*
 * Builds the I/Q polar graph view settings panel of six keys. It has a branch key to the
 * vector/constellation sub-panel, numeric active-function keys for chip offset and I/Q chips, and
 * rotary on/off keys for 45 degree rotation, interpolation and full vector. While its events are
 * connected, the panel listens to the vector/constellation parameter and, on a change or on
 * activation, queues an update of that branch key's readback. The measurement is expected at
 * args[0] and is forwarded to the sub-panel.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	public class RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo : SoftPanelInfo
	{
		#region Private fields
		/// <summary>
		/// Null with the one-argument constructor, yet still passed on into the sub-panel
		/// activation info.
		/// </summary>
		private MeasurementBase _theMeas=null;
		private ResourceManager _res;
		private IEnumParameter _IQPolarVecConstln;
		private IOneOfNBranchSoftKeyInfo _IQPolarVecConstlnButton;
		private IActiveFunctionSoftKeyInfo _ChipOffsetButton;
		private IActiveFunctionSoftKeyInfo _IQChipsButton;
		private IRotarySoftKeyInfo _Rot45degreeButton;
		private IRotarySoftKeyInfo _InterpolationButton;
		private IRotarySoftKeyInfo _FullVectorButton;
		#endregion // Private fields

		#region Construction
		public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data)
			: base(data)
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			// Must be fetched before InitializeSoftPanelInfo and before the events connect,
			// because ConnectEvents subscribes to it directly.
			_IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
			InitializeSoftPanelInfo();
		}

		public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The cast throws if args is empty or its first element is not a MeasurementBase.
			_theMeas = (MeasurementBase)args[0];
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			_IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
			InitializeSoftPanelInfo();
		}

		private void InitializeSoftPanelInfo()
		{
			// Each field is still null when passed in; the factory supplies the key object that
			// the following lines configure.
			_IQPolarVecConstlnButton = SoftKeyInfoFactory.CreateInstance(_IQPolarVecConstlnButton);
			_ChipOffsetButton = SoftKeyInfoFactory.CreateInstance(_ChipOffsetButton);
			_IQChipsButton = SoftKeyInfoFactory.CreateInstance(_IQChipsButton);
			_Rot45degreeButton = SoftKeyInfoFactory.CreateInstance(_Rot45degreeButton);
			_InterpolationButton = SoftKeyInfoFactory.CreateInstance(_InterpolationButton);
			_FullVectorButton = SoftKeyInfoFactory.CreateInstance(_FullVectorButton);

			_IQPolarVecConstlnButton.SetMultilineLabels(_res.GetString("IQPolarVecConstln"));
			// The sub-panel receives the measurement as its only argument.
			_IQPolarVecConstlnButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo), _theMeas);
			_IQPolarVecConstlnButton.Position = 0;
			_IQPolarVecConstlnButton.HelpContext = 28592;

			_ChipOffsetButton.SetMultilineLabels(_res.GetString("ChipOffset"));
			// The active-function keys take numeric parameters, while the rotary keys below take
			// on/off parameters through SelectedEnumParameter.
			_ChipOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Disp_Chip Offset");
			_ChipOffsetButton.Position = 1;
			_ChipOffsetButton.HelpContext = 28593;

			_IQChipsButton.SetMultilineLabels(_res.GetString("IQChips"));
			_IQChipsButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Disp_IQ Chips");
			_IQChipsButton.Position = 2;
			_IQChipsButton.HelpContext = 28594;

			_Rot45degreeButton.SetMultilineLabels(_res.GetString("Rot45degree"));
			_Rot45degreeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
			_Rot45degreeButton.Position = 3;
			_Rot45degreeButton.HelpContext = 28595;

			// Full Vector takes position 4 and Interpolation takes 5, even though Interpolation is
			// added to the panel first.
			_FullVectorButton.SetMultilineLabels(_res.GetString("FullVector"));
			_FullVectorButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
			_FullVectorButton.Position = 4;
			_FullVectorButton.HelpContext = 28597;

			_InterpolationButton.SetMultilineLabels(_res.GetString("Interpolation"));
			_InterpolationButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
			_InterpolationButton.Position = 5;
			_InterpolationButton.HelpContext = 28596;

			Add(_IQPolarVecConstlnButton);
			Add(_ChipOffsetButton);
			Add(_IQChipsButton);
			Add(_Rot45degreeButton);
			Add(_InterpolationButton);
			Add(_FullVectorButton);

			Name = _res.GetString("ViewSetting");
			Title = _res.GetString("ViewSetting");
			// Activation runs the same update path, so the readback is set even when the parameter
			// has not changed.
			ActiveContext = OnActiveContext;
		}

        #endregion //Construction

        #region Events

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Must stay paired with the removal in DisconnectEvents; otherwise a reconnected panel
            // would handle each change more than once.
            _IQPolarVecConstln.AfterValueChanged += On_IQPolarVecConstln_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _IQPolarVecConstln.AfterValueChanged -= On_IQPolarVecConstln_ValueChanged;
        }

        private void On_IQPolarVecConstln_ValueChanged(object sender, EventArgs e)
        {
            // The value is read and cast when the queued delegate runs, not when the event fires,
            // so after several quick changes the latest value is shown.
            ParentControl.SafeBeginInvoke(delegate
            {
                Do_IQPolarVecConstln_ValueChanged((Enum_RhoCdma1xev_Disp_IQPolarVecConstln)_IQPolarVecConstln.Value);
            });
        }

        private void Do_IQPolarVecConstln_ValueChanged(Enum_RhoCdma1xev_Disp_IQPolarVecConstln val)
        {
            // VecConstln maps to the combined vector-and-constellation label, Vector to its own
            // label, and every other value falls back to the constellation label.
            if (val == Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln)
                _IQPolarVecConstlnButton.SetMultilineReadback(_res.GetString("VecConstln"));
            else if (val == Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector)
                _IQPolarVecConstlnButton.SetMultilineReadback(_res.GetString("Vector"));
            else
            {
                _IQPolarVecConstlnButton.SetMultilineReadback(_res.GetString("Constellation"));
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // A null sender is fine because the handler ignores both arguments.
            On_IQPolarVecConstln_ValueChanged(null, EventArgs.Empty);
        }
		#endregion //Event Handling
	}
}
