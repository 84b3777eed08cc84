/*
 * Builds the soft-key panel for editing per-region limits of a PvT measurement: a region selector
 * plus keys for start and stop offsets, interval, and upper and lower relative mask levels, each
 * mask with an on/off state. Both constructors fetch the region enum parameter and seven parameter
 * arrays from the data dictionary, then InitializeSoftPanelInfo creates six keys and binds each to
 * the array element indexed by the current region. When the region changes or the panel becomes
 * active, work is queued onto the parent control's thread, where the region readback is refreshed,
 * every key is rebound to the new region's elements and the active function is recomputed.
 * ConnectEvents and DisconnectEvents add and remove the region subscription as a pair.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;

using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.MeasPresentationCommon;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.MeasCore;

using Keysight.SA.Data;

using Utils = Agilent.SA.Utils;



namespace Agilent.SA.Measurements.PvT1xev
{
	/// <summary>
	/// PanelInfo class for the PvT Meas Setup Region Limits menu
	/// </summary>
	public class PVT_Meas_MeasSetup_MeasSetup_RegionLimits_PanelInfo : SoftPanelInfo
	{
		#region Members and Constructor
		// Measurement
		private MeasurementBase _theMeas;
		/// <summary>
		/// Supplies every key label, the panel title and the region readback strings.
		/// </summary>
		private ResourceManager _res;

		// Filter Parameters
		private IEnumParameter _Region;
		/// <summary>
		/// Each array holds one parameter per region and is always indexed by the integer value of
		/// _Region.
		/// </summary>
		private ITimeParameterArray _startTimeArray;
		private ITimeParameterArray _stopTimeArray;
		private ITimeParameterArray _intervalArray;
		private IRelativeAmplitudeParameterArray _upperRelStartArray;
		private IBooleanParameterArray _upperStateArray;
		private IRelativeAmplitudeParameterArray _lowerRelStartArray;
		private IBooleanParameterArray _lowerStateArray;

		// Buttons
		private IOneOfNBranchSoftKeyInfo _RegionButton;
		private IActiveFunctionSoftKeyInfo _OffsetStartButton;
		private IActiveFunctionSoftKeyInfo _OffsetStopButton;
		private IActiveFunctionSoftKeyInfo _RegionIntervalButton;
		private IActiveFunctionSoftKeyInfo _UpperMaskRelativeAmplitudeLevelsButton;
		private IActiveFunctionSoftKeyInfo _LowerMaskRelativeAmplitudeLevelsButton;

		/// <summary>
		/// Constructor for PVT_Meas_MeasSetup_MeasSetup_RegionLimits_PanelInfo with no args
		/// </summary>
		public PVT_Meas_MeasSetup_MeasSetup_RegionLimits_PanelInfo(IDataDictionary data) : base(data)
		{
			// Create the measurement
			_theMeas = null;

			// Create the filter parameters
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			// The region value read here indexes every array below, both at construction and after
			// each region change.
			_Region = _dataDictionary.SafeGet<IEnumParameter>("PvT_RegionSelection");
			_startTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS");
			_stopTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS");
			_intervalArray = _dataDictionary.SafeGet<ITimeParameterArray>("PVT_IdleSlotIntervalArray");
			_upperRelStartArray = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_UpperRelStartArray_BS");
			_upperStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_BS");
			_lowerRelStartArray = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_LowerRelStartArray_BS");
			_lowerStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_BS");
			
			// Must run after the lookups above, because binding the keys indexes the arrays with
			// _Region.Value.
			InitializeSoftPanelInfo(data);
		}

		/// <summary>
		/// Constructor for PVT_Meas_MeasSetup_MeasSetup_RegionLimits_PanelInfo
		/// </summary>
		public PVT_Meas_MeasSetup_MeasSetup_RegionLimits_PanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			// Create the measurement		
			_theMeas = (MeasurementBase)args[0];

			// Create the filter parameters		
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			// Same lookups as the single-argument constructor. The only difference is that
			// _theMeas comes from args[0], and the Region key passes it on to the panel it
			// branches to.
			_Region = _dataDictionary.SafeGet<IEnumParameter>("PvT_RegionSelection");
			_startTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS");
			_stopTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS");
			_intervalArray = _dataDictionary.SafeGet<ITimeParameterArray>("PVT_IdleSlotIntervalArray");
			_upperRelStartArray = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_UpperRelStartArray_BS");
			_upperStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_BS");
			_lowerRelStartArray = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_LowerRelStartArray_BS");
			_lowerStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_BS");
			
			// Initialize the Soft Panel Info
			InitializeSoftPanelInfo(data);
		}
		#endregion

		#region Softpanel Info Initialization
		/// <summary>
		/// Initializes the Soft Panel Info
		/// </summary>
		/// <param name="data">The data dictionary</param>
		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			// Create the soft keys
			_RegionButton = SoftKeyInfoFactory.CreateInstance(_RegionButton);
			// Each field is still null when passed, so the call can go only by the argument's
			// declared type.
			_OffsetStartButton = SoftKeyInfoFactory.CreateInstance(_OffsetStartButton);
			_OffsetStopButton = SoftKeyInfoFactory.CreateInstance(_OffsetStopButton);
			_RegionIntervalButton = SoftKeyInfoFactory.CreateInstance(_RegionIntervalButton);
			_UpperMaskRelativeAmplitudeLevelsButton = SoftKeyInfoFactory.CreateInstance(_UpperMaskRelativeAmplitudeLevelsButton);
			_LowerMaskRelativeAmplitudeLevelsButton = SoftKeyInfoFactory.CreateInstance(_LowerMaskRelativeAmplitudeLevelsButton);

			// Initialize the soft keys
			_RegionButton.Name = _res.GetString("Region");
			_RegionButton.SetMultilineLabels(_res.GetString("Region"));
			_RegionButton.ButtonStyle = OneOfNBranchStyle.Normal;
			// Opens the region selection panel, handing it _theMeas, which is null when this panel
			// was built with the single-argument constructor.
			_RegionButton.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.PvT1xev.PVT_Meas_MeasSetup_MeasSetup_RegionLimits_Region_PanelInfo), new Object[] { _theMeas });
			_RegionButton.HelpContext = 28742;
			_RegionButton.Position = 0;

			_OffsetStartButton.Name = _res.GetString("OffsetStart");
			// A plain value key with no on/off half, unlike the two mask keys below.
			_OffsetStartButton.BinaryVisible = false;
			_OffsetStartButton.SetMultilineLabels(_res.GetString("OffsetStart"));
			// Binds to the element for the region selected now. For example, if _Region.Value
			// casts to 2, this key edits _startTimeArray[2] until a region change rebinds it.
			_OffsetStartButton.SelectedDataParameter = _startTimeArray[(int)_Region.Value];
			_OffsetStartButton.HelpContext = 28743;
			_OffsetStartButton.Position = 1;
			// Clicking makes this key the active function. The interval key gets no Click handler
			// here, so it becomes active only through UpdateActiveFunction.
			_OffsetStartButton.Click = new EventHandler(On_OffsetStartButton_Clicked);

			_OffsetStopButton.Name = _res.GetString("OffsetStop");
			_OffsetStopButton.BinaryVisible = false;
			_OffsetStopButton.SetMultilineLabels(_res.GetString("OffsetStop"));
			_OffsetStopButton.SelectedDataParameter = _stopTimeArray[(int)_Region.Value];
			_OffsetStopButton.HelpContext = 28744;
			_OffsetStopButton.Position = 2;
			_OffsetStopButton.Click = new EventHandler(On_OffsetStopButton_Clicked);
			
			_RegionIntervalButton.Name = _res.GetString("Interval");
			_RegionIntervalButton.BinaryVisible = false;
			_RegionIntervalButton.SetMultilineLabels(_res.GetString("Interval"));
			// Interval values come from a separate array that is not tied to the start and stop
			// arrays, but it is indexed by the same region.
			_RegionIntervalButton.SelectedDataParameter = _intervalArray[(int)_Region.Value];
			_RegionIntervalButton.HelpContext = 28745;
			_RegionIntervalButton.Position = 3;
	
			_UpperMaskRelativeAmplitudeLevelsButton.Name = _res.GetString("UpperMask");
			_UpperMaskRelativeAmplitudeLevelsButton.SetMultilineLabels(_res.GetString("UpperMask"));
			// BinaryOnOff pairs the relative level in SelectedDataParameter with the on/off state
			// in SelectedBooleanParameter, both for the same region.
			_UpperMaskRelativeAmplitudeLevelsButton.ButtonStyle = ActiveFunctionStyle.BinaryOnOff;
			_UpperMaskRelativeAmplitudeLevelsButton.BinaryLeftText = SoftpanelResources.On;
			_UpperMaskRelativeAmplitudeLevelsButton.BinaryRightText = SoftpanelResources.Off;
			// Both the upper mask and the lower mask start with BinaryToggle set to true.
			_UpperMaskRelativeAmplitudeLevelsButton.BinaryToggle = true;
			_UpperMaskRelativeAmplitudeLevelsButton.SelectedDataParameter = _upperRelStartArray[(int)_Region.Value];
			// UpdateActiveFunction reads this state, and the key can become the active function
			// only while it is true.
			_UpperMaskRelativeAmplitudeLevelsButton.SelectedBooleanParameter = _upperStateArray[(int)_Region.Value];
			_UpperMaskRelativeAmplitudeLevelsButton.HelpContext = 28746;
			_UpperMaskRelativeAmplitudeLevelsButton.Position = 4;
						
			_LowerMaskRelativeAmplitudeLevelsButton.Name = _res.GetString("LowerMask");
			_LowerMaskRelativeAmplitudeLevelsButton.SetMultilineLabels(_res.GetString("LowerMask"));
			_LowerMaskRelativeAmplitudeLevelsButton.ButtonStyle = ActiveFunctionStyle.BinaryOnOff;
			_LowerMaskRelativeAmplitudeLevelsButton.BinaryLeftText = SoftpanelResources.On;
			_LowerMaskRelativeAmplitudeLevelsButton.BinaryRightText = SoftpanelResources.Off;
			_LowerMaskRelativeAmplitudeLevelsButton.BinaryToggle = true;
			// Mirrors the upper mask, with its level and state taken from the lower arrays for the
			// same region.
			_LowerMaskRelativeAmplitudeLevelsButton.SelectedDataParameter = _lowerRelStartArray[(int)_Region.Value];
			_LowerMaskRelativeAmplitudeLevelsButton.SelectedBooleanParameter = _lowerStateArray[(int)_Region.Value];
			_LowerMaskRelativeAmplitudeLevelsButton.HelpContext = 28748;
			_LowerMaskRelativeAmplitudeLevelsButton.Position = 5;
			
			// Add the soft keys to the soft panel
			Add(_RegionButton);
			// Display order comes from the Position values 0 through 5 set above.
			Add(_OffsetStartButton);
			Add(_OffsetStopButton);
			Add(_RegionIntervalButton);
			Add(_UpperMaskRelativeAmplitudeLevelsButton);
			Add(_LowerMaskRelativeAmplitudeLevelsButton);

			// Initialize the Soft Panel
			this.Name = _res.GetString("RegionLimits");
			this.Title = _res.GetString("RegionLimits");
			this.HelpContext = 28741;
			// Makes each activation of the panel rerun the region-change path, so the readback and
			// bindings match the current region even if it changed while the panel was hidden.
			this.ActiveContext = new EventHandler(OnActiveContext);
			// Offset start is the default active function, before any click or region change.
			this.ActiveFunction = _OffsetStartButton;
		}
		#endregion

		#region Connect and Disconnect Events
		/// <summary>
		/// Connects events
		/// </summary>
		protected override void ConnectEvents()
		{
			// Connect base events
			base.ConnectEvents();
			
			// Connect filter events
			_Region.AfterValueChanged += new EventHandler(On_Region_ValueChanged);
		}

		/// <summary>
		/// Disconnects events
		/// </summary>
		protected override void DisconnectEvents()
		{
			// Disconnect base events
			base.DisconnectEvents();

			// Disconnect filter events
			_Region.AfterValueChanged -= new EventHandler(On_Region_ValueChanged);
		}
		#endregion

		#region Parameter Events

		/// <summary>
		/// The parameter event may be raised off the UI thread, so the work is queued onto
		/// ParentControl. The delegate reads _Region.Value when it runs, so it always uses the
		/// latest value rather than the one at the time of the event.
		/// </summary>
		private void On_Region_ValueChanged(object sender, System.EventArgs e)
		{
			Utils.ControlsHelper.SafeBeginInvoke(this.ParentControl, new MethodInvoker(delegate { Do_Region_ValueChanged((PvTRegion)_Region.Value); }));
		}

		private delegate void Region_ValueChanged_Delegate();

		/// <summary>
		/// Sets the Region key readback from the selected region. Any value other than B through E
		/// shows A's label through the shared default case.
		/// </summary>
		private void Do_Region_ValueChanged(PvTRegion val)
		{
			switch (val)
			{
				case PvTRegion.A:
				default:
					_RegionButton.SetMultilineReadback(_res.GetString("A"));
					break;
				case PvTRegion.B:
					_RegionButton.SetMultilineReadback(_res.GetString("B"));
					break;
				case PvTRegion.C:
					_RegionButton.SetMultilineReadback(_res.GetString("C"));
					break;
				case PvTRegion.D:
					_RegionButton.SetMultilineReadback(_res.GetString("D"));
					break;
				case PvTRegion.E:
					_RegionButton.SetMultilineReadback(_res.GetString("E"));
					break;
			}

			// Rebinds all seven bindings from _Region.Value rather than val. For example, a change
			// to the region with index 3 points every key at element 3 of its array.
			_OffsetStartButton.SelectedDataParameter = _startTimeArray[(int)_Region.Value];
			_OffsetStopButton.SelectedDataParameter = _stopTimeArray[(int)_Region.Value];
			_RegionIntervalButton.SelectedDataParameter = _intervalArray[(int)_Region.Value];
			_UpperMaskRelativeAmplitudeLevelsButton.SelectedDataParameter = _upperRelStartArray[(int)_Region.Value];
			_UpperMaskRelativeAmplitudeLevelsButton.SelectedBooleanParameter = _upperStateArray[(int)_Region.Value];
			_LowerMaskRelativeAmplitudeLevelsButton.SelectedDataParameter = _lowerRelStartArray[(int)_Region.Value];
			_LowerMaskRelativeAmplitudeLevelsButton.SelectedBooleanParameter = _lowerStateArray[(int)_Region.Value];

			// Recomputed after rebinding so the current active function refers to a key that now
			// holds the new region's parameter.
			UpdateActiveFunction();
		}
		#endregion

		#region SoftKey Events
		
		/// <summary>
		/// Makes offset start the active function when its key is pressed.
		/// </summary>
		private void On_OffsetStartButton_Clicked(object sender, System.EventArgs e)
		{
			this.ActiveFunction = _OffsetStartButton;
		}

		private void On_OffsetStopButton_Clicked(object sender, System.EventArgs e)
		{
			// Makes offset stop the active function when its key is pressed.
			this.ActiveFunction = _OffsetStopButton;
		}

		#endregion

		/// <summary>
		/// UpdateActiveFunction - Check which soft key is selected and update the active function
		/// </summary>
		private void UpdateActiveFunction()
		{
			// OffsetStart
			if (_OffsetStartButton.KeyState == SoftKeyStates.Current)
			{
				// The checks run in priority order: offset start, offset stop, upper mask, lower
				// mask, interval. The first key in the Current state wins.
				SoftPanel.CurrentActiveFunction = _OffsetStartButton.SoftKey as ActiveFunctionButton;
			}

			// OffsetStop
			else if (_OffsetStopButton.KeyState == SoftKeyStates.Current)
			{
				SoftPanel.CurrentActiveFunction = _OffsetStopButton.SoftKey as ActiveFunctionButton;
			}
			// Upper Mask Relative Amplitude Levels
			else if (_UpperMaskRelativeAmplitudeLevelsButton.KeyState == SoftKeyStates.Current  && _UpperMaskRelativeAmplitudeLevelsButton.SelectedBooleanParameter.Value == true)
			{
				// A mask key counts only while its state for this region is on. A current mask key
				// that is off falls through to the interval check and then to null.
				SoftPanel.CurrentActiveFunction = _UpperMaskRelativeAmplitudeLevelsButton.SoftKey as ActiveFunctionButton;
			}
			// Lower Mask Relative Amplitude Levels
			else if (_LowerMaskRelativeAmplitudeLevelsButton.KeyState == SoftKeyStates.Current && _LowerMaskRelativeAmplitudeLevelsButton.SelectedBooleanParameter.Value == true)
			{
				SoftPanel.CurrentActiveFunction = _LowerMaskRelativeAmplitudeLevelsButton.SoftKey as ActiveFunctionButton;
			}
			// Interval
			else if (_RegionIntervalButton.KeyState == SoftKeyStates.Current)
			{
				// Interval is checked after both mask keys, so a current mask that is on takes
				// priority over it.
				SoftPanel.CurrentActiveFunction = _RegionIntervalButton.SoftKey as ActiveFunctionButton;
			}
			else
			{
				// With no qualifying key current, the active function is cleared.
				SoftPanel.CurrentActiveFunction = null;
			}
		}
		
		private void OnActiveContext(object sender, System.EventArgs e)
		{
			// The handler ignores its arguments, so a null sender and empty arguments are enough
			// to trigger a full refresh.
			this.On_Region_ValueChanged(null, System.EventArgs.Empty);
		}
	}
}
