/*
 * Multi-carrier measurement-setup panel that reshapes the base setup keys. It adds a
 * power-reference branch key, an inner-offset-limits key and a hidden apply-carrier-configuration
 * key, then rearranges the base keys around them. InitializePanelInfo runs in a fixed order:
 * create keys, relabel, place them, and wire events last. Every parameter that affects the power
 * reference is hooked to one handler, which rebuilds the power-reference key's two readback lines
 * using the manual power-reference panel's static formatter.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.MultiCarrier;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Acpr
{
	public class McMeasSetupPanelInfo : MeasSetupPanelInfo
	{
    #region Fields
    protected IOneOfNBranchSoftKeyInfo _powerRef;
		protected IImmediateActionSoftKeyInfo _applyCarrierConfig;
		protected ICommonParametersAdapter _paramsAdapter;
		#endregion

		#region Constructors
		public McMeasSetupPanelInfo(IDataDictionary data, object[] args)
			: base(data, args) 
		{
			// The adapter is needed in CreateKeys to decide whether aggregated channel bandwidth
			// is offered, so it is read in the constructor, before initialization.
			_paramsAdapter =
				(ICommonParametersAdapter)
				data.SafeGet("CommonParametersAdapterRef", true);

		}
		#endregion

		#region Methods

		public override void InitializePanelInfo()
		{
			base.InitializePanelInfo();

			// Order matters: ReplaceKeys inserts keys that CreateKeys builds, and the event
			// handler writes readback on _powerRef, so the keys must exist first.
			CreateKeys();
			ReplaceKeyLabels();
			ReplaceKeys();
			AddEventInfos();
		}

		private void ReplaceKeyLabels()
		{
			// Resource file is used here because these soft panel info class are not specific to LTE.
			_offsetLimits.SetMultilineLabels(SoftpanelResources.OuterOffsetLimits);
		}

		/// <summary>
		/// Keys are swapped in pairs: each removal frees a slot that the following Insert fills at
		/// a fixed index, so the steps must run in this sequence.
		/// </summary>
		protected virtual void ReplaceKeys()
		{
			Remove(_carrierSetup); // Replace Carrier Setup with Power Reference
			Insert(2,_powerRef);

			Remove(_carrierResult); // Replace Carrier Result with Inner Offset Limits
			Insert(4, _innerOffsetLimits);
			_innerOffsetLimits.Position = 4;

			Remove(_phaseNoiseOption); // Replace Phase Noise Option with Carrier Result
			Insert(5, _carrierResult);
			_carrierResult.Position = 5;

			Remove(_measPreset); // Replace Meas Preset with Phase Noise Option
			Insert(11, _phaseNoiseOption);

			// Add Preset key, and apply Carrier Configuration Offset key at the bottom
			AddPageBreak();
			// After the page break the apply key and then the preset key are appended, so preset
			// comes last.
			Add(_applyCarrierConfig);
			Add(_measPreset);
		}

		protected virtual void CreateKeys()
		{
			// Create Power Reference key
			_powerRef = SoftKeyInfoFactory.CreateInstance(_powerRef);
			_powerRef.ButtonStyle = OneOfNBranchStyle.Normal;
			_powerRef.Enabled = true;
			_powerRef.HelpContext = 7043;
			_powerRef.KeyState = SoftKeyStates.Normal;
			_powerRef.LabelText1 = SoftpanelResources.PowerRef;
			_powerRef.UserEnabled = true;
			_powerRef.Visible = true;
			// Both branches open the same power-reference panel with the manual panel type, three
			// help contexts and the ACPR flag. They differ only in the first help context (7137 or
			// 7043) and the aggregation flag.
			if(_paramsAdapter.AggregatedChanBwSupported == true)
			{
				_powerRef.BranchContext = new SoftPanelActivationInfo(typeof(McPowerRefPanelInfo),
				                                                      new object[]
				                                                      	{
				                                                      		typeof (McAcprPowerRefManualPanelInfo),
				                                                      		new[] {
				                                                      			7137,
				                                                      			7044,
				                                                      			7059 },
				                                                      		true /* isAcprPanel*/,
				                                                      		true /* supportAggregation */
				                                                      	});
            }
			else
			{
				_powerRef.BranchContext = new SoftPanelActivationInfo(typeof(McPowerRefPanelInfo),
				                                                      new object[]
				                                                      	{
				                                                      		typeof (McAcprPowerRefManualPanelInfo),
				                                                      		new[] {
				                                                      			7043,
				                                                      			7044,
				                                                      			7059 },
				                                                      		true /* isAcprPanel*/,
				                                                      		false /* supportAggregation */
				                                                      	});
			}
      // Create Apply Carrier Config key
			_applyCarrierConfig = SoftKeyInfoFactory.CreateInstance(_applyCarrierConfig);
			_applyCarrierConfig.ButtonStyle = ImmediateActionStyle.ButtonActionWithCheckMark;
			_applyCarrierConfig.SetMultilineLabels(LteAdvResources.ApplyCarrierConfigOffset);
			_applyCarrierConfig.Enabled = true;
			_applyCarrierConfig.UserEnabled = true;
			_applyCarrierConfig.HelpContext = 7112;
			_applyCarrierConfig.KeyState = SoftKeyStates.Normal;
			_applyCarrierConfig.Position = 4;
			_applyCarrierConfig.Click += ApplyToMeasOffsLimitKey_Click;
            // Starts hidden even though it is added to the panel in ReplaceKeys.
            _applyCarrierConfig.Visible = false;

			// Create Inner Offset Limit Key
			_innerOffsetLimits = SoftKeyInfoFactory.CreateInstance(_innerOffsetLimits);
			// The inner-offset-limits panel receives the measurement object as its argument.
			_innerOffsetLimits.BranchContext = new SoftPanelActivationInfo(typeof(InnerOffsetLimitsPanelInfo), new object []{_theMeas});
			_innerOffsetLimits.ButtonStyle = BranchStyle.Normal;
			_innerOffsetLimits.Enabled = true;
			_innerOffsetLimits.HelpContext = 7115;
			_innerOffsetLimits.KeyState = SoftKeyStates.Normal;
			// Do not use Application specific strings. ACP is not an application and can exist with another application. Use a Resource file that is common to ACP and application.
            _innerOffsetLimits.SetMultilineLabels(SoftpanelResources.InnerOffsetLimits);
			_innerOffsetLimits.Name = "_innerOffsetLimits";
			_innerOffsetLimits.UserEnabled = true;
			_innerOffsetLimits.Visible = true;
		}

		private void AddEventInfos()
		{
			EventHandler handler = new EventHandler(OnPowerRefChanged);

			// Radio device changes which array entry is current, so it also triggers a readback
			// refresh; only this registration passes the extra true flag.
			AddEventInfo(_dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device"), handler, AfterValueChanged, true);

			IEnumParameterArray refType = _dataDictionary.SafeGet("PowerReferenceType") as IEnumParameterArray;
			// Entries 0 and 1 of each per-device array are hooked one by one, so a change to
			// either entry refreshes the readback.
			AddEventInfo(refType[0], handler, AfterValueChanged);
			AddEventInfo(refType[1], handler, AfterValueChanged);

			IEnumParameter measType = _dataDictionary.SafeGet("AcpMeasurementType") as IEnumParameter; 
			AddEventInfo(measType, handler, AfterValueChanged);

			IIntParameterArray carrier = _dataDictionary.SafeGet("CarrierIndex") as IIntParameterArray;
			AddEventInfo(carrier[0], handler, AfterValueChanged);
			AddEventInfo(carrier[1], handler, AfterValueChanged);

			IAmplitudeParameterArray manualPowerRef = _dataDictionary.SafeGet("AcpPowerReferenceArray") as IAmplitudeParameterArray;
			AddEventInfo(manualPowerRef[0], handler, AfterValueChanged);
			AddEventInfo(manualPowerRef[1], handler, AfterValueChanged);

			IDoubleParameterArray manualPsdRef = _dataDictionary.SafeGet("AcpPsdReferenceArray") as IDoubleParameterArray;
			AddEventInfo(manualPsdRef[0], handler, AfterValueChanged);
			AddEventInfo(manualPsdRef[1], handler, AfterValueChanged);
		}

		/// <summary>
		/// Element 0 of the formatter's result goes to the first readback line and element 1 to the
		/// second.
		/// </summary>
		private void OnPowerRefChanged(object sender, EventArgs ea)
		{
			string[] readback = McAcprPowerRefManualPanelInfo.GetPowerRefStrings(_dataDictionary);
			_powerRef.Readback1 = readback[0];
			_powerRef.Readback2 = readback[1];
		}

		private void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
		{
			// Runs the dictionary's apply action only when it exists and has a callback; otherwise
			// the click does nothing.
			ImmediateAction applyToMeasLimitAction = _dataDictionary.SafeGet("ApplyCarrConfToOffsLimitForAcp") as ImmediateAction;
			if (applyToMeasLimitAction != null && applyToMeasLimitAction.CallbackDelegate != null)
			{
				applyToMeasLimitAction.CallbackDelegate.DynamicInvoke();
			}
		}
		#endregion
	}
}
