/*
 * Builds the View/Display soft-key panel for the TD code domain measurement. Six view keys are
 * created and configured, then grouped into one one-of-N selection bound to the "ViewSwitch" enum
 * parameter. The branch key for the selected view is then pointed at a settings panel, chosen by
 * the type of window the parent view container currently shows in that view. The constructor runs
 * configuration, grouping and the branch update in that order, because the update reads both the
 * keys and the bound parameter. OnViewSwitched repeats the branch update by queuing it through the
 * parent control with ControlsHelper.SafeBeginInvoke.
 */
namespace Agilent.SA.Measurements.TdCdp
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.Tdscdma;
    using Agilent.SA.Utils;

    #endregion Using Directives

    /// <summary>
    /// The CDP DisplayPanelInfo
    /// </summary>
    internal class CdpViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Comes from args[0]. It stays null when args is null or empty, or when args[0] is not a
        /// TdCdpViewContainer. UpdateKeyBranchContext reads it for the code domain, CDP, CDE and
        /// demod bits views.
        /// </summary>
        private TdCdpViewContainer _parentView;

        private IOneOfNSelectionSoftKeyInfo _error;
        private IOneOfNSelectionSoftKeyInfo _metrics;
        private IOneOfNSelectionBranchSoftKeyInfo _cdp;
        private IOneOfNSelectionBranchSoftKeyInfo _cde;
        private IOneOfNSelectionBranchSoftKeyInfo _codeDomain;
        private IOneOfNSelectionBranchSoftKeyInfo _demodBits;

        /// <summary>
        /// Read from the dictionary under "ViewSwitch". The selection group binds to it, and
        /// UpdateKeyBranchContext casts its Value to ViewSelect. The as cast leaves it null if the
        /// entry is not an IEnumParameter.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter _view;

        public CdpViewDisplayPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // Only the first argument is read. The as cast leaves _parentView null for any other
            // argument type.
            if (args != null && args.Length > 0 && (args[0] != null))
            {
                _parentView = args[0] as TdCdpViewContainer;
            }
            _view = dict.SafeGet("ViewSwitch") as Keysight.SA.Data.IEnumParameter;

            // The keys must exist before CreateSelections groups them and before
            // UpdateKeyBranchContext assigns their BranchContext.
            InitializePanelInfo();
            CreateSelections();
            UpdateKeyBranchContext();
        }

        private void InitializePanelInfo()
        {
            // Each field is still null here. It is passed only so that its declared type decides
            // which kind of key the factory returns.
            _error = SoftKeyInfoFactory.CreateInstance(_error);
            _demodBits = SoftKeyInfoFactory.CreateInstance(_demodBits);
            _codeDomain = SoftKeyInfoFactory.CreateInstance(_codeDomain);
            _cde = SoftKeyInfoFactory.CreateInstance(_cde);
            _cdp = SoftKeyInfoFactory.CreateInstance(_cdp);
            _metrics = SoftKeyInfoFactory.CreateInstance(_metrics);

            // ButtonData ties each key to its ViewSelect value in the one-of-N group. CDP and CDE
            // are OneOfN branch keys, so they both select a view and open a settings panel.
            _cde.ButtonData = ViewSelect.CDE;
            _cde.ButtonStyle = BranchStyle.OneOfN;
            _cde.Enabled = true;
            _cde.HelpContext = (int)HelpId.View_CDE;
            _cde.KeyState = SoftKeyStates.Up;
            _cde.LabelText1 = "CDE Graph";
            _cde.LabelText2 = "Metrics";
            _cde.Name = "_cde";
            _cde.Position = 2;
            _cde.UserEnabled = true;
            _cde.Visible = true;

            // An immediate-action key rather than a branch, and UpdateKeyBranchContext has no case
            // for ERROR, so it never gets a BranchContext.
            _error.ButtonData = ViewSelect.ERROR;
            _error.ButtonStyle = ImmediateActionStyle.ImmediateActionWithNChoice;
            _error.Enabled = true;
            _error.HelpContext = (int)HelpId.View_IqError;
            _error.KeyState = SoftKeyStates.Up;
            _error.LabelText1 = "I/Q Error";
            _error.SupplementalText = "(Quad View)";
            _error.Name = "_error";
            _error.Position = 3;
            _error.UserEnabled = true;
            _error.Visible = true;

            _cdp.ButtonData = ViewSelect.CDP;
            _cdp.ButtonStyle = BranchStyle.OneOfN;
            _cdp.Enabled = true;
            _cdp.HelpContext = (int)HelpId.View_CDP;
            _cdp.KeyState = SoftKeyStates.Up;
            _cdp.LabelText1 = "CDP Graph";
            _cdp.LabelText2 = "Metrics";
            _cdp.Name = "_cdp";
            _cdp.Position = 1;
            _cdp.UserEnabled = true;
            _cdp.Visible = true;

            // Code Domain and Demod Bits use the plain Branch style, unlike the OneOfN style used
            // for CDP and CDE.
            _codeDomain.ButtonData = ViewSelect.CODEDOMAIN;
            _codeDomain.ButtonStyle = BranchStyle.Branch;
            _codeDomain.Enabled = true;
            _codeDomain.HelpContext = (int)HelpId.View_CodeDomain;
            _codeDomain.KeyState = SoftKeyStates.Up;
            _codeDomain.LabelText1 = "Code Domain";
            _codeDomain.Name = "_codeDomain";
            _codeDomain.Position = 4;
            _codeDomain.UserEnabled = true;
            _codeDomain.Visible = true;

            _demodBits.ButtonData = ViewSelect.DEMODBITS;
            _demodBits.ButtonStyle = BranchStyle.Branch;
            _demodBits.Enabled = true;
            _demodBits.HelpContext = (int)HelpId.View_DemodBits;
            _demodBits.KeyState = SoftKeyStates.Up;
            _demodBits.LabelText1 = "Demod Bits";
            _demodBits.Name = "_demodBits";
            _demodBits.Position = 5;
            _demodBits.UserEnabled = true;
            _demodBits.Visible = true;

            // Also immediate-action, so, like I/Q Error, the branch update leaves it unchanged.
            _metrics.ButtonData = ViewSelect.METRICS;
            _metrics.ButtonStyle = ImmediateActionStyle.ImmediateActionWithOneChoice;
            _metrics.Enabled = true;
            _metrics.HelpContext = (int)HelpId.View_Metrics;
            _metrics.KeyState = SoftKeyStates.Up;
            _metrics.LabelText1 = "Result";
            _metrics.LabelText2 = "Metrics";
            _metrics.Name = "_metrics";
            _metrics.Position = 6;
            _metrics.UserEnabled = true;
            _metrics.Visible = true;

            // The Add order differs from both the Position values 1 to 6 set above and the order
            // of the selection group.
            Add(_cde);
            Add(_error);
            Add(_cdp);
            Add(_codeDomain);
            Add(_metrics);
            Add(_demodBits);

            HelpContext = (int)HelpId.View_Root;
        }

        private void CreateSelections()
        {
            // The keys are listed in Position order. Binding the group to _view links the selected
            // key to the parameter value through each key's ButtonData.
            OneOfNInfoList grp = new OneOfNInfoList(new IOneOfNSelectionInfo[]
            {
                _cdp,
                _cde,
                _error,
                _codeDomain,
                _demodBits,
                _metrics
            });

            grp.BindParameter = _view;
            OneOfNInfoListCollection.Add(grp);
        }

        /// <summary>
        /// Event handler for view changes. The update is queued through ParentControl rather than
        /// run directly on the caller's thread.
        /// </summary>
        public void OnViewSwitched(object sender, EventArgs e)
        {
            MethodInvoker mi = new MethodInvoker(UpdateKeyBranchContext);
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

        /// <summary>
        /// Only the key for the currently selected view gets a new BranchContext; the other keys
        /// keep their last one. ERROR, METRICS and any other value match no case and change
        /// nothing. For example, if the view is CDP and CdpView shows TdCdpResultMetrics5, _cdp
        /// branches to the summary settings panel; any other window sends it to
        /// CdpCdeViewSettingsPanelInfo.
        /// </summary>
        private void UpdateKeyBranchContext()
        {
            switch ((ViewSelect)(_view.Value))
            {
                case ViewSelect.CODEDOMAIN:

                    // A polar result window gets the I/Q polar settings panel. Its main help id
                    // comes first, followed by the six navigation help ids.
                    if (_parentView.CdQuadView.CurrentWindow is TdCdpPolarResultControl)
                    {
                        _codeDomain.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaIqPolarViewSettingsPanelInfo), (int)HelpId.TdscdmaIqPolarViewSettings, (int)HelpId.TdscdmaIqPolarViewSettings_Prev, (int)HelpId.TdscdmaIqPolarViewSettings_Next, (int)HelpId.TdscdmaIqPolarViewSettings_ScrollUp, (int)HelpId.TdscdmaIqPolarViewSettings_ScrollDown, (int)HelpId.TdscdmaIqPolarViewSettings_FirstPage, (int)HelpId.TdscdmaIqPolarViewSettings_LastPage);
                    }
                    else
                    {
                        _codeDomain.BranchContext = new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo));
                    }
                    break;

                case ViewSelect.CDP:

                    if (_parentView.CdpView.CurrentWindow is TdCdpResultMetrics5)
                    {
                       // The summary panel receives _parentView and an argument array of the six
                       // navigation help ids, with the root help id last. This order differs from
                       // the polar case above.
                       _cdp.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), _parentView, new object[] { (int)HelpId.TdscdmaResultsViewSettings_Prev, (int)HelpId.TdscdmaResultsViewSettings_Next, (int)HelpId.TdscdmaResultsViewSettings_ScrollUp, (int)HelpId.TdscdmaResultsViewSettings_ScrollDown, (int)HelpId.TdscdmaResultsViewSettings_FirstPage, (int)HelpId.TdscdmaResultsViewSettings_LastPage, (int)HelpId.TdscdmaResultsViewSettings });
                    }
                    else       
                    {
                        _cdp.BranchContext = new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo));
                    }
                    
                    break;

                case ViewSelect.CDE:

                    if (_parentView.CdeView.CurrentWindow is TdCdpResultMetrics5)
                    {
                        _cde.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), _parentView, new object[] { (int)HelpId.TdscdmaResultsViewSettings_Prev, (int)HelpId.TdscdmaResultsViewSettings_Next, (int)HelpId.TdscdmaResultsViewSettings_ScrollUp, (int)HelpId.TdscdmaResultsViewSettings_ScrollDown, (int)HelpId.TdscdmaResultsViewSettings_FirstPage, (int)HelpId.TdscdmaResultsViewSettings_LastPage, (int)HelpId.TdscdmaResultsViewSettings });
                    }
                    else
                    {
                        _cde.BranchContext = new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo));
                    }
                    break;

                case ViewSelect.DEMODBITS:

                    // The demod bits metrics window gets DemodBitsViewSettingsPanelInfo with only
                    // _parentView. That panel sets its own navigation help ids in its constructor.
                    if (_parentView.DemodBitsView.CurrentWindow is TdCdpResultMetrics3)
                    {
                        this._demodBits.BranchContext = new SoftPanelActivationInfo(typeof(DemodBitsViewSettingsPanelInfo), _parentView);
                    }
                    else
                    {
                        _demodBits.BranchContext = new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo));
                    }
                    break;
            }
        }
    }
}
