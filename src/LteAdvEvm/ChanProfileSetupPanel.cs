/*
 * Builds the shared soft-key panel for one component carrier's channel profile settings. The
 * constructor reads the selected carrier, looks up that carrier's own data dictionary and binds
 * the RB auto-detect parameter from it. Subclasses then call the Add…SoftKey helpers to place keys
 * tied to that dictionary. While events are connected, a change to auto-detect queues UpdatePanel,
 * and a change of carrier rebinds the dictionary and the auto-detect parameter before calling the
 * subclass hooks. On each activation the panel steps back to the previous one if the link type no
 * longer matches the one given at construction.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LteAdvEvm {
  internal abstract class ChanProfileSetupPanel : SoftPanelInfo {
    private readonly LteLinkType _linkType;
    /// <summary>
    /// Stays null until AddCopyAutoToManualSoftKey runs; UpdatePanel checks for null, so panels
    /// without that key still work.
    /// </summary>
    private IImmediateActionSoftKeyInfo _copyAutoToManButton;
    protected IBooleanParameter _rbAutoDetectEnabled;
    protected IEnumParameter _SelectedCC;
    /// <summary>
    /// Dictionary of the currently selected carrier. SelectedCC_ValueChanged replaces it, so
    /// subclass keys bound to the old dictionary must be rebound in UpdatePanelContextParams.
    /// </summary>
    protected IDataDictionary _dataDictionaryCC;

    /// <summary>
    /// The array order sets the two positions of the toggle built in AddNonAllocIncludeSoftKey.
    /// </summary>
    public static readonly Enum[] LteIncludeEnums = { LteInclude.Included, LteInclude.Excluded };

    public ChanProfileSetupPanel(IDataDictionary data, object[] args, LteLinkType linkType)
      : base(data, args) {
      // save link type so we can know if this set of config settings still apply after link dir is changed
      _linkType = linkType;

      _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
      // The carrier enum value is cast to int and used as an index into
      // LteAdvEvmNameStrings.LteAdvParamSet, which gives the name of the per-carrier dictionary.
      _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

      _rbAutoDetectEnabled = _dataDictionaryCC.SafeGet<Keysight.SA.Data.IBooleanParameter>("DemodLTERbAutoDetectEnabled");
      ActiveContext = OnActiveContext;
      // The title is built once from the carrier selected now; a later carrier change only calls
      // the UpdatePageTitle hook.
      Title = _SelectedCC.Value.ToString() + " " + LteResources.ChanProfile;
    }

    protected IRotarySoftKeyInfo AddAutoDetectSoftKey() {
      IRotarySoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = RotaryStyle.Toggle;
      softkey.AddElement(LteResources.Auto, LteResources.Man);
      // Binds the parameter object held at call time. SelectedCC_ValueChanged swaps the field, so
      // a subclass that wants this key to follow the carrier must rebind it in
      // UpdatePanelContextParams.
      softkey.SelectedBooleanParameter = _rbAutoDetectEnabled;
      softkey.HelpContext = 929131;
      softkey.LabelText1 = LteResources.Detection;
      Add(softkey);
      
      return softkey;
    }

    protected IRotarySoftKeyInfo AddAutoDetectPowerLevelSoftKey(int helpID, IBooleanParameter selectedBoolParam) {
      IRotarySoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = RotaryStyle.ToggleMultiLine;
      softkey.AddElement(LteResources.On, LteResources.Off);
      softkey.SelectedBooleanParameter = selectedBoolParam;
      softkey.HelpContext = helpID;
      softkey.LabelText1 = LteResources.AutoDetectLabel;
      softkey.LabelText2 = LteResources.PowerLevels;
      softkey.UserEnabled = true;
      Add(softkey);

      return softkey;
    }

    protected IRotarySoftKeyInfo AddNonAllocIncludeSoftKey(int helpID) {
      IRotarySoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = RotaryStyle.Toggle;
      softkey.AddElement(LteIncludeEnums);
      // The 'as' cast leaves the key with a null parameter if the entry is missing or is not an
      // enum parameter.
      softkey.SelectedEnumParameter = _dataDictionaryCC["NonAllocInclude"] as IEnumParameter;
      softkey.HelpContext = helpID;
      softkey.LabelText1 = LteResources.NonAllocation;
      Add(softkey);

      return softkey;
    }

    protected IBranchSoftKeyInfo AddCompositeIncludeSoftKey(int helpID, SoftPanelActivationInfo branchContext) {
      IBranchSoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Average;
      softkey.BranchContext = branchContext;
      softkey.HelpContext = helpID;
      softkey.LabelText1 = LteResources.Composite;
      softkey.LabelText2 = LteResources.Include;
      Add(softkey);

      return softkey;
    }

    protected IBranchSoftKeyInfo AddIncludeUsersSoftKey(int helpID, SoftPanelActivationInfo branchContext) {
      IBranchSoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
      softkey.BranchContext = branchContext;
      softkey.HelpContext = helpID;
      softkey.LabelText1 = LteResources.IncludeUsers;
      softkey.UserEnabled = true;
      Add(softkey);

      return softkey;
    }

    protected IImmediateActionSoftKeyInfo AddEditMappingSoftKey(int helpID) {
      IImmediateActionSoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = ImmediateActionStyle.Average;
      softkey.Click += OnEditMappingClick;
      softkey.HelpContext = helpID;
      softkey.LabelText1 = LteResources.EditUser;
      softkey.LabelText2 = LteResources.Mapping;
      Add(softkey);

      return softkey;
    }

    protected IImmediateActionSoftKeyInfo AddCopyAutoToManualSoftKey() {
      IImmediateActionSoftKeyInfo softkey = null;
      softkey = SoftKeyInfoFactory.CreateInstance(softkey);
      softkey.ButtonStyle = ImmediateActionStyle.Average;
      softkey.Click += OnCopyAutoToManualClick;
      softkey.HelpContext = 929241;
      softkey.LabelText1 = LteResources.CopyAutoToManual1;
      softkey.LabelText2 = LteResources.CopyAutoToManual2;
      softkey.UserEnabled = true;
      Add(softkey);
      // Kept so UpdatePanel can enable this key only while auto detection is on.
      _copyAutoToManButton = softkey;
      return softkey;
    }

    protected override void ConnectEvents() {
      base.ConnectEvents();
      // Attaches to whichever auto-detect parameter the field holds now; DisconnectEvents detaches
      // from the field's object at that later time.
      _rbAutoDetectEnabled.AfterValueChanged += OnAutoDetectParam_ValueChanged;

      _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
    }

    protected override void DisconnectEvents() {
      base.DisconnectEvents();
      _rbAutoDetectEnabled.AfterValueChanged -= OnAutoDetectParam_ValueChanged;

      _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
    }

    /// <summary>
    /// When returning from a child panel (IsPrevious) and the current view is an ILteEditor, focus
    /// and the side panel go back to that editor. In every case, the link type check then either
    /// leaves the panel or refreshes it.
    /// </summary>
    protected virtual void OnActiveContext(object sender, EventArgs e) {
      if (((ActiveContextEventArgs)e).IsPrevious) {
        // The first constructor argument must be the LteAdvEvmViewContainer; any other type makes
        // this cast throw.
        var viewContainer = (LteAdvEvmViewContainer)((object[])ConstructorArgs)[0];
        if (viewContainer.CurrentView is ILteEditor) {
          ((ILteEditor)viewContainer.CurrentView).SetInitialFocus();
          viewContainer.ShowEditorSidePanel();
        }
      }
      // If the link direction has changed since construction, these settings no longer apply, so
      // the panel goes back instead of refreshing.
      if ((LteLinkType)_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value != _linkType) {
        Previous();
      } else {
        UpdatePanel();
      }
    }

    private void OnEditMappingClick(object sender, EventArgs e) {
      var viewContainer = (LteAdvEvmViewContainer)((object[])ConstructorArgs)[0];
      viewContainer.ShowRbEditor();
    }

    private void OnCopyAutoToManualClick(object sender, EventArgs e) {
      var copyAutoToManual = _dataDictionaryCC.SafeGet<ImmediateAction>("CopyAutoToManual");
      // Calls the carrier's CopyAutoToManual action callback with the carrier index as its only
      // argument.
      copyAutoToManual.CallbackDelegate.DynamicInvoke((int)_SelectedCC.Value);
    }

    protected void OnAutoDetectParam_ValueChanged(object sender, EventArgs e) {
      // Queues UpdatePanel through SoftPanel.SafeBeginInvoke instead of running it inside the
      // parameter event.
      SoftPanel.SafeBeginInvoke(UpdatePanel);
    }

    protected virtual void UpdatePanel() {
      if (_copyAutoToManButton != null) {
        _copyAutoToManButton.Enabled = _rbAutoDetectEnabled.Value;
      }
    }

    /// <summary>
    /// Rebinds to the new carrier's dictionary and its RB auto-detect parameter, then lets the
    /// subclass rebind its keys in UpdatePanelContextParams.
    /// </summary>
    private void SelectedCC_ValueChanged(object sender, EventArgs e) {
      IEnumParameter selCC = (Keysight.SA.Data.IEnumParameter)sender;
      int selectedCC = (int)selCC.Value;
      _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[selectedCC]);
      // Detach from the old carrier's parameter before replacing it. Otherwise that carrier's
      // changes would still refresh this panel and handlers would pile up on each switch.
      _rbAutoDetectEnabled.AfterValueChanged -= OnAutoDetectParam_ValueChanged;
      _rbAutoDetectEnabled = _dataDictionaryCC.SafeGet<Keysight.SA.Data.IBooleanParameter>("DemodLTERbAutoDetectEnabled");
      _rbAutoDetectEnabled.AfterValueChanged += OnAutoDetectParam_ValueChanged;
      UpdatePanelContextParams();
      // Receives the page currently shown; the base version does nothing.
      UpdatePageTitle(CurrentPage);
    }

    protected virtual void UpdatePageTitle(int pageNumber) { }

    protected virtual void UpdatePanelContextParams(){}
  }
}
