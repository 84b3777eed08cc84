/*
 * Builds the four-key X Scale soft panel for the power-versus-time measurement and binds those
 * keys to the data-dictionary parameters of whichever result window is showing. The constructor
 * creates and orders the keys, then binds them once. WiMAX mode always uses the RF-envelope
 * parameter set. TD-SCDMA and GSM/EDGE go through UpdateContext_GsmEdge, which reads the
 * ViewSwitch parameter and the focused window to pick the RF-envelope, rise, fall or multislot
 * set, or hides the keys. For those two modes ConnectEvents reruns that update whenever ViewSwitch
 * changes or window focus moves, and DisconnectEvents removes the same handlers.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;


namespace Agilent.SA.Measurements.PvT
{
      public class XScalePanelInfo : SoftPanelInfo
      {
           /// <summary>
           /// The four key objects stay null until InitializePanel creates them through
           /// SoftKeyInfoFactory.
           /// </summary>
           private IActiveFunctionSoftKeyInfo _refValue;
           private IActiveFunctionSoftKeyInfo _scaleDiv;
           private IRotarySoftKeyInfo _refPosition;
           private IRotarySoftKeyInfo _autoScaling;

            /// <summary>
            /// The parented measurement view container.
            /// </summary>
          
          private PvTViewContainer _viewContainer;

          /// <summary>
          /// Chosen once in the constructor; it decides both the help contexts and whether the view
          /// and focus handlers are attached.
          /// </summary>
          private MeasMode m_measMode;
          //constructor                  
          public XScalePanelInfo(IDataDictionary dic,object[] args):base(dic,args)
           {
               // Exactly two arguments are expected: the view container first, the measurement
               // mode second. With any other count the constructor returns before InitializePanel,
               // so no keys are created.
               if (args.Length != 2)
                   return;
               // Uses as, so a first argument of another type leaves _viewContainer null instead
               // of throwing here.
               _viewContainer = args[0] as PvTViewContainer ;

               // The second argument is unboxed directly, so it must hold a boxed MeasMode value
               // or the cast throws.
               m_measMode = (MeasMode)args[1];

               InitializePanel();
               // Modes not listed here get no parameter binding from the constructor.
               switch(m_measMode)
               {
                   case MeasMode.Wimax: //wimax
                       UpdateContext_WiMAX();
                   break ;
                   case MeasMode.Tdscdma: //tdscdma
                   case MeasMode.Gsmedge: //gsm/edge
                       // Called directly, with this as sender, to bind the keys before any event
                       // has fired; the handler ignores both sender and e.
                       UpdateContext_GsmEdge(this, EventArgs.Empty);
                       break;

               }
           }

          //initial soft panel
          private void InitializePanel()
          {
              _refValue = SoftKeyInfoFactory.CreateInstance(_refValue);
              _scaleDiv = SoftKeyInfoFactory.CreateInstance(_scaleDiv);
              _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
              _autoScaling = SoftKeyInfoFactory.CreateInstance(_autoScaling);

              _refValue.ButtonStyle = ActiveFunctionStyle.TimeBase;
              _refValue.LabelText1 = "Ref Value";
            

              _scaleDiv.ButtonStyle = ActiveFunctionStyle.TimeBase;
              _scaleDiv.LabelText1 = "Scale/Div";
            
              _refPosition.AddElement("Left", XRefPosition.Left);
              _refPosition.AddElement("Ctr", XRefPosition.Ctr);
              _refPosition.AddElement("Right", XRefPosition.Right);
              _refPosition.ButtonStyle = RotaryStyle.ExtendedTexts;
              _refPosition.LabelText1 = "Ref Position";

              _autoScaling.AddElement("On", "Off");
              _autoScaling.ButtonStyle = RotaryStyle.Binary;
              _autoScaling.LabelText1 = "Auto Scaling";
            
              // Position sets the slot order on the panel, from Ref Value in slot 0 to Auto
              // Scaling in slot 3.
              _refValue.Position = 0;
              _scaleDiv.Position = 1;
              _refPosition.Position = 2;
              _autoScaling.Position = 3;

              Add(_refValue);
              Add(_scaleDiv);
              Add(_refPosition);
              Add(_autoScaling);

              // Lets the panel move focus to Ref Value when it becomes the active context.
              this.ActiveContext = new EventHandler(SoftPanel_ActiveContext);
              Title = "X Scale"; //didn't use string resource for range 
          }

          protected override void ConnectEvents()
          {
              base.ConnectEvents();
              // Only TD-SCDMA and GSM/EDGE follow view and focus changes; WiMAX is bound once in
              // the constructor and gets no handlers.
              if (m_measMode != MeasMode.Tdscdma && m_measMode != MeasMode.Gsmedge)
                  return;
              IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
              viewSwitch.AfterValueChanged += new EventHandler(UpdateContext_GsmEdge);
              _viewContainer.WindowFocusChanged += new EventHandler(UpdateContext_GsmEdge);
          }

          protected override void DisconnectEvents()
          {
              base.DisconnectEvents();
              if (m_measMode != MeasMode.Tdscdma && m_measMode != MeasMode.Gsmedge)
                  return;
              IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
              // A new delegate built from the same target and method compares equal to the one
              // added in ConnectEvents, so this removes that subscription.
              viewSwitch.AfterValueChanged -= new EventHandler(UpdateContext_GsmEdge);
              if (_viewContainer != null)
                  _viewContainer.WindowFocusChanged -= new EventHandler(UpdateContext_GsmEdge);
          }

          private void UpdateContext_WiMAX()
          {
              // WiMAX has a single RF-envelope parameter set, so no view or window check is
              // needed.
              SetSelectedParameter(
                  "PVT_XRefLevel_RfEnv", "PVT_XScalePerDiv_RfEnv", "PVT_XRefPosition_RfEnv", "PVT_XAutoScale_RfEnv");
              
              // set help context according to the PVT Sub Modes
              HelpContext = 20785;
              _refValue.HelpContext = 20700;
              _scaleDiv.HelpContext = 20701;
              _refPosition.HelpContext = 20702;
              _autoScaling.HelpContext = 20703;

              KeyVisible(true); 
          }


          private void UpdateContext_GsmEdge(object sender, System.EventArgs e)
          {

              // The whole update is passed as a delegate to ControlsHelper.SafeBeginInvoke with
              // the view container as the control, rather than running inline in whichever event
              // raised it.
              ControlsHelper.SafeBeginInvoke(_viewContainer, new MethodInvoker(delegate
              {
              
                  #region remove selected parameter on the soft panel


                  if (SoftPanel != null && SoftPanel.ActiveFunction != null)
                          {
                              // Before rebinding, the active function drops its selection when it
                              // points at the Ref Value or Scale/Div parameter, so numeric entry
                              // does not carry on against a parameter the keys may no longer be
                              // bound to.
                              if (SoftPanel.ActiveFunction.SelectedObject == _refValue.SelectedDataParameter ||
                                  SoftPanel.ActiveFunction.SelectedObject == _scaleDiv.SelectedDataParameter)
                              {
                                  SoftPanel.ActiveFunction.SelectedObject = null;
                              }
                          }
                          #endregion


                  IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

                  // SafeGet can come back null here; the keys then keep their current binding and
                  // visibility.
                  if (viewSwitch == null)
                      return; // if no data, exit
                  // The enum parameter's Value is converted through int to ViewSelect; a value
                  // matching none of the cases reaches the default branch.
                  ViewSelect viewSwitchValue = (ViewSelect)(int)viewSwitch.Value;
                  switch (viewSwitchValue)
                  {
                      // Example: ViewSwitch is RfEnvWindow but focus is on another window, so the
                      // keys are hidden and the method returns before SetSelectedParameter,
                      // leaving the previous binding in place.
                      case ViewSelect.RfEnvWindow:// Rf envelope trace
                          //hide when it is not Rf envelope trace
                          if (_viewContainer.CurrentView.CurrentWindow != _viewContainer.RfEnvelopeTraceResult)
                          {
                              KeyVisible(false);
                              return;
                          }
                          SetSelectedParameter(
                              "PVT_XRefLevel_RfEnv", "PVT_XScalePerDiv_RfEnv", "PVT_XRefPosition_RfEnv", "PVT_XAutoScale_RfEnv");
                          switch (m_measMode)
                          {
                              case MeasMode.Gsmedge:
                                  HelpContext = 15001;
                                  _refValue.HelpContext = 15000;
                                  _scaleDiv.HelpContext = 15004;
                                  _refPosition.HelpContext = 15007;
                                  _autoScaling.HelpContext = 15010;
                                  break;

                              case MeasMode.Tdscdma:
                                  HelpContext = 11501;
                                  _refValue.HelpContext = 11537;
                                  _scaleDiv.HelpContext = 11545;
                                  _refPosition.HelpContext = 11547;
                                  _autoScaling.HelpContext = 11549;
                                  break;
                          }
                          KeyVisible(true);                     
                          break;
                      case ViewSelect.RfEnvRise://Rise or Fall
                          // RfEnvRise covers two windows. For example, with focus on
                          // FallGraphResult the rise test fails, the fall test passes and the
                          // _Fall keys are bound. Any other window hides the panel.
                          if (_viewContainer.CurrentView.CurrentWindow == _viewContainer.RiseGraphResult)
                          {
                              SetSelectedParameter(
                                  "PVT_XRefLevel_Rise", "PVT_XScalePerDiv_Rise", "PVT_XRefPosition_Rise", "PVT_XAutoScale_Rise");
                              switch (m_measMode)
                              {
                                  case MeasMode.Gsmedge:
                                      HelpContext = 15001;
                                      // Rise and fall share the same help contexts, so only the
                                      // bound parameter keys differ between the two branches.
                                      _refValue.HelpContext = 15002;
                                      _scaleDiv.HelpContext = 15006;
                                      _refPosition.HelpContext = 15009;
                                      _autoScaling.HelpContext = 15011;
                                      break;
                                  case MeasMode.Tdscdma:
                                      HelpContext = 11501;
                                      _refValue.HelpContext = 11538;
                                      _scaleDiv.HelpContext = 11546;
                                      _refPosition.HelpContext = 11548;
                                      _autoScaling.HelpContext = 11550;
                                      break;

                              }
                              KeyVisible(true);
                              break;
                          }
                          //hide when it is neither Rise nor fall graphic result
                          if (_viewContainer.CurrentView.CurrentWindow != _viewContainer.FallGraphResult)
                          {
                              KeyVisible(false);
                              return;
                          }
                          SetSelectedParameter
                              ("PVT_XRefLevel_Fall", "PVT_XScalePerDiv_Fall", "PVT_XRefPosition_Fall", "PVT_XAutoScale_Fall");
                          switch (m_measMode)
                          {
                              case MeasMode.Gsmedge:
                                  HelpContext = 15001;
                                  _refValue.HelpContext = 15002;
                                  _scaleDiv.HelpContext = 15006;
                                  _refPosition.HelpContext = 15009;
                                  _autoScaling.HelpContext = 15011;
                                  break;
                              case MeasMode.Tdscdma:
                                  HelpContext = 11501;
                                  _refValue.HelpContext = 11538;
                                  _scaleDiv.HelpContext = 11546;
                                  _refPosition.HelpContext = 11548;
                                  _autoScaling.HelpContext = 11550;
                                  break;
                          }
                          KeyVisible(true);
                          break;
                      case ViewSelect.RfEnvMultiSlot://multislot
                          //hide when it is not multislot graphic result
                          if (_viewContainer.CurrentView.CurrentWindow != _viewContainer.PvTRfMultislotGraphControl)
                          {
                              KeyVisible(false);
                              return;
                          }
                          SetSelectedParameter(
                              "PVT_XRefLevel_Multi", "PVT_XScalePerDiv_Multi", "PVT_XRefPosition_Multi", "PVT_XAutoScale_Multi");
                          switch (m_measMode)
                          {
                              case MeasMode.Gsmedge:
                                  HelpContext = 15001;
                                  // Multislot reuses the RF-envelope help contexts for each mode.
                                  _refValue.HelpContext = 15000;
                                  _scaleDiv.HelpContext = 15004;
                                  _refPosition.HelpContext = 15007;
                                  _autoScaling.HelpContext = 15010;
                                  break;
                              case MeasMode.Tdscdma:
                                  HelpContext = 11501;
                                  _refValue.HelpContext = 11537;
                                  _scaleDiv.HelpContext = 11545;
                                  _refPosition.HelpContext = 11547;
                                  _autoScaling.HelpContext = 11549;
                                  break;
                          }
                          KeyVisible(true);
                          break;
                      // Any other view selection hides all four keys without changing what they
                      // are bound to.
                      default:
                          KeyVisible(false);
                          break;
                  }
              })
              );
          }

          /// <summary>
          /// Rebinds all four keys together from the dictionary keys given; the first two are
          /// looked up as time parameters, then one enum and one boolean parameter.
          /// </summary>
          private void SetSelectedParameter(string RefLevelKey, string ScalePerDivKey, string RefPositionKey, string AutoScaleKey)
          {
              _refValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>(RefLevelKey);
              _scaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>(ScalePerDivKey);
              _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(RefPositionKey);
              _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(AutoScaleKey);
          }

          /// <summary>
          /// Visible and Enabled always change together, so a hidden key also cannot take input.
          /// </summary>
          private void KeyVisible( bool isVisible)
          {
              _refValue.Visible = isVisible;
              _refValue.Enabled = isVisible;
              _scaleDiv.Visible = isVisible;
              _scaleDiv.Enabled = isVisible;
              _refPosition.Visible = isVisible;
              _refPosition.Enabled = isVisible;
              _autoScaling.Visible = isVisible;
              _autoScaling.Enabled = isVisible;
          }
          private void SoftPanel_ActiveContext(object sender, EventArgs e)
          {
              
              ActiveContextEventArgs args = e as ActiveContextEventArgs;
              // Only an activation with IsPrevious unset moves focus to Ref Value; otherwise the
              // current active function is left as it is.
              if (args != null && !args.IsPrevious)
              {                     
                  // The as cast yields null if the Ref Value soft key is not an
                  // ActiveFunctionButton.
                  SoftPanel.CurrentActiveFunction = _refValue.SoftKey as ActiveFunctionButton;
              }                
          }
      }

}
