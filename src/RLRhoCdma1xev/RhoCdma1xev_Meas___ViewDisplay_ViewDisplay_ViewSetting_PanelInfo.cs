/*
 * Builds the code domain view settings panel: a key that branches to the code order sub-panel,
 * plus rotary keys bound to the consolidated marker and I/Q combined power bar on/off parameters.
 * While its events are connected, the panel listens to the code order parameter. On a change, or
 * when the panel is activated, it queues an update that sets the code order readback and enables
 * the consolidated marker key only for Hadamard order. The measurement is expected at args[0].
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
	public class RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo : SoftPanelInfo
	{
		#region Private fields
		private MeasurementBase _theMeas=null;
        private IEnumParameter _CodeOrder;
		private ResourceManager _res;
		private IOneOfNBranchSoftKeyInfo _CodeOrderButton;
		private IRotarySoftKeyInfo _IQCombinedPowerBarButton;
        private IRotarySoftKeyInfo _ConsolidatedMarkerButton;
		#endregion // Private fields

		#region Construction
		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data)
			: base(data)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            _CodeOrder = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
            InitializeSoftPanelInfo();
        }

        public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The cast throws if args is empty or its first element is not a MeasurementBase; the
            // one-argument constructor leaves _theMeas null.
            _theMeas = (MeasurementBase)args[0];
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            _CodeOrder = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
            InitializeSoftPanelInfo();
        }

        private void InitializeSoftPanelInfo()
        {
            // Each field is still null when passed in; the factory supplies the key object that
            // the following lines configure.
            _CodeOrderButton = SoftKeyInfoFactory.CreateInstance(_CodeOrderButton);
            _IQCombinedPowerBarButton = SoftKeyInfoFactory.CreateInstance(_IQCombinedPowerBarButton);
            _ConsolidatedMarkerButton= SoftKeyInfoFactory.CreateInstance(_ConsolidatedMarkerButton);

            _CodeOrderButton.SetMultilineLabels(_res.GetString("CodeOrder"));
            _CodeOrderButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo), _theMeas);
            _CodeOrderButton.Position = 0;
            _CodeOrderButton.HelpContext = 28589;

            _ConsolidatedMarkerButton.SetMultilineLabels(_res.GetString("ConsolidatedMarker"));
            _ConsolidatedMarkerButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp Consolidated Marker");
            _ConsolidatedMarkerButton.Position = 1;
            _ConsolidatedMarkerButton.HelpContext = 28591;

            _IQCombinedPowerBarButton.SetMultilineLabels(_res.GetString("IQCombinedPowerBar"));
            // This is the same parameter the View Display panel reads when choosing where its code
            // domain key branches.
            _IQCombinedPowerBarButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            _IQCombinedPowerBarButton.Position = 3;
            _IQCombinedPowerBarButton.HelpContext = 28590;

            Add(_CodeOrderButton);
            Add(_ConsolidatedMarkerButton);
            Add(_IQCombinedPowerBarButton);

            Name = _res.GetString("ViewSetting");
            Title = _res.GetString("ViewSetting");
            // Activation runs the same update path, so the readback and marker state are set even
            // when the code order has not changed.
            ActiveContext = OnActiveContext;
        }

        #endregion //Construction

        #region Events

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Must stay paired with the removal in DisconnectEvents; otherwise a reconnected panel
            // would handle each change more than once.
            _CodeOrder.AfterValueChanged += On_CodeOrder_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _CodeOrder.AfterValueChanged -= On_CodeOrder_ValueChanged;
        }

        private void On_CodeOrder_ValueChanged(object sender, EventArgs e)
        {
            // The work is queued onto the parent control instead of running in the raising call.
            // Do_CodeOrder_ValueChanged reads the value when the queued delegate runs, so after
            // several quick changes it shows the latest one.
            ParentControl.SafeBeginInvoke(delegate
            {
                Do_CodeOrder_ValueChanged();
            });
        }

        private void Do_CodeOrder_ValueChanged()
        {
            // Hadamard enables the consolidated marker key; any other value shows the BitReverse
            // readback and disables it. Example: switching away from Hadamard disables
            // Consolidated Marker and shows BitReverse.
            if ((Enum_RhoCdma1xev_Disp_CodeOrder)_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard)
            {
                _CodeOrderButton.SetMultilineReadback(_res.GetString("Hadamard"));
                _ConsolidatedMarkerButton.Enabled = true;
            }
            else
            {
                _CodeOrderButton.SetMultilineReadback(_res.GetString("BitReverse"));
                _ConsolidatedMarkerButton.Enabled = false;
            }

        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // A null sender is fine because the handler ignores both arguments.
            On_CodeOrder_ValueChanged(null, EventArgs.Empty);
        }
		#endregion //Event Handling
	}
}
