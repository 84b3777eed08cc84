/*
 * Builds the uplink spectral flatness mask panel: a Normal/Extreme channel-condition menu and
 * three fixed active-function keys for the uplink center, low and high frequencies. All four
 * controls are bound to parameters in the dictionary of the currently selected component carrier.
 * Link-type changes enable the controls only for uplink. Carrier changes rebind every control to
 * the new carrier's dictionary through UpdatePanelContextParams.
 */
using System;
using System.Resources;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Psm.HardKeys;

using Agilent.SA.Application;
using Agilent.TMFramework.UI;

using Agilent.SA.Data;
using Agilent.SA.GpsaEngine;

using Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
   #region SpectralFlatnessMaskPanel

   /// <summary>
   /// PanelInfo class for uplink spectral flatness mask limits method
   /// </summary>
   internal class SpectralFlatnessMaskPanel : VsaSoftPanelInfo
   {
      #region memberVariables
      private IOneOfNMenuSoftKeyInfo _channelCondition;
      private IActiveFunctionSoftKeyInfo _freqUlCenter;
      private IActiveFunctionSoftKeyInfo _freqUlLow;
      private IActiveFunctionSoftKeyInfo _freqUlHigh;
      private IEnumParameter _direction;
      private IEnumParameter _SelectedCC;
      private IDataDictionary _dataDictionaryCC;
      #endregion

      #region constructor
      public SpectralFlatnessMaskPanel(IDataDictionary data)
         : base(data)
      {
      }
      #endregion

      #region methods

      protected override void InitializePanel()
      {
         base.InitializePanel();


         _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
         // The carrier must be read before the next line, which uses its value as an index into
         // LteAdvParamSet. For example, carrier value 2 picks the dictionary named
         // LteAdvParamSet[2].
         _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
         _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

         // Add control softkeys
         this._channelCondition.ButtonStyle = OneOfNBranchStyle.Vertical;
         this._channelCondition.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEChannelCondition");
         // Labels, values and help IDs are matched by position, so index 0 pairs the Normal label
         // with LteChannelCondition.Normal. Both entries share one help ID.
         this.AddOneOfNMembers(typeof(LteChannelCondition),
            new string[] { LteResources.Normal, LteResources.Extreme },
            new object[] { LteChannelCondition.Normal, LteChannelCondition.Extreme },
            new int[] { LteMeasurementHelpIds.SwpLteSFMask_ERunAllowed, LteMeasurementHelpIds.SwpLteSFMask_ERunAllowed }, this._channelCondition);
         this._channelCondition.MenuTitle = LteResources.ChannelConditionTitle;
         ((ISoftKeyInfo)this._channelCondition).UserEnabled = true;
         ((ISoftKeyInfo)this._channelCondition).HelpContext = LteMeasurementHelpIds.SwpLteSFMask_ERunAllowed;

         this._freqUlCenter.ButtonStyle = ActiveFunctionStyle.Fixed;
         // These bindings use the carrier chosen at initialization. UpdatePanelContextParams
         // repeats the same lookups whenever the carrier changes.
         this._freqUlCenter.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEFreqULCenter");
         ((ISoftKeyInfo)this._freqUlCenter).UserEnabled = true;
         ((ISoftKeyInfo)this._freqUlCenter).HelpContext = LteMeasurementHelpIds.SwpLteSFMask_FreqULCenter;

         this._freqUlLow.ButtonStyle = ActiveFunctionStyle.Fixed;
         this._freqUlLow.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEFreqULLow");
         ((ISoftKeyInfo)this._freqUlLow).UserEnabled = true;
         ((ISoftKeyInfo)this._freqUlLow).HelpContext = LteMeasurementHelpIds.SwpLteSfmFreqLlf;

         this._freqUlHigh.ButtonStyle = ActiveFunctionStyle.Fixed;
         this._freqUlHigh.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEFreqULHigh");
         ((ISoftKeyInfo)this._freqUlHigh).UserEnabled = true;
         ((ISoftKeyInfo)this._freqUlHigh).HelpContext = 940966;

         // Add control soft-keys - enabled state follows direction

         this.Add(this._channelCondition);
         this.Add(this._freqUlCenter);
         this.Add(this._freqUlLow);
         this.Add(this._freqUlHigh);

         // The two handlers have separate jobs. The link-type handler only toggles enabled states,
         // while the carrier handler only rebinds parameters.
         this.AddEventInfo(this._direction, Direction_ValueChanged, "AfterValueChanged", true);
         this.AddEventInfo(this._SelectedCC, SelectedCC_ValueChanged, "AfterValueChanged", true);

         // Set the Panel Help ID
         this.HelpContext = LteMeasurementHelpIds.SwpLteSFMask_Panel;

      }

      #region events
      private void Direction_ValueChanged(object sender, EventArgs e)
      {
         // All four controls follow one rule: enabled for Uplink and disabled for any other link
         // type.
         this._channelCondition.Enabled = (LteLinkType)this._direction.Value == LteLinkType.Uplink;
         this._freqUlCenter.Enabled = (LteLinkType)this._direction.Value == LteLinkType.Uplink;
         this._freqUlLow.Enabled = (LteLinkType)this._direction.Value == LteLinkType.Uplink;
         this._freqUlHigh.Enabled = (LteLinkType)this._direction.Value == LteLinkType.Uplink;  
      }
      #endregion
      /// <summary>
      /// Get the resource manager for the measurement
      /// </summary>
      protected ResourceManager ResourceMgr
      {
         // Each read builds a new ResourceManager over the LteResources assembly.
         get { return new ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly); }
      }
      private void SelectedCC_ValueChanged(object sender, EventArgs e)
      {
         // The cast of the sender to IEnumParameter holds because this handler is registered only
         // on the carrier-selection parameter.
         int curCCIndex = (int)((IEnumParameter)sender).Value;
         _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[curCCIndex]);
         // Rebinding must follow the dictionary swap. Otherwise the controls would keep editing
         // the previous carrier's parameters.
         UpdatePanelContextParams();
      }

      private void UpdatePanelContextParams()
      {
         // Uses the same four parameter names as InitializePanel, so a name change has to be made
         // in both places.
         _channelCondition.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEChannelCondition");
         _freqUlCenter.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEFreqULCenter");
         _freqUlLow.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEFreqULLow");
         _freqUlHigh.SelectedDataParameter = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEFreqULHigh");
      }
      #endregion
   }
   #endregion
}
