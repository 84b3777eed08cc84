/*
 * Builds the multiport adapter input soft panel with two keys. One is a branch key that opens the
 * input port selection panel and shows the current port as its readback. The other is an On/Off
 * rotary key bound to the adapter preamp parameter. Parameters are read from the data dictionary
 * once in the constructor. Handlers added in ConnectEvents and removed in DisconnectEvents keep
 * the readback and the keys' enabled states in step with those parameters. Each activation
 * rechecks the adapter ready flag, and a false flag steps the panel back to the previous one.
 */
using System;
using System.Reflection;
using System.Resources;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Frameworks.SoftFrame;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
  internal class FlexCapMPAdapterInputPanelInfo : SoftPanelInfo
  {
    /// <summary>
    /// Resource set for this type, used for the title and every key label.
    /// </summary>
    private ResourceManager m_ResourceManager;
    /// <summary>
    /// Parameters fetched once in the constructor. The indexer lookups use as-casts, so a parameter
    /// of another type leaves the field null.
    /// </summary>
    private IEnumParameter m_MPAdapterInputPort;
    private IBooleanParameter m_MPAdapterPreamp;
    private IBooleanParameter m_AutoSetRfLevels;
    private IEnumParameter m_MPAdapterInputMode;
    private IBooleanParameter m_MPAdapterReady;
    /// <summary>
    /// Key infos stay null until InitialiseComponent creates them, and ConnectEvents subscribes to
    /// their DisabledClick events.
    /// </summary>
    private IRotarySoftKeyInfo m_MPAdapterPreampBtn;
    private IOneOfNBranchSoftKeyInfo m_MPAdapterInputPortBtn;

    public FlexCapMPAdapterInputPanelInfo(IDataDictionary dict)
      : base(dict)
    {
      m_ResourceManager = new ResourceManager(typeof(FlexCapMPAdapterInputPanelInfo));
      m_MPAdapterInputPort = _dataDictionary["List Seq Active Multiport Adapter Input Port"] as IEnumParameter;
      m_MPAdapterPreamp = _dataDictionary["List Seq Active Multiport Adapter Preamp"] as IBooleanParameter;
      m_AutoSetRfLevels = _dataDictionary.SafeGet<IBooleanParameter>("Auto Set RF Levels");
      m_MPAdapterInputMode = _dataDictionary["Multiport Adapter Input Mode"] as IEnumParameter;
      m_MPAdapterReady = _dataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Ready");

      // Runs last because it reads m_MPAdapterInputPort for the first readback and binds
      // m_MPAdapterPreamp, so both fields must already be assigned.
      InitialiseComponent();
    }

    public void InitialiseComponent()
    {
      Name = "MPAdapterInput";
      Title = m_ResourceManager.GetString("MPAdapterInput");
      HelpContext = 35312;

      // Initalize Input Port
      m_MPAdapterInputPortBtn = SoftKeyInfoFactory.CreateInstance(m_MPAdapterInputPortBtn);
      // Pressing this key opens FlexCapMPAdapterInputPortPanelInfo. Its readback starts from the
      // port parameter's formatted value and is refreshed by OnActiveContext and
      // OnMPAdapterInputPortValueChanged.
      m_MPAdapterInputPortBtn.ButtonStyle = OneOfNBranchStyle.InButton;
      m_MPAdapterInputPortBtn.LabelText1 = m_ResourceManager.GetString("MPAdapterInputPort");
      m_MPAdapterInputPortBtn.UserEnabled = true;
      m_MPAdapterInputPortBtn.Readback1 = m_MPAdapterInputPort.FormattedValue.ToString();
      m_MPAdapterInputPortBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapMPAdapterInputPortPanelInfo));
      m_MPAdapterInputPortBtn.Position = 0;
      m_MPAdapterInputPortBtn.HelpContext = 35313;
      Add(m_MPAdapterInputPortBtn);

      // Initalize Preamp
      m_MPAdapterPreampBtn = SoftKeyInfoFactory.CreateInstance(m_MPAdapterPreampBtn);
      m_MPAdapterPreampBtn.ButtonStyle = RotaryStyle.RotaryInButton;
      m_MPAdapterPreampBtn.LabelText1 = m_ResourceManager.GetString("MPAdapterPreamp");
      m_MPAdapterPreampBtn.UserEnabled = true;
      // Two labels, On then Off, for the rotary bound to the boolean preamp parameter on the next
      // line.
      m_MPAdapterPreampBtn.AddElement(m_ResourceManager.GetString("On"), m_ResourceManager.GetString("Off"));
      m_MPAdapterPreampBtn.SelectedBooleanParameter = m_MPAdapterPreamp;
      m_MPAdapterPreampBtn.Position = 1;
      m_MPAdapterPreampBtn.HelpContext = 35322;
      // The preamp key is shown only when IoUtils.FeGainAvailable() returns false. Otherwise it is
      // still added to the panel but hidden.
      m_MPAdapterPreampBtn.Visible = !IoUtils.FeGainAvailable();
      Add(m_MPAdapterPreampBtn);

      // Assigned as the activation callback, so readback and enabled states are recomputed on each
      // activation, not only at construction.
      ActiveContext = OnActiveContext;
    }

    private void OnActiveContext(object sender, EventArgs e)
    {
      // Reuses the ready-flag handler, so opening the panel while the adapter is not ready sends
      // the user back. The key updates below still run.
      OnMPAdapterReadyValueChanged(this, EventArgs.Empty);
      m_MPAdapterInputPortBtn.Readback1 = GetMPAdapterInputPortReadback();

      m_MPAdapterPreampBtn.Enabled = EnableMPAdapterPreampKey();
      m_MPAdapterInputPortBtn.Enabled = EnableMPAdapterInputPortKey();
    }

    private string GetMPAdapterInputPortReadback()
    {
      string mPAdapterInputPortReadback = m_MPAdapterInputPort.FormattedValue.ToString();
      return mPAdapterInputPortReadback;
    }

    /// <summary>
    /// Enabled only while Auto Set RF Levels is off. For example, Value true returns false, the key
    /// is greyed, and a press goes to OnExtMPAdapterPreampDisabledClick.
    /// </summary>
    private bool EnableMPAdapterPreampKey()
    {
      if (m_AutoSetRfLevels.Value)
      {
        return (false);
      }
      else
      {
        return (true);
      }
    }

    /// <summary>
    /// The input mode value is cast to ListSequencerParmMode. Coupled disables the port key and
    /// every other mode enables it.
    /// </summary>
    private bool EnableMPAdapterInputPortKey()
    {
      if ((ListSequencerParmMode)m_MPAdapterInputMode.Value == ListSequencerParmMode.Coupled)
      {
        return (false);
      }
      else
      {
        return (true);
      }

    }

    /// <summary>
    /// Subscribes four parameter change handlers and two disabled-click handlers. DisconnectEvents
    /// removes the same six, so connect/disconnect cycles do not stack subscriptions.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();
      m_MPAdapterInputPort.AfterValueChanged += OnMPAdapterInputPortValueChanged;
      m_AutoSetRfLevels.AfterValueChanged += OnAutoSetRfLevelsValueChanged;
      m_MPAdapterInputMode.AfterValueChanged += UpdateMPAdapterKeysEnabledState;
      m_MPAdapterReady.AfterValueChanged += OnMPAdapterReadyValueChanged;

      m_MPAdapterPreampBtn.DisabledClick += OnExtMPAdapterPreampDisabledClick;
      m_MPAdapterInputPortBtn.DisabledClick += OnExtMPAdapterInputPortDisabledClick;
    }

    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();
      m_MPAdapterInputPort.AfterValueChanged -= OnMPAdapterInputPortValueChanged;
      m_AutoSetRfLevels.AfterValueChanged -= OnAutoSetRfLevelsValueChanged;
      m_MPAdapterReady.AfterValueChanged -= OnMPAdapterReadyValueChanged;
      m_MPAdapterInputMode.AfterValueChanged -= UpdateMPAdapterKeysEnabledState;

      m_MPAdapterPreampBtn.DisabledClick -= OnExtMPAdapterPreampDisabledClick;
      m_MPAdapterInputPortBtn.DisabledClick -= OnExtMPAdapterInputPortDisabledClick;
    }

    /// <summary>
    /// Only the port key depends on the input mode. The preamp key is updated in
    /// OnAutoSetRfLevelsValueChanged.
    /// </summary>
    private void UpdateMPAdapterKeysEnabledState(object sender, EventArgs e)
    {
      m_MPAdapterInputPortBtn.Enabled = EnableMPAdapterInputPortKey();
    }

    /// <summary>
    /// A press on the greyed preamp key posts an advisory telling the user to turn off Auto Set RF
    /// Levels. Nothing is posted if no IMessageService is registered.
    /// </summary>
    private void OnExtMPAdapterPreampDisabledClick(object sender, EventArgs e)
    {
      IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
      if (msgService != null)
      {
        msgService.PostAdvisoryMsg("Auto Set RF Levels On. Turn Off to set this parameter");
      }

    }

    /// <summary>
    /// Posts an advisory for a press on the greyed port key, with the same null check on the
    /// message service.
    /// </summary>
    private void OnExtMPAdapterInputPortDisabledClick(object sender, EventArgs e)
    {
      IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
      if (msgService != null)
      {
        msgService.PostAdvisoryMsg("Multiport Adapter Step Input Sel On. Turn Off to set this parameter");
      }

    }

    /// <summary>
    /// The readback is written inside SafeBeginInvoke on the panel's control, so the key text is
    /// set through that control whichever thread raised the change.
    /// </summary>
    private void OnMPAdapterInputPortValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke((Control)SoftPanel, (MethodInvoker)(() =>
      {
        m_MPAdapterInputPortBtn.Readback1 = GetMPAdapterInputPortReadback();
      }
      ));
    }

    /// <summary>
    /// On the panel's control, a false ready flag makes the parent SoftPanelContainer go back one
    /// panel. A true flag or a parent that is not a container does nothing.
    /// </summary>
    private void OnMPAdapterReadyValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke((Control)SoftPanel, (MethodInvoker)(() =>
      {
        if (!m_MPAdapterReady.Value)
        {
          var scontainer = ParentControl as SoftPanelContainer;
          if (scontainer != null)
          {
            scontainer.Previous();
          }
        }
      }
      ));
    }

    /// <summary>
    /// Recomputes the preamp key's enabled state directly in the event call, without
    /// SafeBeginInvoke.
    /// </summary>
    private void OnAutoSetRfLevelsValueChanged(object sender, EventArgs e)
    {
      m_MPAdapterPreampBtn.Enabled = EnableMPAdapterPreampKey();
    }

  }
}
