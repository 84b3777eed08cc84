/*
 * Builds the Advanced soft panel for the PvT measurement setup. It has four numeric keys bound to
 * the burst search, idle slot and time reference parameters, and an IF gain key that branches to
 * its own sub-panel. Both constructors fetch the IF gain and burst sync parameters, then
 * InitializeSoftPanelInfo creates, labels, binds and adds the five keys. ConnectEvents and
 * DisconnectEvents attach and detach handlers on those three parameters, and each handler queues
 * its key update through the parent control. When the panel becomes active, OnActiveContext runs
 * both handlers so that enabled states and the IF gain readback match the current values.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.MAC.PvT1xev;


namespace Agilent.SA.Measurements.PvT1xev
{
	/// <summary>
	/// Summary description for PVT_Meas_MeasSetup_MeasSetup_Advanced_PanelInfo.
	/// </summary>
	public class PVT_Meas_MeasSetup_MeasSetup_Advanced_PanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Set only by the two-argument constructor; the single-argument constructor leaves it
		/// null.
		/// </summary>
		private MeasurementBase _theMeas;
		private ResourceManager _res;
		private IActiveFunctionSoftKeyInfo _BurstSearchSlopeThresholdButton;
		private IActiveFunctionSoftKeyInfo _BurstSearchSlopeDetectTimeButton;
		private IActiveFunctionSoftKeyInfo _IdleSlotThresholdButton;
		private IActiveFunctionSoftKeyInfo _TimeReferenceOffsetButton;
		/// <summary>
		/// Shows the IF gain level as readback along with the auto flag; ChangeIfGain keeps it in
		/// step with the two boolean parameters below.
		/// </summary>
		private IAutoOneOfNSoftKeyInfo _IFGainButton;
		/// <summary>
		/// IF gain auto/manual flag; a change to it or to _IFGainState refreshes the IF gain key.
		/// </summary>
		private IBooleanParameter _IFGainAutoMan;
		private IBooleanParameter _IFGainState;
		/// <summary>
		/// Burst sync mode; its value decides which keys Do_SlotType_ValueChanged enables.
		/// </summary>
		private IEnumParameter _SlotType;

		public PVT_Meas_MeasSetup_MeasSetup_Advanced_PanelInfo(IDataDictionary data)
			: base(data)
		{
			_theMeas = null;
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			_IFGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			_IFGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
			_SlotType = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
			InitializeSoftPanelInfo(data);
		}

		public PVT_Meas_MeasSetup_MeasSetup_Advanced_PanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// args[0] must be the measurement object. An empty array throws
			// IndexOutOfRangeException, a null array throws NullReferenceException and another
			// type throws InvalidCastException, all before any key is built.
			_theMeas = (MeasurementBase)args[0];
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			_IFGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			_IFGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
			_SlotType = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
			InitializeSoftPanelInfo(data);
		}

		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			_BurstSearchSlopeThresholdButton = SoftKeyInfoFactory.CreateInstance(_BurstSearchSlopeThresholdButton);
			_BurstSearchSlopeDetectTimeButton = SoftKeyInfoFactory.CreateInstance(_BurstSearchSlopeDetectTimeButton);
			_IdleSlotThresholdButton = SoftKeyInfoFactory.CreateInstance(_IdleSlotThresholdButton);
			_TimeReferenceOffsetButton = SoftKeyInfoFactory.CreateInstance(_TimeReferenceOffsetButton);
			_IFGainButton = SoftKeyInfoFactory.CreateInstance(_IFGainButton);

			// initialize the _BurstSearchSlopeThresholdButton object(SoftKeyInfoBase.cs)
			_BurstSearchSlopeThresholdButton.Name = _res.GetString("BurstSlopeThreshold");
			_BurstSearchSlopeThresholdButton.BinaryVisible = false;
			_BurstSearchSlopeThresholdButton.SetMultilineLabels(_res.GetString("BurstSlopeThreshold"));
			_BurstSearchSlopeThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_BurstSlopeThreshold");
			_BurstSearchSlopeThresholdButton.HelpContext = 0x705a; //tag-keysight-help-id: PVT_MEAS_ADV_BURST_SRCH_SLOPE
			_BurstSearchSlopeThresholdButton.Position = 1;

			// initialize the _BurstSearchSlopeDetectTimeButton object(SoftKeyInfoBase.cs)
			_BurstSearchSlopeDetectTimeButton.Name = _res.GetString("BurstSlopeDetectIntvl");
			_BurstSearchSlopeDetectTimeButton.BinaryVisible = false;
			_BurstSearchSlopeDetectTimeButton.SetMultilineLabels(_res.GetString("BurstSlopeDetectIntvl"));
			_BurstSearchSlopeDetectTimeButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_BurstSlopeDetectPeriod");
			_BurstSearchSlopeDetectTimeButton.HelpContext = 0x705b; //tag-keysight-help-id: PVT_MEAS_ADV_BURST_SRCH_INTERVAL
			_BurstSearchSlopeDetectTimeButton.Position = 2;

			// initialize the _IdleSlotThresholdButton object(SoftKeyInfoBase.cs)
			_IdleSlotThresholdButton.Name = _res.GetString("IdleSlotThreshold");
			_IdleSlotThresholdButton.BinaryVisible = false;
			_IdleSlotThresholdButton.SetMultilineLabels(_res.GetString("IdleSlotThreshold"));
			_IdleSlotThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_IdleSlotThreshold");
			_IdleSlotThresholdButton.HelpContext = 0x705c; //tag-keysight-help-id: PVT_MEAS_ADV_IDLE_SLOT_THRSH
			_IdleSlotThresholdButton.Position = 3;

			// initialize the _TimeReferenceOffsetButton object(SoftKeyInfoBase.cs)
			_TimeReferenceOffsetButton.Name = _res.GetString("TimeRefOffset");
			_TimeReferenceOffsetButton.BinaryVisible = false;
			_TimeReferenceOffsetButton.SetMultilineLabels(_res.GetString("TimeRefOffset"));
			// Only element 0 of the time reference offset array is bound to this key.
			_TimeReferenceOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameterArray>("PvT_TimeRefOffset")[0];
			_TimeReferenceOffsetButton.HelpContext = 0x705d; //tag-keysight-help-id: PVT_MEAS_ADV_TIME_REF_OFFSET
			_TimeReferenceOffsetButton.Position = 4;

			// initialize the _IFGainButton object(SoftKeyInfoBase.cs)
			_IFGainButton.Name = SoftpanelResources.IfGain;
			_IFGainButton.SetMultilineLabels(SoftpanelResources.IfGain);
			// The key is bound to the auto flag, not to the gain level; the level only appears as
			// the readback set in ChangeIfGain.
			_IFGainButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			// Pressing this key branches to the IF gain sub-panel instead of editing a value on
			// this panel.
			_IFGainButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo));
			_IFGainButton.HelpContext = 0x705e; //tag-keysight-help-id: PVT_MEAS_ADV_IF_GAIN
			// Visibility is read once here; nothing in this class re-evaluates it later.
			_IFGainButton.Visible = IoUtils.IFGainIsAvailable;
			_IFGainButton.Position = 5;

			// initialize the Advanced panelinfo
			this.Add(_BurstSearchSlopeThresholdButton);
			this.Add(_BurstSearchSlopeDetectTimeButton);
			this.Add(_IdleSlotThresholdButton);
			this.Add(_TimeReferenceOffsetButton);
			this.Add(_IFGainButton);

			this.Name = SoftpanelResources.AdvancedTitle; //tag-agiste: SoftPanelInfo.Name 
			this.Title = SoftpanelResources.AdvancedTitle;
			this.HelpContext = 0x7059; //tag-keysight-help-id: PVT_MEAS_ADV_TITLE
			// Runs each time the panel becomes active, so key states are refreshed from the
			// current parameter values.
			this.ActiveContext = new EventHandler(OnActiveContext);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Both IF gain parameters share one handler because the readback depends on both
			// values.
			_IFGainAutoMan.AfterValueChanged += new EventHandler(OnIfGainChanged);
			_IFGainState.AfterValueChanged += new EventHandler(OnIfGainChanged);
			_SlotType.AfterValueChanged += new EventHandler(On_SlotType_ValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// A new delegate for the same method and target compares equal to the one added in
			// ConnectEvents, so this removes that subscription.
			_IFGainAutoMan.AfterValueChanged -= new EventHandler(OnIfGainChanged);
			_IFGainState.AfterValueChanged -= new EventHandler(OnIfGainChanged);
			_SlotType.AfterValueChanged -= new EventHandler(On_SlotType_ValueChanged);
		}

		private void On_SlotType_ValueChanged(object sender, EventArgs e)
		{
			// The update is queued on the parent control, and _SlotType.Value is read only when
			// the delegate runs, so it applies the value current at that moment.
			ControlsHelper.SafeBeginInvoke((Control)this.ParentControl, new MethodInvoker(delegate
			{
				Do_SlotType_ValueChanged((BurstSyncType)_SlotType.Value);
			}));
		}

		// Burst sync mode decides whether the burst search and time reference keys are enabled
		private void Do_SlotType_ValueChanged(BurstSyncType val)
		{
			// Example: Manual disables the slope threshold, slope detect interval and time
			// reference offset keys, and Auto enables them. The idle slot threshold key is not
			// touched in either mode.
			switch (val)
			{
				case BurstSyncType.Auto:
					_BurstSearchSlopeThresholdButton.Enabled = true;
					_BurstSearchSlopeDetectTimeButton.Enabled = true;
					_TimeReferenceOffsetButton.Enabled = true;
					break;

				case BurstSyncType.Manual:
					_BurstSearchSlopeThresholdButton.Enabled = false;
					_BurstSearchSlopeDetectTimeButton.Enabled = false;
					_TimeReferenceOffsetButton.Enabled = false;
					break;

				default:
					// Any other value only raises a debug assertion and leaves every enabled state
					// as it was.
					AssertUtil.DebugAssert(this.Name, false, "BurstSync out of range");
					break;
			}
		}


        private void OnIfGainChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)this.ParentControl, new MethodInvoker(delegate
            {
                // Both values are read when the queued delegate runs, not when the event fired.
                ChangeIfGain(_IFGainAutoMan.Value, _IFGainState.Value);
            }));
        }

        private void ChangeIfGain(bool isAuto, bool isHighGain)
        {
            // Example: IFGain true with IFGainAuto false shows the high gain readback with the key
            // set to manual.
            if (isHighGain)
                _IFGainButton.SetMultilineReadback(SoftpanelResources.HighGain);
            else
                _IFGainButton.SetMultilineReadback(SoftpanelResources.LowGain);

            if (isAuto)
                _IFGainButton.Auto = true;
            else
                _IFGainButton.Auto = false;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Passing null and EventArgs.Empty reuses the change handlers, so this refresh is also
            // queued on the parent control rather than applied at once.
            On_SlotType_ValueChanged(null, EventArgs.Empty);
            OnIfGainChanged(null, EventArgs.Empty);
        }
    }
}
