/*
 * Edits the downlink control-channel settings of the selected component carrier: the PDCCH power
 * boost and its step, and the PDCCH allocation in symbols for each of 10 subframes, with
 * auto-detect and constant switches. The constructor creates the parameters and soft keys and
 * takes a snapshot of the carrier's RB auto-detect settings. ConnectEvents hooks the two
 * allocation switches. Both switch changes and panel activation run UpdateAllocStatus, which
 * decides which keys are editable. The duplex mode, fixed at construction, selects one of two
 * rules: an FDD rule driven by the switches, or a TDD rule driven by each subframe's direction.
 */
using System;

using System.Resources;


using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Application;
using Agilent.Vsa.LTE;
using InstConfiguration = Agilent.SA.InstInterfaces.InstConfiguration;

using Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;
   #region PdcchPanel

   /// <summary>
   /// PanelInfo class for PDCCH
   /// </summary>
   internal class PdcchPanel : EditMappingBase
   {
      #region memberVariables

      private IDoubleParameter _pdcchParam;
      private IDoubleParameter _pdcchPowerBoostStepParam;
      private IBooleanParameter _allocAutoDetectParam;
      private IBooleanParameter _allocConstParam;
      private IIntParameter[] _allocParameters;
      private bool _rbAutoDetect;
      private LteRbAutoDetectMode _rbAutoDetectMode;
      private LtePdcchBitVectorSelect _pdcchBitVectorSelect;
      private IActiveFunctionSoftKeyInfo[] _allocKeys;
      /// <summary>
      /// The mode stays Fdd unless a measurement view container supplies another mode at
      /// construction. So the TDD branches can only run when MeasViewContainer was non-null.
      /// </summary>
      private LteDuplexMode _duplexMode = LteDuplexMode.Fdd;
      
      #endregion

      #region constructor
      public PdcchPanel(IDataDictionary data, Object[] args)
         : base(data, args)
      {

         if (MeasViewContainer != null)
            _duplexMode = MeasViewContainer.DuplexMode;

         //Set CC
         _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
         // The selected carrier's enum value is used as an index into LteAdvParamSet. For example,
         // carrier value 1 loads the dictionary named by LteAdvParamSet[1].
         _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

         var label = LteResources.Pdcch + "\\n" + LteResources.PowerBoost;
         _pdcchParam = CreatePowerBoostParameter("PDCCHScaleFactor", label);
         _pdcchPowerBoostStepParam = CreatePowerBoostParameter("PDCCHScaleFactorIncr", LteResources.PdcchPowerBoostStepLabel);

         _allocAutoDetectParam = this.CreateParameter<Keysight.SA.Data.BooleanParameter>("AutoDetectPDCCHAlloc", LteResources.AutoDetectLabel);
         _allocConstParam = this.CreateParameter<Keysight.SA.Data.BooleanParameter>("PDCCHAllocConst", LteResources.Const);

         // Creates one parameter per subframe, 0 to 9, bound by name to PDCCHAlloc[0] through
         // PDCCHAlloc[9]. These are the same names that ShadowProperties lists.
         _allocParameters = new IIntParameter[10];
         for (var i = 0; i < 10; i++)
         {
            _allocParameters[i] = CreateIntParameter("PDCCHAlloc[" + i + "]",
            "Subframe #" + i);
            _allocParameters[i].FormattedValueSuffix = "symbols";
         }

         // These three carrier settings are read only here. UpdateAllocStatus uses these cached
         // copies, so a later change to the underlying parameters is not seen by
         // UpdateAllocStatus.
         _rbAutoDetect = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;
         _rbAutoDetectMode = (LteRbAutoDetectMode)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value;
         _pdcchBitVectorSelect = (LtePdcchBitVectorSelect)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDCCHBitVectorSelect").Value;

         AddActiveFunctionSoftKey(label, _pdcchParam, LteMeasurementHelpIds.SwpLtePDCCH_PowerBoost);
         AddActiveFunctionSoftKey(LteResources.PdcchPowerBoostStepLabel, _pdcchPowerBoostStepParam, LteMeasurementHelpIds.SwpLtePDCCH_PowerBoostStep);
        
         AddOnOffSoftKey(LteResources.AutoDetectLabel, _allocAutoDetectParam, LteMeasurementHelpIds.SwpLtePDSCH_SchChAutoDetect);
         // The constant-allocation switch only gets a key in FDD mode. In TDD the parameter exists
         // but has no key, and this class never changes its enabled state.
         if (_duplexMode == LteDuplexMode.Fdd)
            AddOnOffSoftKey(LteResources.Const, _allocConstParam, LteMeasurementHelpIds.SwpLtePDSCH_SchChAllocConst);

         // Help IDs are matched to subframe keys by index, so entry i is the help for the Subframe
         // i key.
         int[] subframeHelpIDs = new int[10] {929263,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame2,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame3,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame4,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame5,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame6,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame7,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame8,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame9,
                                              LteMeasurementHelpIds.SwpLtePDSCH_SchChSubFrame10
                                             };

         _allocKeys = new IActiveFunctionSoftKeyInfo[10];
         for (var i = 0; i < 10; i++)
         {
            // The returned keys are kept so each key's enabled state can be switched together with
            // its matching parameter.
            _allocKeys[i] = AddActiveFunctionSoftKey(LteResources.Subframe + " " + i, _allocParameters[i], subframeHelpIDs[i]);
         }

         // Applies the same TDD rule as UpdateAllocStatus straight away, so the subframe keys
         // already have a consistent state before any UpdateAllocStatus call.
         if (_duplexMode == LteDuplexMode.Tdd)
         {
            // For TDD, give option to configure alloc for any subframe that is a downlink subframe
            for (var i = 0; i < 10; i++)
            {
               // Uplink subframes are always disabled, whatever the auto-detect switch says. The
               // remaining subframes are disabled while auto-detect is on and enabled otherwise.
               if (MeasViewContainer.SubframeDirection(i) == SubframeType.Uplink)
               {
                  _allocParameters[i].Enabled = false;
                  _allocKeys[i].Enabled = false;
               }
               else if (_allocAutoDetectParam.Value == true)
               {
                  _allocParameters[i].Enabled = false;
                  _allocKeys[i].Enabled = false;
               }
               else
               {
                  _allocParameters[i].Enabled = true;
                  _allocKeys[i].Enabled = true;
               }
            }
         }

         this.HelpContext = LteMeasurementHelpIds.SwpLtePDCCH_Panel;
         this.Title = LteResources.DownlinkControl;
      }
      #endregion

      #region methods

      protected override void ConnectEvents()
      {
         base.ConnectEvents();

         // Both switches share one handler because either one can change which allocation keys are
         // editable. DisconnectEvents removes exactly these two subscriptions, so a reconnect does
         // not register the handler twice.
         _allocAutoDetectParam.AfterValueChanged += OnAllocParamChanged;
         _allocConstParam.AfterValueChanged += OnAllocParamChanged;
      }

      protected override void DisconnectEvents()
      {
         base.DisconnectEvents();

         _allocAutoDetectParam.AfterValueChanged -= OnAllocParamChanged;
         _allocConstParam.AfterValueChanged -= OnAllocParamChanged;
      }

      #endregion

      #region properties

      /// list of parameter objects involved in the panel
      protected override string[] ShadowProperties
      {
         get
         {
            // The array holds four scalar names followed by the 10 per-subframe names. For
            // example, index 4 is PDCCHAlloc[0] and index 13 is PDCCHAlloc[9].
            var properties = new string[4 + 10];
            properties[0] = "PDCCHScaleFactor";
            properties[1] = "PDCCHScaleFactorIncr";
            properties[2] = "PDCCHAllocConst";
            properties[3] = "AutoDetectPDCCHAlloc";
            for (var i = 0; i < 10; i++)
               properties[i + 4] = "PDCCHAlloc[" + i + "]";

            return properties;
         }
      }

      /// the focus property on entry
      protected override string FocusProperty
      {
         get
         {
            // Entry focus always goes to the PDCCH power boost, resolved through the base
            // GetFocusProperty.
            return GetFocusProperty("PDCCHScaleFactor");
         }
      }

      #endregion

      #region events
      protected override void OnActiveContext(object sender, EventArgs e)
      {
         base.OnActiveContext(sender, e);

         // After the base handling, enabled states are recomputed every time the panel becomes
         // active.
         UpdateAllocStatus();
      }

      private void OnAllocParamChanged(object sender, EventArgs e)
      {
         UpdateAllocStatus();
      }

      private void UpdateAllocStatus()
      {
         // Net rule: the step is editable when the RB auto-detect mode is Complete. Otherwise it
         // is editable unless the bit vector select is Mod1. For example, a non-Complete mode with
         // Mod1 disables the step, while a non-Complete mode with any other select enables it.
         _pdcchPowerBoostStepParam.Enabled = (_rbAutoDetectMode == LteRbAutoDetectMode.Complete);
         if (_pdcchPowerBoostStepParam.Enabled == false)
         {
            //Dynamic range of Power Boost Step is valid, but result incorrectly calculated and displayed
            //if using 1 RE to perform demod and using 2 or 3 RE to perform demod
            if (_pdcchBitVectorSelect == LtePdcchBitVectorSelect.Mod1)
               _pdcchPowerBoostStepParam.Enabled = 0 == 1;
            else
               _pdcchPowerBoostStepParam.Enabled = 0 == 0;

         }

         // enable/disable pages in PDCCH page
         //
         if (_duplexMode == LteDuplexMode.Fdd)
         {
            // FDD example: with auto-detect on, all 10 subframes and the constant switch are
            // disabled. With auto-detect off and constant on, only subframe 0 stays editable. With
            // both off, all 10 subframes are enabled.
            bool firstSubframeEnabled = true;
            bool otherSubframesEnabled = true;

            if (_allocAutoDetectParam.Value == true)
            {
               firstSubframeEnabled = false;
               otherSubframesEnabled = false;
               _allocConstParam.Enabled = false;
            }
            else if (_allocConstParam.Value == true)
            {
               otherSubframesEnabled = false;
               _allocConstParam.Enabled = true;
            }
            else
            {
               _allocConstParam.Enabled = true;
            }

            _allocParameters[0].Enabled = firstSubframeEnabled;
            _allocKeys[0].Enabled = firstSubframeEnabled;

            for (int i = 1; i < 10; i++)
            {
               _allocParameters[i].Enabled = otherSubframesEnabled;
               _allocKeys[i].Enabled = otherSubframesEnabled;
            }
         }
         else
         {
            // For TDD, the subframes determine whether PDCCH is allowed for a subframe
            // However, auto-detect settings also restrict what can be changed for a subframe
            for (var i = 0; i < 10; i++)
            {
               // Uses the same rule as the constructor: an uplink subframe is disabled, other
               // subframes are disabled while auto-detect is on, and they are enabled otherwise.
               // The constant switch plays no part in TDD.
               if (MeasViewContainer.SubframeDirection(i) == SubframeType.Uplink)
               {
                  _allocParameters[i].Enabled = false;
                  _allocKeys[i].Enabled = false;
               }
               else if (_allocAutoDetectParam.Value == true)
               {
                  _allocParameters[i].Enabled = false;
                  _allocKeys[i].Enabled = false;
               }
               else
               {
                  _allocParameters[i].Enabled = true;
                  _allocKeys[i].Enabled = true;
               }
            }
         }
      }
      #endregion
   }
   #endregion
}
