/*
 * Extends the ACP offsets menu with a two-label rotary key that toggles the RRC state of all
 * offsets at once. On each trace change the base class rebinds the offset keys first, and this
 * class then binds the rotary key to the active trace's boolean parameter.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
   internal class AcpOffsetsPanel : AcpOffsetsBasePanel
   {
      private IRotarySoftKeyInfo _offsetRrc;

      public AcpOffsetsPanel(IDataDictionary data)
      : base(data)
      {
      }

      protected override void InitializePanel()
      {
         base.InitializePanel();
         ResourceManager resMgr = ResourceMgr;

         HelpContext = 25819;

         // _offsetRrc is a composite softkey
         // used to toggle all the offset rrc on/off states
         _offsetRrc.ButtonStyle = RotaryStyle.Rotary;
         _offsetRrc.AddElement(ResString(resMgr, "_offsetRrc_LeftLabel"), ResString(resMgr, "_offsetRrc_RightLabel"));
         _offsetRrc.HelpContext = 25824;
         Add(_offsetRrc);
      }

      /// <summary>
      /// Hides the base property with new; both versions read strings from TraceDetectorPanel's
      /// resources.
      /// </summary>
      protected new ResourceManager ResourceMgr
      {
         get
         {
            return new ResourceManager(typeof(TraceDetectorPanel));
         }
      }

      protected override void OnActiveTraceChanged(object sender, EventArgs e)
      {
         base.OnActiveTraceChanged(sender, e);

         // ActiveTrcInx - 1 turns the one-based trace number into the name table index; an entry
         // that is not an IBooleanParameter leaves the key bound to null.
         _offsetRrc.SelectedBooleanParameter = _dataDictionary[NameStringAcp.AcpOffsetRrcArray[ActiveTrcInx - 1]] as IBooleanParameter;
      }
   }
}
