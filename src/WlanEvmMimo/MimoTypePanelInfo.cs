using System;
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Domain;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.ParamCore;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
   internal class MimoTypePanelInfo : SoftPanelInfo
   {
      #region Construction
      OneOfNInfoList m_selections;
      IOneOfNSelectionSoftKeyInfo m_siso80plus80;
      IOneOfNSelectionSoftKeyInfo m_mimo2x2;
      IOneOfNSelectionSoftKeyInfo m_mimo3x3;
      IOneOfNSelectionSoftKeyInfo m_mimo4x4;
      IOneOfNSelectionSoftKeyInfo m_mimo6x6;
      IOneOfNSelectionSoftKeyInfo m_mimo8x8;

      private IEnumParameter m_radioStd;

      public MimoTypePanelInfo(IDataDictionary data) : base(data)
      {
         Name = "MIMO Type";
         Title = "MIMO Type";

         this.HelpContext = 58035;
         
         m_radioStd=data.SafeGet<IEnumParameter>("WLANRadioStd");

         // CreateKeys must run before AddKeys, because AddKeys only adds the fields that
         // CreateKeys has set.
         CreateKeys();
         AddKeys();
         // The siso enable state is also refreshed whenever the panel becomes the active context,
         // not only on radio-standard change events.
         ActiveContext += new System.EventHandler(OnRadioStdChanged);
      }

      protected virtual void CreateKeys()
      {
         m_selections = new OneOfNInfoList(
             new IOneOfNSelectionInfo[] {
                    m_mimo2x2,
                    m_mimo3x3
                });

         // Both SoftKeys and the button share a single parameter in the ResultsOption group.
         m_selections.BindParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.MimoType);

         Hashtable platformdatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
         // This count decides which MIMO keys exist. For example, a value of 4 creates 2x2, 3x3
         // and 4x4 plus the two-segment key, but no 6x6 or 8x8. Keys that are not created stay
         // null.
         int trueMimoDutOutputs = platformdatabase.SafeGet<int>("True Mimo DUT Outputs");

         #region m_mimo2x2 softkey initialization
         // 2x2 is always created, whatever the output count.
         m_mimo2x2 = SoftKeyInfoFactory.CreateInstance(m_mimo2x2);
         m_mimo2x2.LabelText1 = "2x2";
         m_mimo2x2.Position = 0;
         m_mimo2x2.HelpContext = 58035;
         // This is what makes this softkey a pushbutton:
         m_mimo2x2.ButtonStyle = ImmediateActionStyle.Instantaneous;
         // This establishes it as a selection to the settings group.
         m_mimo2x2.ButtonData = WlanMimoType.Mimo2x2;
         // This makes it return to previous panel
         m_mimo2x2.BranchContext = ReturnToPrevious;
         m_selections.Add(m_mimo2x2);
         #endregion
         #region m_mimo3x3 softkey initialization
         // The 3x3 enable state is set here at construction and updated by OnRadioStdChanged.
         if (trueMimoDutOutputs >= 3)
         {
            m_mimo3x3 = SoftKeyInfoFactory.CreateInstance(m_mimo3x3);
            m_mimo3x3.LabelText1 = "3x3";
            // Positions are fixed slots (0 to 5), so a key that is not created leaves its slot
            // empty instead of shifting the others.
            m_mimo3x3.Position = 1;
            m_mimo3x3.HelpContext = 58035;
            // This is what makes this softkey a pushbutton:
            m_mimo3x3.ButtonStyle = ImmediateActionStyle.Instantaneous;
            // This establishes it as a selection to the settings group.
            m_mimo3x3.ButtonData = WlanMimoType.Mimo3x3;
            // This makes it return to previous panel
            m_mimo3x3.BranchContext = ReturnToPrevious;
            //Disable when RadioStandard is 80 or 80+80
            m_mimo3x3.Enabled = !Utilities.IsTwo80(m_radioStd);
            m_selections.Add(m_mimo3x3);
         }
         #endregion
         #region m_mimo4x4 softkey initialization
         if (trueMimoDutOutputs >= 4)
         {
            m_mimo4x4 = SoftKeyInfoFactory.CreateInstance(m_mimo4x4);
            m_mimo4x4.LabelText1 = "4x4";
            m_mimo4x4.Position = 2;
            m_mimo4x4.HelpContext = 58035;
            // This is what makes this softkey a pushbutton:
            m_mimo4x4.ButtonStyle = ImmediateActionStyle.Instantaneous;
            // This establishes it as a selection to the settings group.
            m_mimo4x4.ButtonData = WlanMimoType.Mimo4x4;
            // This makes it return to previous panel
            m_mimo4x4.BranchContext = ReturnToPrevious;
            m_selections.Add(m_mimo4x4);
         }
         #endregion
         #region m_siso80plus80 softkey initialization
         // This key is always created, so OnRadioStdChanged can use it without a null check.
         m_siso80plus80 = SoftKeyInfoFactory.CreateInstance(m_siso80plus80);
         m_siso80plus80.LabelText1 = "1x1(2 Segments)";
         // Slot 3 sits between 4x4 and 6x6, so the two-segment key keeps the same place on every
         // hardware variant.
         m_siso80plus80.Position = 3;
         m_siso80plus80.HelpContext = -1;
         // This is what makes this softkey a pushbutton:
         m_siso80plus80.ButtonStyle = ImmediateActionStyle.Instantaneous;
         // This establishes it as a selection to the settings group.
         m_siso80plus80.ButtonData = WlanMimoType.Siso;
         // This makes it return to previous panel
         m_siso80plus80.BranchContext = ReturnToPrevious;
         // Visibility follows the platform capability, while Enabled follows the radio standard.
         // The key can be visible but disabled.
         m_siso80plus80.Visible = WlanEvmMimo.SisoTwo80Capability;
         // Enabled only when RadioStd==80 or 80+80
         m_siso80plus80.Enabled = Utilities.IsTwo80(m_radioStd);
         m_selections.Add(m_siso80plus80);
         #endregion
         #region m_mimo6x6 softkey initialization
         // 6x6 and 8x8 also need the output count, at 6 and 8 respectively.
         if (trueMimoDutOutputs >= 6)
         {
            m_mimo6x6 = SoftKeyInfoFactory.CreateInstance(m_mimo6x6);
            m_mimo6x6.LabelText1 = "6x6";
            m_mimo6x6.Position = 4;
            m_mimo6x6.HelpContext = -1;
            // This is what makes this softkey a pushbutton:
            m_mimo6x6.ButtonStyle = ImmediateActionStyle.Instantaneous;
            // This establishes it as a selection to the settings group.
            m_mimo6x6.ButtonData = WlanMimoType.Mimo6x6;
            // This makes it return to previous panel
            m_mimo6x6.BranchContext = ReturnToPrevious;
            m_selections.Add(m_mimo6x6);
         }
         #endregion
         #region m_mimo8x8 softkey initialization
         if (trueMimoDutOutputs >= 8)
         {
            m_mimo8x8 = SoftKeyInfoFactory.CreateInstance(m_mimo8x8);
            m_mimo8x8.LabelText1 = "8x8";
            m_mimo8x8.Position = 5;
            m_mimo8x8.HelpContext = -1;
            // This is what makes this softkey a pushbutton:
            m_mimo8x8.ButtonStyle = ImmediateActionStyle.Instantaneous;
            // This establishes it as a selection to the settings group.
            m_mimo8x8.ButtonData = WlanMimoType.Mimo8x8;
            // This makes it return to previous panel
            m_mimo8x8.BranchContext = ReturnToPrevious;
            m_selections.Add(m_mimo8x8);
         }
         #endregion
      }

      // Add keys to this panel.
      protected virtual void AddKeys()
      {
         // The one-of-N group is registered before its keys, and every key was also added to
         // m_selections, so one press selects a single MimoType value.
         OneOfNInfoListCollection.Add(m_selections);

         // The null checks skip the keys that CreateKeys left out for lower output counts.
         if(m_siso80plus80 != null)
            Add(m_siso80plus80);

         if(m_mimo2x2 != null)
            Add(m_mimo2x2);

         if(m_mimo3x3 != null)
            Add(m_mimo3x3);

         if(m_mimo4x4 != null)
            Add(m_mimo4x4);

         if(m_mimo6x6 != null)
            Add(m_mimo6x6);

         if(m_mimo8x8 != null)
            Add(m_mimo8x8);
      }
      #endregion

      #region Event connections and handlers
      // Attach event handlers.
      protected override void ConnectEvents()
      {
         base.ConnectEvents();
         // Detach this in DisconnectEvents with the same handler, or changes made while the panel
         // is inactive would still reach it.
         m_radioStd.AfterValueChanged+=OnRadioStdChanged;
         // Changes to the radio standard made while disconnected were not seen, so the key state
         // is synced to the current value right away.
         OnRadioStdChanged(null, null);
      }

      // Detach event handlers.
      protected override void DisconnectEvents()
      {
         base.DisconnectEvents();
         m_radioStd.AfterValueChanged-=OnRadioStdChanged;
      }

      /// <summary>
      /// The two-segment key is enabled exactly when the radio standard is 80 or 80+80; the 3x3 key,
      /// when created, is enabled otherwise.
      /// </summary>
      protected void OnRadioStdChanged(object sender, EventArgs e)
      {
         if(Utilities.IsTwo80(m_radioStd))
            m_siso80plus80.Enabled = true;
         else
            m_siso80plus80.Enabled = false;
         if(m_mimo3x3 != null)
            m_mimo3x3.Enabled = !Utilities.IsTwo80(m_radioStd);
      }
      #endregion
   }
}
