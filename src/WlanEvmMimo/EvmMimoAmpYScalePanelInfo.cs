/*
 * Drives the amplitude Y-scale softkeys (reference value, scale per division, reference position,
 * auto scaling) for the WLAN EVM MIMO measurement. Each key is pointed at one element of a
 * data-dictionary parameter array, chosen from the current view and the selected result window.
 * BindScalePanel is the single dispatcher: it reads the ViewSelect parameter and calls one Bind
 * method. Each Bind method builds key names from a MIMO_ or MIMOSeg2_ prefix plus a
 * TRACE_VIEW_NAMES entry and picks the array element for the window. Binding runs at construction,
 * again from ConnectEvents, and whenever the view selection or the active result window changes.
 * The Bind methods dereference the keys that CommonInit creates.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppUtil;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Resources;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Runtime.CompilerServices;
namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
	public class EvmMimoAmpYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		/// <summary>
		/// Source of the current view's SelectedWindow; taken from the constructor args and read by
		/// every Bind method except BindDisableScaleKey.
		/// </summary>
		private WLANEvmMimoViewContainer _measViewContainer;
		private IEnumParameter _radioStd;
		private IEnumParameter _mimoType;
		/// <summary>
		/// View selection that decides which Bind method runs; also read by CommonInit and
		/// CalculateParameterIndex.
		/// </summary>
		private IEnumParameter _viewSelected;
		protected IBooleanParameter _fftSemEnabled;
		/// <summary>
		/// Normal or other EVM-vs-symbol layout; it picks trace view index 2 or 9 in
		/// CalculateParameterIndex.
		/// </summary>
		private IEnumParameter _evsViewType;
		public EvmMimoAmpYScalePanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// Args are scanned by type: a view container is kept, and any EventHandler is invoked
			// right away with this panel as sender, before the parameters below are fetched.
			foreach (object obj in args)
			{
				if (obj is WLANEvmMimoViewContainer)
				{
					this._measViewContainer = (obj as WLANEvmMimoViewContainer);
				}
				else if (obj is EventHandler)
				{
					EventHandler eventHandler = obj as EventHandler;
					if (eventHandler != null)
					{
						eventHandler(this, EventArgs.Empty);
					}
				}
			}
			// These lookups must finish before BindScalePanel below, which reads _fftSemEnabled,
			// _mimoType, _radioStd or _evsViewType depending on the view.
			this._radioStd = base._dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
			this._mimoType = base._dataDictionary.SafeGet<IEnumParameter>(NameStrings.MimoType);
			this._viewSelected = base._dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
			this._fftSemEnabled = base._dataDictionary.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.EnableFftSem);
			this._evsViewType = base._dataDictionary.SafeGet<IEnumParameter>("MimoEvmVsSymbolViewType");
			this.BindScalePanel(this, EventArgs.Empty);
			base.HelpContext = 58000;
		}
		/// <summary>
		/// Empty override: this class does no work in this hook.
		/// </summary>
		protected override void Initialize()
		{
		}
		/// <summary>
		/// Key creation and help-context setup are delegated to CommonInit.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			this.CommonInit();
		}
		protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
		{
			base.OnAttenOrRangePanelActivated(sender, ea);
			// Only when SyncPXIeSupported is true, and only if the activated panel is an
			// auto-ranging input-power panel, auto ranging is switched on and both attenuation
			// adjust buttons are shown; otherwise the base behavior stands.
			if (IoUtils.SyncPXIeSupported)
			{
				IRFInputPowerAutoRangingPanelInfo iRFInputPowerAutoRangingPanelInfo = sender as IRFInputPowerAutoRangingPanelInfo;
				if (iRFInputPowerAutoRangingPanelInfo != null)
				{
					iRFInputPowerAutoRangingPanelInfo.IsAutoRangingEnabled = true;
					iRFInputPowerAutoRangingPanelInfo.PreAdjustAttenBtn.Visible = true;
					iRFInputPowerAutoRangingPanelInfo.AdjustAttenBtn.Visible = true;
				}
			}
		}
		private void CommonInit()
		{
			this.CreateAndInitRefValue();
			this.CreateAndInitDivValue();
			this.CreateAndInitRefPos(YRefPosition.Auto, YRefPosition.Center, YRefPosition.Top);
			this.CreateAndInitAutoScaling();
			// Fetched again here so the switch does not depend on the constructor having already
			// assigned the field.
			this._viewSelected = base._dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
			switch ((ViewSelect)(object)this._viewSelected.Value)
			{
			case ViewSelect.FrequencyResponseView:
				this._refValue.HelpContext = 58002;
				this._scalePerDiv.HelpContext = 58007;
				this._refPosition.HelpContext = 58014;
				this._autoScaling.HelpContext = 58017;
				break;
			case ViewSelect.EVMConstellationView:
				this._refValue.HelpContext = 58003;
				this._scalePerDiv.HelpContext = 58008;
				this._refPosition.HelpContext = 58015;
				this._autoScaling.HelpContext = 58018;
				break;
			case ViewSelect.EVMVsSymbolView:
				this._refValue.HelpContext = 58004;
				this._scalePerDiv.HelpContext = 58009;
				this._refPosition.HelpContext = 58016;
				this._autoScaling.HelpContext = 58019;
				break;
			// For any other view only the reference value and scale-per-division keys get help
			// contexts; position and auto-scaling keep whatever they had.
			default:
				this._refValue.HelpContext = 58001;
				this._scalePerDiv.HelpContext = 58006;
				break;
			}
		}
		/// <summary>
		/// Maps the selected view to an index into WlanEvmMimo.TRACE_VIEW_NAMES, which
		/// BindEVMYScalePanel appends to the key names. EVM vs symbol gives 2 for the Normal layout
		/// and 9 otherwise; views not listed leave -1.
		/// </summary>
		private int CalculateParameterIndex()
		{
			int index = -1;
			switch ((ViewSelect)(object)this._viewSelected.Value)
			{
			case ViewSelect.FrequencyResponseView:
				index = 0;
				break;
			case ViewSelect.EVMConstellationView:
				index = 1;
				break;
			case ViewSelect.EVMVsSymbolView:
				if ((EvmVsSymbolViewType)(object)this._evsViewType.Value == EvmVsSymbolViewType.Normal)
				{
					index = 2;
				}
				else
				{
					index = 9;
				}
				break;
			case ViewSelect.EqImpulseResponseView:
				index = 3;
				break;
			case ViewSelect.FFTSEMView:
				index = 5;
				break;
			case ViewSelect.FlatnessView:
				index = 4;
				break;
			}
			return index;
		}
		/// <summary>
		/// Has the event-handler signature so it can be subscribed directly; sender and args are
		/// ignored, which is why ConnectEvents can call it with nulls. Constellation and
		/// EVM-vs-symbol share one binder. FFT SEM binds only while the FFT SEM enable flag is true
		/// and otherwise leaves the keys as they were. Unlisted views hide all four keys.
		/// </summary>
		private void BindScalePanel(object sender, EventArgs e)
		{
			IEnumParameter enumParameter = base._dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
			switch ((ViewSelect)(object)enumParameter.Value)
			{
			case ViewSelect.FrequencyResponseView:
				this.BindFreqRespYScalePanel();
				break;
			case ViewSelect.EqImpulseResponseView:
				this.BindEqImpRespYScalePanel();
				break;
			case ViewSelect.EVMConstellationView:
			case ViewSelect.EVMVsSymbolView:
				this.BindEVMYScalePanel();
				break;
			case ViewSelect.FFTSEMView:
				if (((IParameter<bool>)this._fftSemEnabled).Value)
				{
					this.BindFFTSEMYScalePanel();
				}
				break;
			case ViewSelect.FlatnessView:
				this.BindFlatnessYScalePanel();
				break;
			default:
				this.BindDisableScaleKey();
				break;
			}
		}
		/// <summary>
		/// Binds to the frequency-response arrays (TRACE_VIEW_NAMES[0]). The selected window's
		/// stream, channel and segment come from per-window int arrays; SelectedWindow is 1-based,
		/// so window 1 reads element 0.
		/// </summary>
		private void BindFreqRespYScalePanel()
		{
			int index = this._measViewContainer.CurrentView.SelectedWindow - 1;
			int channelStreamNumber = WlanEvmMimo.GetChannelStreamNumber(this._mimoType);
			IIntParameterArray streamArray = base._dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
			IIntParameterArray channelArray = base._dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
			IIntParameterArray segmentArray = base._dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");
			int stream = ((IParameter<int>)streamArray[index]).Value;
			int channel = ((IParameter<int>)channelArray[index]).Value;
			int segment = ((IParameter<int>)segmentArray[index]).Value;
			// Flattens the 1-based stream/channel pair into an array index: with 4 channels per
			// stream, stream 2 and channel 3 give (2-1)*4+3-1 = 6.
			int paramIndex = (stream - 1) * channelStreamNumber + channel - 1;
			this._refValue.Visible = true;
			this._scalePerDiv.Visible = true;
			this._refPosition.Visible = true;
			this._autoScaling.Visible = true;
			// Segment 2 uses the MIMOSeg2_ arrays; any other segment value uses the MIMO_ arrays
			// at the same flattened index.
			if (segment == 2)
			{
				this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
				this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
				this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
				this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
			}
			else
			{
				this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
				this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
				this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
				this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[0])[paramIndex];
			}
			// Leaves the reference value key as the active function after rebinding.
			base.ActiveFunction = this._refValue;
		}
		/// <summary>
		/// Same steps as BindFreqRespYScalePanel, but reads the equalizer impulse response
		/// per-window arrays and uses TRACE_VIEW_NAMES[3].
		/// </summary>
		private void BindEqImpRespYScalePanel()
		{
			int index = this._measViewContainer.CurrentView.SelectedWindow - 1;
			int channelStreamNumber = WlanEvmMimo.GetChannelStreamNumber(this._mimoType);
			IIntParameterArray streamArray = base._dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
			IIntParameterArray channelArray = base._dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
			IIntParameterArray segmentArray = base._dataDictionary.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");
			int stream = ((IParameter<int>)streamArray[index]).Value;
			int channel = ((IParameter<int>)channelArray[index]).Value;
			int segment = ((IParameter<int>)segmentArray[index]).Value;
			int paramIndex = (stream - 1) * channelStreamNumber + channel - 1;
			this._refValue.Visible = true;
			this._scalePerDiv.Visible = true;
			this._refPosition.Visible = true;
			this._autoScaling.Visible = true;
			if (segment == 2)
			{
				this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
				this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
				this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
				this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
			}
			else
			{
				this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
				this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
				this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
				this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[3])[paramIndex];
			}
			base.ActiveFunction = this._refValue;
		}
		/// <summary>
		/// Indexes the arrays by window rather than by stream and channel, with the trace view name
		/// taken from CalculateParameterIndex.
		/// </summary>
		private void BindEVMYScalePanel()
		{
			int selectedWindow = this._measViewContainer.CurrentView.SelectedWindow - 1;
			this._refValue.Visible = true;
			this._scalePerDiv.Visible = true;
			this._refPosition.Visible = true;
			this._autoScaling.Visible = true;
			// For the IsTwo80 radio standard with the 160 MIMO type, 0-based windows 2 and up map
			// onto the MIMOSeg2_ arrays shifted down by two. SelectedWindow 3 gives 0-based 2 and
			// element 0; SelectedWindow 4 gives element 1. Windows 1 and 2, and all windows in
			// other cases, use the MIMO_ arrays at the 0-based window index.
			if (Utilities.IsTwo80(this._radioStd) && (WlanMimoType)(object)this._mimoType.Value == WlanMimoType.WlanMimoType160 && selectedWindow >= 2)
			{
				this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow - 2];
				this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow - 2];
				this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow - 2];
				this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow - 2];
			}
			else
			{
				this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow];
				this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow];
				this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow];
				this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[this.CalculateParameterIndex()])[selectedWindow];
			}
			base.ActiveFunction = this._refValue;
		}
		/// <summary>
		/// FFT SEM view: uses the MIMO_ arrays for TRACE_VIEW_NAMES[5] at the 0-based window index,
		/// with no segment split.
		/// </summary>
		private void BindFFTSEMYScalePanel()
		{
			int selectedWindow = this._measViewContainer.CurrentView.SelectedWindow - 1;
			this._refValue.Visible = true;
			this._scalePerDiv.Visible = true;
			this._refPosition.Visible = true;
			this._autoScaling.Visible = true;
			this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[5])[selectedWindow];
			this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[5])[selectedWindow];
			this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[5])[selectedWindow];
			this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[5])[selectedWindow];
			base.ActiveFunction = this._refValue;
		}
		/// <summary>
		/// Flatness view: same pattern as FFT SEM, with TRACE_VIEW_NAMES[4].
		/// </summary>
		private void BindFlatnessYScalePanel()
		{
			int selectedWindow = this._measViewContainer.CurrentView.SelectedWindow - 1;
			this._refValue.Visible = true;
			this._scalePerDiv.Visible = true;
			this._refPosition.Visible = true;
			this._autoScaling.Visible = true;
			this._refValue.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[4])[selectedWindow];
			this._scalePerDiv.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<IDoubleParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[4])[selectedWindow];
			this._refPosition.SelectedEnumParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[4])[selectedWindow];
			this._autoScaling.SelectedBooleanParameter = base._dataDictionary.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[4])[selectedWindow];
			base.ActiveFunction = this._refValue;
		}
		/// <summary>
		/// Hides the four keys without changing what they are bound to.
		/// </summary>
		private void BindDisableScaleKey()
		{
			this._refValue.Visible = false;
			this._scalePerDiv.Visible = false;
			this._refPosition.Visible = false;
			this._autoScaling.Visible = false;
		}
		/// <summary>
		/// Subscribes BindScalePanel to view-selection changes and to the current ResultsView's
		/// active-window changes. It then binds once so the keys match the present state as soon as
		/// events are connected.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			this._viewSelected.AfterValueChanged += new EventHandler(this.BindScalePanel);
			if (this._measViewContainer != null)
			{
				// Only a ResultsView supplies ActiveResultWindowChanged; with any other view type,
				// changing windows does not rebind the keys.
				ResultsView resultsView = this._measViewContainer.CurrentView as ResultsView;
				if (resultsView != null)
				{
					resultsView.ActiveResultWindowChanged += new EventHandler(this.BindScalePanel);
				}
			}
			this._viewSelected.AfterValueChanged += new EventHandler(this.BindScalePanel);
			this.BindScalePanel(null, null);
		}
		protected override void DisconnectEvents()
		{
			// Removes the same handlers; the results view is looked up again from CurrentView at
			// this point.
			base.DisconnectEvents();
			this._viewSelected.AfterValueChanged -= new EventHandler(this.BindScalePanel);
			if (this._measViewContainer != null)
			{
				ResultsView resultsView = this._measViewContainer.CurrentView as ResultsView;
				if (resultsView != null)
				{
					resultsView.ActiveResultWindowChanged -= new EventHandler(this.BindScalePanel);
				}
			}
			this._viewSelected.AfterValueChanged -= new EventHandler(this.BindScalePanel);
		}
	}
}
