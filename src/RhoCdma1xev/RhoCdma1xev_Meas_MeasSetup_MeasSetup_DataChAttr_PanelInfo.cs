/*
 * Builds a soft panel of three data-channel keys and keeps the first key's readback in step with
 * the data modulation scheme parameter. The first key is a branch into the data-mod sub-panel, the
 * second is an Auto/Man toggle bound to a numeric preamble length and its state flag, and the
 * third is a rotary key bound to the active data channel enum. Both constructors load the shared
 * resource strings and fetch the modulation parameter before InitializeSoftPanelInfo runs.
 * Whenever that parameter changes, or the panel becomes active, a delegate posted through the
 * parent control rewrites the branch key's readback from the current enum value.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	public class RhoCdma1xev_Meas_MeasSetup_MeasSetup_DataChAttr_PanelInfo : SoftPanelInfo
	{

		/// <summary>
		/// Null when built from the data-only constructor, otherwise args[0]; it is handed to the
		/// data-mod sub-panel as its only activation argument.
		/// </summary>
		private MeasurementBase _theMeas;
		private ResourceManager _res;
		private IOneOfNBranchSoftKeyInfo _dataModSchemeButton;
		private IActiveFunctionSoftKeyInfo _preambleLengthButton;
		private IRotarySoftKeyInfo _activeDataChanButton;

		/// <summary>
		/// Not bound to any key; it is read only by the change handler and by the readback switch
		/// below.
		/// </summary>
		private IEnumParameter _dataModScheme;

		public RhoCdma1xev_Meas_MeasSetup_MeasSetup_DataChAttr_PanelInfo(IDataDictionary data)
				:base(data)
		{
			_theMeas = null;

			string resPath = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo";
			Assembly assy = Assembly.GetExecutingAssembly();
			_res = new ResourceManager(resPath, assy);

			_dataModScheme = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Data Mod Scheme");

			InitializeSoftPanelInfo(data);
			this.HelpContext = 28329;

		}

		public RhoCdma1xev_Meas_MeasSetup_MeasSetup_DataChAttr_PanelInfo(IDataDictionary data, object[] args)
				:base(data, args)
		{
			// An empty args array throws here; a null first element simply leaves _theMeas null,
			// as the other constructor does.
			_theMeas = (MeasurementBase)args[0];

			string resPath = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo";
			Assembly assy = Assembly.GetExecutingAssembly();
			_res = new ResourceManager(resPath, assy);

			_dataModScheme = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Data Mod Scheme");

			InitializeSoftPanelInfo(data);
			this.HelpContext = 28329;

		}

		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			
			// Each field is still null at this point, so the argument carries only its static type
			// into the factory call; the returned key replaces it.
			_dataModSchemeButton = SoftKeyInfoFactory.CreateInstance(_dataModSchemeButton);
			_preambleLengthButton = SoftKeyInfoFactory.CreateInstance(_preambleLengthButton);
			_activeDataChanButton = SoftKeyInfoFactory.CreateInstance(_activeDataChanButton);

			// _dataModSchemeButton IOneOfNBranchSoftKeyInfo
			_dataModSchemeButton.SetMultilineLabels(_res.GetString("DataModScheme"));
			
			((IBranchInfo)_dataModSchemeButton).BranchContext = new 
				SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_DataChAttr_DataMod_PanelInfo), 
														new Object[]{_theMeas});

			// Positions 0, 1 and 2 give the three keys their order on the panel.
			_dataModSchemeButton.Position = 0;
			_dataModSchemeButton.HelpContext = 28309;

			// _preambleLengthButton IActiveFunctionSoftKeyInfo
			_preambleLengthButton.SetMultilineLabels(_res.GetString("PreambleLength"));
			// The boolean state parameter backs the Auto/Man pair, and the numeric parameter holds
			// the length itself.
			_preambleLengthButton.ButtonStyle = ActiveFunctionStyle.OnOff;
			_preambleLengthButton.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
			_preambleLengthButton.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
			_preambleLengthButton.BinaryToggle = true;
			_preambleLengthButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Preamble Length");
			_preambleLengthButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Preamble Length State");

			_preambleLengthButton.Position = 1;
			_preambleLengthButton.HelpContext = 28310;

			// _activeDataChanButton IRotarySoftKeyInfo
			_activeDataChanButton.SetMultilineLabels(_res.GetString("ActiveDataChan"));
			// The rotary key steps through the values of this enum parameter.
			_activeDataChanButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Active Data Chan");

			_activeDataChanButton.Position = 2;
			_activeDataChanButton.HelpContext = 28311;

			// The keys are added only after they are fully configured, in the same order as their
			// positions.
			this.Add(_dataModSchemeButton);
			this.Add(_preambleLengthButton);
			this.Add(_activeDataChanButton);

			this.Name = _res.GetString("DataChAttr");
			this.Title = _res.GetString("DataChAttr");

			// The change event fires only on later changes, so activation has to refresh the
			// readback itself.
			this.ActiveContext = new EventHandler(OnActiveContext);
		}
	
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			_dataModScheme.AfterValueChanged += new EventHandler(On_DataModScheme_ValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			// This removes the handler added in ConnectEvents, because delegates compare equal
			// when their target and method match.
			_dataModScheme.AfterValueChanged -= new EventHandler(On_DataModScheme_ValueChanged);
		}

		private void On_DataModScheme_ValueChanged(object sender, EventArgs e)
		{
			// The value is read inside the deferred delegate, so the readback shows the parameter
			// as it is when the delegate runs, not when the event fired.
			ControlsHelper.SafeBeginInvoke(this.ParentControl,
				new MethodInvoker(delegate()
				{
					Enum_RhoCdma1xev_Meas_DataModScheme val = (Enum_RhoCdma1xev_Meas_DataModScheme)_dataModScheme.Value;
					Do_DataModScheme_ValueChanged(val);
				}));
		}

		private void Do_DataModScheme_ValueChanged(Enum_RhoCdma1xev_Meas_DataModScheme val)
		{
			// Maps the enum to readback text, for example QAM16 reads resource "QAM16" and _8PSK
			// reads "PSK8"; AUTO and any value not listed show the shared Auto text.
			switch (val)
			{
				case Enum_RhoCdma1xev_Meas_DataModScheme.QPSK:
					this._dataModSchemeButton.SetMultilineReadback(_res.GetString("QPSK"));
					break;
				case Enum_RhoCdma1xev_Meas_DataModScheme._8PSK:
					this._dataModSchemeButton.SetMultilineReadback(_res.GetString("PSK8"));
					break;
				case Enum_RhoCdma1xev_Meas_DataModScheme.QAM16:
					this._dataModSchemeButton.SetMultilineReadback(_res.GetString("QAM16"));
					break;
				case Enum_RhoCdma1xev_Meas_DataModScheme.QAM64:
					this._dataModSchemeButton.SetMultilineReadback(_res.GetString("QAM64"));
					break;
				case Enum_RhoCdma1xev_Meas_DataModScheme.AUTO:
				default :
					this._dataModSchemeButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.Auto);
					break;
			}
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			
			// The handler ignores both arguments, so a null sender and empty args are enough to
			// force a refresh.
			this.On_DataModScheme_ValueChanged(null, EventArgs.Empty);
		}
	}
}
