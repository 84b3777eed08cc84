/*
 * Switches the amplitude Y-scale soft keys (reference value, scale per division, reference
 * position and auto scaling) to the parameter set of whichever PvT view and window is active. The
 * constructor takes the view container from its arguments and runs one update immediately.
 * ConnectEvents then hooks the same update to changes of the ViewSwitch parameter and to focus
 * changes in the RF envelope and rise-and-fall views, and DisconnectEvents unhooks it. Each update
 * rebinds the keys through SetSelectedParameters, assigns help contexts, shows or hides the keys
 * through KeyVisible, and finally refreshes the soft panel.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.LtePvT
{
  public class PvTTddLteAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
  {
    private PvTViewContainer _viewContainer;

    /// <summary>
    /// Constructor of class
    /// </summary>
    /// <param name="dic">Data Dictionary. It contains the key of the panel and object they are refering to</param>
    /// <param name="args">this is a list contains extra support data if neccesssary</param>
    public PvTTddLteAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
    {
      // The update needs exactly one argument, a PvTViewContainer; with any other count, or
      // another type, no initial update runs and _viewContainer may stay null.
      if (args.Length != 1)
      {
        return;
      }

      _viewContainer = args[0] as PvTViewContainer;
      if (_viewContainer == null)
      {
        return;
      }

      // Calling the handler directly, before any event has fired, binds the keys to the view that
      // is current when the panel is built.
      UpdateContext_TDLTE(this, EventArgs.Empty);
    }

    /// <summary>
    /// Setups and initializes the data layout panel
    /// </summary>
    protected override void Initialize()
    {
    }

    /// <summary>
    /// Creates all of the y-scale soft-key objects.
    /// 
    /// Sets default develop user info, as well
    /// </summary>
    protected override void CreateYScaleSoftkeyInfo()
    {
      // The four keys are created in this order; CreateAndInitRefPos is the override below, so the
      // reference position key gets this class's Top/Ctr/Bot list.
      CreateAndInitRefValue();
      CreateAndInitDivValue();
      CreateAndInitRefPos();
      CreateAndInitAutoScaling();
    }  

    /// <summary>
    /// Creates Ref Position softkey
    /// </summary>
    protected override void CreateAndInitRefPos()
    {
      // Only the key and its choices are set up here; the enum parameter behind it is bound later,
      // per view, by SetSelectedParameters.
      _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);

      _refPosition.LabelText1 = SoftpanelResources.ReferencePosition;
      _refPosition.ButtonStyle = RotaryStyle.Enum;
      _refPosition.Enabled = true;
      _refPosition.KeyState = SoftKeyStates.EnabledNotGrayed;
      _refPosition.Name = "_refPosition";
      _refPosition.UserEnabled = false;
      _refPosition.Visible = true;

      // The three choices map the short labels to YRefPosition values in top-to-bottom order.
      _refPosition.AddElement("Top", YRefPosition.Top);
      _refPosition.AddElement("Ctr", YRefPosition.Center);
      _refPosition.AddElement("Bot", YRefPosition.Bottom);
    }
        
    /// <summary>
    /// Connects all soft-key events.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();

      // The pattern match subscribes only when ViewSwitch exists and is an IEnumParameter, so a
      // missing parameter just leaves view switching unobserved.
      if (_dataDictionary.SafeGet<IEnumParameter>("ViewSwitch") is IEnumParameter viewSwitchParameter)
      {
        viewSwitchParameter.AfterValueChanged += UpdateContext_TDLTE;
      }

      // Both views are hooked because moving focus between windows inside a view changes which
      // parameter set applies, even when ViewSwitch itself stays the same.
      _viewContainer.RfEnvelopeView.WindowFocusChanged += UpdateContext_TDLTE;
      _viewContainer.RiseAndFallView.WindowFocusChanged += UpdateContext_TDLTE;
    }

    /// <summary>
    /// Disconnects all soft-key events
    /// </summary>
    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();

      if (_dataDictionary.SafeGet<IEnumParameter>("ViewSwitch") is IEnumParameter viewSwitchParameter)
      {
        viewSwitchParameter.AfterValueChanged -= UpdateContext_TDLTE;
      }

      // These null checks let DisconnectEvents run even when the constructor returned early and no
      // container or view is available.
      if (_viewContainer != null)
      {
        if (_viewContainer.RfEnvelopeView != null)
        {
          _viewContainer.RfEnvelopeView.WindowFocusChanged -= UpdateContext_TDLTE;
        }

        if (_viewContainer.RiseAndFallView != null)
        {
          _viewContainer.RiseAndFallView.WindowFocusChanged -= UpdateContext_TDLTE;
        }
      }
    }

    /// <summary>
    /// Each key is rebound only when its dictionary key resolves to the expected parameter type; a
    /// missing or mistyped key leaves that key on its previous binding rather than clearing it.
    /// </summary>
    private void SetSelectedParameters(string refval_key, string scaledive_key, string refpos_key, string autoscale_key)
    {
      IAmplitudeParameter refLevelGraphP =
          _dataDictionary.SafeGet<IAmplitudeParameter>(refval_key);
      if (refLevelGraphP != null)
      {
        _refValue.SelectedDataParameter = refLevelGraphP;
      }
      IRelativeAmplitudeParameter scalePerDivGraphP = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(scaledive_key);
      if (scalePerDivGraphP != null)
      {
        _scalePerDiv.SelectedDataParameter = scalePerDivGraphP;
      }
      IEnumParameter refPositionGraphP =
          _dataDictionary.SafeGet<IEnumParameter>(refpos_key);
      if (refPositionGraphP != null)
      {
        _refPosition.SelectedEnumParameter = refPositionGraphP;
      }
      IBooleanParameter autoScalePositionGraphP =
          _dataDictionary.SafeGet<IBooleanParameter>(autoscale_key);
      if (autoScalePositionGraphP != null)
      {
        _autoScaling.SelectedBooleanParameter = autoScalePositionGraphP;
      }
    }

    private void UpdateContext_TDLTE(object sender, EventArgs e)
    {
      // The whole update is passed as a delegate to ControlsHelper.SafeBeginInvoke with the view
      // container, so it runs through that helper and not inline with the triggering event.
      ControlsHelper.SafeBeginInvoke(_viewContainer, new MethodInvoker(() =>
      {
        IEnumParameter viewSwitchP = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
        if (viewSwitchP != null)
        {
          // The parameter value is cast to ViewSelect; any value other than RfEnvelope or
          // RiseAndFall reaches the default branch and hides the keys.
          switch ((ViewSelect)viewSwitchP.Value)
          {
            case ViewSelect.RfEnvelope:
              {
                if (_viewContainer.RfEnvelopeView.CurrentWindow is ResultControl)
                {
                  // The reference level, position and auto-scale keys use RF-envelope-specific
                  // names, but scale per division binds the unsuffixed "YScalePerDiv" key.
                  SetSelectedParameters("PVT_YRefLevel_RfEnv", "YScalePerDiv", "PVT_YRefPosition_RfEnv", "PVT_YAutoScale_RfEnv");
                  HelpContext = 40650;
                  _refValue.HelpContext = 40651;
                  _scalePerDiv.HelpContext = 40652;
                  _refPosition.HelpContext = 40653;
                  _autoScaling.HelpContext = 40654;
                  KeyVisible(true);
                }
                else
                {
                  KeyVisible(false);
                }
              }
              break;
            case ViewSelect.RiseAndFall:
              // The rise and fall graphs bind separate parameter sets but share the same help
              // contexts; which set applies depends on the window that currently has focus.
              if (_viewContainer.RiseAndFallView.CurrentWindow is PvTRiseGraphControl)
              {
                SetSelectedParameters("PVT_YRefLevel_Rise", "PVT_YScalePerDiv_Rise", "PVT_YRefPosition_Rise", "PVT_YAutoScale_Rise");
                HelpContext = 40650;
                _refValue.HelpContext = 40707;
                _scalePerDiv.HelpContext = 40708;
                _refPosition.HelpContext = 40709;
                _autoScaling.HelpContext = 40710;
                KeyVisible(true);
              }
              else if (_viewContainer.RiseAndFallView.CurrentWindow is PvTFallGraphControl)
              {
                SetSelectedParameters("PVT_YRefLevel_Fall", "PVT_YScalePerDiv_Fall", "PVT_YRefPosition_Fall", "PVT_YAutoScale_Fall");
                HelpContext = 40650;
                _refValue.HelpContext = 40707;
                _scalePerDiv.HelpContext = 40708;
                _refPosition.HelpContext = 40709;
                _autoScaling.HelpContext = 40710;
                KeyVisible(true);
              }
              else
              {
                // Any other focused window in the rise-and-fall view hides the Y-scale keys rather
                // than leaving them bound to a stale set.
                KeyVisible(false);
              }
              break;
            default:
              KeyVisible(false);
              break;
          }
        }
        // Reassigning the active function to itself makes the soft panel refresh, after the
        // rebinding above.
        if (this.SoftPanel != null)
        {
          SoftPanel.CurrentActiveFunction = SoftPanel.CurrentActiveFunction;
        }
      }));
    }

    /// <summary>
    /// Visibility and enabled state are switched together. The reference value and
    /// scale-per-division keys have their state reset to EnabledNotGrayed even when hidden, while
    /// the reference position and auto-scaling keys keep their current KeyState.
    /// </summary>
    private void KeyVisible(bool isVisible)
    {
      _refValue.Visible = isVisible;
      _refValue.Enabled = isVisible;
      _refValue.KeyState = SoftKeyStates.EnabledNotGrayed;
      _scalePerDiv.Visible = isVisible;
      _scalePerDiv.Enabled = isVisible;
      _scalePerDiv.KeyState = SoftKeyStates.EnabledNotGrayed;
      _refPosition.Visible = isVisible;
      _refPosition.Enabled = isVisible;
      _autoScaling.Visible = isVisible;
      _autoScaling.Enabled = isVisible;
    }
  }
}
