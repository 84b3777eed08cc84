/*
 * Shows three tab-style branch keys for Release 8, 9 and 10 downlink parameters. They open
 * ScaleFactorsPanel, PrsPanel and CsiRsPanel, each given the view container, the demod object and
 * a property name. The keys form a one-of-N list bound to a private int parameter, which is kept
 * in step with the DlCtlEditor's ReleaseTabIndex in both directions. Editor changes are copied in
 * by the PropertyChanged handler, and selections on the panel are written back to the editor,
 * which then restores its focus. Each side writes only when the values differ, so the two handlers
 * do not call each other endlessly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.SA;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Utils;
using Agilent.TMFramework;

using LibLTE = Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
  internal class ReleaseTabPanel : EditMappingBase
  {
    private IOneOfNSelectionBranchSoftKeyInfo _release8Tab;
    private IOneOfNSelectionBranchSoftKeyInfo _release9Tab;
    private IOneOfNSelectionBranchSoftKeyInfo _release10Tab;

    /// <summary>
    /// Local state not taken from the data dictionary; it exists only to drive the one-of-N tab
    /// binding.
    /// </summary>
    private IIntParameter _releaseTabIndex;

    public ReleaseTabPanel(IDataDictionary data, object[] args)
      : base(data, args)
    {
      LteAdvEvmViewContainer viewContainer = (LteAdvEvmViewContainer)args[0];
      LibLTE._DemodLTE demodLTE = (LibLTE._DemodLTE)args[1];

      _releaseTabIndex = new IntParameter();
      // Subscribed once in the constructor and never removed, unlike the editor handler, which
      // follows ConnectEvents and DisconnectEvents.
      _releaseTabIndex.AfterValueChanged += OnTabIndexValueChanged;

      _release8Tab = SoftKeyInfoFactory.CreateInstance(_release8Tab);
      _release8Tab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Average;
      // ButtonData 0, 1 and 2 match each key's position in the one-of-N list built below.
      _release8Tab.ButtonData = 0;
      _release8Tab.HelpContext = 0;
      _release8Tab.LabelText1 = LteResources.Release8;
      _release8Tab.LabelText2 = LteResources.Parameters;
      _release8Tab.BranchContext = new SoftPanelActivationInfo(typeof(ScaleFactorsPanel), new object[] { viewContainer, demodLTE, "PSCHScaleFactor" });
      Add(_release8Tab);

      _release9Tab = SoftKeyInfoFactory.CreateInstance(_release9Tab);
      _release9Tab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Average;
      _release9Tab.ButtonData = 1;
      _release9Tab.HelpContext = 0;
      _release9Tab.LabelText1 = LteResources.Release9;
      _release9Tab.LabelText2 = LteResources.Parameters;
      _release9Tab.BranchContext = new SoftPanelActivationInfo(typeof(PrsPanel), new object[] { viewContainer, demodLTE, "PRSActive" });
      Add(_release9Tab);

      _release10Tab = SoftKeyInfoFactory.CreateInstance(_release10Tab);
      _release10Tab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Average;
      _release10Tab.ButtonData = 2;
      _release10Tab.HelpContext = 0;
      _release10Tab.LabelText1 = LteResources.Release10;
      _release10Tab.LabelText2 = LteResources.Parameters;
      _release10Tab.BranchContext = new SoftPanelActivationInfo(typeof(CsiRsPanel), new object[] { viewContainer, demodLTE, "CSIRSActive" });
      Add(_release10Tab);

      // Create OneOfNInfoList
      Agilent.SA.Application.OneOfNInfoList releaseCtlTabs = new Agilent.SA.Application.OneOfNInfoList();
      releaseCtlTabs.AddRange(new ISoftKeyInfo[] { _release8Tab, _release9Tab, _release10Tab });
      // Selecting any of the three keys updates _releaseTabIndex through this binding, which
      // raises OnTabIndexValueChanged.
      releaseCtlTabs.BindParameter = _releaseTabIndex;

      OneOfNInfoListCollection.Add(releaseCtlTabs);

      this.HelpContext = 0;
      Title = LteResources.DownlinkControl;
    }

    protected override void ConnectEvents()
    {
      base.ConnectEvents();
      this.MeasViewContainer.DlEdit.PropertyChanged += OnDlEditPropertyChanged;
      // A synthesized ReleaseTabIndex event copies the editor's current tab into the panel at
      // once, without waiting for the editor to change.
      OnDlEditPropertyChanged(this.MeasViewContainer.DlEdit, new PropertyChangedEventArgs("ReleaseTabIndex"));
    }

    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();
      if (this.MeasViewContainer != null && this.MeasViewContainer.DlEdit != null)
      {
        this.MeasViewContainer.DlEdit.PropertyChanged -= OnDlEditPropertyChanged;
      }
    }

    protected override string[] ShadowProperties
    {
      get
      {
        // Returns null: this panel has no shadowed properties of its own.
        return null;
      }
    }

    private void OnDlEditPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      DlCtlEditor dlEdit = sender as DlCtlEditor;
      if (e.PropertyName == "ReleaseTabIndex")
      {
        // Writing only on a difference prevents OnTabIndexValueChanged from pushing the same value
        // straight back to the editor.
        if (_releaseTabIndex.Value != dlEdit.ReleaseTabIndex)
        {
          _releaseTabIndex.Value = dlEdit.ReleaseTabIndex;
        }
      }
    }

    private void OnTabIndexValueChanged(object sender, EventArgs e)
    {
      DlCtlEditor dlEdit = this.MeasViewContainer.DlEdit;
      if (dlEdit.ReleaseTabIndex != _releaseTabIndex.Value)
      {
        dlEdit.ReleaseTabIndex = _releaseTabIndex.Value;
        // After the editor switches tabs, RestoreFocus is called so focus goes back to the editor.
        dlEdit.RestoreFocus();
      }
    }
  }
}
