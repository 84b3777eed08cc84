/*
 * Configures the Y-scale soft panel for the power step measurement on top of the amplitude Y-scale
 * base. Initialize binds the reference value, scale per division, reference position and
 * auto-scaling keys either to the phase error parameters or to the RF envelope parameters,
 * depending on the current view type, and sets matching help contexts. ConnectEvents hooks the
 * view type's AfterValueChanged so that a view switch reruns Initialize on the soft panel's
 * thread, and DisconnectEvents removes that same hook. The panel shows the preselector adjust key
 * only when the platform reports preselector hardware, and it restricts the attenuation and range
 * subpanels that it opens.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MeasCore;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Measurements.MeasurementCore;
using Agilent.SA.Application;
using CommonLib=Agilent.SA.MeasurementCore.CommonLib;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Units;
using Agilent.SA.Utils.Strings;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Dsp;
using Agilent.SA.Dsp.Types;
using Agilent.SA.InstConfiguration;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.MAC.Display;
using Agilent.SA.MAC.PowerStep;
using Agilent.SA.MAC.PowerStepMeasurement.Atom;
using Agilent.SA.Measurements;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Sa.Types.Shared;
using Agilent.SA.MeasurementCore;

namespace Agilent.SA.Measurements.PowerStep
{
  /// <summary>
  /// Summary description for PowerStepYScalePanelInfo
  /// </summary>
  public class PowerStepYScalePanelInfo : AmplitudeYScalePanelInfo
  {
    #region Constructor
    public PowerStepYScalePanelInfo(IDataDictionary dic, object[] args)
      : base(dic, args)
    {
      
    }
    #endregion

    protected override void Initialize()
    {
      // These help contexts are the same for every view; the reference value and scale keys get
      // theirs in the branch below.
      HelpContext = 16067;

      _attenuation.HelpContext = 16069;
      _internalPreamp.HelpContext = 16071;
      _refPosition.HelpContext = 16009;
      _autoScaling.HelpContext = 16010;

      // Every view other than PhaseErr takes the RF envelope parameters. There the reference value
      // is bound as an amplitude, while for phase error it is a plain double.
      if ( (EnumViewType)_dataDictionary.SafeGet<IEnumParameter>( NameStringDisplay.ViewType ).Value != EnumViewType.PhaseErr )
      {
        _refValue.HelpContext = 16068;
        _scalePerDiv.HelpContext = 16070;

        _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>( NameStringDisplay.YRefValue_RFEnv );
        _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>( NameStringDisplay.YScalePerDiv_RFEnv );
        _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>( NameStringDisplay.YRefPosition_RFEnv );
        _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>( NameStringDisplay.YAutoScale_RFEnv );
      }
      else
      {
        _refValue.HelpContext = 16006;
        _scalePerDiv.HelpContext = 16008;
        
        _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>( NameStringDisplay.YRefValue_PhaseErr );
        _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>( NameStringDisplay.YScalePerDiv_PhaseErr );
        _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>( NameStringDisplay.YRefPosition_PhaseErr );
        _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>( NameStringDisplay.YAutoScale_PhaseErr );
      }
    }

    /// <summary>
    /// Only Top, Center and Bottom are offered as reference positions. The keys created here get
    /// their parameters in Initialize.
    /// </summary>
    protected override void CreateYScaleSoftkeyInfo()
    {
      CreateAndInitRefValue();
      CreateAndInitDivValue();
      CreateAndInitRefPos( EnumYRefPosition.Top,
                           EnumYRefPosition.Center,
                           EnumYRefPosition.Bottom );
      CreateAndInitAutoScaling();
    }

    public override void BindPanel(CommonSoftPanel sp, int page)
    {
      // The PlatformDatabase table must hold a bool under PreselHwExists, because a missing key
      // yields null from the Hashtable and the unboxing cast then throws.
      IFrequencyParameter freqCenter = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
      Hashtable table = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
      bool PreselExists = (bool)table["PreselHwExists"];

      if(PreselExists)
      {
          PreselAdjust.SelectedDataParameter = freqCenter;
      }
      else
      {
          // Without preselector hardware the key is unbound and hidden before the base binds the
          // panel.
          PreselAdjust.SelectedDataParameter = null;
          PreselAdjust.Visible = false;
          PreselAdjust.Visible = false;
      }

      // The base call comes last, so the preselector key's binding and visibility are already set
      // when the panel is bound.
      base.BindPanel( sp, page );
    }

    #region Att, PreampStatus and Range

    protected override void CreateAndInitPowerRange()
    {
      _rfPowerRange = SoftKeyInfoFactory.CreateInstance( _rfPowerRange );
      _rfPowerRange.ButtonStyle = BranchStyle.Drilldown;
      _rfPowerRange.SetMultilineLabels( SoftpanelResources.Range );
      // The key is enabled only when external mixing is off and either front-end gain or RF input
      // power ranging is available. Visibility instead requires baseband IQ to be inactive, so
      // with external mixing on the key can be visible but disabled.
      _rfPowerRange.Enabled = !ExtMixActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
      _rfPowerRange.KeyState = SoftKeyStates.NormalState;
      _rfPowerRange.Name = "_rfPowerRange";
      _rfPowerRange.UserEnabled = false;
      _rfPowerRange.Visible = !BbiqActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
      // Opening the range subpanel calls OnAttenOrRangePanelActivated with that panel as sender,
      // which applies the restrictions below.
      _rfPowerRange.BranchContext = new SoftPanelActivationInfo( typeof( RFInputPowerRangePanelInfo ), new EventHandler( OnAttenOrRangePanelActivated ) );
    }

    protected override void OnAttenOrRangePanelActivated( object sender, EventArgs ea )
    {
      // The base handling runs first, so the settings below take precedence over it. The two type
      // tests are independent, so a panel of both types gets both sets of changes.
      base.OnAttenOrRangePanelActivated( sender, ea );

      AttenuationPanelInfo pan1 = sender as AttenuationPanelInfo;
      if ( pan1 != null )
      {
        // The adjust attenuation keys are marked user-enabled but then set disabled.
        pan1.AdjustAttenBtn.UserEnabled = true;
        pan1.PreAdjustAttenBtn.UserEnabled = true;

        pan1.AdjustAttenBtn.Enabled = false;
        pan1.PreAdjustAttenBtn.Enabled = false;
      }

      IRFInputPowerAutoRangingPanelInfo pan2 = sender as IRFInputPowerAutoRangingPanelInfo;
      if ( pan2 != null )
      {
        // On the range panel, auto ranging is turned off and both adjust attenuation keys are
        // hidden.
        pan2.IsAutoRangingEnabled = false;
        pan2.PreAdjustAttenBtn.Visible = false;
        pan2.AdjustAttenBtn.Visible = false;
      }

    }

    #endregion

    #region Event Handling
    protected override void ConnectEvents()
    {
      base.ConnectEvents();
      IEnumParameter viewTypePara = _dataDictionary.SafeGet<IEnumParameter>( NameStringDisplay.ViewType );
      // This must be balanced by DisconnectEvents; subscribing twice would run OnViewTypeChanged
      // twice per change.
      viewTypePara.AfterValueChanged += OnViewTypeChanged;
    }

    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();
      IEnumParameter viewTypePara = _dataDictionary.SafeGet<IEnumParameter>( NameStringDisplay.ViewType );
      viewTypePara.AfterValueChanged -= OnViewTypeChanged;
    }

    private void OnViewTypeChanged( object sender, EventArgs ea )
    {
        // With no soft panel, the view change is ignored.
        if (SoftPanel == null)
        {
            return;
        }

        // Rebinding and making the reference value the active function are queued onto the soft
        // panel's thread through SafeBeginInvoke rather than run on the thread that raised the
        // event.
        MethodInvoker action = delegate()
        {
            this.Initialize();
            this.ActiveFunction = _refValue;
        };

        ControlsHelper.SafeBeginInvoke(SoftPanel, action);
    }
    #endregion Event Handling
  }
}
