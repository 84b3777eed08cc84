/*
 * Builds a one-of-three soft-key panel that selects the trigger holdoff type and binds that choice
 * to the "Trigger Holdoff Type" enum parameter. The constructor creates and labels the Normal,
 * Below and Above keys, groups them into one list bound to the parameter, and then runs an
 * optional reset handler passed as the first constructor argument. Choosing any key returns to the
 * previous panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Tm.Framework.MeasApplication;
using Agilent.SA.Vsa.ObjectModel.GeneratedAutomationInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
  public class HoldoffTypePanelInfo : SoftPanelInfo
  {
    protected IOneOfNSelectionSoftKeyInfo _normal;
    protected IOneOfNSelectionSoftKeyInfo _below;
    protected IOneOfNSelectionSoftKeyInfo _above;

    public HoldoffTypePanelInfo(IDataDictionary dic)
      : this(dic, null)
    {
    }

    public HoldoffTypePanelInfo(IDataDictionary dic, object[] constructorArgs)
      : base(dic, constructorArgs)
    {
      InitializePanel();
      // InitializePanel must run first so the three fields are no longer null when the list is
      // built and bound to the enum parameter.
      OneOfNInfoList holdoffInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _normal, _below, _above });
      holdoffInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");
      OneOfNInfoListCollection.Add(holdoffInfoList);

      // Only an EventHandler in the first slot is called, with this panel as the sender. Any other
      // value there is ignored.
      if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
      {
        EventHandler resetContext = constructorArgs[0] as EventHandler;
        if (resetContext != null)
        {
          resetContext(this, EventArgs.Empty);
        }
      }
    }

    public virtual void BindHelpContext(int[] ids)
    {
      // Acts only when at least two ids are given, and then applies only the first id to all three
      // keys and the panel. A single-entry array leaves the default help context unchanged.
      if(ids!=null && ids.Length>1)
      {
        this._normal.HelpContext=ids[0];
        this._below.HelpContext=ids[0];
        this._above.HelpContext=ids[0];
        this.HelpContext=ids[0];
      }
    }

    /// <summary>
    /// Because this method is virtual and called from the constructor, an override runs before the
    /// keys are bound to the parameter.
    /// </summary>
    protected virtual void InitializePanel()
    {
      _normal = SoftKeyInfoFactory.CreateInstance(_normal);
      _below = SoftKeyInfoFactory.CreateInstance(_below);
      _above = SoftKeyInfoFactory.CreateInstance(_above);

      // Each key's ButtonData holds the holdoff type that key stands for.
      _normal.ButtonData = TriggerHoldoffType.Normal;
      _normal.BranchContext = SoftPanelInfo.ReturnToPrevious;
      _normal.HelpContext = 29990;
      _normal.SetMultilineLabels(SoftpanelResources.Normal);
      _normal.Name = "_normal";
      this.Add(_normal);
      _below.ButtonData = TriggerHoldoffType.PeakBelow;
      _below.BranchContext = SoftPanelInfo.ReturnToPrevious;
      _below.HelpContext = 29990;
      _below.SetMultilineLabels(SoftpanelResources.TriggerHoldOffBelow);
      _below.Name = "_below";
      this.Add(_below);
      _above.ButtonData = TriggerHoldoffType.PeakAbove;
      _above.BranchContext = SoftPanelInfo.ReturnToPrevious;
      _above.HelpContext = 29990;
      _above.SetMultilineLabels(SoftpanelResources.TriggerHoldOffAbove);
      _above.Name = "_above";
      this.Add(_above);
      HelpContext = 29990;
      this.Title = SoftpanelResources.TriggerHoldOffTypeTitle;
      this.Name = "TriggerHoldOffType";
    }

    public IOneOfNSelectionSoftKeyInfo NormalKeyInfo
    {
      get
      {
        return _normal;
      }
    }

    /// <summary>
    /// Returns the Below key.
    /// </summary>
    public IOneOfNSelectionSoftKeyInfo AverageKeyInfo
    {
      get
      {
        return _below;
      }
    }

    /// <summary>
    /// Returns the Above key.
    /// </summary>
    public IOneOfNSelectionSoftKeyInfo PeakKeyInfo
    {
      get
      {
        return _above;
      }
    }
  }
}
