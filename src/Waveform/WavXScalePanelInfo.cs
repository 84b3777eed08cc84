/*
 * Provides the X-axis scale soft panel for the waveform measurement. It binds its reference value,
 * scale per division, reference position and auto-scale keys to either the IQ or the RF envelope
 * parameters, chosen by "WAV_ViewType". Initialize, and every change of that parameter while the
 * events are connected, go through OnViewChanged, which picks the set of parameters. The reference
 * position key offers Left, Center and Right in both views.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// SoftPanel XAxis window code.
    /// </summary>
    /// <remarks>
    /// Class Users: Measurement code, UI Management (SoftPanel) Code.
    /// </remarks>
    internal class WavXScalePanelInfo : XScalePanelInfo
  {
    #region public WavXScalePanelInfo(IDataDictionary data)
    /// <summary>
    /// Delegates to the two-argument constructor with an empty args array.
    /// </summary>
    public WavXScalePanelInfo(IDataDictionary data)
      : this(data,new object[0])
    {}
    #endregion public WavXScalePanelInfo(IDataDictionary data)

    #region public WavXScalePanelInfo(IDataDictionary data, object[] args)
    public WavXScalePanelInfo(IDataDictionary data, object[] args)
      : base(data, args)
    {
      Name = "XScale";
      Title = SoftpanelResources.XScaleTitle;
    }
    #endregion public WavXScalePanelInfo(IDataDictionary data, object[] args) 

    #region protected override void Initialize()
    /// <summary>
    /// Applies the bindings for the current view type, so the keys match the view from the start.
    /// </summary>
    protected override void Initialize()
    {
      OnViewChanged(this, EventArgs.Empty);
    }
    #endregion protected override void Initialize()

    #region private void InitializeRfEnvView()

    /// <summary>
    /// Binds the four keys to the _RfEnv parameters, makes the reference value the active function
    /// and sets help contexts; these are the same numbers the IQ view uses, so only the bindings
    /// differ.
    /// </summary>
    private void InitializeRfEnvView()
    {
      _refValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("WAV_XRefLevel_RfEnv");
      _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("WAV_XScalePerDiv_RfEnv");
      _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("WAV_XRefPosition_RfEnv");
      _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WAV_XAutoScale_RfEnv");

      ActiveFunction = _refValue;
      HelpContext = 9501;

      _refValue.HelpContext = 9502;
      _scalePerDiv.HelpContext = 9503;
      _refPosition.HelpContext = 9504;
      _autoScaling.HelpContext = 9505;
    }

    #endregion private void InitializeRfEnvView()

    #region protected override void CreateAndInitRefPos()

    protected override void CreateAndInitRefPos()
    {
      // Both branches below add the same three elements and help context, so the view type read
      // here does not change the key's contents.
      _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
      _refPosition.ButtonStyle = AppCommon.RotaryStyle.Normal;
      _refPosition.Enabled = true;
      _refPosition.KeyState = 0;
      _refPosition.Name = "_refPosition";
      _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
      _refPosition.UserEnabled = false;
      _refPosition.Visible = true;

      IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType");

      if ((ViewType)viewType.Value == ViewType.IqWaveform)
      {
        _refPosition.AddElement(SoftpanelResources.Left, XRefPosition.Left);
        _refPosition.AddElement(SoftpanelResources.Center, XRefPosition.Center);
        _refPosition.AddElement(SoftpanelResources.Right, XRefPosition.Right);
        _refPosition.HelpContext = 9504;
      }
      else
      {
        _refPosition.AddElement(SoftpanelResources.Left, XRefPosition.Left);
        _refPosition.AddElement(SoftpanelResources.Center, XRefPosition.Center);
        _refPosition.AddElement(SoftpanelResources.Right, XRefPosition.Right);
        _refPosition.HelpContext = 9504;
      }
    }

    #endregion protected override void CreateAndInitRefPos()

    #region private void InitializeIQView()

    /// <summary>
    /// The IQ counterpart of InitializeRfEnvView: it uses the same keys and help contexts, bound to
    /// the _IQ parameters.
    /// </summary>
    private void InitializeIQView()
    {
      _refValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("WAV_XRefLevel_IQ");
      _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("WAV_XScalePerDiv_IQ");
      _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("WAV_XRefPosition_IQ");
      _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WAV_XAutoScale_IQ");

      ActiveFunction = _refValue;
      HelpContext = 9501;

      _refValue.HelpContext = 9502;
      _scalePerDiv.HelpContext = 9503;
      _refPosition.HelpContext = 9504;
      _autoScaling.HelpContext = 9505;
    }
    #endregion private void InitializeIQView()

    #region protected override void ConnectEvents()
    protected override void ConnectEvents()
    {
      base.ConnectEvents();

      IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType");
      // Keeps the bindings in step with the view type for as long as the events are connected.
      viewType.AfterValueChanged += new EventHandler(OnViewChanged);

    }
    #endregion protected override void ConnectEvents()

    #region protected override void DisconnectEvents()
    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();

      IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType");
      // Removing a new delegate instance works because delegates compare equal when they have the
      // same target and method.
      viewType.AfterValueChanged -= new EventHandler(OnViewChanged);
    }
    #endregion protected override void DisconnectEvents()

    #region private void OnViewChanged(object sender, EventArgs e)
    private void OnViewChanged(object sender, EventArgs e)
    {

      IEnumParameter viewType = _dataDictionary.SafeGet<IEnumParameter>("WAV_ViewType");

      // Any value other than IqWaveform, such as EnvelopeWaveform, falls through to the RF
      // envelope bindings.
      if ((ViewType)viewType.Value == ViewType.IqWaveform)
      {
        InitializeIQView();
      }
      else
      {
        InitializeRfEnvView();
      }
    } 
    #endregion private void OnViewChanged(object sender, EventArgs e)
  }
}
