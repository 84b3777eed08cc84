/*
 * Edits the power boost of the downlink PSS, SSS, PBCH, PCFICH and cell reference signal, plus an
 * On/Off switch that auto-detects control channel levels. Each boost gets an active-function key,
 * and the switch is shown as a rotary key. Through AddEventInfo and OnActiveContext, the switch
 * drives UpdateSoftkey, which disables the four control-channel boosts while auto-detect is on.
 * The reference signal boost is not affected by the switch.
 */
using System;
using System.Resources;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
   #region ScaleFactorsPanel

   /// <summary>
   /// PanelInfo class for the Scale Factors
   /// </summary>
   internal class ScaleFactorsPanel : EditMappingBase
   {
      #region memberVariables

      private IDoubleParameter _pssParam;
      private IDoubleParameter _sssParam;
      private IDoubleParameter _pbchParam;
      private IDoubleParameter _pcfichParam;
      private IDoubleParameter _rsParam;
      private IBooleanParameter _autoDetectCtrlChannelLevles;
      #endregion

      #region constructor

      public ScaleFactorsPanel(IDataDictionary data, Object[] args) : base(data, args)
      {
         var pssLabel = LteResources.Pss + "\\n" + LteResources.PowerBoost;
         var sssLabel = LteResources.Sss + "\\n" + LteResources.PowerBoost;
         var pbchLabel = LteResources.Pbch + "\\n" + LteResources.PowerBoost;
         var pcfichLabel = LteResources.Pcfich + "\\n" + LteResources.PowerBoost;
         var rsLabel = LteResources.Crs + "\\n" + LteResources.PowerBoost;
         var autoDetectCtrlChannelLevlesLabel = LteResources.AutoDetectCtrlChanLevles;

         // Each parameter is created under the same name that ShadowProperties lists.
         _pssParam = CreatePowerBoostParameter("PSCHScaleFactor", pssLabel);
         _sssParam = CreatePowerBoostParameter("SSCHScaleFactor", sssLabel);
         _pbchParam = CreatePowerBoostParameter("PBCHScaleFactor", pbchLabel);
         _pcfichParam = CreatePowerBoostParameter("PCFICHScaleFactor", pcfichLabel);
         _rsParam = CreatePowerBoostParameter("RSScaleFactor", rsLabel);
         _autoDetectCtrlChannelLevles = this.CreateParameter<Keysight.SA.Data.BooleanParameter>("AutoDetectCtlChPowerBoost", autoDetectCtrlChannelLevlesLabel);

         AddActiveFunctionSoftKey(pssLabel, _pssParam, LteMeasurementHelpIds.SwpLteScaleFactors_PSC);
         AddActiveFunctionSoftKey(sssLabel, _sssParam, LteMeasurementHelpIds.SwpLteScaleFactors_SSC);
         AddActiveFunctionSoftKey(pbchLabel, _pbchParam, LteMeasurementHelpIds.SwpLteScaleFactors_Schannels);
         AddActiveFunctionSoftKey(pcfichLabel, _pcfichParam, LteMeasurementHelpIds.SwpLteScaleFactors_PCFICH);
         AddActiveFunctionSoftKey(rsLabel,  _rsParam, LteMeasurementHelpIds.SwpLteScaleFactors_CRS);

         // Any change of the auto-detect value reruns UpdateSoftkey, which only reads the
         // parameter and so does not need the rotary key created below.
         this.AddEventInfo(_autoDetectCtrlChannelLevles, OnAutoDetectCtrlChanPwrLevels_ValueChanged, "AfterValueChanged", true);
         // Auto Detect Cont. Channels Boost Level 
         IRotarySoftKeyInfo rotarySoftkey = null;
         // The factory is given the still-null typed variable, and its return value is the rotary
         // key that the following lines configure and add.
         rotarySoftkey = SoftKeyInfoFactory.CreateInstance(rotarySoftkey);
         rotarySoftkey.ButtonStyle = RotaryStyle.Normal;
         rotarySoftkey.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
         // The rotary key edits the same boolean parameter that the handler above watches.
         rotarySoftkey.SelectedBooleanParameter = _autoDetectCtrlChannelLevles;
         ((ISoftKeyInfo)rotarySoftkey).HelpContext = LteMeasurementHelpIds.SwpLteScaleFactors_AutoDetectCtrlChannelLevles;
      
         ((ISoftKeyInfo)rotarySoftkey).SetMultilineLabels(LteResources.AutoDetectCtrlChanLevlesLabel);
         this.Add(rotarySoftkey);

         this.HelpContext = LteMeasurementHelpIds.SwpLteScaleFactors_Panel;
         this.Title = LteResources.DownlinkControl;
      }

      private void OnAutoDetectCtrlChanPwrLevels_ValueChanged(object sender, EventArgs e)
      {
         UpdateSoftkey();
      }

      protected override void OnActiveContext(object sender, EventArgs e)
      {
         // Base activation runs first, then the enabled states are recomputed from the current
         // switch value.
         base.OnActiveContext(sender, e);
        
         UpdateSoftkey();
      }

      private void UpdateSoftkey()
      {
         // For example, auto-detect On gives false and disables PSS, SSS, PBCH and PCFICH, while
         // Off enables them. The RS boost is left out here and keeps whatever enabled state it
         // already has.
         var scaleFactorEnable = !(_autoDetectCtrlChannelLevles).Value;

         _pssParam.Enabled = scaleFactorEnable;
         _sssParam.Enabled = scaleFactorEnable;
         _pbchParam.Enabled = scaleFactorEnable;
         _pcfichParam.Enabled = scaleFactorEnable;
      
      }
      #endregion

      #region properties

      /// list of parameter objects involved in the panel
      protected override string[] ShadowProperties
      {
         get
         {
            // Lists exactly the six parameter names created in the constructor.
            return new string[] {
                  "PSCHScaleFactor",
                  "SSCHScaleFactor",
                  "PBCHScaleFactor",
                  "PCFICHScaleFactor",
                  "RSScaleFactor",
                  "AutoDetectCtlChPowerBoost"};
         }
      }

      /// the focus property on entry
      protected override string FocusProperty
      {
         get
         {
            // Only page 1 sets an initial focus, which goes to the RS boost. Any other page
            // returns String.Empty.
            if (this.CurrentPage == 1)
               return GetFocusProperty("RSScaleFactor");
            else
               return String.Empty;
         }
      }

      #endregion

   }
   #endregion


}
