/*
 * Builds the Measure Setup softkey panel for the transmit analysis measurement and keeps its keys
 * in step with data-dictionary parameters. The constructor creates three pages of keys bound to
 * named parameters. It then looks up the detected packet type, packet type auto and radio mode
 * parameters, and applies the radio-standard rules once so the keys start in a consistent state.
 * After that, change events drive the updates: radio mode and detected packet type changes re-run
 * those rules, and IF gain changes refresh the IF Gain readback. Activating the panel refreshes
 * the readbacks, and the IF Gain branch hook sets help contexts on the submenu it opens.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.MAC;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
   //Inherit from SoftPanelInfo
   internal class MeasSetupPanel : SoftPanelInfo
   {
      /// <summary>
      /// A single key that carries both the integer average count and the boolean averaging state,
      /// so one press can edit the number or toggle averaging.
      /// </summary>
      protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;

      private IOneOfNMenuSoftKeyInfo m_AverageTypeKey;
      private IOneOfNMenuSoftKeyInfo m_BurstSyncTypeKey;
      /// <summary>
      /// The target panel of this branch key is not fixed. PacketType_RadioStd_Changed swaps it
      /// between the BT and EDR limit panels whenever the radio standard changes.
      /// </summary>
      private IBranchSoftKeyInfo m_limitBranchButton;
      private IOneOfNMenuSoftKeyInfo m_HoldResultTypeKey;
      private IGreenSoftKeyInfo m_FlexCapMeasPreset;

      protected IActiveFunctionSoftKeyInfo m_OutputPowerStartMarker;
      protected IActiveFunctionSoftKeyInfo m_OutputPowerStopMarker;
      protected IActiveFunctionSoftKeyInfo m_GFSKStartMarker;
      protected IActiveFunctionSoftKeyInfo m_GFSKStopMarker;
      protected IActiveFunctionSoftKeyInfo m_DPSKStartMarker;
      protected IActiveFunctionSoftKeyInfo m_DPSKStopMarker;

      protected IOneOfNMenuSoftKeyInfo m_PacketTypeButton;
      private IRotarySoftKeyInfo m_IQCompensationKey;
      /// <summary>
      /// Holds the "DetectPacketType" parameter. The key labelled Packet Type edits a different
      /// parameter, "UIacketType", and does not use this field.
      /// </summary>
      private IEnumParameter m_PacketType;
      private IBooleanParameter m_PacketTypeDetectAuto;
      /// <summary>
      /// The "RadioMode" parameter. Its value is cast to BtModeStateFactory.RadioStd to choose
      /// which limit panel and marker keys are active.
      /// </summary>
      private IEnumParameter m_RadioStd;
      private IAutoOneOfNSoftKeyInfo m_IfGainButton;

      public MeasSetupPanel(IDataDictionary dd)
         : base(dd)
      {
         // The order of these steps matters. The keys must exist and the parameters must be looked
         // up before PacketType_RadioStd_Changed runs below, because it reads m_RadioStd.Value and
         // sets Enabled on the marker, hold and limit keys.
         InitializeSoftkeys();

         Name = "MeasSetupPanel";
         Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasSetup;
         HelpContext = 36404;
         InitDataObjects();

         // Registers OnActivated to run each time the panel is shown, so the readbacks are rebuilt
         // from the current parameter values.
         ActiveContext = OnActivated;

         // Applies the radio-standard rules once at construction. Without this call the keys would
         // keep the fixed states set in InitializeSoftkeys until the first RadioMode or
         // DetectPacketType change. The handler ignores both arguments, so passing this and null
         // is enough.
         PacketType_RadioStd_Changed(this, null);
      }

      private void InitializeSoftkeys()
      {
         // Keys are laid out in three pages separated by AddPageBreak. Within a page, Position
         // sets the slot, and the first page uses slots 0 to 5. The factory call takes the
         // still-null field only so that the key type can be inferred.
         m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum);
         m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.Average;
         m_AvgHoldNum.LabelText1 = TaResources.AvgHoldNumLabelText1;
         m_AvgHoldNum.BinaryLeftText = TaResources.AvgHoldNumBinaryLeftText;
         m_AvgHoldNum.BinaryRightText = TaResources.AvgHoldNumBinaryRightText;
         // The "as" casts yield null rather than throwing if the named entry has a different type.
         m_AvgHoldNum.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
         m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
         m_AvgHoldNum.Position = 0;
         m_AvgHoldNum.HelpContext = 36489;
         Add(m_AvgHoldNum);

         // The choices are added in the order shown, which is the order they appear on the menu.
         // AutoDetect is first, followed by the basic-rate, 2- and 3-prefixed and LE types.
         m_PacketTypeButton = SoftKeyInfoFactory.CreateInstance(m_PacketTypeButton);
         m_PacketTypeButton.ButtonStyle = OneOfNBranchStyle.Binary;
         m_PacketTypeButton.LabelText1 = TaResources.PacketTypeButton;
         m_PacketTypeButton.Position = 1;
         m_PacketTypeButton.KeyState = SoftKeyStates.Up;
         m_PacketTypeButton.AutoReturn = true;
         m_PacketTypeButton.Param = _dataDictionary.SafeGet<IEnumParameter>("UIacketType");
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.AutoDetect);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.DH1);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.DH3);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.DH5);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.DM1);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.DM3);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.DM5);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._2_DH1);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._2_DH3);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._2_DH5);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._2_EV3);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._2_EV5);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._3_DH1);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._3_DH3);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._3_DH5);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._3_EV3);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum._3_EV5);
         m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.LE_1M);
         // LE_2M and LE_Coded are offered only when the BR_EDR Bluetooth license check passes.
         // Otherwise the menu stops at LE_1M.
         if (BluetoothUtilities.IsLicensed(Agilent.SA.LogicalLicenseInterfaces.BluetoothType.BR_EDR))
         {
            m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.LE_2M);
            m_PacketTypeButton.Add(BTEnums.PacketTypeEnum.LE_Coded);
         }
         // ApplyProperties is called after all the Add calls, so the menu is built from the
         // complete list of choices.
         m_PacketTypeButton.ApplyProperties();
         m_PacketTypeButton.AutoReturn = true;
         m_PacketTypeButton.HelpContext = 36504;
         Add(m_PacketTypeButton);

         m_BurstSyncTypeKey = SoftKeyInfoFactory.CreateInstance(m_BurstSyncTypeKey);
         m_BurstSyncTypeKey.Name = "BurstSyncTypeKey";
         m_BurstSyncTypeKey.ButtonStyle = OneOfNBranchStyle.Binary;
         m_BurstSyncTypeKey.LabelText1 = "Burst Sync";
         m_BurstSyncTypeKey.Position = 2;
         m_BurstSyncTypeKey.AutoReturn = true;
         m_BurstSyncTypeKey.Param = _dataDictionary.SafeGet<IEnumParameter>("BurstSyncType");
         m_BurstSyncTypeKey.Add(BurstSyncType.Header);
         m_BurstSyncTypeKey.Add(BurstSyncType.Access);
         m_BurstSyncTypeKey.Add(BurstSyncType.Sync);
         m_BurstSyncTypeKey.HelpContext = 36406;
         m_BurstSyncTypeKey.ApplyProperties();
         Add(m_BurstSyncTypeKey);

         m_limitBranchButton = SoftKeyInfoFactory.CreateInstance(m_limitBranchButton);
         m_limitBranchButton.ButtonStyle = BranchStyle.Dark;
         m_limitBranchButton.HelpContext = -1;
         m_limitBranchButton.LabelText1 = "Limits";
         m_limitBranchButton.Name = "m_limitBranchButton";
         m_limitBranchButton.Position = 3;
         m_limitBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitsBtPanelInfo));
         m_limitBranchButton.HelpContext = 36487;
         Add(m_limitBranchButton);

         m_HoldResultTypeKey = SoftKeyInfoFactory.CreateInstance(m_HoldResultTypeKey);
         m_HoldResultTypeKey.Name = "HoldResultTypeKey";
         m_HoldResultTypeKey.ButtonStyle = OneOfNBranchStyle.Binary;
         m_HoldResultTypeKey.LabelText1 = "Hold Result";
         m_HoldResultTypeKey.Position = 4;
         m_HoldResultTypeKey.AutoReturn = true;
         m_HoldResultTypeKey.Param = _dataDictionary.SafeGet<IEnumParameter>("HoldResultType");
         m_HoldResultTypeKey.Add(HoldResultType.EntireBurst);
         // Only the two delta-f entries get explicit labels; EntireBurst uses whatever default
         // text the key gives an enum value without one.
         m_HoldResultTypeKey.Add(HoldResultType.Df1Avg, "∆f1 Avg");
         m_HoldResultTypeKey.Add(HoldResultType.Df2Avg, "∆f2 Avg");
         m_HoldResultTypeKey.ApplyProperties();
         m_HoldResultTypeKey.UserEnabled = true;
         m_HoldResultTypeKey.Enabled = true;
         m_HoldResultTypeKey.HelpContext = 36461;
         Add(m_HoldResultTypeKey);

         m_FlexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_FlexCapMeasPreset);
         m_FlexCapMeasPreset.ButtonStyle = GreenButtonStyle.RestartSingle;
         m_FlexCapMeasPreset.LabelText1 = "MeasPreset";
         m_FlexCapMeasPreset.Position = 5;
         // Pressing this key runs OnPresetClicked, which presets the instrument through the state
         // manager rather than changing any parameter on this panel.
         m_FlexCapMeasPreset.Click = OnPresetClicked;
         m_FlexCapMeasPreset.HelpContext = 36462;
         Add(m_FlexCapMeasPreset);

         AddPageBreak();

         // The second page holds six display-only marker keys, each bound to its own named
         // parameter. All six are enabled here, but PacketType_RadioStd_Changed later enables
         // either the output power pair or the GFSK and DPSK pairs, never both.
         m_OutputPowerStartMarker = SoftKeyInfoFactory.CreateInstance(m_OutputPowerStartMarker);
         m_OutputPowerStartMarker.Name = "m_OutputPowerStartMarker";
         m_OutputPowerStartMarker.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
         m_OutputPowerStartMarker.Position = 0;
         m_OutputPowerStartMarker.LabelText1 = "Output Power";
         m_OutputPowerStartMarker.LabelText2 = "Start Marker";
         m_OutputPowerStartMarker.HelpContext = 36463;
         m_OutputPowerStartMarker.UserEnabled = true;
         m_OutputPowerStartMarker.Enabled = true;
         m_OutputPowerStartMarker.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("OutputPowerStartMarker");
         Add(m_OutputPowerStartMarker);

         m_OutputPowerStopMarker = SoftKeyInfoFactory.CreateInstance(m_OutputPowerStopMarker);
         m_OutputPowerStopMarker.Name = "m_OutputPowerStopMarker";
         m_OutputPowerStopMarker.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
         m_OutputPowerStopMarker.Position = 1;
         m_OutputPowerStopMarker.LabelText1 = "Output Power";
         m_OutputPowerStopMarker.LabelText2 = "Stop Marker";
         m_OutputPowerStopMarker.HelpContext = 36464;
         m_OutputPowerStopMarker.UserEnabled = true;
         m_OutputPowerStopMarker.Enabled = true;
         m_OutputPowerStopMarker.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("OutputPowerStopMarker");
         Add(m_OutputPowerStopMarker);

         m_GFSKStartMarker = SoftKeyInfoFactory.CreateInstance(m_GFSKStartMarker);
         m_GFSKStartMarker.Name = "m_GFSKStartMarker";
         m_GFSKStartMarker.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
         m_GFSKStartMarker.Position = 2;
         m_GFSKStartMarker.LabelText1 = "GFSK";
         m_GFSKStartMarker.LabelText2 = "Start Marker";
         m_GFSKStartMarker.HelpContext = 36465;
         m_GFSKStartMarker.UserEnabled = true;
         m_GFSKStartMarker.Enabled = true;
         m_GFSKStartMarker.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("GFSKStartMarker");
         Add(m_GFSKStartMarker);

         m_GFSKStopMarker = SoftKeyInfoFactory.CreateInstance(m_GFSKStopMarker);
         m_GFSKStopMarker.Name = "m_GFSKStopMarker";
         m_GFSKStopMarker.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
         m_GFSKStopMarker.Position = 3;
         m_GFSKStopMarker.LabelText1 = "GFSK";
         m_GFSKStopMarker.LabelText2 = "Stop Marker";
         m_GFSKStopMarker.HelpContext = 36466;
         m_GFSKStopMarker.UserEnabled = true;
         m_GFSKStopMarker.Enabled = true;
         m_GFSKStopMarker.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("GFSKStopMarker");
         Add(m_GFSKStopMarker);

         m_DPSKStartMarker = SoftKeyInfoFactory.CreateInstance(m_DPSKStartMarker);
         m_DPSKStartMarker.Name = "m_DPSKStartMarker";
         m_DPSKStartMarker.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
         m_DPSKStartMarker.Position = 4;
         m_DPSKStartMarker.LabelText1 = "DPSK";
         m_DPSKStartMarker.LabelText2 = "Start Marker";
         m_DPSKStartMarker.HelpContext = 36467;
         m_DPSKStartMarker.UserEnabled = true;
         m_DPSKStartMarker.Enabled = true;
         m_DPSKStartMarker.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DPSKStartMarker");
         Add(m_DPSKStartMarker);

         m_DPSKStopMarker = SoftKeyInfoFactory.CreateInstance(m_DPSKStopMarker);
         m_DPSKStopMarker.Name = "m_DPSKStopMarker";
         m_DPSKStopMarker.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
         m_DPSKStopMarker.Position = 5;
         m_DPSKStopMarker.LabelText1 = "DPSK";
         m_DPSKStopMarker.LabelText2 = "Stop Marker";
         m_DPSKStopMarker.HelpContext = 36468;
         m_DPSKStopMarker.UserEnabled = true;
         m_DPSKStopMarker.Enabled = true;
         m_DPSKStopMarker.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DPSKStopMarker");
         Add(m_DPSKStopMarker);

         AddPageBreak();

         // The IF Gain key has no Position of its own. It is shown only when
         // IoUtils.IFGainIsAvailable is true, and it is bound to "IFGainAuto". Its readback starts
         // at "Low Gain" and is rewritten from "IFGain" by UpdateIfGainReadback.
         m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton);
         m_IfGainButton.ButtonStyle = BranchStyle.Medium;
         m_IfGainButton.KeyState = SoftKeyStates.Up;
         m_IfGainButton.Name = "m_ifGainButton";
         m_IfGainButton.LabelText1 = "IF Gain";
         m_IfGainButton.SelectedKeyState = false;
         m_IfGainButton.Readback1 = "Low Gain";
         m_IfGainButton.UserEnabled = false;
         m_IfGainButton.Visible = Utils.IoUtils.IFGainIsAvailable;
         m_IfGainButton.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
         // Opens IfGainPanelInfo and passes OnIfGainKey as the handler that receives the opened
         // panel as sender, so this panel can set the submenu's help contexts.
         m_IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new EventHandler(OnIfGainKey));
         m_IfGainButton.HelpContext = 36469;
         Add(m_IfGainButton);

         m_AverageTypeKey = SoftKeyInfoFactory.CreateInstance(m_AverageTypeKey);
         m_AverageTypeKey.Name = "AverageTypeKey";
         m_AverageTypeKey.ButtonStyle = OneOfNBranchStyle.Binary;
         m_AverageTypeKey.LabelText1 = "Average Type";
         m_AverageTypeKey.Position = 1;
         m_AverageTypeKey.AutoReturn = true;
         m_AverageTypeKey.Param = _dataDictionary.SafeGet<IEnumParameter>("AverageType");
         m_AverageTypeKey.Add(AverageType.Log);
         m_AverageTypeKey.Add(AverageType.Exponential);
         m_AverageTypeKey.Add(AverageType.Repeat);
         m_AverageTypeKey.HelpContext = 36405;
         m_AverageTypeKey.ApplyProperties();
         Add(m_AverageTypeKey);

         m_IQCompensationKey = SoftKeyInfoFactory.CreateInstance(m_IQCompensationKey);
         m_IQCompensationKey.ButtonStyle = RotaryStyle.PrefixDualLine;
         m_IQCompensationKey.LabelText1 = "I/Q Offset";
         m_IQCompensationKey.LabelText2 = "Compensation";
         // The labels map onto the bound boolean, with "On" for true and "Off" for false.
         // UserEnabled and Enabled are both false, so the key shows the IQCompensation value but
         // cannot be used to change it.
         m_IQCompensationKey.AddElement("On", true);
         m_IQCompensationKey.AddElement("Off", false);
         m_IQCompensationKey.Visible = true;
         m_IQCompensationKey.UserEnabled = false;
         m_IQCompensationKey.Enabled = false;
         m_IQCompensationKey.SelectedBooleanParameter = _dataDictionary["IQCompensation"] as IBooleanParameter;
         m_IQCompensationKey.Position = 2;
         m_IQCompensationKey.HelpContext = 36506;
         Add(m_IQCompensationKey);
      }

      private void InitDataObjects()
      {
         // These lookups cast directly, so an entry of the wrong type throws InvalidCastException
         // here instead of yielding null.
         m_PacketType = (IEnumParameter)_dataDictionary.SafeGet("DetectPacketType");
         m_PacketTypeDetectAuto = (IBooleanParameter)_dataDictionary.SafeGet("PacketTypeDetectAuto");
         m_RadioStd = (IEnumParameter)_dataDictionary.SafeGet("RadioMode");
      }

      //Accessor function to return the application object
      protected IApplication Application
      {
         get
         {
            // The service is fetched again on every read, so the value always reflects whichever
            // application is current at that moment. If CurrentApplication is not an IApplication,
            // the "as" cast returns null.
            IApplicationContainer app = InstrumentServiceProvider.GetService<IApplicationContainer>();
            return (app.CurrentApplication as IApplication);
         }
      }

      //Accessor function to return the current measurement in the application (MeasurementBase is
      //abstract base class for all measurements)
      protected MeasurementBase Measurement
      {
         get
         {
            // Returns null when there is no IApplication, or when the current measurement does not
            // derive from MeasurementBase.
            if (Application != null)
               return ((Application.CurrentMeasurement as MeasurementBase));
            return null;
         }
      }

      /// <summary>
      /// Subscribes the same refresh handler to both IF gain parameters, since either can change
      /// the readback. It also subscribes the radio-standard handler to both the detected packet
      /// type and radio mode. Each subscription is skipped if its parameter is missing.
      /// </summary>
      protected override void ConnectEvents()
      {
         base.ConnectEvents();

         IBooleanParameter ifGainAutoParam = _dataDictionary["IFGainAuto"] as IBooleanParameter;
         if (ifGainAutoParam != null)
            ifGainAutoParam.AfterValueChanged += OnIfGainValueChanged;

         IBooleanParameter ifGainParam = _dataDictionary["IFGain"] as IBooleanParameter;
         if (ifGainParam != null)
            ifGainParam.AfterValueChanged += OnIfGainValueChanged;

         if (m_PacketType != null)
         {
            m_PacketType.AfterValueChanged += PacketType_RadioStd_Changed;
         }

         if (m_RadioStd != null)
         {
            m_RadioStd.AfterValueChanged += PacketType_RadioStd_Changed;
         }
      }

      /// <summary>
      /// Mirrors ConnectEvents one for one, so the handlers attached there are all detached again.
      /// If the two methods drift apart, handlers could be attached twice or left in place.
      /// </summary>
      protected override void DisconnectEvents()
      {
         base.DisconnectEvents();

         IBooleanParameter ifGainAutoParam = _dataDictionary["IFGainAuto"] as IBooleanParameter;
         if (ifGainAutoParam != null)
            ifGainAutoParam.AfterValueChanged -= OnIfGainValueChanged;

         IBooleanParameter ifGainParam = _dataDictionary["IFGain"] as IBooleanParameter;
         if (ifGainParam != null)
            ifGainParam.AfterValueChanged -= OnIfGainValueChanged;

         if (m_PacketType != null)
         {
            m_PacketType.AfterValueChanged -= PacketType_RadioStd_Changed;
         }

         if (m_RadioStd != null)
         {
            m_RadioStd.AfterValueChanged -= PacketType_RadioStd_Changed;
         }
      }

      private void OnIfGainValueChanged(object sender, EventArgs e)
      {
         // Does not change the key inside the parameter event. The readback update is handed to
         // ParentControl through SafeBeginInvoke and runs from there.
         ControlsHelper.SafeBeginInvoke(ParentControl, () =>
         {
            UpdateIfGainReadback();
         });
      }

      private delegate void eventDelegate();

      protected void OnPresetClicked(object sender, EventArgs e)
      {
         // The preset runs only when AppHelpProvider.State is false, and nothing happens if no
         // IStateManager service is registered.
         if (AppHelpProvider.State == false)
         {
            IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
            // PresetType.SwitchToMeasurement is the only preset kind this handler requests.
            if(stateManager != null)
            stateManager.Preset(PresetType.SwitchToMeasurement);
         }
      }

      private void PacketType_RadioStd_Changed(object sender, EventArgs e)
      {

         // BR and LE both select LimitsBtPanelInfo and show only the output power markers and
         // Hold Result. Every other standard selects LimitsEdrPanelInfo and enables the GFSK and
         // DPSK markers instead, with Hold Result disabled. Each key is set in both branches, so
         // the result depends only on the current standard and not on what was set before.
         if ((BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.BT_BR ||
             (BtModeStateFactory.RadioStd)m_RadioStd.Value == BtModeStateFactory.RadioStd.LE)
         {
            m_limitBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitsBtPanelInfo));
            m_OutputPowerStartMarker.Enabled = true;
            m_OutputPowerStopMarker.Enabled = true;
            m_GFSKStartMarker.Enabled = false;
            m_GFSKStopMarker.Enabled = false;
            m_DPSKStartMarker.Enabled = false;
            m_DPSKStopMarker.Enabled = false;
            m_HoldResultTypeKey.Enabled = true;
         }
         else
         {
            m_limitBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitsEdrPanelInfo));
            m_OutputPowerStartMarker.Enabled = false;
            m_OutputPowerStopMarker.Enabled = false;
            m_GFSKStartMarker.Enabled = true;
            m_GFSKStopMarker.Enabled = true;
            m_DPSKStartMarker.Enabled = true;
            m_DPSKStopMarker.Enabled = true;
            m_HoldResultTypeKey.Enabled = false;
         }
      }
      /// <summary>
      /// Refreshes the readbacks when the panel is shown. This covers IFGain changes that happened
      /// while the event handlers were not attached.
      /// </summary>
      private void OnActivated(object sender, EventArgs ea)
      {
         UpdateIfGainReadback();
         UpdatePacketTypeReadback();
      }

      private void UpdateIfGainReadback()
      {
         IBooleanParameter ifGainParam = (IBooleanParameter)_dataDictionary.SafeGet("IFGain");
         // Maps the boolean onto the readback text: true gives "High Gain", and false gives "Low
         // Gain", the same text the key starts with.
         if (ifGainParam.Value == true)
         {
            m_IfGainButton.Readback1 = "High Gain";
         }
         else
         {
            m_IfGainButton.Readback1 = "Low Gain";
         }
      }

      private void UpdatePacketTypeReadback()
      {
      }

      private void OnIfGainKey(object sender, EventArgs ea)
      {
         // Runs when the IF Gain submenu is opened. If the sender is not an IfGainPanelInfo,
         // nothing is changed.
         IfGainPanelInfo ifGainPanelInfo = sender as IfGainPanelInfo;
         if (ifGainPanelInfo != null)
         {
            ifGainPanelInfo.HelpContext = 36349;
            ifGainPanelInfo.IfGainAuto.HelpContext = 36470;
            // HighGain and LowGain are given the same help context, so both keys open the same
            // help topic.
            ifGainPanelInfo.HighGain.HelpContext = 36471;
            ifGainPanelInfo.LowGain.HelpContext = 36471;
         }
      }
   }
}
