/*
 * Builds the CCDF sweep-control panel. A pause key toggles a pausing flag held in the data
 * dictionary and relabels itself between Pause and Resume. IF dithering and image protection
 * on/off keys are created only when the dictionary reports support for them. All three parameters
 * are looked up once in the constructor, and ConnectEvents and DisconnectEvents attach and detach
 * the label handler on the pausing flag.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Ccdf
{
   /// <summary>
   /// Summary description for SweepControlPanelInfo.
   /// Move control codes which were previously in MeasurementSetupPanelInfo here.
   /// </summary>
   class SweepControlPanelInfo : SoftPanelInfo
   {
      #region Constructors
      public SweepControlPanelInfo(IDataDictionary data)
         : base(data)
      {
         // These lookups run before AddKeys because the rotary keys bind to these fields when they
         // are created. The as-cast leaves the pausing flag null if the entry has another type.
         m_isPausing = data["m_isPausing"] as IBooleanParameter;
         m_ifDitheringState = data.SafeGet<IBooleanParameter>("IF Dithering");
         m_imageProtectionState = data.SafeGet<IBooleanParameter>("Image Protection");
         AddKeys();
      }
      #endregion

      #region Connect/Disconnect event handlers
      protected override void ConnectEvents()
      {
         // Without a pausing flag nothing is subscribed, and the key keeps its initial Pause
         // label.
         if (m_isPausing != null)
         {
            m_isPausing.AfterValueChanged += new EventHandler(OnPausingAfterValueChanged);
         }
         base.ConnectEvents();
      }

      void OnPausingAfterValueChanged(object sender, EventArgs e)
      {
         // The label names the action the next press will take: Resume while paused, Pause while
         // running.
         if (m_isPausing.Value)
            m_keyPause.SetMultilineLabels(SoftpanelResources.Resume);
         else
            m_keyPause.SetMultilineLabels(SoftpanelResources.Pause);
      }

      protected override void DisconnectEvents()
      {
         if (m_isPausing != null)
         {
            // The new delegate for the same method on this instance matches the one added in
            // ConnectEvents, so the subscription is removed.
            m_isPausing.AfterValueChanged -= new EventHandler(OnPausingAfterValueChanged);
         }
         base.DisconnectEvents();
      }
      #endregion

      #region Other methods
      private void AddKeys()
      {
         Title = SoftpanelResources.SweepControl;
         Name = "_sweepControl";
         HelpContext = 7527;

         #region Pause button
         m_keyPause = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_keyPause);
         m_keyPause.Name = "m_keyPause";
         m_keyPause.ButtonStyle = ImmediateActionStyle.Regular;
         m_keyPause.SetMultilineLabels(SoftpanelResources.Pause);
         m_keyPause.Position = 2;
         m_keyPause.HelpContext = 7528;
         m_keyPause.Click = delegate(object sender, EventArgs e)
         {
            // Only flips the flag; the label changes when AfterValueChanged reaches
            // OnPausingAfterValueChanged.
            m_isPausing.Value = !m_isPausing.Value;
         };
         this.Add(m_keyPause);
         #endregion

         #region IF Dithering
         // The key is created, bound and added only when the dictionary reports support; otherwise
         // the field stays null.
         if (InputOutputUtility.IsIfDitheringSupported(_dataDictionary))
         {
            m_ifDitheringBtn = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_ifDitheringBtn);
            m_ifDitheringBtn.Name = "m_ifDitheringBtn";
            m_ifDitheringBtn.ButtonStyle = RotaryStyle.Regular;
            m_ifDitheringBtn.SetMultilineLabels(SoftpanelResources.IfDithering);
            m_ifDitheringBtn.HelpContext = 0;
            m_ifDitheringBtn.Position = 3;

            m_ifDitheringBtn.SelectedBooleanParameter = m_ifDitheringState;
            m_ifDitheringBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

            // The key is added to the panel but starts hidden.
            m_ifDitheringBtn.Visible = false;
            this.Add(m_ifDitheringBtn);
         }
         #endregion

         #region Image Protection Button
         // Same pattern as IF dithering: created only when supported, placed at position 4, added
         // hidden.
         if (InputOutputUtility.IsImageProtectionSupported(_dataDictionary))
         {
            m_imageProtectionBtn = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_imageProtectionBtn);
            m_imageProtectionBtn.Name = "m_imageProtectionBtn";
            m_imageProtectionBtn.ButtonStyle = RotaryStyle.Regular;
            m_imageProtectionBtn.SetMultilineLabels(SoftpanelResources.ImageProtection);
            m_imageProtectionBtn.HelpContext = 0;
            m_imageProtectionBtn.Position = 4;

            m_imageProtectionBtn.SelectedBooleanParameter = m_imageProtectionState;
            m_imageProtectionBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

            m_imageProtectionBtn.Visible = false;
            this.Add(m_imageProtectionBtn);
         }
         #endregion
      }

      #endregion

      #region Mandatory code dom variables
      private IImmediateActionSoftKeyInfo m_keyPause;
      private IRotarySoftKeyInfo m_ifDitheringBtn;
      private IRotarySoftKeyInfo m_imageProtectionBtn;

      private IBooleanParameter m_isPausing;
      private IBooleanParameter m_ifDitheringState;
      private IBooleanParameter m_imageProtectionState;
      #endregion
   } // class
} // namespace
