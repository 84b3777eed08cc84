/*
 * Builds the reference-power-type soft panel, whose four one-of-N keys each carry a
 * GsmMaskRefPowerType value and are grouped under the "PvT_MaskRefPowerType" parameter. Pressing
 * any of them returns to the previous panel. The constructor creates and configures the keys, then
 * builds the group. While events are connected, changes to "Burst Sync" re-run the switching of
 * the estimated-carrier-power key. That switching also runs once during construction, so the key
 * already reflects the current burst sync before any change arrives.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Utils;
using GsmMaskRefPowerType = Agilent.SA.Types.GsmMaskRefPowerType;
using GsmBurstSyncType = Agilent.SA.Types.GsmBurstSyncType;

namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// PvT's Ref Pwr Type Panel for Gsm_Edge/WIMAX.
    /// </summary>
    public class RefPwrTypePanelInfo : SoftPanelInfo
    {
        #region Fields
        /// <summary>
        /// All four keys stay null until InitializePanel replaces them with factory-made instances.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _midamble;
        private IOneOfNSelectionSoftKeyInfo _usefulPart;
        private IOneOfNSelectionSoftKeyInfo _estimatedCarrierPwr;
        private IOneOfNSelectionSoftKeyInfo _tailbits;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RefPwrTypePanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The data dictionary.</param>
        /// <param name="args">The arguments.</param>
        public RefPwrTypePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This has to come before the list below is built, because the array reads the four
            // fields at that moment and would otherwise hold nulls.
            InitializePanel();

            // Set up the parameter collection for the of refPwrType
            OneOfNInfoList refPwrTypeList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
			{
				_usefulPart, _midamble, _estimatedCarrierPwr, _tailbits
			});

            // The group is tied to the mask reference power type entry; if that entry is not an
            // IParameter, the "as" cast leaves the binding null.
            refPwrTypeList.BindParameter = dic["PvT_MaskRefPowerType"] as IParameter;
            OneOfNInfoListCollection.Add(refPwrTypeList);

            // The help context is set on the panel only; the four keys are given none here.
            this.HelpContext = 11564;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Initializes the panel.
        /// </summary>
        private void InitializePanel()
        {
            // The field, still null at this point, is handed to the factory and then overwritten
            // by the returned instance.
            _midamble = SoftKeyInfoFactory.CreateInstance(_midamble);
            _usefulPart = SoftKeyInfoFactory.CreateInstance(_usefulPart);
            _estimatedCarrierPwr = SoftKeyInfoFactory.CreateInstance(_estimatedCarrierPwr);
            _tailbits = SoftKeyInfoFactory.CreateInstance(_tailbits);

            // Midamble
            _midamble.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            // Every key starts enabled with UserEnabled off; only the estimated key is changed
            // later, by SwitchMaskRefPwrTypeParameters.
            _midamble.Enabled = true;
            _midamble.KeyState = AppCommon.SoftKeyStates.Normal;
            _midamble.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Midamble);
            _midamble.Name = "_midamble";
            _midamble.UserEnabled = false;
            _midamble.Visible = true;
            _midamble.ButtonData = GsmMaskRefPowerType.Midamble;
            // All four keys share OnClick, so any selection leaves this panel at once.
            _midamble.Click = new EventHandler(OnClick);

            // UsefulPart
            _usefulPart.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            _usefulPart.Enabled = true;
            _usefulPart.KeyState = AppCommon.SoftKeyStates.Normal;
            _usefulPart.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.UsefulPart);
            _usefulPart.Name = "_usefulPart";
            _usefulPart.UserEnabled = false;
            _usefulPart.Visible = true;
            _usefulPart.ButtonData = GsmMaskRefPowerType.UsefulPart;
            _usefulPart.Click = new EventHandler(OnClick);

            // Estimated Turnoff Carrier Power
            _estimatedCarrierPwr.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            _estimatedCarrierPwr.Enabled = true;
            _estimatedCarrierPwr.KeyState = AppCommon.SoftKeyStates.Normal;
            _estimatedCarrierPwr.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Estimated);
            _estimatedCarrierPwr.Name = "_estimatedCarrierPwr";
            _estimatedCarrierPwr.UserEnabled = false;
            _estimatedCarrierPwr.Visible = true;
            _estimatedCarrierPwr.ButtonData = GsmMaskRefPowerType.EstimatedTurnoffCarrierPower;
            _estimatedCarrierPwr.Click = new EventHandler(OnClick);

            // Tail Bits
            _tailbits.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            _tailbits.Enabled = true;
            _tailbits.KeyState = AppCommon.SoftKeyStates.Normal;
            _tailbits.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Tailbits);
            _tailbits.Name = "_tailbits";
            _tailbits.UserEnabled = false;
            _tailbits.Visible = true;
            _tailbits.ButtonData = GsmMaskRefPowerType.TailBits;
            _tailbits.Click = new EventHandler(OnClick);
                       
            // Keys appear in the order they are added, so useful part is first even though
            // midamble is configured first; the three blank keys pad the panel to seven keys.
            Add(_usefulPart);
            Add(_midamble);
            Add(_estimatedCarrierPwr);
            Add(_tailbits);
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
                       
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RefPwrType);
            this.Name = "RefPwrTypePanel";
            
            // This must run after _estimatedCarrierPwr has been created, since it writes that
            // key's flags.
            SwitchMaskRefPwrTypeParameters();
        }

        /// <summary>
        /// Connects the events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            
            // The "Burst Sync" entry is looked up on every connect; if it is missing or not an
            // enum parameter, no handler is attached.
            IEnumParameter gsmBurstSync = _dataDictionary["Burst Sync"] as IEnumParameter;
            if (gsmBurstSync != null)
            {
                gsmBurstSync.AfterValueChanged += OnGsmBurstSyncValueChanged;
            }
        }

        /// <summary>
        /// Disconnects the events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            
            // The same lookup as in ConnectEvents, so the handler added there is the one removed
            // here.
            IEnumParameter gsmBurstSync = _dataDictionary["Burst Sync"] as IEnumParameter;
            if (gsmBurstSync != null) 
            {
                gsmBurstSync.AfterValueChanged -= OnGsmBurstSyncValueChanged;
            }
        }

        /// <summary>
        /// Event handler when soft key clicked
        /// </summary>
        /// <param name="sender">The object which rasie this event</param>
        /// <param name="e">The event data associated with event</param>
		private void OnClick(object sender, EventArgs e)
		{
            //return to previous panel
            this.Previous();
		}
        
        /// <summary>
        /// Called when [Gsm burst synchronize value changed].
        /// </summary>
        /// <param name="sender">The object which rasie this event</param>
        /// <param name="e">The event data associated with event</param>
        private void OnGsmBurstSyncValueChanged(object sender, EventArgs e)
        {
            // Instead of updating the keys inside the parameter event, the switch is posted
            // through SafeBeginInvoke to ParentControl, so it runs later on that control's thread.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(SwitchMaskRefPwrTypeParameters)); 
        }

        /// <summary>
        /// Disable/enable, allow changes/changes not
        /// Estimated Carrier power key for GsmBurstSync.Pattern/Sync. Carrier power key
        /// </summary>
        private void SwitchMaskRefPwrTypeParameters()
        {
            // Unlike ConnectEvents, this uses a direct cast, so a "Burst Sync" entry of another
            // type throws here rather than being skipped.
            IEnumParameter burstSync = (IEnumParameter)_dataDictionary.SafeGet("Burst Sync");

            // With burst sync Pattern, the estimated key ends as Enabled true and UserEnabled
            // false; with any other value the two flags are swapped, giving Enabled false and
            // UserEnabled true.
            if ((GsmBurstSyncType)burstSync.Value == GsmBurstSyncType.Pattern)
            {
                _estimatedCarrierPwr.Enabled = true;
                _estimatedCarrierPwr.UserEnabled = false;
            }
            else //Scrambled
            {
                _estimatedCarrierPwr.UserEnabled = true;
                _estimatedCarrierPwr.Enabled = false;
            }
        }

        private delegate void eventDelegate(); 
        #endregion
    }
}
