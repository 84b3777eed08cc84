/*
 * Builds the input port selection panel opened from the multiport adapter input panel. It holds
 * nine one-of-N keys, Off followed by RFIO0 to RFIO7, and each carries one
 * MultiportAdapterInputPort value as its button data. The constructor creates the keys, then
 * groups them in a OneOfNInfoList whose BindParameter is the active input port parameter. Each key
 * returns to the previous panel when pressed. While events are connected, the panel watches the
 * adapter ready flag and steps back as soon as it is false, including at connect time.
 */
using System.Resources;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
  internal class FlexCapMPAdapterInputPortPanelInfo : SoftPanelInfo
  {
    /// <summary>
    /// Looked up by name with as-casts. A parameter of another type leaves the field null.
    /// </summary>
    private IEnumParameter m_MPAdapterInputPort;
    private IBooleanParameter m_MPAdapterReady;
    private ResourceManager m_ResourceManager;

    /// <summary>
    /// One key per port choice. These fields are null until InitializeSoftkeys assigns them.
    /// </summary>
    private IOneOfNSelectionSoftKeyInfo m_RFIOOff;
    private IOneOfNSelectionSoftKeyInfo m_RFIO0;
    private IOneOfNSelectionSoftKeyInfo m_RFIO1;
    private IOneOfNSelectionSoftKeyInfo m_RFIO2;
    private IOneOfNSelectionSoftKeyInfo m_RFIO3;
    private IOneOfNSelectionSoftKeyInfo m_RFIO4;
    private IOneOfNSelectionSoftKeyInfo m_RFIO5;
    private IOneOfNSelectionSoftKeyInfo m_RFIO6;
    private IOneOfNSelectionSoftKeyInfo m_RFIO7;

    public FlexCapMPAdapterInputPortPanelInfo(IDataDictionary _dataDictionary)
      : base(_dataDictionary)
    {
      // Uses the resource set of FlexCapMPAdapterInputPanelInfo, not this class, so these labels
      // and the title come from that panel's resources.
      m_ResourceManager = new ResourceManager(typeof(FlexCapMPAdapterInputPanelInfo));
      m_MPAdapterInputPort = _dataDictionary["List Seq Active Multiport Adapter Input Port"] as IEnumParameter;
      m_MPAdapterReady = _dataDictionary["Multiport Adapter Ready"] as IBooleanParameter;

      // Must run before the list below is built, since AddRange copies the field values at that
      // moment and would otherwise add nulls.
      InitializeSoftkeys();

      OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
      oneOfNInfoList.AddRange(new ISoftKeyInfo[]
          {
            m_RFIOOff,
            m_RFIO0,
            m_RFIO1,
            m_RFIO2,
            m_RFIO3,
            m_RFIO4,
            m_RFIO5,
            m_RFIO6,
            m_RFIO7,
          });
      // The group is bound to the input port parameter, and each key's ButtonData is the matching
      // MultiportAdapterInputPort value, including Off.
      oneOfNInfoList.BindParameter = m_MPAdapterInputPort;
      // Registers the group in this panel's OneOfNInfoListCollection.
      OneOfNInfoListCollection.Add(oneOfNInfoList);
    }

    private void InitializeSoftkeys()
    {
      // Every key follows the same pattern: immediate-action style, ReturnToPrevious so a
      // selection closes this panel, a resource label, its enum value as ButtonData and Normal
      // state. Keys are added in the same order as the list built in the constructor.
      m_RFIOOff = SoftKeyInfoFactory.CreateInstance(m_RFIOOff);
      m_RFIOOff.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIOOff.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIOOff.LabelText1 = m_ResourceManager.GetString("RFIOOff");
      m_RFIOOff.ButtonData = MultiportAdapterInputPort.Off;
      m_RFIOOff.KeyState = SoftKeyStates.Normal;
      m_RFIOOff.HelpContext = 35327;
      Add(m_RFIOOff);

      m_RFIO0 = SoftKeyInfoFactory.CreateInstance(m_RFIO0);
      m_RFIO0.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO0.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO0.LabelText1 = m_ResourceManager.GetString("RFIO0");
      m_RFIO0.ButtonData = MultiportAdapterInputPort.RFIO0;
      m_RFIO0.KeyState = SoftKeyStates.Normal;
      m_RFIO0.HelpContext = 35314;
      Add(m_RFIO0);

      m_RFIO1 = SoftKeyInfoFactory.CreateInstance(m_RFIO1);
      m_RFIO1.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO1.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO1.LabelText1 = m_ResourceManager.GetString("RFIO1");
      m_RFIO1.ButtonData = MultiportAdapterInputPort.RFIO1;
      m_RFIO1.KeyState = SoftKeyStates.Normal;
      m_RFIO1.HelpContext = 35328;
      Add(m_RFIO1);


      m_RFIO2 = SoftKeyInfoFactory.CreateInstance(m_RFIO2);
      m_RFIO2.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO2.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO2.LabelText1 = m_ResourceManager.GetString("RFIO2");
      m_RFIO2.ButtonData = MultiportAdapterInputPort.RFIO2;
      m_RFIO2.KeyState = SoftKeyStates.Normal;
      m_RFIO2.HelpContext = 35315;
      Add(m_RFIO2);

      m_RFIO3 = SoftKeyInfoFactory.CreateInstance(m_RFIO3);
      m_RFIO3.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO3.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO3.LabelText1 = m_ResourceManager.GetString("RFIO3");
      m_RFIO3.ButtonData = MultiportAdapterInputPort.RFIO3;
      m_RFIO3.KeyState = SoftKeyStates.Normal;
      m_RFIO3.HelpContext = 35316;
      Add(m_RFIO3);

      m_RFIO4 = SoftKeyInfoFactory.CreateInstance(m_RFIO4);
      m_RFIO4.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO4.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO4.LabelText1 = m_ResourceManager.GetString("RFIO4");
      m_RFIO4.ButtonData = MultiportAdapterInputPort.RFIO4;
      m_RFIO4.KeyState = SoftKeyStates.Normal;
      m_RFIO4.HelpContext = 35317;
      Add(m_RFIO4);

      m_RFIO5 = SoftKeyInfoFactory.CreateInstance(m_RFIO5);
      m_RFIO5.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO5.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO5.LabelText1 = m_ResourceManager.GetString("RFIO5");
      m_RFIO5.ButtonData = MultiportAdapterInputPort.RFIO5;
      m_RFIO5.KeyState = SoftKeyStates.Normal;
      m_RFIO5.HelpContext = 35318;
      Add(m_RFIO5);

      m_RFIO6 = SoftKeyInfoFactory.CreateInstance(m_RFIO6);
      m_RFIO6.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO6.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO6.LabelText1 = m_ResourceManager.GetString("RFIO6");
      m_RFIO6.ButtonData = MultiportAdapterInputPort.RFIO6;
      m_RFIO6.KeyState = SoftKeyStates.Normal;
      m_RFIO6.HelpContext = 35319;
      Add(m_RFIO6);

      m_RFIO7 = SoftKeyInfoFactory.CreateInstance(m_RFIO7);
      m_RFIO7.ButtonStyle = ImmediateActionStyle.InButton;
      m_RFIO7.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_RFIO7.LabelText1 = m_ResourceManager.GetString("RFIO7");
      m_RFIO7.ButtonData = MultiportAdapterInputPort.RFIO7;
      m_RFIO7.KeyState = SoftKeyStates.Normal;
      m_RFIO7.HelpContext = 35320;
      Add(m_RFIO7);

      // Set after the keys. The title reuses the MPAdapterInputPort string that labels the parent
      // panel's branch key.
      Name = "MPAdapterInputPortPanel";
      Title = m_ResourceManager.GetString("MPAdapterInputPort");
      HelpContext = 35313;
    }
    /// <summary>
    /// Subscribes and then calls the handler once. A panel connected while the adapter is already
    /// not ready backs out at once instead of waiting for a change event.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();

      m_MPAdapterReady.AfterValueChanged += OnMPAdapterReadyValueChanged;
      OnMPAdapterReadyValueChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Removes the one handler added in ConnectEvents.
    /// </summary>
    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();

      m_MPAdapterReady.AfterValueChanged -= OnMPAdapterReadyValueChanged;
    }

    /// <summary>
    /// Same logic as the ready handler in FlexCapMPAdapterInputPanelInfo. On the panel's control, a
    /// false flag makes the parent SoftPanelContainer go back one panel. A true flag or a
    /// non-container parent does nothing.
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
  }
}
