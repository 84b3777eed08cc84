using System;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument;
using Agilent.SA.Application;
using Agilent.SA.Display;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.DataLib;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Meas Setup soft panel: branches to capture, power, output spectrum and optimization panels,
	/// plus a preset key.
	/// </summary>
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
		// ================= private Fields ==================        

		private IBranchSoftKeyInfo m_captureButton;
		private IBranchSoftKeyInfo m_txPowerButton;
		private IBranchSoftKeyInfo m_txOutputButton;
		private IOneOfNBranchSoftKeyInfo m_measOptButton;
		private IGreenSoftKeyInfo m_measPresetButton;
        private MeasurementBase _theMeas;

		// ================= Constructors ==================        
		public MeasSetupPanelInfo(IDataDictionary data, object[] constructorArgs)
			: base(data, constructorArgs)
		{
			// The first constructor argument must be the measurement; a non-MeasurementBase object
			// throws here.
			_theMeas = (MeasurementBase)constructorArgs[0];

            InitializeMeasSetupPanel();
		}
		/// <summary>
		/// The handler added here must be removed in DisconnectEvents with the same key, or the
		/// parameter keeps a reference to this panel.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			if (_dataDictionary != null)
			{
				IEnumParameter optimization = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");
				if (optimization != null)
				{
					optimization.AfterValueChanged += On_Optimization_ValueChanged;
				}
			}
		}
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			if (_dataDictionary != null)
			{
				IEnumParameter optimization = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");
				if (optimization != null)
				{
					optimization.AfterValueChanged -= On_Optimization_ValueChanged;
				}
			}
		}

		/// <summary>
		/// Value changes may arrive on a non-UI thread, so the readback update is posted to the
		/// parent control's thread.
		/// </summary>
		private void On_Optimization_ValueChanged(object sender, EventArgs e)
		{
			// safe invoke here is for some panels need to access
			// WX gui, and when encountering TBW, MeasSetup panel
			// may be activated on Agent thread which the cross thread check
			// in .Net will prevent gui manipulation.
			ControlsHelper.SafeBeginInvoke(base.ParentControl, 
				new MethodInvoker(delegate() {Do_Optimization_ValueChanged();}));
		}

		/// <summary>
		/// Maps the current MeasMethod value to the readback text; any value other than the three
		/// listed leaves the readback unchanged.
		/// </summary>
		private void Do_Optimization_ValueChanged()
		{
			//check optimization changes
			IEnumParameter optimization = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");
			if ((SenseStateFactory.MeasOpt)optimization.Value == SenseStateFactory.MeasOpt.BestAccuracy)
			{
				m_measOptButton.Readback1 = "Best Accuracy";
			}
			else if ((SenseStateFactory.MeasOpt)optimization.Value == SenseStateFactory.MeasOpt.Balanced)
			{
				m_measOptButton.Readback1 = "Balanced";
			}
			else if ((SenseStateFactory.MeasOpt)optimization.Value == SenseStateFactory.MeasOpt.BestSpeed)
			{
				m_measOptButton.Readback1 = "Best Speed";
			}

		}
		/// <summary>
		/// The readback may be stale if the value changed while another panel was showing, so
		/// refresh it on activation.
		/// </summary>
		void OnActiveContext(Object sender, EventArgs e)
		{
			//since the optimization button state is updated regardless it is 
			//on the active panel, do the update first when it comes to active
			Do_Optimization_ValueChanged();
		}

		// =========================================================================
		// Method Name  : OnMeasPresetClick()
		// Parameters   : Handles the event that occurs when the user presses
		//                the 'Meas Preset' button. 
		// Returns       : void
		// Throws        : None
		// Special Notes : This method is where the measurement should handle
		//                 the measurement preset operation.
		// ============================================================
		private void OnMeasPresetClick(Object sender, System.EventArgs e)
		{
			// Preset is skipped when no measurement was passed in.
			if (_theMeas != null)
				_theMeas.Preset();
		}

		// =========================================================================
		// Method Name   : OnPresetMaskClick()
		// Parameters    : Handles the event that occurs when the user presses
		//                 the mask preset softkey button. 
		// Returns       : NONE
		// Throws        : None
		// Special Notes : Asks the measurement to preset the mask
		//
		// ============================================================
		private void OnPresetMaskClick(Object sender, System.EventArgs e)
		{
			((CombinedFixWimaxMeasurement)_theMeas).FirePresetMask();
		}

		// =========================================================================
		// Method Name   : InitializeMeasSetupPanel()
		// Parameters    : -NONE-
		// Returns       : Void
		// Throws        : None
		// Special Notes : Constructs and initializes softkeys for
		//                 'MeasSetup' panel
		// =========================================================================
		private void InitializeMeasSetupPanel()
		{
			//Initialize all soft keys
			m_captureButton = SoftKeyInfoFactory.CreateInstance(m_captureButton);
			m_txPowerButton = SoftKeyInfoFactory.CreateInstance(m_txPowerButton);
			m_txOutputButton = SoftKeyInfoFactory.CreateInstance(m_txOutputButton);
            m_measOptButton = SoftKeyInfoFactory.CreateInstance(m_measOptButton);
            m_measPresetButton = SoftKeyInfoFactory.CreateInstance(m_measPresetButton);

			// ========== Capture Setup ============ 
			m_captureButton.ButtonStyle = BranchStyle.Regular;
			m_captureButton.HelpContext = -1;
			m_captureButton.Name = "m_captureButton";
			m_captureButton.LabelText1 = "Capture Steup";
			m_captureButton.UserEnabled = false;
			m_captureButton.BranchContext = new SoftPanelActivationInfo(typeof(CaptureSetupPanelInfo));

			// ========== Tx Power ============ 
			m_txPowerButton.ButtonStyle = BranchStyle.RegularWithEngraving;
			m_txPowerButton.HelpContext = -1;
			m_txPowerButton.Name = "m_txPowerButton";
			m_txPowerButton.LabelText1 = "Tx Power";
			m_txPowerButton.LabelText2 = "Setup";
			m_txPowerButton.UserEnabled = false;
			m_txPowerButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerPanelInfo));

			// ========== Tx Output ============ 
			m_txOutputButton.ButtonStyle = BranchStyle.RegularWithEngraving;
			m_txOutputButton.HelpContext = -1;
			m_txOutputButton.Name = "m_txOutputButton";
			m_txOutputButton.LabelText1 = "Tx Output";
			m_txOutputButton.LabelText2 = "Spectrum Setup";
			m_txOutputButton.UserEnabled = false;
			m_txOutputButton.BranchContext = new SoftPanelActivationInfo(typeof(TxOutputSpecMaskPanelInfo));

            // =============== Meas Optimizations =================
            m_measOptButton.Name = "_Optimization";
            m_measOptButton.ButtonStyle = OneOfNBranchStyle.GreenEngraved;
            m_measOptButton.LabelText1 = "Optimization";
            // Initial text only; it is replaced on activation and on every MeasMethod change.
            m_measOptButton.Readback1 = "Best Speed";
            m_measOptButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasOptimizationPanelInfo));
            m_measOptButton.HelpContext = 0;
            // Lets the branch key show its green one-of-N state from the same parameter the
            // optimization panel binds.
            m_measOptButton.SelectedEnumParameter = _dataDictionary["MeasMethod"] as IEnumParameter;

            // ========== Meas Preset Button ============
            m_measPresetButton.ButtonStyle = GreenButtonStyle.RoundWithEngraving;
            m_measPresetButton.HelpContext = -1;
            m_measPresetButton.KeyState = SoftKeyStates.Regular;
            m_measPresetButton.Name = "m_measPresetButton";
            m_measPresetButton.UserEnabled = false;
            m_measPresetButton.LabelText1 = "Meas Preset";
            m_measPresetButton.Click += new System.EventHandler(OnMeasPresetClick);

            //add to the panel
            base.Add(m_captureButton);
            base.Add(m_txPowerButton);
            base.Add(m_txOutputButton);
            base.Add(m_measOptButton);
            base.Add(m_measPresetButton);

			// =================== Panel Name and Title ============== 
			Name = "MeasSetupPanel";
			Title = "Meas Setup";
			// Subscribed after all keys exist, because the handler writes to m_measOptButton.
			ActiveContext += OnActiveContext;

		}

	}
}
