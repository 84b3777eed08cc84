/*
 * Builds the UE-specific reference signal weights panel for the selected component carrier. It has
 * two On/Off rotary keys, one for compensating channel frequency response and one for showing
 * weights as real/imaginary, plus a vertical display-mode menu with 15000 Hz and 7500 Hz entries.
 * Each control is bound to a parameter in the current carrier's dictionary. A carrier-selection
 * change swaps that dictionary and rebinds all three controls through UpdatePanelContextParams.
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
   #region UeRsWeightsPanel

   /// <summary>
   /// PanelInfo class for the UE RS Weights
   /// </summary>
   internal class UeRsWeightsPanel : VsaSoftPanelInfo
   {
      #region memberVariables
      private IRotarySoftKeyInfo _uersWeightsCompenChanFreqResp;
      private IRotarySoftKeyInfo _uersWeightsInRealImag;
      private Agilent.SA.Application.IOneOfNMenuSoftKeyInfo _uersWeightsDisplayMode;
      private IEnumParameter _SelectedCC;
      private IDataDictionary _dataDictionaryCC;
      #endregion

      #region constructor
      public UeRsWeightsPanel(IDataDictionary data) : base(data)
      {

      }
      #endregion

      #region methods

      protected override void InitializePanel()
      {
         base.InitializePanel();
         ResourceManager resource = this.ResourceMgr;
         _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
         // The carrier value indexes LteAdvParamSet; for example, value 0 picks the dictionary
         // named LteAdvParamSet[0]. Every binding below comes from that dictionary.
         _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
         // Add OFF/ON soft-keys for the UE RS weights settings
         _uersWeightsCompenChanFreqResp.ButtonStyle = RotaryStyle.Preset2State;
         // The key gets an On and an Off element and edits the boolean parameter bound on the next
         // line.
         _uersWeightsCompenChanFreqResp.AddElement(LteResources.On, LteResources.Off);
         _uersWeightsCompenChanFreqResp.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUERSCompChannelResp");
         ((ISoftKeyInfo)_uersWeightsCompenChanFreqResp).HelpContext = LteMeasurementHelpIds.SwpLTEUERSWeights_CompenChannelResp;

         _uersWeightsInRealImag.ButtonStyle = RotaryStyle.Preset2State;
         _uersWeightsInRealImag.AddElement(LteResources.On, LteResources.Off);
         _uersWeightsInRealImag.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUERSWeightsInRealImag");
         ((ISoftKeyInfo)_uersWeightsInRealImag).HelpContext = LteMeasurementHelpIds.SwpLTEUERSWeights_InRealImag;
       
         _uersWeightsDisplayMode.ButtonStyle = OneOfNBranchStyle.Vertical;
         // The menu lists the two display-mode values in this order. The enum parameter it edits
         // is attached after the entries.
         _uersWeightsDisplayMode.Add(LteUersWeightsDisplayModeType.Hz15000, 40867);
         _uersWeightsDisplayMode.Add(LteUersWeightsDisplayModeType.Hz7500, 40867);
         _uersWeightsDisplayMode.MenuTitle = LteResources.DisplayMode;
         _uersWeightsDisplayMode.Param = _dataDictionaryCC.SafeGet< IEnumParameter>("DemodLTEUERSWeightsDispMode");

         ((ISoftKeyInfo)this._uersWeightsDisplayMode).HelpContext = LteMeasurementHelpIds.SwpLTEUERSWeights_DisplayMode;

         // Add control softkeys

         this.Add(this._uersWeightsCompenChanFreqResp);
         this.Add(this._uersWeightsInRealImag);
         this.Add(this._uersWeightsDisplayMode);
         
         // Only the carrier selection is watched. This panel has no link-type dependency and never
         // changes the enabled state of its controls.
         this.AddEventInfo(this._SelectedCC, SelectedCC_ValueChanged, "AfterValueChanged", true);

         // Set the Panel Help ID
         this.HelpContext = 940864;
      }

      /// <summary>
      /// Get the resource manager for the measurement
      /// </summary>
      protected ResourceManager ResourceMgr
      {
         // Each read builds a new ResourceManager; InitializePanel reads it once into a local.
         get { return new ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly); }
      }
      #endregion

      #region events
      private void SelectedCC_ValueChanged(object sender, EventArgs e)
      {
         // We need to update controls based on the Current CC and the design of the control
         int curCCIndex = (int)((IEnumParameter)sender).Value;
         _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[curCCIndex]);
         // Rebinding must come after the dictionary swap so the controls point at the newly
         // selected carrier.
         UpdatePanelContextParams();
      }

      private void UpdatePanelContextParams()
      {
         // Rotary Soft keys
         _uersWeightsCompenChanFreqResp.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUERSCompChannelResp");
         // These lookups use the same parameter names as InitializePanel, so the two places must
         // change together.
         _uersWeightsInRealImag.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUERSWeightsInRealImag");
         _uersWeightsDisplayMode.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEUERSWeightsDispMode");
      }

      #endregion
   }
   #endregion
}
