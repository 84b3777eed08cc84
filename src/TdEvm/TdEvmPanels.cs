/*
 * Describes three soft-key panels for the TD EVM measurement and binds their keys to entries in
 * the shared data dictionary. The Limits panel shows five result keys. Each key shows one element
 * of a parameter array, and the element is picked from the Radio Device setting. A change to that
 * setting rebinds the keys on the panel's control thread. The Marker Trace panel lets the user
 * pick one trace type for the selected marker. The Measure Setup panel holds averaging, length and
 * subframe keys, a branch to Limits and a preset key. Data is bound in ConnectEvents and released
 * in DisconnectEvents.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using AppCommon = Agilent.SA.AppCommon;
using VsaApp = Agilent.SA.Vsa.VsaApp;
using VsaContext = Agilent.SA.Vsa.VsaContext;
using AppGlobal = Agilent.SA.Vsa.AppGlobal;
using Keysight.SA.Data;
using Agilent.SA.Utils.ValueUnitConverters;
using Agilent.SA.Application;
using Agilent.SA.GpsaTypes;

#endregion
namespace Agilent.SA.Measurements.TdEvm
{
	#region LimitsPanelInfo ---

	/// <summary>
	/// Panel of five read-only result keys. The keys are built once in the constructor, and they
	/// hold data only between ConnectEvents and DisconnectEvents.
	/// </summary>
	internal class LimitsPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		#region Constructors

		/// <summary>
		/// Builds the keys first, then fetches the five arrays and the radio setting by name with
		/// "as" casts. An entry of any other type leaves its field null.
		/// </summary>
		public LimitsPanelInfo(IDataDictionary dict, object[] args)
			: base(dict, args)
		{
			InitializePanelInfo();

			// Each array holds one parameter per radio choice, and RebindData picks the element by
			// index.
			this._rmsEvmArray = this._dataDictionary["RMS EVM"] as IDoubleParameterArray;
			this._peakEvmArray = this._dataDictionary["Peak EVM"] as IDoubleParameterArray;
			this._rhoArray = this._dataDictionary["Rho"] as IDoubleParameterArray;
			this._peakCdeArray = this._dataDictionary["Peak CDE"] as IRelativeAmplitudeParameterArray;
			this._freqErrorArray = this._dataDictionary["Freq Error"] as IDoubleParameterArray;
			this._radioDevice = this._dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
		}


		#endregion
		#region private methods ---

		private void InitializePanelInfo()
		{
			// The field is still null here, so only its declared type can inform the factory call.
			this._rmsEvm = SoftKeyInfoFactory.CreateInstance( this._rmsEvm);
			this._peakEvm = SoftKeyInfoFactory.CreateInstance(this._peakEvm);
			this._rho = SoftKeyInfoFactory.CreateInstance(this._rho);
			this._peakCde = SoftKeyInfoFactory.CreateInstance(this._peakCde);
			this._freqErr = SoftKeyInfoFactory.CreateInstance(this._freqErr);

			this._rmsEvm.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
			this._rmsEvm.Enabled = true;
			this._rmsEvm.HelpContext = 26847;
			this._rmsEvm.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this._rmsEvm.LabelText1 = "RMS EVM";
			this._rmsEvm.SupplementalText = "(Composite)";
			this._rmsEvm.Name = this._rmsEvm.ToString();
			this._rmsEvm.UserEnabled = true;
			this._rmsEvm.Visible = true;

			this._peakEvm.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
			this._peakEvm.Enabled = true;
			this._peakEvm.HelpContext = 26848;
			this._peakEvm.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this._peakEvm.LabelText1 = "Peak EVM";
			this._peakEvm.SupplementalText = "(Composite)";
			this._peakEvm.Name = this._peakEvm.ToString();
			this._peakEvm.UserEnabled = true;
			this._peakEvm.Visible = true;
			
			this._rho.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
			this._rho.Enabled = true;
			this._rho.HelpContext = 26849;
			this._rho.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this._rho.LabelText1 = "Rho";
			this._rho.SupplementalText = "(Composite)";
			this._rho.Name = this._rho.ToString();
			this._rho.UserEnabled = true;
			this._rho.Visible = true;
			
			// Peak CDE and Freq Error use the large-text style and have no supplemental text,
			// unlike the three composite keys above.
			this._peakCde.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.LargeText;
			this._peakCde.Enabled = true;
			this._peakCde.HelpContext = 26850;
			this._peakCde.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this._peakCde.LabelText1 = "Peak CDE";
			this._peakCde.Name = this._peakCde.ToString();
			this._peakCde.UserEnabled = true;
			this._peakCde.Visible = true;
			
			this._freqErr.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.LargeText;
			this._freqErr.Enabled = true;
			this._freqErr.HelpContext = 26851;
			this._freqErr.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this._freqErr.LabelText1 = "Freq Error";
			this._freqErr.Name = this._freqErr.ToString();
			this._freqErr.UserEnabled = true;
			this._freqErr.Visible = true;
			
			// Keys are added in this order, the same order in which they are configured above.
			base.Add(this._rmsEvm);
			base.Add(this._peakEvm);
			base.Add(this._rho);
			base.Add(this._peakCde);
			base.Add(this._freqErr);
			
			this.HelpContext = 26846;
			this.Title = "Limits";
			this.Name = "TdEvmLimitsPanel";
		}

		#endregion

		#region event/delegate

		/// <summary>
		/// Subscribes to radio changes and then binds right away, so the keys show data for the
		/// current radio without waiting for a change.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			this._radioDevice.AfterValueChanged += this.OnParameterChanged;
			RebindData();
		}

		/// <summary>
		/// Points each key at the array element for the current radio. The enum value is the index,
		/// capped at 1, so only elements 0 and 1 are ever read. For example, a radio value of 0
		/// reads element 0, and a value of 2 or more reads element 1.
		/// </summary>
		private void RebindData()
		{
			int radio = (int)this._radioDevice.Value;
			if (radio > 1)
			{
				radio = 1;
			}

			_rmsEvm.SelectedDataParameter = _rmsEvmArray[radio];
			_peakEvm.SelectedDataParameter = _peakEvmArray[radio];
			_rho.SelectedDataParameter = _rhoArray[radio];
			_peakCde.SelectedDataParameter = _peakCdeArray[radio];
			_freqErr.SelectedDataParameter = _freqErrorArray[radio];
		}

		/// <summary>
		/// Undoes ConnectEvents: it unsubscribes from the radio setting and detaches every key from
		/// its parameter, so an inactive panel holds no data bindings.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			this._radioDevice.AfterValueChanged -= this.OnParameterChanged;
			_rmsEvm.SelectedDataParameter = null;
			_peakEvm.SelectedDataParameter = null;
			_rho.SelectedDataParameter = null;
			_peakCde.SelectedDataParameter = null;
			_freqErr.SelectedDataParameter = null;
		}

		/// <summary>
		/// Runs on the radio setting's AfterValueChanged event and hands RebindData to
		/// ParentControl rather than calling it directly.
		/// </summary>
		private void OnParameterChanged(object sender, EventArgs e)
		{
			// Because we may be on a different thread, make sure it's OK to set new source
			MethodInvoker m = new MethodInvoker(RebindData);
			ControlsHelper.SafeBeginInvoke(base.ParentControl, m);
		}

		#endregion

		#region fields
		/// <summary>
		/// Key descriptors created in InitializePanelInfo and added to the panel.
		/// </summary>
		IActiveFunctionSoftKeyInfo _rmsEvm;
		IActiveFunctionSoftKeyInfo _peakEvm;
		IActiveFunctionSoftKeyInfo _rho;
		IActiveFunctionSoftKeyInfo _peakCde;
		IActiveFunctionSoftKeyInfo _freqErr;

		/// <summary>
		/// Per-radio parameter arrays and the radio setting, all fetched in the constructor. Each
		/// array must have at least two elements for index 1 to exist.
		/// </summary>
		IDoubleParameterArray _rmsEvmArray;
		IDoubleParameterArray _peakEvmArray;
		IDoubleParameterArray _rhoArray;
		IRelativeAmplitudeParameterArray _peakCdeArray;
		IDoubleParameterArray _freqErrorArray;
		IEnumParameter<RadioDevice> _radioDevice;
		#endregion
	}

	#endregion


	#region MarkerTracePanelInfo ---
	/// <summary>
	/// Panel of six mutually grouped keys that set which trace type the selected marker follows.
	/// </summary>
	internal class MarkerTracePanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		#region Constructors

		/// <summary>
		/// Does all setup in the constructor. Instead of overriding ConnectEvents, it registers its
		/// marker-change handler through AddEventInfo.
		/// </summary>
		public MarkerTracePanelInfo(IDataDictionary dict)
			: base(dict)
		{
			this._polar = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._polar);
			this._evm = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._evm);
			this._magError = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._magError);
			this._phaseError = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._phaseError);
			this._cdp = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._cdp);
            this._capRf = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._capRf);

			this._polar.LabelText1 = "Polar";
			this._polar.Name = this._polar.ToString();
			this._polar.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			// ButtonData holds the MarkerTrace value that goes with each key in the one-of-N list
			// built below.
			this._polar.ButtonData = MarkerTrace.Polar;
			this._polar.HelpContext = 26910;

			this._evm.LabelText1 = "EVM";
			this._evm.Name = this._evm.ToString();
			this._evm.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			this._evm.ButtonData = MarkerTrace.Evm;
			this._evm.HelpContext = 26910;
			
			this._magError.LabelText1 = "Mag Error";
			this._magError.Name = this._magError.ToString();
			this._magError.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			this._magError.ButtonData = MarkerTrace.MagnitudeError;
			this._magError.HelpContext = 26910;
			
			// This label comes from the shared resource catalog, while the other labels are
			// literal strings.
			this._phaseError.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PhaseError;
			this._phaseError.Name = this._phaseError.ToString();
			this._phaseError.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			this._phaseError.ButtonData = MarkerTrace.PhaseError;
			this._phaseError.HelpContext = 26910;
			
			this._cdp.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.WideWhiteLabel;
			this._cdp.LabelText1 = "Code Domain";
			this._cdp.LabelText2 = "Power";
			this._cdp.Name = this._cdp.ToString();
			this._cdp.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
			this._cdp.ButtonData = MarkerTrace.CodeDomainPower;
			this._cdp.HelpContext = 26910;

            this._capRf.LabelText1 = "Capture Time";
            this._capRf.Name = this._capRf.ToString();
            this._capRf.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            this._capRf.ButtonData = MarkerTrace.CapturRf;
            this._capRf.HelpContext = 26910;

            // The add order differs from the creation order above. The OneOfNInfoList below lists
            // the keys in this same add order, so keep the two in step.
            base.Add(this._polar);
			base.Add(this._magError);
			base.Add(this._phaseError);
			base.Add(this._evm);
			base.Add(this._cdp);
            base.Add(this._capRf);


            this.Title = "Marker Trace";
			this.Name = this.Title;

			// Groups the six keys under one bound parameter, which is set below from the marker
			// trace array.
			Agilent.SA.Application.OneOfNInfoList list = new Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { this._polar, this._magError, this._phaseError, this._evm, this._cdp, this._capRf });
            
			// Fetches the selected-marker index and the per-marker trace array, one enum element
			// for each marker.
			IIntParameter mkr = this._dataDictionary.SafeGet("SelectedMarker") as IIntParameter;
			IEnumParameterArray markerList = this._dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

			// Markers are numbered from 1 and the array from 0, so marker 1 uses element 0. A
			// marker selected later rebinds the list to that marker's element.
			list.BindParameter = markerList[mkr.Value - 1];
			// The delegate reads mkr.Value when the event fires, not when it is created. For
			// example, switching to marker 3 binds element 2.
			AddEventInfo(mkr, delegate { list.BindParameter = markerList[mkr.Value - 1]; }, "AfterValueChanged", true);
			this.OneOfNInfoListCollection.Add(list);

			this.HelpContext = 26910;
		}

		#endregion

		#region fields
		IOneOfNSelectionSoftKeyInfo _polar;
		IOneOfNSelectionSoftKeyInfo _evm;
		IOneOfNSelectionSoftKeyInfo _magError;
		IOneOfNSelectionSoftKeyInfo _phaseError;
		IOneOfNSelectionSoftKeyInfo _cdp;
        IOneOfNSelectionSoftKeyInfo _capRf;
		#endregion
	}

	#endregion

	#region MeasSetupPanelInfo ---

	/// <summary>
	/// Measure Setup panel. Its keys are built unbound in the constructor and tied to dictionary
	/// parameters only while connected.
	/// </summary>
	internal class MeasSetupPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		#region Constructors

		/// <summary>
		/// Reads the owning measurement from args, then builds the keys. Only the preset handler
		/// uses that measurement.
		/// </summary>
		public MeasSetupPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			this.ExtractArgs(args);

			this.InitializePanel();
		}

		/// <summary>
		/// Reads only args[0] and takes Measurement from it. With null or empty args, _parentMeas
		/// stays null and the preset key does nothing.
		/// </summary>
		private void ExtractArgs(object[] args)
		{
            if (args != null && args.Length >= 1)
			{
				TdEvmViewContainer view = args[0] as TdEvmViewContainer;
				this._parentMeas = view.Measurement;
			}			
		}


		/// <summary>
		/// Creates six keys at positions 0 to 4 and 6, so position 5 stays empty on this panel.
		/// </summary>
		private void InitializePanel()
		{
			#region Avg Hold Num
			
			// A binary active-function key that, once connected, carries both the average count
			// and the averaging on/off state.
			this._averageHoldNumber = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._averageHoldNumber);
			_averageHoldNumber.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AverageHoldNumber;
			_averageHoldNumber.BinaryLeftText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On;
			_averageHoldNumber.BinaryRightText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off;
			_averageHoldNumber.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Binary;
			_averageHoldNumber.Enabled = true; 
			_averageHoldNumber.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			_averageHoldNumber.Name = "_averageHoldNumber";
			_averageHoldNumber.Position = 0;
			_averageHoldNumber.UserEnabled = false;
			_averageHoldNumber.Visible = true;
			_averageHoldNumber.HelpContext = 26842;
			
			#endregion

			#region Avg Mode

			this._averageMode = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._averageMode);
			_averageMode.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AvgMode;
			// Each rotary element pairs a label with the ExpRepeat value it stands for.
			_averageMode.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.exp);
			_averageMode.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.repeat);			
			_averageMode.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Normal;
			_averageMode.Enabled = true; 
			_averageMode.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			_averageMode.Name = "_averageMode";
			_averageMode.Position = 1;
			_averageMode.UserEnabled = false;
			_averageMode.Visible = true;
			_averageMode.HelpContext = 26843;

			#endregion

			#region Result Length

			this._resultLength = this._resultLength = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._resultLength);
			_resultLength.LabelText1 = "Result Length";			
			_resultLength.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.LargeText;
			_resultLength.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			_resultLength.Name = "_resultLength";
			_resultLength.Position = 2;
			_resultLength.UserEnabled = true;
			_resultLength.Visible = true;
			_resultLength.HelpContext = 26844;

			#endregion

			#region Analysis Subframe

			this._analysisSubFrame = this._analysisSubFrame = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._analysisSubFrame);
			_analysisSubFrame.LabelText1 = "Analysis";
			_analysisSubFrame.LabelText2 = "Subframe";
			_analysisSubFrame.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.SmallText;
			_analysisSubFrame.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			_analysisSubFrame.Name = "_analysisSubFrame";
			_analysisSubFrame.Position = 3;
			_analysisSubFrame.UserEnabled = true;
			_analysisSubFrame.Visible = true;
			_analysisSubFrame.HelpContext = 26845;

			#endregion
			
			#region Limits

			this._limits = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._limits);
			// Selecting this key opens LimitsPanelInfo, which is named by type here and so is
			// created on activation rather than held as a field.
			this._limits.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(LimitsPanelInfo));
			_limits.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Limits;
			this._limits.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
			_limits.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			_limits.Name = "_limits";
			_limits.Position = 4;
			_limits.UserEnabled = true;
			_limits.Visible = true;
			_limits.HelpContext = 26846;

			#endregion
						
			#region Meas Preset

			this._measPreset = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._measPreset);
			_measPreset.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasPreset;
			// Click calls OnMeasPreset, which presets the measurement found in ExtractArgs.
			_measPreset.Click = this.OnMeasPreset;
			this._measPreset.ButtonStyle = Agilent.SA.AppCommon.GreenButtonStyle.Normal;
			_measPreset.Enabled = true;
			_measPreset.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			_measPreset.Name = "_measPreset";
			_measPreset.Position = 6;
			_measPreset.UserEnabled = false;
			_measPreset.Visible = true;
			_measPreset.HelpContext = 26852;

			#endregion


			this.Add(this._averageHoldNumber);
			this.Add(this._averageMode);
			this.Add(this._resultLength);
			this.Add(this._analysisSubFrame);
			this.Add(this._limits);
			this.Add(this._measPreset);

			this.HelpContext = 26841;
			this.Name = "MeasSetupPanelInfo";
			this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasSetupTitle;
		}


		#endregion

		#region event/delegate
		/// <summary>
		/// Binds keys by dictionary name. SafeGet plus "as" gives null for a missing entry or an
		/// entry of the wrong type, and the key is then left unbound.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			this._averageHoldNumber.SelectedDataParameter = this._dataDictionary.SafeGet("Average Number") as IIntParameter;
			this._averageHoldNumber.SelectedBooleanParameter = this._dataDictionary.SafeGet("Average State") as IBooleanParameter;
			this._averageMode.SelectedEnumParameter = this._dataDictionary.SafeGet("Average Mode") as IExpRepeatParameter;

			this._resultLength.SelectedDataParameter = this._dataDictionary.SafeGet("Result Length") as IIntParameter;

			this._analysisSubFrame.SelectedDataParameter = this._dataDictionary.SafeGet("Analysis Subframe") as IIntParameter;

		}
		
		/// <summary>
		/// Clears every binding made in ConnectEvents, in the same set, so the keys drop their
		/// parameters while the panel is inactive.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			this._averageHoldNumber.SelectedDataParameter = null;
			this._averageHoldNumber.SelectedBooleanParameter = null;
			this._averageMode.SelectedEnumParameter = null;

			this._resultLength.SelectedDataParameter = null;

			this._analysisSubFrame.SelectedDataParameter = null;
		}


		/// <summary>
		/// Presets the owning measurement. Without one, for example when no args were given, the
		/// click is ignored.
		/// </summary>
		private void OnMeasPreset(object sender, EventArgs e)
		{
			if (_parentMeas != null)
			{
				_parentMeas.Preset();
			}
		}
		#endregion

		#region fields
		IActiveFunctionSoftKeyInfo _averageHoldNumber;
		IActiveFunctionSoftKeyInfo _resultLength;
		IActiveFunctionSoftKeyInfo _analysisSubFrame;

		IRotarySoftKeyInfo _averageMode;

		IBranchSoftKeyInfo _limits;
		IGreenSoftKeyInfo _measPreset;

		/// <summary>
		/// Measurement that owns the view passed in args; it may be null.
		/// </summary>
		IMeasurement _parentMeas;

		#endregion
	}

	#endregion
}
