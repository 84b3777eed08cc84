/*
 * Builds the limits soft panel. After the base setup, it adds one horizontal branch key that opens
 * the spectral flatness mask panel. That key's enabled state is tied to the link-type parameter,
 * so the key is usable only for uplink.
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
   #region limitsPanel

   /// <summary>
   /// PanelInfo class for the limits method selection
   /// </summary>
   internal class LimitsPanel : VsaSoftPanelInfo
   {
      #region memberVariables
      private IBranchSoftKeyInfo _spectralFlatnessMask;
      private IEnumParameter _direction;
      #endregion

      #region constructor
      public LimitsPanel(IDataDictionary data) : base(data)
      {
      }
      #endregion

      #region methods

      protected override void InitializePanel()
      {
         base.InitializePanel();

         // The link-type parameter is looked up before AddEventInfo below, because that call needs
         // this parameter instance to attach its handler.
         _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");


         // Make spectral flatness mask control available
         this._spectralFlatnessMask.ButtonStyle = BranchStyle.Horizontal;
         ((IBranchInfo)this._spectralFlatnessMask).BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(SpectralFlatnessMaskPanel));
         ((ISoftKeyInfo)this._spectralFlatnessMask).UserEnabled = true;
  

         // Add control soft-keys - enabled state follows direction
         this.Add(this._spectralFlatnessMask);

         // The handler runs again after every change of the link type. It reads the current value,
         // so the key state never depends on which value came before.
         this.AddEventInfo(this._direction, Direction_ValueChanged, "AfterValueChanged", true);

         // Set the Panel Help ID
         this.HelpContext = LteMeasurementHelpIds.SwpLteLimits_Panel;

      }

      #region events
      private void Direction_ValueChanged(object sender, EventArgs e)
      {
         // The branch key is enabled only when the link type equals Uplink. Any other link type
         // greys it out.
         this._spectralFlatnessMask.Enabled = (LteLinkType)this._direction.Value == LteLinkType.Uplink;   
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
      #endregion
   }
   #endregion
}
