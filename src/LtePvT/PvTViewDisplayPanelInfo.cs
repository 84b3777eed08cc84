/*
 * Builds the PvT View/Display soft panel from four keys in positions 1 to 4. Burst branches to the
 * burst display panel, Rise & Fall is an immediate choice, Ramp Line is a rotary key bound to the
 * PVT_RampLineState boolean, and Scroll branches to ScrollPanelInfo. Burst and Rise & Fall form a
 * one-of-N group bound to ViewSwitch, which is the parameter the amplitude Y-scale panel watches
 * to rebind its keys. When the scroll panel is activated, OnTableScrollMenuActivated passes it the
 * click handler taken from the constructor arguments and sets its button help contexts.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.LtePvT
{
  /// <summary>
  /// Info class for the view panel that support RF Envelope, Rise & Fall, and Scroll Table
  /// </summary>
  public class PvTViewDisplayPanelInfo : ViewDisplayPanelInfo
  {
    private IOneOfNSelectionBranchSoftKeyInfo _burst;
    private IOneOfNSelectionSoftKeyInfo _riseAndFall;
    private IRotarySoftKeyInfo _rampLine;
    private IBranchSoftKeyInfo _scroll;

    private EventHandler _clickEventHandler;

    #region Constructor
    public PvTViewDisplayPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
    {
      // At least two arguments are required; with fewer, no keys are created or added and no click
      // handler is stored.
      if (args.Length < 2)
      {
        return;
      }

      InitializePanel_1();

      if (args.Length > 2)
      {
        // This is a direct cast, so a third argument that is not an EventHandler throws
        // InvalidCastException; without a third argument the handler stays null.
        _clickEventHandler = (EventHandler)args[2];
      }
    }
    #endregion

    private void InitializePanel_1()
    {
      _burst = SoftKeyInfoFactory.CreateInstance(_burst);
      _riseAndFall = SoftKeyInfoFactory.CreateInstance(_riseAndFall);
      _rampLine = SoftKeyInfoFactory.CreateInstance(_rampLine);
      _scroll = SoftKeyInfoFactory.CreateInstance(_scroll);

      _burst.ButtonStyle = BranchStyle.Immediate;
      _burst.Enabled = true;
      _burst.HelpContext = 40675;
      _burst.KeyState = SoftKeyStates.EnabledNotGrayed;
      _burst.Name = "Burst";
      _burst.LabelText1 = "Burst";
      _burst.UserEnabled = false;
      _burst.Visible = true;
      _burst.Position = 1;
      // ButtonData ties each one-of-N key to the ViewSelect value it stands for within the
      // ViewSwitch group below.
      _burst.ButtonData = ViewSelect.RfEnvelope;
      _burst.BranchContext = new SoftPanelActivationInfo(typeof(PvTBurstViewDisplayPanelInfo));

      _riseAndFall.ButtonStyle = ImmediateActionStyle.Immediate;
      _riseAndFall.Enabled = true;
      _riseAndFall.HelpContext = 40675;
      _riseAndFall.KeyState = SoftKeyStates.EnabledNotGrayed;
      _riseAndFall.Name = "RiseAndFall";
      _riseAndFall.LabelText1 = "Rise && Fall";
      _riseAndFall.UserEnabled = false;
      _riseAndFall.Visible = true;
      _riseAndFall.Position = 2;
      _riseAndFall.ButtonData = ViewSelect.RiseAndFall;

      _rampLine.Enabled = true;
      _rampLine.HelpContext = 40675;
      _rampLine.KeyState = SoftKeyStates.EnabledNotGrayed;
      _rampLine.Name = "RampLine";
      _rampLine.LabelText1 = "Ramp  Line";
      _rampLine.UserEnabled = false;
      _rampLine.Visible = true;
      _rampLine.ButtonStyle = RotaryStyle.Enum;
      _rampLine.Position = 3;
      _rampLine.AddElement("On", "Off");

      // The indexer result goes through "as", so a missing or non-boolean PVT_RampLineState leaves
      // the key without a bound parameter.
      _rampLine.SelectedBooleanParameter = this._dataDictionary["PVT_RampLineState"] as IBooleanParameter;

      _scroll.Enabled = true;
      _scroll.HelpContext = 40675;
      _scroll.KeyState = SoftKeyStates.EnabledNotGrayed;
      _scroll.Name = "Scroll";
      _scroll.LabelText1 = "Scroll";
      _scroll.UserEnabled = false;
      _scroll.Visible = true;
      _scroll.ButtonStyle = BranchStyle.Immediate;
      _scroll.HelpContext = 20763;
      _scroll.Position = 4;
      // The scroll panel is activated with OnTableScrollMenuActivated as its argument, which lets
      // this class configure the panel once it exists.
      _scroll.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new object[] { new EventHandler(OnTableScrollMenuActivated) });

      Add(_burst);
      Add(_riseAndFall);
      Add(_rampLine);
      Add(_scroll);

      this.HelpContext = 40725;
      this.Display.HelpContext = 15012;
      this._burst.HelpContext = 40721;
      this._riseAndFall.HelpContext = 40723;
      this._rampLine.HelpContext = 40695;
      this._scroll.HelpContext = 40696;

      // Grouping the two keys and binding the group to ViewSwitch means pressing either key
      // selects its ButtonData value as the active view.
      OneOfNInfoList smoothingModeOneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _burst, _riseAndFall });
      smoothingModeOneOfNInfoList.BindParameter = _dataDictionary["ViewSwitch"] as IParameter;
      OneOfNInfoListCollection.Add(smoothingModeOneOfNInfoList);
    }

    private void OnTableScrollMenuActivated(object sender, EventArgs e)
    {
      // Senders that are not a ScrollPanelInfo are ignored; the handler passed on may be null if
      // the constructor received only two arguments.
      ScrollPanelInfo panelInfo = sender as ScrollPanelInfo;
      if (panelInfo != null)
      {
        panelInfo.ClickHandler = _clickEventHandler;
        panelInfo.HelpContext = 40696;
        panelInfo.PrevPage_Btn.HelpContext = 40697;
        panelInfo.NextPage_Btn.HelpContext = 40698;
        panelInfo.ScrollUp_Btn.HelpContext = 40699;
        panelInfo.ScrollDown_Btn.HelpContext = 40700;
        panelInfo.FirstPage_Btn.HelpContext = 40701;
        panelInfo.LastPage_Btn.HelpContext = 40702;
      }
    }
  }
}
