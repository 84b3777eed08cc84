using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;


namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    public class RLRhoCdma1xev_Meas_MeasSetup_PanelInfo: Agilent.SA.Application.SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// This is a member variable for the main application.
        /// </summary>
        private MeasurementBase _theMeas = null;

        /// <summary>
        /// This is a member variable for the display, to share amongst softkeys
        /// which use display-based actions.
        /// </summary>
        private RLRhoCdma1xevViewContainer _theDisplay = null;

        /// <summary>
        /// This is a member variable to get resource strings from the resource manager.
        /// This is more efficient if there are a chain of if/else string substitutions
        /// required and you just want to use the string as a readback.
        /// </summary>
        System.Resources.ResourceManager _res = null;

        /// <summary>
        /// Reference to the AvgNumber ISoftKeyInfo.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _AvgNumberButton;

        /// <summary>
        /// Reference to the AvgMode ISoftKeyInfo.
        /// </summary>
        private IRotarySoftKeyInfo _AvgModeButton;

        /// <summary>
        /// Reference to the AvgSlots ISoftKeyInfo.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _AvgSlotsButton;

        /// <summary>
        /// Reference to the Limits ISoftKeyInfo.
        /// </summary>
        private IBranchSoftKeyInfo _LimitsButton;

        /// <summary>
        /// Reference to the MeasOffset ISoftKeyInfo.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _MeasOffsetButton;

        /// <summary>
        /// Reference to the SyncType ISoftKeyInfo.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _SyncTypeButton;

        /// <summary>
        /// Reference to the ILongCodeMask ISoftKeyInfo.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _ILongCodeMaskButton;

        /// <summary>
        /// Reference to the QLongCodeMask ISoftKeyInfo.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _QLongCodeMaskButton;

        /// <summary>
        /// Reference to the ActiveCodeChan ISoftKeyInfo.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _ActiveCodeChanButton;

        /// <summary>
        /// Reference to the SyncStartSlt ISoftKeyInfo.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _SyncStartSltButton;

        /// <summary>
        /// Reference to the CaptureIntvl ISoftKeyInfo.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _CaptureIntvlButton;

        /// <summary>
        /// Reference to the Spectrum ISoftKeyInfo.
        /// </summary>
        private IRotarySoftKeyInfo _SpectrumButton;

        /// <summary>
        /// Reference to the Advanced ISoftKeyInfo.
        /// </summary>
        private IBranchSoftKeyInfo _AdvancedButton;

        /// <summary>
        /// Reference to the MeasPreset ISoftKeyInfo.
        /// </summary>
        private IGreenSoftKeyInfo _MeasPresetButton;

        /// <summary>
        /// Reference to the DataDictionary AvgSlots IEnumParameter.
        /// </summary>
        private IEnumParameter _AvgSlots;

        /// <summary>
        /// Reference to the DataDictionary SyncType IEnumParameter.
        /// </summary>
        private IEnumParameter _SyncType;

        /// <summary>
        /// Reference to the DataDictionary ActiveCodeChan IEnumParameter.
        /// </summary>
        private IEnumParameter _ActiveCodeChan;

        #endregion

        #region constructors

        /// <summary>
        /// This is the constructor which only takes the usual information.
        /// </summary>
        /// <param name="data">The data dictionary for the system.</param>
        public RLRhoCdma1xev_Meas_MeasSetup_PanelInfo(IDataDictionary data)
                    : base(data)
        {
            // With this constructor there is no measurement or display. The branch contexts and
            // the preset handler receive whatever is held in these fields.
            _theMeas = null;
            _theDisplay = null;
            // The resource manager must be created before InitializeSoftPanelInfo, which reads
            // label strings through it.
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                                     System.Reflection.Assembly.GetExecutingAssembly());
            // These three parameters must be fetched before InitializeSoftPanelInfo and before
            // ConnectEvents, which subscribe to them. They are the only parameters whose changes
            // refresh readbacks on this panel.
            _AvgSlots = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots");
            _SyncType = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type");
            _ActiveCodeChan = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");

            InitializeSoftPanelInfo();

            // Set help context
            HelpContext = (int)Agilent.SA.Application.HelpContextValues.RLRhoCdma1xev_PanelInfo;
        }

        /// <summary>
        /// This is the constructor which takes additional information:
        /// the MeasurementBase and the display container.
        /// </summary>
        /// <param name="data">The data dictionary for the system.</param>
        /// <param name="args">Additional container information used for the PanelInfo.</param>
        public RLRhoCdma1xev_Meas_MeasSetup_PanelInfo(IDataDictionary data, object[] args)
                    : base(data, args)
        {
            // args must hold the measurement at index 0 and the view container at index 1. A
            // shorter array or other types throw here.
            _theMeas = (MeasurementBase)args[0];
            _theDisplay = (RLRhoCdma1xevViewContainer)args[1];
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                                         System.Reflection.Assembly.GetExecutingAssembly());
            _AvgSlots = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots");
            _SyncType = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type");
            _ActiveCodeChan = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");

            InitializeSoftPanelInfo();

            // Set help context
            HelpContext = (int)Agilent.SA.Application.HelpContextValues.RLRhoCdma1xev_PanelInfo;
        }

        /// <summary>
        /// This function handles the softkey creation and member initialization.
        /// </summary>
        private void InitializeSoftPanelInfo()
        {
            // Create SoftKeyInfos
            _AvgNumberButton = SoftKeyInfoFactory.CreateInstance(_AvgNumberButton);
            _AvgModeButton = SoftKeyInfoFactory.CreateInstance(_AvgModeButton);
            _AvgSlotsButton = SoftKeyInfoFactory.CreateInstance(_AvgSlotsButton);
            _LimitsButton = SoftKeyInfoFactory.CreateInstance(_LimitsButton);
            _MeasOffsetButton = SoftKeyInfoFactory.CreateInstance(_MeasOffsetButton);
            _SyncTypeButton = SoftKeyInfoFactory.CreateInstance(_SyncTypeButton);
            _ILongCodeMaskButton = SoftKeyInfoFactory.CreateInstance(_ILongCodeMaskButton);
            _QLongCodeMaskButton = SoftKeyInfoFactory.CreateInstance(_QLongCodeMaskButton);
            _ActiveCodeChanButton = SoftKeyInfoFactory.CreateInstance(_ActiveCodeChanButton);
            _SyncStartSltButton = SoftKeyInfoFactory.CreateInstance(_SyncStartSltButton);
            _CaptureIntvlButton = SoftKeyInfoFactory.CreateInstance(_CaptureIntvlButton);
            _SpectrumButton = SoftKeyInfoFactory.CreateInstance(_SpectrumButton);
            _AdvancedButton = SoftKeyInfoFactory.CreateInstance(_AdvancedButton);
            _MeasPresetButton = SoftKeyInfoFactory.CreateInstance(_MeasPresetButton);


            #region --------------------Block AvgNumberButton softkeyinfo initializations--------------------

            _AvgNumberButton.SetMultilineLabels(SoftpanelResources.AverageNumber1);
            _AvgNumberButton.ButtonStyle = ActiveFunctionStyle.OnOff;
            _AvgNumberButton.BinaryLeftText = SoftpanelResources.On;
            _AvgNumberButton.BinaryRightText = SoftpanelResources.Off;
            // Pressing the key flips the average state on or off; the count is kept in the integer
            // parameter.
            _AvgNumberButton.BinaryToggle = true;
            _AvgNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            _AvgNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _AvgNumberButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.AverageNumber;
            _AvgNumberButton.Position = 0;

            #endregion

            #region --------------------Block AvgModeButton softkeyinfo initializations--------------------

            _AvgModeButton.SetMultilineLabels(SoftpanelResources.AvgMode);
            _AvgModeButton.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.EXP);
            _AvgModeButton.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.REP);
            _AvgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            _AvgModeButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.AverageMode;
            _AvgModeButton.Position = 1;

            #endregion

            #region --------------------Block AvgSlotsButton softkeyinfo initializations--------------------

            _AvgSlotsButton.SetMultilineLabels(_res.GetString("AvgSlots"));
            // Branch panels receive the measurement through their activation arguments, so they
            // act on the same measurement as this panel.
            _AvgSlotsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_AvgSlots_PanelInfo),
                new object[] { _theMeas });
            _AvgSlotsButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.AvgSlots;
            _AvgSlotsButton.Position = 2;

            #endregion

            #region --------------------Block LimitsButton softkeyinfo initializations--------------------

            _LimitsButton.SetMultilineLabels(SoftpanelResources.Limits);
            // The physical layer subtype is read once, while the panel is built. Subtypes ordered
            // below REVB branch to the measurement-setup limits panel, and REVB and later branch
            // to the measurement limits panel. A later change of subtype does not re-pick the
            // target, because nothing in this class re-runs this test.
            if ((int)_dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType").Value
                < (int)RLRhoCdma1xevEnum_RLRhoCdma1xev_Mode_PhysicalLayerSubType.REVB)
            {
                _LimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_Limits_PanelInfo),
                   new object[] { _theMeas });
            }
            else
            {
                _LimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_Limits_PanelInfo),
                   new object[] { _theMeas });
            }
            _LimitsButton.HelpContext =  (int) HelpContextValues.RLRhoCdma1xev_Meas_Limits;
            _LimitsButton.Position = 3;

            #endregion

            #region --------------------Block MeasOffsetButton softkeyinfo initializations--------------------

            _MeasOffsetButton.SetMultilineLabels(_res.GetString("MeasOffset"));
            _MeasOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Meas Offset");
            _MeasOffsetButton.HelpContext =  (int) HelpContextValues.RLRhoCdma1xev_Meas_MeasOffset;
            _MeasOffsetButton.Position = 5;

            #endregion

            #region --------------------Block SyncTypeButton softkeyinfo initializations--------------------

            _SyncTypeButton.SetMultilineLabels(_res.GetString("SyncType"));
            _SyncTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_SyncType_PanelInfo),
                new object[] { _theMeas });
            _SyncTypeButton.HelpContext = (int) HelpContextValues.RLRhoCdma1xev_Meas_SyncType;
            // Like the limits choice, this enable state is fixed when the panel is built. The sync
            // type key is disabled only for REVA and enabled for every other subtype.
            IEnumParameter physLayerSubType = _dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            if ((int)physLayerSubType.Value == (int)RLRhoCdma1xevEnum_RLRhoCdma1xev_Mode_PhysicalLayerSubType.REVA)
            {
                _SyncTypeButton.Enabled = false;
            }
            else
            {
                _SyncTypeButton.Enabled = true;
            }
            _SyncTypeButton.Position = 0;

            #endregion

            #region --------------------Block ILongCodeMaskButton softkeyinfo initializations--------------------

            _ILongCodeMaskButton.SetMultilineLabels(_res.GetString("ILongCodeMask"));
            // The hex input panel gets the display, the long code mask parameter, and the string
            // parameter holding its hex text, in that order. The key's readback follows the hex
            // string parameter, not the mask parameter itself.
            _ILongCodeMaskButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_HexInputPanelInfo),
                new object[] { _theDisplay, _dataDictionary["RLRhoCdma1xev_Meas_I Long Code Mask"], _dataDictionary["IHexString"] });
            _ILongCodeMaskButton.SelectedDataParameter = _dataDictionary.SafeGet<IStringParameter>("IHexString");
            _ILongCodeMaskButton.HelpContext =  (int) HelpContextValues.RLRhoCdma1xev_Meas_ILongCodeMask;
            _ILongCodeMaskButton.Position = 1;

            #endregion

            #region --------------------Block QLongCodeMaskButton softkeyinfo initializations--------------------

            _QLongCodeMaskButton.SetMultilineLabels(_res.GetString("QLongCodeMask"));
            _QLongCodeMaskButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_HexInputPanelInfo),
                new object[] { _theDisplay, _dataDictionary["RLRhoCdma1xev_Meas_Q Long Code Mask"], _dataDictionary["QHexString"] });
            _QLongCodeMaskButton.SelectedDataParameter = _dataDictionary.SafeGet<IStringParameter>("QHexString");
            _QLongCodeMaskButton.HelpContext =  (int) HelpContextValues.RLRhoCdma1xev_Meas_QLongCodeMask;
            _QLongCodeMaskButton.Position = 2;

            #endregion

            #region --------------------Block ActiveCodeChanButton softkeyinfo initializations--------------------

            _ActiveCodeChanButton.SetMultilineLabels(_res.GetString("ActiveCodeChan2"));
            _ActiveCodeChanButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PanelInfo),
                new object[] { _theMeas });
            _ActiveCodeChanButton.HelpContext = (int) HelpContextValues.RLRhoCdma1xev_Meas_ActiveCodeChan;
            _ActiveCodeChanButton.Position = 3;

            #endregion

            #region --------------------Block SyncStartSltButton softkeyinfo initializations--------------------

            _SyncStartSltButton.SetMultilineLabels(_res.GetString("SyncStartSlot"));
            _SyncStartSltButton.ButtonStyle = ActiveFunctionStyle.OnOff;
            _SyncStartSltButton.BinaryLeftText = SoftpanelResources.On;
            _SyncStartSltButton.BinaryRightText = SoftpanelResources.Off;
            // Unlike the average number key, pressing this key does not flip the on/off state; the
            // boolean parameter holds the state.
            _SyncStartSltButton.BinaryToggle = false;
            _SyncStartSltButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Sync Start Slt");
            _SyncStartSltButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Sync Start Slt State");
            _SyncStartSltButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.RLRhoCdma1xev_Meas_SyncStartSlot;
            _SyncStartSltButton.Position = 4;

            #endregion

            #region --------------------Block CaptureIntvlButton softkeyinfo initializations--------------------

            _CaptureIntvlButton.SetMultilineLabels(_res.GetString("CaptureIntvl"));
            _CaptureIntvlButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Capture Intvl");
            // The key is marked user-enabled but starts disabled. OnActiveContext disables it
            // again on each activation.
            _CaptureIntvlButton.UserEnabled = true;
            _CaptureIntvlButton.Enabled = false;
            _CaptureIntvlButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_CaptureIntvlButton;
            _CaptureIntvlButton.Position = 5;

            #endregion

            #region --------------------Block SpectrumButton softkeyinfo initializations--------------------

            _SpectrumButton.SetMultilineLabels(SoftpanelResources.Spectrum);
            _SpectrumButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Spectrum");
            _SpectrumButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.RLRhoCdma1xev_Meas_Spectrum;
            _SpectrumButton.Position = 3;

            #endregion

            #region --------------------Block AdvancedButton softkeyinfo initializations--------------------

            _AdvancedButton.SetMultilineLabels(SoftpanelResources.Advanced);
            _AdvancedButton.BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_PanelInfo),
                new object[] { _theMeas });
            _AdvancedButton.HelpContext = (int) HelpContextValues.RLRhoCdma1xev_Meas_MeasSetup_Advanced;
            _AdvancedButton.Position = 4;

            #endregion

            #region --------------------Block MeasPresetButton softkeyinfo initializations--------------------

            _MeasPresetButton.SetMultilineLabels(SoftpanelResources.MeasPreset);
            _MeasPresetButton.Click += new EventHandler(On_MeasPresetButton_Clicked);
            _MeasPresetButton.HelpContext = (int) Agilent.SA.Application.HelpContextValues.SlotQpskEVMButton;
            _MeasPresetButton.Position = 5;

            #endregion

            // Add SoftKeyInfos
            Add(_AvgNumberButton);
            Add(_AvgModeButton);
            Add(_AvgSlotsButton);
            Add(_LimitsButton);
            Add(_MeasOffsetButton);
            AddPageBreak();
            Add(_SyncTypeButton);
            Add(_ILongCodeMaskButton);
            Add(_QLongCodeMaskButton);
            Add(_ActiveCodeChanButton);
            Add(_SyncStartSltButton);
            Add(_CaptureIntvlButton);
            AddPageBreak();
            Add(_SpectrumButton);
            Add(_AdvancedButton);
            Add(_MeasPresetButton);
            
            Name = SoftpanelResources.MeasSetupTitle;
            Title = SoftpanelResources.MeasSetupTitle;

            // Subscribed once, here, so readbacks are refreshed each time the panel becomes the
            // active context.
            ActiveContext += new EventHandler(OnActiveContext);
        }
        #endregion

        #region Event handling

        /// <summary>
        /// This is the required function to connect to the value changed events
        /// so the controls are automatically updated.
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class connects its own events first. The three readback handlers are added
            // on top and must be removed in DisconnectEvents.
            base.ConnectEvents();

            // Connect DataParameters
            _AvgSlots.AfterValueChanged += On_AvgSlots_ValueChanged;
            _SyncType.AfterValueChanged += On_SyncType_ValueChanged;
            _ActiveCodeChan.AfterValueChanged += On_ActiveCodeChan_ValueChanged;
        }

        /// <summary>
        /// Remove all the event handler registrations.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Each handler added in ConnectEvents is removed here, so an inactive panel does not
            // queue readback updates.
            base.DisconnectEvents();

            // Disconnect DataParameters
            _AvgSlots.AfterValueChanged -= On_AvgSlots_ValueChanged;
            _SyncType.AfterValueChanged -= On_SyncType_ValueChanged;
            _ActiveCodeChan.AfterValueChanged -= On_ActiveCodeChan_ValueChanged;
        }

        /// <summary>
        /// This is the screen updater function for when the associated
        /// IEnumParameter gets changed. It is called from the event handling function.
        /// Because of this, it is placed inside an ControlsHelper.SafeBeginInvoke call
        /// in order to prevent thread ownership problems and avoid potential lockups.
        /// </summary>
        /// <param name="sender">Unneeded standard parameter.</param>
        /// <param name="e">Unneeded standard data.</param>
        private void On_AvgSlots_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events can arrive on a thread other than the one that owns ParentControl.
            // The readback is therefore marshalled to the control's thread rather than set here.
            // The value is read inside the delegate, so the readback shows the value at the time
            // the delegate runs, not at the time of the event.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
                {
                    Do_AvgSlots_ValueChanged((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)_AvgSlots.Value);
                })
            );
        }

        /// <summary>
        /// This is the function (which was called in the event handler, but is safe
        /// from violating thread ownership) which does the actual work to update the softkeyinfos
        /// with the new settings.        
        /// </summary>
        /// <param name="val">The relevant enumeration used to update the settings.</param>
        private void Do_AvgSlots_ValueChanged(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots val)
        {
            // Set SoftKeyInfo defaults
            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)val)
            {
                case (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FIRST_HALF_SLOT):
                    _AvgSlotsButton.SetMultilineReadback(_res.GetString("FirstHalfSlot"));
                    break;

                case (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SECOND_HALF_SLOT):
                    _AvgSlotsButton.SetMultilineReadback(_res.GetString("SecondHalfSlot"));
                    break;

                // Any value other than the two half-slot values, including one added to the enum
                // later, reads back as full slot.
                default: // RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FULL_SLOT
                    _AvgSlotsButton.SetMultilineReadback(_res.GetString("FullSlot"));
                    break;
            }
        }

        /// <summary>
        /// This is the screen updater function for when the associated
        /// IEnumParameter gets changed. It is called from the event handling function.
        /// Because of this, it is placed inside an ControlsHelper.SafeBeginInvoke call
        /// in order to prevent thread ownership problems and avoid potential lockups.
        /// </summary>
        /// <param name="sender">Unneeded standard parameter.</param>
        /// <param name="e">Unneeded standard data.</param>
        private void On_SyncType_ValueChanged(object sender, EventArgs e)
        {
            // Marshalled to the control's thread like the slot handler. The sync type is read when
            // the delegate runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
                { 
                    Do_SyncType_ValueChanged((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType)_SyncType.Value);
                })
            );
        }

        /// <summary>
        /// This is the function (which was called in the event handler, but is safe
        /// from violating thread ownership) which does the actual work to update the softkeyinfos
        /// with the new settings.        
        /// </summary>
        /// <param name="val">The relevant enumeration used to update the settings.</param>
        private void Do_SyncType_ValueChanged(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType val)
        {
            // Only PILOT has its own readback; every other sync type value is shown as the
            // auxiliary pilot.
            if (val == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType.PILOT)
            {
                _SyncTypeButton.SetMultilineReadback(_res.GetString("Pilot"));
            }
            else
            {
                _SyncTypeButton.SetMultilineReadback(_res.GetString("AuxPilot"));
            }
        }

        /// <summary>
        /// This is the screen updater function for when the associated
        /// IEnumParameter gets changed. It is called from the event handling function.
        /// Because of this, it is placed inside an ControlsHelper.SafeBeginInvoke call
        /// in order to prevent thread ownership problems and avoid potential lockups.
        /// </summary>
        /// <param name="sender">Unneeded standard parameter.</param>
        /// <param name="e">Unneeded standard data.</param>
        private void On_ActiveCodeChan_ValueChanged(object sender, EventArgs e)
        {
            // Marshalled to the control's thread like the other handlers. The channel mode is read
            // when the delegate runs.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
                { 
                    Do_ActiveCodeChan_ValueChanged((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan)_ActiveCodeChan.Value);
                })
            );
        }


        /// <summary>
        /// This is the function (which was called in the event handler, but is safe
        /// from violating thread ownership) which does the actual work to update the softkeyinfos
        /// with the new settings.        
        /// </summary>
        /// <param name="val">The relevant enumeration used to update the settings.</param>
        private void Do_ActiveCodeChan_ValueChanged(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan val)
        {
            // Set SoftKeyInfo defaults
            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan)val)
            {
                case (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.PREDEFINED):
                    _ActiveCodeChanButton.SetMultilineReadback(_res.GetString("Predefined"));
                    break;

                case (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.COMBINATION):
                    _ActiveCodeChanButton.SetMultilineReadback(_res.GetString("Combination"));
                    break;

                // Any value other than predefined or combination reads back as auto.
                default: // RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.AUTO
                    _ActiveCodeChanButton.SetMultilineReadback(SoftpanelResources.Auto);
                    break;
            }
        }

        /// <summary>
        /// This is the ActiveContext event handler registered during initialization.
        /// It refreshes the softkey readbacks by calling each of the ValueChanged
        /// functions with a null sender, and disables the capture interval softkey.
        /// </summary>
        /// <param name="sender">Unneeded standard parameter.</param>
        /// <param name="e">Unneeded standard data.</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Each call only queues a readback refresh through SafeBeginInvoke, so the readbacks
            // appear after this handler returns. A panel that becomes active without any parameter
            // change still shows the current slot, sync and channel choices. A null sender is fine
            // because the handlers ignore both arguments.
            On_AvgSlots_ValueChanged(null, EventArgs.Empty);
            On_SyncType_ValueChanged(null, EventArgs.Empty);
            On_ActiveCodeChan_ValueChanged(null, EventArgs.Empty);
            // The capture interval key is forced back to disabled on every activation, matching
            // its state at construction, whatever was set while the panel was away.
            _CaptureIntvlButton.Enabled = false;
        }
        #endregion

        void On_MeasPresetButton_Clicked(object sender, EventArgs e)
        {
            // Restores the measurement's own settings. The readbacks follow through the
            // value-changed handlers above. A panel made without a measurement does nothing here.
            if (_theMeas != null)
                _theMeas.Preset();
        }
    }
}
