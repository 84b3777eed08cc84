/*
 * Builds the descriptions of four softkey menus: a carrier panel, a peak search panel, a frequency
 * panel and an I/Q polar view settings panel. Each constructor creates its keys through
 * SoftKeyInfoFactory, sets their labels, styles, positions and help ids, and adds them to the
 * panel. The frequency panel adds a branch key that opens the carrier panel. The carrier panel
 * binds its keys to data dictionary parameters while it is being built. The view settings panel
 * waits until ConnectEvents to bind its keys and clears them again in DisconnectEvents. The peak
 * search panel takes its help ids and click handlers from its constructor args.
 */
using System;
using System.Resources;
using System.Text;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.GpsaInstrumentInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.Sa.System;
using Keysight.SA.Data;

using MeasPresentation = Agilent.SA.Measurements.Presentation;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Panel with two long active-function keys, each bound to a data dictionary parameter when the
	/// panel is constructed; its args are only passed to the base class.
	/// </summary>
	public class TdscdmaDemodCarrierConfigPanelInfo : SoftPanelInfo
	{
		#region Internal variables
		protected IActiveFunctionSoftKeyInfo _CarrierNumber;
		protected IActiveFunctionSoftKeyInfo _CarrierOffset;
		#endregion

		public TdscdmaDemodCarrierConfigPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			InitializePanel();
		}

		void InitializePanel()
		{
			// Labels and the title come from the resources tied to this type, so the keys
			// "CarrierNumber", "CarrierOffset" and "Title" must exist there or the text is null.
			ResourceManager rm = new System.Resources.ResourceManager(typeof(TdscdmaDemodCarrierConfigPanelInfo));

			_CarrierNumber = SoftKeyInfoFactory.CreateInstance(_CarrierNumber);
			_CarrierOffset = SoftKeyInfoFactory.CreateInstance(_CarrierOffset);

			_CarrierNumber.ButtonStyle = ActiveFunctionStyle.Long;
			_CarrierNumber.LabelText1 = rm.GetString(@"CarrierNumber");
			// The as cast leaves the key without a parameter when the entry is not an IParameter.
			_CarrierNumber.SelectedDataParameter = _dataDictionary["Carrier Number"] as IParameter;		
			_CarrierNumber.Position = 0;
			_CarrierNumber.HelpContext = 27000;

			_CarrierOffset.ButtonStyle = ActiveFunctionStyle.Long;
			_CarrierOffset.LabelText1 = rm.GetString(@"CarrierOffset");
			// This key is bound to the "Carrier Result" entry, and the CarrierResult property
			// exposes it.
			_CarrierOffset.SelectedDataParameter = _dataDictionary["Carrier Result"] as IParameter;
			_CarrierOffset.Position = 1;
			_CarrierOffset.HelpContext = 27001;


			// Keys are added in the order of their Position values, 0 then 1.
			this.Add(_CarrierNumber);
			this.Add(_CarrierOffset);

			this.Name = "TdscdmaDemodCarrierConfigPanelInfo";
			this.Title = rm.GetString(@"Title");
			this.HelpContext = 26999;
		}

		#region IPanelInfo Members

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public IActiveFunctionSoftKeyInfo CarrierNumber
		{
			get

			{
				return _CarrierNumber;
			}

		}

		/// <summary>
		/// Returns the key built as _CarrierOffset, the one bound to "Carrier Result".
		/// </summary>
		public IActiveFunctionSoftKeyInfo CarrierResult
		{
			get

			{
				return _CarrierOffset;
			}

		}


		#endregion
	}

		#region TdmdaDemodPeakSearchPanelInfo
	/// <summary>
	/// Peak search panel whose help ids and click handlers are supplied through args; when args are
	/// missing or malformed, the keys keep help id -1 and have no handler assigned.
	/// </summary>
	public class TdscdmaDemodPeakSearchPanelInfo : SoftPanelInfo
	{
		#region Private variables
		IImmediateActionSoftKeyInfo _nextPk;
		IImmediateActionSoftKeyInfo _nextPkRight;
		IImmediateActionSoftKeyInfo _nextPkLeft;
		IImmediateActionSoftKeyInfo _markerDelta;
		IImmediateActionSoftKeyInfo _pkPkSearch;
		IImmediateActionSoftKeyInfo _minSearch;

		/// <summary>
		/// The -1 defaults remain whenever ExtractArgs returns before assigning the ids.
		/// </summary>
		int _menuID = -1;
		int _nLowID = -1;
		int _nRID = -1;
		int _nLID = -1;
		int _deltaID = -1;
		int _p2PID = -1;
		int _minID = -1;

		EventHandler _nextPkHandler;
		EventHandler _nextPkRightHandler;
		EventHandler _nextPkLeftHandler;
		EventHandler _markerDeltaHandler;
		EventHandler _pkPkHandler;
		EventHandler _minSearchHandler;
		#endregion



		public TdscdmaDemodPeakSearchPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			ExtractArgs(args);
			InitializePanelInfo();
		}

		/// <summary>
		/// Expects args = { int[7] help ids, EventHandler[6] handlers }, in the order menu, next
		/// peak, right, left, delta, peak-to-peak, min. Each check returns early, so valid ids
		/// paired with a null handlers array still set all seven ids but no handlers. A non-null
		/// element of the wrong type makes the direct casts throw InvalidCastException.
		/// </summary>
		void ExtractArgs(object[] args)
		{
			if(args == null || args.Length != 2) return;
			
			int[] helpIds = (int[])args[0];
			if(helpIds == null || helpIds.Length != 7) return;

			_menuID = helpIds[0];
			_nLowID = helpIds[1];
			_nRID = helpIds[2];
			_nLID = helpIds[3];
			_deltaID = helpIds[4];
			_p2PID = helpIds[5];
			_minID = helpIds[6];

			EventHandler[] handlers = (EventHandler[])args[1];
			if(handlers == null || handlers.Length != 6) return;

			_nextPkHandler = handlers[0];
			_nextPkRightHandler = handlers[1];
			_nextPkLeftHandler = handlers[2];
			_markerDeltaHandler = handlers[3];
			_pkPkHandler = handlers[4];
			_minSearchHandler = handlers[5];
		}

		void InitializePanelInfo()
		{
			// ToString is called after CreateInstance, so Name takes whatever that instance
			// reports. The same pattern repeats for all six keys.
			_nextPk = SoftKeyInfoFactory.CreateInstance(_nextPk);
			_nextPk.Name = _nextPk.ToString();
            _nextPk.ButtonStyle = ImmediateActionStyle.Long;
            _nextPk.LabelText1 = SoftpanelResources.NextPeak;
			_nextPk.HelpContext = _nLowID;
			// The Click delegate is replaced only when a handler was supplied, so the factory's
			// default is kept otherwise.
			if(_nextPkHandler != null) _nextPk.Click = _nextPkHandler;

			_nextPkRight = SoftKeyInfoFactory.CreateInstance(_nextPkRight);
			_nextPkRight.Name = _nextPkRight.ToString();
            _nextPkRight.ButtonStyle = ImmediateActionStyle.Long;
            _nextPkRight.LabelText1 = SoftpanelResources.NextPeakRight;
			_nextPkRight.HelpContext = _nRID;
			if(_nextPkRightHandler != null) _nextPkRight.Click = _nextPkRightHandler;

			_nextPkLeft = SoftKeyInfoFactory.CreateInstance(_nextPkLeft);
			_nextPkLeft.Name = _nextPkLeft.ToString();
            _nextPkLeft.ButtonStyle = ImmediateActionStyle.Long;
            _nextPkLeft.LabelText1 = SoftpanelResources.NextPeakLeft;
			_nextPkLeft.HelpContext = _nLID;
			if (_nextPkLeftHandler != null) _nextPkLeft.Click = _nextPkLeftHandler;

			_markerDelta = SoftKeyInfoFactory.CreateInstance(_markerDelta);
			_markerDelta.Name = _markerDelta.ToString();
            _markerDelta.ButtonStyle = ImmediateActionStyle.Long;
            _markerDelta.LabelText1 = SoftpanelResources.MarkerDelta;
			_markerDelta.HelpContext = _deltaID;
			if(_markerDeltaHandler != null) _markerDelta.Click = _markerDeltaHandler;

			_pkPkSearch = SoftKeyInfoFactory.CreateInstance(_pkPkSearch);
			_pkPkSearch.Name = _pkPkSearch.ToString();
            _pkPkSearch.ButtonStyle = ImmediateActionStyle.Long;
            // This label is a literal, while the other labels come from SoftpanelResources.
            _pkPkSearch.LabelText1 = "Pk-Pk Search";
			_pkPkSearch.HelpContext = _p2PID;
			if(_pkPkHandler != null) _pkPkSearch.Click = _pkPkHandler;

			_minSearch = SoftKeyInfoFactory.CreateInstance(_minSearch);
			_minSearch.Name = _minSearch.ToString();
            _minSearch.ButtonStyle = ImmediateActionStyle.Long;
            _minSearch.LabelText1 = SoftpanelResources.MinSearch;
			_minSearch.HelpContext = _minID;
			if(_minSearchHandler != null) _minSearch.Click = _minSearchHandler;

			Add(_nextPk);
			Add(_nextPkRight);
			Add(_nextPkLeft);
			Add(_markerDelta);
			// The six blank keys fill the slots between Marker Delta and Pk-Pk Search. This places
			// the last two keys after them, twelve slots in all.
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			Add(_pkPkSearch);
			Add(_minSearch);

			this.Name = "PeakSearchPanelInfo";
			this.Title = SoftpanelResources.PeakSearch;
			// Takes args[0][0] when valid, otherwise -1.
			this.HelpContext = _menuID;
		}
	}
	#endregion

	#region TdmdaDemodFrequencyPanelInfo
	/// <summary>
	/// Frequency panel that keeps everything built by FreqPanelInfo and adds one branch key at
	/// position 2.
	/// </summary>
	public class TdscdmaFrequencyPanelInfo : FreqPanelInfo
	{
		#region Private variables
		IBranchSoftKeyInfo _carrierConfig;
		#endregion

		public TdscdmaFrequencyPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			//Build new Carrier Config Button
			_carrierConfig = SoftKeyInfoFactory.CreateInstance(_carrierConfig);
			// Pressing the key activates TdscdmaDemodCarrierConfigPanelInfo with an empty args
			// array, which that constructor only forwards to its base.
			_carrierConfig.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaDemodCarrierConfigPanelInfo), new object[]{});
			_carrierConfig.ButtonStyle = BranchStyle.Long;
			_carrierConfig.Enabled = true;
			_carrierConfig.HelpContext = -1;
			_carrierConfig.KeyState = SoftKeyStates.Up;
			_carrierConfig.LabelText1 = "Carrier Config";
			_carrierConfig.Name = "_carrierConfig";
			_carrierConfig.UserEnabled = true;
			_carrierConfig.Visible = true;
			_carrierConfig.Position = 2;
			this.Add(_carrierConfig);

			// Replaces the panel help id set by the base constructor.
			HelpContext = 27081;
		}
	}
	#endregion

	#region TdscdmaIqPolarViewSettingsPanelInfo
	/// <summary>
	/// View settings panel whose keys are built with fixed help ids, optionally overridden by args.
	/// The keys are bound to data dictionary parameters only between ConnectEvents and
	/// DisconnectEvents.
	/// </summary>
	public class TdscdmaIqPolarViewSettingsPanelInfo : SoftPanelInfo
	{
		#region Private variables
		IActiveFunctionSoftKeyInfo _chipOffset;
		IActiveFunctionSoftKeyInfo _iqChips;
		IOneOfNBranchSoftKeyInfo _iqPolar;
		IRotarySoftKeyInfo _interpolation;
		IRotarySoftKeyInfo _fullVector;
		IRotarySoftKeyInfo _fortyfiveDegreesRotation;
		#endregion

		#region Constructor
		public TdscdmaIqPolarViewSettingsPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
		{
			// Must run first, because the args handling below writes into keys that it creates.
			InitializePanelInfo();

			// When args[0] is an int[] of length 7, the help ids in the order iqPolar, iqChips,
			// chipOffset, rotation, interpolation, fullVector, panel replace the defaults. In
			// every other case the defaults stay and the branch receives empty args.
			if(args != null && args.Length > 0 && args[0]!= null)
			{
				// A non-null args[0] that is not an int[] throws here.
				int[] helpIds = (int[])args[0];
				if (helpIds != null && helpIds.Length == 7)
				{
					_iqPolar.HelpContext = helpIds[0];
					_iqChips.HelpContext = helpIds[1];
					_chipOffset.HelpContext = helpIds[2];
					_fortyfiveDegreesRotation.HelpContext = helpIds[3];
					_interpolation.HelpContext = helpIds[4];
					_fullVector.HelpContext = helpIds[5];
					HelpContext = helpIds[6];

					// Only this valid-ids path passes the four fixed help ids on to the branch
					// panel.
					_iqPolar.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaVecConstlnPanelInfo), new object[] { new[] { 26633, 26736, 26737, 26738 } });
					// The return skips the fallback assignment just below.
					return;
				}
				//fallback
				_iqPolar.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaVecConstlnPanelInfo), new object[] { });
			}
			else
			{
				_iqPolar.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaVecConstlnPanelInfo), new object[] { });
			}
		}
		#endregion


		/// <summary>
		/// Creates the six keys and sets their defaults. Most help ids here can be overwritten by
		/// the constructor afterwards.
		/// </summary>
		void InitializePanelInfo()
		{
			_chipOffset = SoftKeyInfoFactory.CreateInstance(_chipOffset);
			_iqChips = SoftKeyInfoFactory.CreateInstance(_iqChips);
			_iqPolar = SoftKeyInfoFactory.CreateInstance(_iqPolar);
			_interpolation = SoftKeyInfoFactory.CreateInstance(_interpolation);
			_fullVector = SoftKeyInfoFactory.CreateInstance(_fullVector);
			_fortyfiveDegreesRotation = SoftKeyInfoFactory.CreateInstance(_fortyfiveDegreesRotation);

			// 
			// _chipOffset
			// 
			_chipOffset.ButtonStyle = ActiveFunctionStyle.LongStack;
			_chipOffset.Enabled = true;
			_chipOffset.HelpContext = 26837;
			_chipOffset.KeyState = SoftKeyStates.Up;
			_chipOffset.LabelText1 = "I/Q Points";
			_chipOffset.LabelText2 = "Offset";
			_chipOffset.Name = "_chipOffset";
			_chipOffset.UserEnabled = true;
			_chipOffset.Visible = true;
			_chipOffset.DataText = "NNNNNN chips";
			_chipOffset.Position = 2;
			// 
			// _iqChips
			// 
			_iqChips.ButtonStyle = ActiveFunctionStyle.Long;
			_iqChips.Enabled = true;
			_iqChips.HelpContext = 26836;
			_iqChips.KeyState = SoftKeyStates.Up;
			_iqChips.LabelText1 = "I/Q Points";
			_iqChips.Name = "_iqChips";
			_iqChips.UserEnabled = true;
			_iqChips.Visible = true;
			_iqChips.DataText = "NNNNNN chips";
			_iqChips.Position = 1;
			// 
			// _iqPolar
			// 
			_iqPolar.ButtonStyle = OneOfNBranchStyle.LongVertical;
			_iqPolar.Enabled = true;
			_iqPolar.HelpContext = 26929;
			_iqPolar.KeyState = SoftKeyStates.Up;
			_iqPolar.LabelText1 = "I/Q Polar";
			_iqPolar.LabelText2 = "Vect/Constln";
			_iqPolar.Name = "_iqPolar";
			_iqPolar.UserEnabled = true;
			_iqPolar.Visible = true;
			_iqPolar.Position = 0;
			// 
			// _interpolation
			// 
			_interpolation.AddElement("On", "Off");
			_interpolation.ButtonStyle = RotaryStyle.Long;
			_interpolation.Enabled = true;
			_interpolation.HelpContext = 26839;
			_interpolation.KeyState = SoftKeyStates.Up;
			_interpolation.LabelText1 = "Interpolation";
			_interpolation.Name = "_interpolation";
			_interpolation.UserEnabled = true;
			_interpolation.Visible = true;
			_interpolation.Position = 4;
			// 
			// _fullVector
			// 
			_fullVector.AddElement("On", "Off");
			// Unlike the other rotary keys, this one uses RotaryStyle.LastElement.
			_fullVector.ButtonStyle = RotaryStyle.LastElement;
			_fullVector.Enabled = true;
			_fullVector.HelpContext = 26840;
			_fullVector.KeyState = SoftKeyStates.Up;
			_fullVector.LabelText1 = "Full Vector";
			_fullVector.SupplementalText = "(Background)";
			_fullVector.Name = "_fullVector";
			_fullVector.UserEnabled = true;
			_fullVector.Visible = true;
			_fullVector.Position = 5;
			// 
			// _fortyfiveDegreesRotation
			// 
			_fortyfiveDegreesRotation.AddElement("On", "Off");
			_fortyfiveDegreesRotation.ButtonStyle = RotaryStyle.Second;
			_fortyfiveDegreesRotation.Enabled = true;
			_fortyfiveDegreesRotation.HelpContext = 26838;
			_fortyfiveDegreesRotation.KeyState = SoftKeyStates.Up;
			_fortyfiveDegreesRotation.LabelText1 = "I/Q Rotation";
			_fortyfiveDegreesRotation.LabelText2 = "+45.0°";
			_fortyfiveDegreesRotation.SupplementalText = "(Background)";
			_fortyfiveDegreesRotation.Name = "_fortyfiveDegreesRotation";
			_fortyfiveDegreesRotation.UserEnabled = true;
			_fortyfiveDegreesRotation.Visible = true;
			_fortyfiveDegreesRotation.Position = 3;
		

			Add(_chipOffset);
			Add(_iqChips);
			Add(_iqPolar);
			Add(_interpolation);
			Add(_interpolation);
			Add(_fullVector);
			Add(_fortyfiveDegreesRotation);

			// 
			// VsaViewSettingsPanelInfo
			// 
			Title = "View Settings";
			Name = "ViewSettings";
			HelpContext = 26945;
		
		}

		#region Connect/disconnect event delegates
		/// <summary>
		/// Binds each key to its dictionary entry by name. SafeGet is followed by an as cast, so a
		/// key stays unbound when its entry is absent or of another parameter type. Example: if
		/// "45DegRot" is not an IBooleanParameter, the rotation key keeps no boolean parameter
		/// while the other five bind.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			// The I/Q points keys take int parameters, I/Q Polar takes an enum parameter, and the
			// three rotary keys take boolean parameters.
			IIntParameter ChipOffsetIn = _dataDictionary.SafeGet("ChipOffset") as IIntParameter;
			if (ChipOffsetIn != null)
			{
				_chipOffset.SelectedDataParameter = ChipOffsetIn;
			}

			IIntParameter IqChipsIn = _dataDictionary.SafeGet("IqChips") as IIntParameter;
			if(IqChipsIn != null)
			{
				_iqChips.SelectedDataParameter = IqChipsIn;
			}

			IEnumParameter VecAndConstlnIn = _dataDictionary.SafeGet("VecAndConstln") as IEnumParameter;
			if(VecAndConstlnIn != null)
			{
				_iqPolar.SelectedDataParameter = VecAndConstlnIn;
			}

			IBooleanParameter InterpolationIn = _dataDictionary.SafeGet("Interpolation") as IBooleanParameter;
			if(InterpolationIn != null)
			{
				_interpolation.SelectedBooleanParameter = InterpolationIn;
			}

			IBooleanParameter FortyFiveDegRotIn = _dataDictionary.SafeGet("45DegRot") as IBooleanParameter;
			if(FortyFiveDegRotIn != null)
			{
				_fortyfiveDegreesRotation.SelectedBooleanParameter = FortyFiveDegRotIn;
			}

			IBooleanParameter FullVectorIn = _dataDictionary.SafeGet("FullVector") as IBooleanParameter;
			if(FullVectorIn != null)
			{
				_fullVector.SelectedBooleanParameter = FullVectorIn;
			}
		}

		/// <summary>
		/// Clears all six bindings, including those that ConnectEvents left unset, after the base
		/// class has disconnected.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			_chipOffset.SelectedDataParameter = (IParameter) null;
			_iqChips.SelectedDataParameter = (IParameter) null;
			_iqPolar.SelectedDataParameter = (IParameter) null;
			_interpolation.SelectedBooleanParameter = (IBooleanParameter) null;
			_fortyfiveDegreesRotation.SelectedBooleanParameter = (IBooleanParameter) null;
			_fullVector.SelectedBooleanParameter = (IBooleanParameter) null;
		}
		#endregion
	}
	#endregion
}
