/*
 * Builds the frequency/channel soft panel for the ACLR view: keypad-driven keys edit channel
 * number, start frequency and stop frequency parameters from the data dictionary. The channel key
 * is shown but not user-enabled, so pressing it posts an advisory message, wired up in
 * ConnectEvents and removed in DisconnectEvents.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
  public class AclrFrequencyPanelInfo : SoftPanelInfo
  {
    protected IActiveFunctionSoftKeyInfo m_channelNumKey; 
    protected IActiveFunctionSoftKeyInfo m_startFrequencyKey;
    protected IActiveFunctionSoftKeyInfo m_stopFrequencyKey;    

    protected IFrequencyParameter m_startFrequency;
    protected IFrequencyParameter m_stopFrequency;
    protected IIntParameter m_channelNum;

    public AclrFrequencyPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
      : base(dd)
    {
      // Keys must exist before ActiveFunction is assigned, and help IDs are set last so
      // InitializeHelpID, which derived panels can replace, sees the finished keys.
      InitializeObjests();
      InitializeKeys();

      ActiveFunction = m_startFrequencyKey;

      Name = "FrequencyPanel";
      Title = "Freq/Channel";
      InitializeHelpID();
    }

    private void InitializeObjests()
    {
      // Entries that are missing or of another type leave these fields null, since as casts do not
      // throw.
      m_channelNum = _dataDictionary["ChannelNum"] as IIntParameter;
      m_startFrequency = _dataDictionary["StartFrequency"] as IFrequencyParameter;
      m_stopFrequency = _dataDictionary["StopFrequency"] as IFrequencyParameter;
    }

    private void InitializeKeys()
    {
      m_channelNumKey = SoftKeyInfoFactory.CreateInstance(m_channelNumKey);
      m_channelNumKey.Name = "ChannelNum";
      m_channelNumKey.ButtonStyle = ActiveFunctionStyle.Top;
      m_channelNumKey.Position = 0;
      m_channelNumKey.LabelText1 = "Channel";
      m_channelNumKey.KeyState = SoftKeyStates.KeypadControl;
      m_channelNumKey.HelpContext = 59007;
      //set UserEnabled to see if these buttons has the state which
      //we expect them to have:
      m_channelNumKey.UserEnabled = false;
      // Kept visible while disabled so users can still press it and get the advisory from
      // OnDisabledClick.
      m_channelNumKey.Visible = true;
      m_channelNumKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ChannelNum");
      Add(m_channelNumKey);

      m_startFrequencyKey = SoftKeyInfoFactory.CreateInstance(m_startFrequencyKey);
      m_startFrequencyKey.Name = "StartFrequency";
      m_startFrequencyKey.ButtonStyle = ActiveFunctionStyle.Top;
      // Position 1 is left empty between the channel key and the frequency keys.
      m_startFrequencyKey.Position = 2;
      m_startFrequencyKey.LabelText1 = "Start Freq";
      m_startFrequencyKey.KeyState = SoftKeyStates.KeypadControl;
      m_startFrequencyKey.HelpContext = 10000;
      m_startFrequencyKey.UserEnabled = true;
      m_startFrequencyKey.Visible = true;
      m_startFrequencyKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("StartFrequency");
      Add(m_startFrequencyKey);

      m_stopFrequencyKey = SoftKeyInfoFactory.CreateInstance(m_stopFrequencyKey);
      m_stopFrequencyKey.Name = "StopFrequency";
      m_stopFrequencyKey.ButtonStyle = ActiveFunctionStyle.Top;
      m_stopFrequencyKey.Position = 3;
      m_stopFrequencyKey.LabelText1 = "Stop Freq";
      m_stopFrequencyKey.KeyState = SoftKeyStates.KeypadControl;
      m_stopFrequencyKey.HelpContext = 10000;
      m_stopFrequencyKey.UserEnabled = true;
      m_stopFrequencyKey.Visible = true;
      m_stopFrequencyKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("StopFrequency");
      Add(m_stopFrequencyKey);
    }
   
    /// <summary>
    /// Subscribing here and unsubscribing in DisconnectEvents keeps the handler from piling up
    /// across connect and disconnect cycles.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();
      m_channelNumKey.DisabledClick += OnDisabledClick;
    }

    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();
      m_channelNumKey.DisabledClick -= OnDisabledClick;
    }

    /// <summary>
    /// Fires for presses on the disabled channel key and posts the shared ClickTargetGraphMsg
    /// advisory.
    /// </summary>
    private void OnDisabledClick(object sender, EventArgs e)
    {
      var messager = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<Agilent.SA.InstInterfaces.IMessageService>();
      messager.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.ClickTargetGraphMsg));
    }

    /// <summary>
    /// Virtual so derived panels can supply other help IDs; the channel key value repeats the one
    /// given in InitializeKeys.
    /// </summary>
    protected virtual void InitializeHelpID()
    {
      HelpContext = 3057;
      if (m_channelNumKey != null)
      {
        m_channelNumKey.HelpContext = 59007;        
      }
    }


  }
}
