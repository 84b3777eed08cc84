/*
 * Runs the X Scale softpanel for the WLAN EVM measurement. It points the reference value, scale
 * per division, reference position and auto scaling keys at a different set of data-dictionary
 * parameters, or hides them, depending on the selected view and that view's focused result window.
 * BindScalePanel is the single dispatcher. It reads ViewSelect and calls a per-view method, which
 * casts the container's current view to the expected type and switches on its WindowFocus. The
 * dispatcher runs at construction, on ViewSelect changes, on the container's ActiveViewDisplayed
 * and on the subscribed view's ActiveResultWindowChanged. HookResultsView keeps one window-focus
 * subscription in _subscribedView, gated by _eventsConnected.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Dialogs;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Framework;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements.Fundamental;

namespace Agilent.SA.Measurements.WlanEvm
{
   /// <summary>
   /// This class provides the X Scale softpanel.
   /// </summary>
   public class EvmXScalePanelInfo : XScalePanelInfo
   {
      /// <summary>
      /// Constructor. Most of the work done in PanelInfo constructor.
      /// Additional controls created and initlialized here.
      /// </summary>
      /// <param name="data">        The data dictionary. </param>
      /// <param name="args">        The arguments array.</param>
      public EvmXScalePanelInfo (IDataDictionary data, object[] args)
         : base(data, args)
      {
         this.Name      = "XScale";
         this.Title     = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.XScale;
         this.HelpContext = 46399;	//Softpanel.XScale
         // A foreach over args throws if args is null. A WlanEvmViewContainer argument is stored,
         // and if several appear the last one wins. Each EventHandler argument is invoked at once
         // with this panel as sender, so a handler that comes before the container in args runs
         // while _measViewContainer is still unset.
         foreach (Object arg in args)
         {
            if (arg is Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer)
            {
               _measViewContainer = arg as Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer;
            }
            else if (arg is EventHandler)
            {
               EventHandler handler = arg as EventHandler;
               if (handler != null)
               {
                  handler(this, EventArgs.Empty);
               }
            }
         }
         // Binds the keys to the view current at construction. HookResultsView, called inside,
         // subscribes only while _eventsConnected is true, so this call alone adds no window-focus
         // subscription.
         BindScalePanel(this, EventArgs.Empty);
      }

      /// <summary>
      /// Hides all four keys like BindDisableScaleKey, but also makes the reference value the
      /// active function and sets the help contexts, which BindDisableScaleKey leaves alone.
      /// </summary>
      private void BindEmptyWindow()
      {
         _refValue.Visible       = false;
         _scalePerDiv.Visible    = false;
         _refPosition.Visible    = false;
         _autoScaling.Visible    = false;
         this.ActiveFunction     = _refValue;
         _refValue.HelpContext         = 9502;
         _scalePerDiv.HelpContext      = 9503;
         _refPosition.HelpContext      = 9504;
         _autoScaling.HelpContext      = 9505;
      }

      /// <summary>
      /// Each window binder follows the same sequence: show the four keys, point each one at the
      /// four NameStrings entries for its window, make the reference value the active function,
      /// then set the help contexts. Each binder reads a different set of names, so rebinding
      /// switches which stored values the keys edit.
      /// </summary>
      private void BindMagErrWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefMag);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivMag);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosMag);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoMag);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46403;	//Softpanel.RefValue
         _scalePerDiv.HelpContext                  = 46408;	//Softpanel.ScaleDiv
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      private void BindPhaseErrWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefPhase);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivPhase);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPhase);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPhase);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46403;	//Softpanel.RefValue
         _scalePerDiv.HelpContext                  = 46408;	//Softpanel.ScaleDiv
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Used for the EVM window of the DSSS quad view.
      /// </summary>
      private void BindEvmErrWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefEvm);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivEvm);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvm);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvm);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46403;	//Softpanel.RefValue
         _scalePerDiv.HelpContext                  = 46408;	//Softpanel.ScaleDiv
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Used for the error-versus-subcarrier window of the OFDM quad view. The reference value and
      /// scale help contexts (46402, 46407) differ from the magnitude-error window, while the
      /// reference position and auto scaling contexts (46410, 46411) are shared by every window
      /// binder.
      /// </summary>
      private void BindEvmCarrWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefEvmCarrier);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivEvmCarrier);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmCarrier);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmCarrier);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46402;	//Softpanel.RefValue1
         _scalePerDiv.HelpContext                  = 46407;	//Softpanel.ScaleDiv1
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Used for the error-versus-symbol window of the OFDM quad view, and as that view's fallback
      /// for any focus not matched explicitly.
      /// </summary>
      private void BindEvmSymbWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefEvmSymbol);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivEvmSymbol);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmSymbol);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmSymbol);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46401;	//Softpanel.RefValue2
         _scalePerDiv.HelpContext                  = 46406;	//Softpanel.ScaleDiv2
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Used for the graph window of the unused-tone-error view, and as that view's fallback.
      /// </summary>
      private void BindUnusedToneErrorWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefUnusedToneError);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivUnusedToneError);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosUnusedToneError);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoUnusedToneError);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46403;	//Softpanel.RefValue
         _scalePerDiv.HelpContext                  = 46408;	//Softpanel.ScaleDiv
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Called directly for the FrequencyError view without reading any window focus, so every
      /// window of that view gets the same parameters.
      /// </summary>
      private void BindPreFreqErrView()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefPFE);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivPFE);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPFE);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPFE);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46404;	//Softpanel.RefValue3
         _scalePerDiv.HelpContext                  = 46409;	//Softpanel.ScaleDiv3
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// The gain imbalance, quadrature skew and impairment-view carrier EVM binders share the help
      /// contexts 46450 and 46451 for their reference value and scale keys.
      /// </summary>
      private void BindGainImbWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefGainImbalance);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivGainImbalance);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosGainImbalance);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoGainImbalance);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46450;	//Softpanel.RefValue5
         _scalePerDiv.HelpContext                  = 46451;	//Softpanel.ScaleDiv5
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      private void BindQuadSkewWindow()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefQuadSkew);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivQuadSkew);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosQuadSkew);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoQuadSkew);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46450;	//Softpanel.RefValue5
         _scalePerDiv.HelpContext                  = 46451;	//Softpanel.ScaleDiv5
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Binds a separate set of carrier EVM parameters for the IQ impairments view, so its scale
      /// values are stored apart from those of the OFDM quad view's subcarrier window.
      /// </summary>
      private void BindEvmCarrWindowforImpairView()
      {
         _refValue.Visible = true;
         _scalePerDiv.Visible = true;
         _refPosition.Visible = true;
         _autoScaling.Visible = true;
         this._refValue.SelectedDataParameter      = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleRefEvmCarrierforImpairView);
         this._scalePerDiv.SelectedDataParameter   = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XScaleDivEvmCarrierforImpairView);
         this._refPosition.SelectedEnumParameter   = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmCarrierforImpairView);
         this._autoScaling.SelectedBooleanParameter= _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoEvmCarrierforImpairView);
         this.ActiveFunction                       = _refValue;
         _refValue.HelpContext                     = 46450;	//Softpanel.RefValue5
         _scalePerDiv.HelpContext                  = 46451;	//Softpanel.ScaleDiv5
         _refPosition.HelpContext                  = 46410;	//Softpanel.ReferencePosition
         _autoScaling.HelpContext                  = 46411;	//Softpanel.AutoScaling
      }

      /// <summary>
      /// Builds the reference position key as a horizontal rotary with three choices, mapped to
      /// XRefPositionIQ Left, Center and Right. The initial help context of 9504 stays in place
      /// until a window binder overwrites it.
      /// </summary>
      protected override void CreateAndInitRefPos()
      {
        _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
        _refPosition.ButtonStyle = RotaryStyle.Horizontal;
        _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
        _refPosition.Enabled = true;
        _refPosition.KeyState = SoftKeyStates.Normal;
        _refPosition.Name = "_refPosition";
        // UserEnabled is false while Enabled is true and the key is visible. The window binders
        // change only visibility, parameter and help context, so this setting stays in force.
        _refPosition.UserEnabled = false;
        _refPosition.Visible = true;
        IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
        _refPosition.AddElement(SoftpanelResources.Left, XRefPositionIQ.Left);
        _refPosition.AddElement(SoftpanelResources.Center, XRefPositionIQ.Center);
        _refPosition.AddElement(SoftpanelResources.Right, XRefPositionIQ.Right);
        _refPosition.HelpContext = 9504;	//Softpanel.ReferencePosition

      }

      /// <summary>
      /// The flag must be set to true before HookResultsView runs, because HookResultsView
      /// subscribes to the current view only while _eventsConnected is true.
      /// </summary>
      protected override void ConnectEvents()
      {
         base.ConnectEvents();
         IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
         // Rebinds the keys whenever the selected view changes. The binding also reruns when the
         // container later displays that view.
         viewType.AfterValueChanged += new EventHandler(BindScalePanel);
         _eventsConnected = true;
         // The view that is current when events are connected is subscribed here. BindScalePanel
         // moves the subscription to a view shown later.
         HookResultsView();
         if (_measViewContainer != null)
         {
            // The container shows a newly selected view after the view selection reaches this
            // panel, so each view it shows rebinds the keys and moves the subscription.
            _measViewContainer.ActiveViewDisplayed += new EventHandler(BindScalePanel);
         }
      }
      /// <summary>
      /// Setting the flag to false first makes HookResultsView compute no current view, so it
      /// removes the window-focus subscription. Removing with a new EventHandler works because
      /// delegates with the same target and method compare equal.
      /// </summary>
      protected override void DisconnectEvents()
      {
         base.DisconnectEvents();
         IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
         viewType.AfterValueChanged -= new EventHandler(BindScalePanel);
         _eventsConnected = false;
         // Unsubscribing reaches the view that was last subscribed, even if another view is
         // current now.
         HookResultsView();
         if (_measViewContainer != null)
         {
            _measViewContainer.ActiveViewDisplayed -= new EventHandler(BindScalePanel);
         }
      }

      /// <summary>
      /// Keeps the window-focus handler on the view that is current while the events are
      /// connected, and on no view otherwise.
      /// </summary>
      private void HookResultsView()
      {
         // A current view that is not a ResultsView also yields null, which drops any subscription
         // held on the previous view.
         ResultsView current = _eventsConnected && _measViewContainer != null ? _measViewContainer.CurrentView as ResultsView : null;
         // Returning here keeps repeated calls, one per BindScalePanel run, from adding the same
         // handler twice to one view.
         if (current == _subscribedView)
         {
            return;
         }
         if (_subscribedView != null)
         {
            // Detaches from the previous view before switching, so focus changes in a view no
            // longer shown cannot rebind the keys.
            _subscribedView.ActiveResultWindowChanged -= new EventHandler(BindScalePanel);
         }
         _subscribedView = current;
         if (current != null)
         {
            current.ActiveResultWindowChanged += new EventHandler(BindScalePanel);
         }
      }

      /// <summary>
      /// Hides the four keys only. Their bound parameters, the active function and the help
      /// contexts stay as the last window binder left them.
      /// </summary>
      private void BindDisableScaleKey()
      {
         _refValue.Visible = false;
         _scalePerDiv.Visible = false;
         _refPosition.Visible = false;
         _autoScaling.Visible = false;
      }

      /// <summary>
      /// Moves the focus subscription first, so after a view change the new view's focus changes
      /// reach this handler. A ViewSelect value outside the six cases leaves the keys as they were.
      /// Example: ViewSelect IQError with the DSSS focus on PhaseErr goes to
      /// BindScalePanelOnIQErrorView, then BindPhaseErrWindow, which binds the XScale...Phase
      /// parameters.
      /// </summary>
      private void BindScalePanel(object sender, EventArgs e)
      {
         HookResultsView();
         IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
         switch ((ViewSelect)viewType.Value)
         {
            case ViewSelect.Polar :
               BindScalePanelOnPolarView();
               break;
            case ViewSelect.IQError :
               BindScalePanelOnIQErrorView();
               break;
            case ViewSelect.OFDMQuad :
               BindScalePanelOnOFDMQuadView();
               break;
            case ViewSelect.FrequencyError :
               BindPreFreqErrView();
               break;
            case ViewSelect.IQImpairments :
               BindScalePanelOnIQImpairView();
               break;
            case ViewSelect.UnusedToneError :
               BindScalePanelOnUnusedToneErrorView();
               break;
         }
      }
/// <summary>
/// Takes no action if the container is missing, if its current view is not an IQImpairmentView, or
/// if the focus is none of the three listed windows. In each case the keys keep their previous
/// binding. This switch has no default branch.
/// </summary>
private void BindScalePanelOnIQImpairView()
 {
    if (_measViewContainer != null)
     {
        // The current view can still be the previous one when ViewSelect changes. The later
        // ActiveViewDisplayed event reruns BindScalePanel once the IQ impairment view is shown.
        IQImpairmentView results = _measViewContainer.CurrentView as IQImpairmentView;
        if (results != null)
        {
           switch (results.WindowFocus)
           {
              case IQImpairmentView.WindowTypeEnum.GainImb :
                 BindGainImbWindow();
                 break;
              case IQImpairmentView.WindowTypeEnum.QuadSkew :
                 BindQuadSkewWindow();
                 break;
              case IQImpairmentView.WindowTypeEnum.CarrEVM :
                 BindEvmCarrWindowforImpairView();
                 break;
           }
        }
     }
  }
      /// <summary>
      /// The constellation and numeric windows have no scale, so the keys are hidden. Any other
      /// unmatched focus falls back to the error-versus-symbol binding.
      /// </summary>
      private void BindScalePanelOnOFDMQuadView()
     {
        if (_measViewContainer != null)
        {
           WlanOFDMQuadView results = _measViewContainer.CurrentView as WlanOFDMQuadView;
           if (results != null)
           {
              switch (results.WindowFocus)
              {
                 case WlanOFDMQuadView.WindowTypeEnum.ErrVsSymbol :
                    BindEvmSymbWindow();
                    break;
                 case WlanOFDMQuadView.WindowTypeEnum.ErrVsSubcarr:
                    BindEvmCarrWindow();
                    break;
                 case WlanOFDMQuadView.WindowTypeEnum.IqConstell :
                 case WlanOFDMQuadView.WindowTypeEnum.Numeric :
                    BindDisableScaleKey();
                    break;
                 default :
                    BindEvmSymbWindow();
                    break;
              }
           }
        }
     }
      /// <summary>
      /// The Metirc window hides the keys. The Graph window and any other focus bind the
      /// unused-tone-error parameters.
      /// </summary>
      private void BindScalePanelOnUnusedToneErrorView()
      {
         if (_measViewContainer != null)
         {
            AxUnusedToneErrorView results = _measViewContainer.CurrentView as AxUnusedToneErrorView;
            if (results != null)
            {
               switch (results.WindowFocus)
               {
                  case AxUnusedToneErrorView.WindowTypeEnum.Graph :
                     BindUnusedToneErrorWindow();
                     break;
                  case AxUnusedToneErrorView.WindowTypeEnum.Metirc :
                     BindDisableScaleKey();
                     break;
                  default :
                     BindUnusedToneErrorWindow();
                     break;
               }
            }
         }
      }

      /// <summary>
      /// The polar view has no X scale in any window, so its keys are always hidden.
      /// </summary>
      private void BindScalePanelOnPolarView()
      {
       BindDisableScaleKey();
      }

      /// <summary>
      /// In the DSSS quad view the numeric window hides the keys, and any unmatched focus falls
      /// back to the magnitude-error binding.
      /// </summary>
      private void BindScalePanelOnIQErrorView()
      {
         if (_measViewContainer != null)
         {
            WlanDSSSQuadView results = _measViewContainer.CurrentView as WlanDSSSQuadView;
            if (results != null)
            {
               switch (results.WindowFocus)
               {
                  case WlanDSSSQuadView.WindowTypeEnum.MagErr :
                     BindMagErrWindow();
                     break;
                  case WlanDSSSQuadView.WindowTypeEnum.PhaseErr :
                     BindPhaseErrWindow();
                     break;
                  case WlanDSSSQuadView.WindowTypeEnum.EVM :
                     BindEvmErrWindow();
                     break;
                  case WlanDSSSQuadView.WindowTypeEnum.Numeric :
                     BindDisableScaleKey();
                     break;
                  default :
                     BindMagErrWindow();
                     break;
               }
            }
         }
      }

      /// <summary>
      /// Set only from the constructor arguments. While it is null, every per-view dispatcher
      /// except polar and frequency error leaves the keys unchanged, and no view subscription is
      /// made.
      /// </summary>
      private WlanEvmViewContainer _measViewContainer = null;

      /// <summary>
      /// Holds the view that currently has BindScalePanel attached to its ActiveResultWindowChanged
      /// event. It is written only by HookResultsView, so the matching unsubscribe always targets
      /// this view.
      /// </summary>
      private ResultsView _subscribedView = null;

      /// <summary>
      /// True from ConnectEvents until DisconnectEvents. HookResultsView reads it to decide whether
      /// any view should stay subscribed.
      /// </summary>
      private bool _eventsConnected = false;

   }
}
