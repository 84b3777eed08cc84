/*
 * Adds an IF path branch key to the mode setup panel and keeps its readback showing the formatted
 * value of the "IFPathMode" parameter. The readback is refreshed whenever the panel becomes the
 * active context and whenever the parameter changes while events are connected, and each update is
 * queued onto the soft panel's control thread. The key is shown and enabled only when the platform
 * database marks the IF path as selectable.
 */
using	System;
using	System.Collections;
using	System.Windows.Forms;

using	Agilent.SA.AppCommon;
using	Agilent.SA.Application;
using	Agilent.SA.InstInterfaces;
using	Agilent.SA.Utils;
using	Agilent.SA.Types;

using	Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
   public class ModeSetupPanelInfoIFPath : ModeSetupPanelBaseInfo
   {
      public ModeSetupPanelInfoIFPath ( IDataDictionary data, object[] args )
         : base ( data, args )
      {
         Name = "ModeSetup";
         Title = ResourceCatalog.SoftpanelResources.ModeSetupTitle;

         // CreateKeys and AddKeys are virtual and run from this constructor, so a derived override
         // executes before the derived constructor body.
         CreateKeys ( data );
         AddKeys ();

         // Set delegate to this class to handle message when softpanel mode layout changes
         ActiveContext += new EventHandler ( this.OnIFPathModeChanged );
      }

	   protected IAutoOneOfNSoftKeyInfo _IFPathSelection_Btn;

      #region Protected methods
      protected virtual void CreateKeys ( IDataDictionary data )
      {
         _IFPathSelection_Btn = (IAutoOneOfNSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _IFPathSelection_Btn );
         _IFPathSelection_Btn.ButtonStyle = BranchStyle.autoOneOfNSeven;
         _IFPathSelection_Btn.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.IFPath );
         _IFPathSelection_Btn.Position = 2;
         _IFPathSelection_Btn.KeyState = SoftKeyStates.Normal;
         _IFPathSelection_Btn.Name = "_IFPathSelection_Btn";
         _IFPathSelection_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ( "IFPathModeAuto" );
			_IFPathSelection_Btn.HelpContext = 5006;

			// We need to determine if the IF path is selectable by the platform database
			bool ifPathSelectable = _dataDictionary.SafeGet<Hashtable> ( "PlatformDatabase" )
				.SafeGet<bool> ( "IfPathSelectable" );

			_IFPathSelection_Btn.Visible = ifPathSelectable;
			_IFPathSelection_Btn.Enabled = ifPathSelectable;
         _IFPathSelection_Btn.BranchContext = new SoftPanelActivationInfo ( typeof ( IFPathPanelInfo ) );
      }

      protected virtual void AddKeys ()
      {
         // The null check lets a derived CreateKeys skip creating the button without breaking
         // AddKeys.
         if ( _IFPathSelection_Btn != null )
         {
            Add ( _IFPathSelection_Btn );
         }
      }
      #endregion

      #region Protected methods
      protected override void ConnectEvents ()
      {
         base.ConnectEvents ();

         // Now listen for any changes
         IEnumParameter ifPathModeParam = _dataDictionary.SafeGet<IEnumParameter> ( "IFPathMode" );
         ifPathModeParam.AfterValueChanged += new EventHandler ( OnIFPathModeChanged );
      }

      protected override void DisconnectEvents ()
      {
         base.DisconnectEvents ();

         // Stop listening for changes
			IEnumParameter ifPathModeParam = _dataDictionary.SafeGet<IEnumParameter> ( "IFPathMode" );
         // Removing a new delegate works because delegates compare equal by target and method, so
         // this detaches the handler added in ConnectEvents.
         ifPathModeParam.AfterValueChanged -= new EventHandler ( OnIFPathModeChanged );
      }
      #endregion

      #region Event Handlers
      private void OnIFPathModeChanged ( object sender, EventArgs e )
      {
         // The update is queued through a begin-invoke on SoftPanel, so it runs later on that
         // control's thread rather than inside the caller of this handler.
         MethodInvoker methodInvoker = delegate { UpdateIFPathMode (); };
         ControlsHelper.SafeBeginInvoke ( SoftPanel, methodInvoker );
      }
      #endregion

      #region Private methods
      private void UpdateIFPathMode ()
      {
         IEnumParameter ifPathModeParam = _dataDictionary.SafeGet<IEnumParameter> ( "IFPathMode" );
         IFPathMode ifPathMode = (IFPathMode)ifPathModeParam.Value;

         IBooleanParameter autoPathMode = _dataDictionary.SafeGet<IBooleanParameter> ( "IFPathModeAuto" );

         _IFPathSelection_Btn.Readback1 = ifPathModeParam.FormattedValue;
      }
      #endregion
   }
}
