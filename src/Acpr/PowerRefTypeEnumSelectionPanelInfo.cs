/*
 * Builds a soft panel that picks the ACPR power reference type from three radio keys: reference
 * carrier, manual and total multicarriers. The constructor takes the manual-panel type and
 * optional help ids from args, builds the keys, then binds them as one group to the
 * "PowerReferenceType" parameter. When that parameter is an array, the element for the current
 * radio device is bound. Changes to the radio device, and to any local states the manual-panel
 * type reports, refresh the manual key's readback text.
 */
namespace Agilent.SA.Measurements.Acpr
{
	using System;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.Utils;
	using Agilent.SA.Types;
	using Agilent.SA.Application.ResourceCatalog;


	internal class PowerRefTypeEnumSelectionPanelInfo : SoftPanelInfo
	{
		#region Declarations
		private IOneOfNSelectionSoftKeyInfo _refCarrier;
		private IOneOfNSelectionBranchSoftKeyInfo _manual;
		private IOneOfNSelectionSoftKeyInfo _totalMulticarriers;
		#endregion

        #region Private Members
        /// <summary>
        /// Wraps the manual-panel type so that GetLocalStates and GetManualReadback can be called
        /// on it late-bound; stays null when args is null or empty.
        /// </summary>
        private readonly dynamic _dynamicType;
        private readonly Type _manualPaneInfoType;
		private readonly int[] helpid;
		#endregion

		#region	Constructors
		public PowerRefTypeEnumSelectionPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{

            if (args != null && args.Length > 0)
            {
                _manualPaneInfoType = args[0] as Type;
                _dynamicType = new StaticMembersDynamicWrapper(_manualPaneInfoType);
                if (args.Length > 1)
                {
                    // The second argument must be an int array, or this cast throws; entries 0 and
                    // 2 are read in InitializePanel.
                    helpid = (int[])args[1];
                }
                else
                {
                    // Fallback of -1 for every help id when the caller supplies only the panel
                    // type.
                    helpid = new int[] { -1, -1, -1, -1 };
                }
            }

            // Must run before the list below is built, because the list captures the key instances
            // that are created here.
            InitializePanel();

			OneOfNInfoList ss = new OneOfNInfoList(
				new IOneOfNSelectionInfo[] {_refCarrier, _manual,
					_totalMulticarriers });


            if (_dataDictionary["PowerReferenceType"] is IEnumParameterArray)
            {
                // The radio device enum value becomes the array index, so a device whose value is
                // 1 binds element [1] of the parameter array.
                int radioDevice = (int)_dataDictionary.SafeGet<IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device").Value;
                ss.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType")[radioDevice];
            }
            else
            {
                ss.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");
            }
            this.OneOfNInfoListCollection.Add(ss);
        }
		#endregion

		#region Initializers
		private void InitializePanel()
		{

			// Initialize the data members
			_refCarrier = SoftKeyInfoFactory.CreateInstance(_refCarrier);
			_manual = SoftKeyInfoFactory.CreateInstance(_manual);
			_totalMulticarriers = SoftKeyInfoFactory.CreateInstance(_totalMulticarriers);

			// Create the radio buttons
			_refCarrier.ButtonData = PowerRefTypeStateFactory.PowerRefType.RefCarrier;
			_refCarrier.ButtonStyle = ImmediateActionStyle.Normal;
			_refCarrier.BranchContext = ReturnToPrevious;
			_refCarrier.Enabled = true;
            _refCarrier.HelpContext = helpid[0];
			_refCarrier.KeyState = SoftKeyStates.On;
			_refCarrier.SetMultilineLabels(SoftpanelResources.RefCarrier);
			// always gray out for XBYrange
			_refCarrier.UserEnabled = false;
			_refCarrier.Click = OnClickEvent;

			_manual.ButtonData = PowerRefTypeStateFactory.PowerRefType.Manual;
			_manual.ButtonStyle = BranchStyle.Radio;
			// Unlike the other two keys, Manual branches into the panel of the type passed in
			// args[0] instead of returning to the previous panel.
			_manual.BranchContext = new SoftPanelActivationInfo(_manualPaneInfoType);
            _manual.Enabled = true;
            // Manual uses the third help id, while the other keys and the panel title use the
            // first.
            _manual.HelpContext = helpid[2];
            _manual.KeyState = SoftKeyStates.On;
			_manual.SetMultilineLabels(SoftpanelResources.Manual);
			// always gray out for XBYrange
			_manual.UserEnabled = false;
			_manual.Click = OnClickEvent;
			
			_totalMulticarriers.ButtonData = PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers;
			_totalMulticarriers.ButtonStyle = ImmediateActionStyle.Radio;
			_totalMulticarriers.BranchContext = ReturnToPrevious;
			_totalMulticarriers.Enabled = true;
            _totalMulticarriers.HelpContext = helpid[0];
            _totalMulticarriers.KeyState = SoftKeyStates.On;
			_totalMulticarriers.SetMultilineLabels(
				SoftpanelResources.Total + Environment.NewLine + SoftpanelResources.Multicarriers);
			// always gray out for XBYrange
			_totalMulticarriers.UserEnabled = false;
			_totalMulticarriers.Click = OnClickEvent;

            // Fetched so that a change of radio device refreshes the manual readback.
            var radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            Title = SoftpanelResources.PowerRefTitle;
            HelpContext = helpid[0];

			Add(_refCarrier);
			Add(_manual);
			Add(_totalMulticarriers);


			EventHandler AfterValueChangedEvent = new EventHandler(this.OnManualChanged);
            this.AddEventInfo(radioDevice, AfterValueChangedEvent, "AfterValueChanged", true);
            // BridgeContext could be null, if it is, we ignore it.
            object[] bridgeInfo = _dynamicType.GetLocalStates(_dataDictionary);
            // Without this null check, a null result would make the loop below throw.
            if(bridgeInfo != null)
            foreach (var param in bridgeInfo)
                this.AddEventInfo(param, AfterValueChangedEvent, "AfterValueChanged", false);
            
		}
		#endregion
		#region event handlers
		private void OnManualChanged(object sender, EventArgs ea)
		{
            // The readback must hold at least two strings, which fill the manual key's two
            // supplemental lines.
            string[] manualString = _dynamicType.GetManualReadback(_dataDictionary);
			_manual.SupplementalText = manualString[0];
			_manual.SupplementalText2 = manualString[1];
		}


		public static string[] GetPowerRefStrings(IDataDictionary data)
		{
            // Delegates to the multicarrier manual panel, not to the type wrapped in _dynamicType.
            return McAcprPowerRefManualPanelInfo.GetPowerRefStrings(data);
        }
		
		private void OnClickEvent(object sender, EventArgs e)
		{
			// Each of the three keys clears the active function when clicked.
			this.SoftPanel.CurrentActiveFunction = null;
		}
		#endregion
		
	}
}
