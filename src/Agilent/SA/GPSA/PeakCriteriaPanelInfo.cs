/*
 * Builds the peak criteria menu with two branch keys: one opens PkSrchCriteriaPanelInfo and the
 * other opens NextPkCriteriaPanelInfo. Both receive the PeakSearchGroup taken from the first
 * constructor argument. While the panel is connected, the search-criteria key's readback follows
 * the PeakSearchCriteria parameter. The readback text is then pushed to the on-screen button
 * through SafeBeginInvoke on that control.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Peak criteria softpanel.
    /// </summary>
    public class PeakCriteriaPanelInfo : SoftPanelInfo
		{
        IBranchSoftKeyInfo _nextPkCriteriaBranchBtn;
        IOneOfNBranchSoftKeyInfo _pkSrchCriteriaBranchBtn;

        PeakSearchGroup _peakSearchParam;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args">parameter group</param>
        public PeakCriteriaPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // ExtractArgs must run first, because the branch contexts built in InitializeComponent
            // capture _peakSearchParam.
            ExtractArgs();
            InitializeComponent();
        }

        void ExtractArgs()
        {
            // parameter group
            if (ConstructorArgs != null && ConstructorArgs.Length > 0)
            {
                // Stays null when there are no arguments or the first one is not a
                // PeakSearchGroup; ConnectEvents then subscribes to nothing.
                _peakSearchParam = ConstructorArgs[0] as PeakSearchGroup;
            }
        }

        private void InitializeComponent()
        {
            // This panel
            this.Name = "peakcritpanel";
            this.Title = SoftpanelResources.PeakCriteriaTitle;
            this.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Trace_Analysis_Peak_Search_CriteriaHelp;

            _pkSrchCriteriaBranchBtn = SoftKeyInfoFactory.CreateInstance<Agilent.SA.Application.IOneOfNBranchSoftKeyInfo>(_pkSrchCriteriaBranchBtn);
            _pkSrchCriteriaBranchBtn.Name = "pksrchcritkey";
            _pkSrchCriteriaBranchBtn.ButtonStyle = OneOfNBranchStyle.Indent;
            _pkSrchCriteriaBranchBtn.SetMultilineLabels(SoftpanelResources.PeakSearchCriteria);
            _pkSrchCriteriaBranchBtn.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Trace_Analysis_Peak_Search_CriteriaHelp; // Peak Serach Criteria

            _pkSrchCriteriaBranchBtn.BranchContext =
                new SoftPanelActivationInfo(typeof(PkSrchCriteriaPanelInfo), _peakSearchParam);
            this.Add(_pkSrchCriteriaBranchBtn);

            _nextPkCriteriaBranchBtn = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_nextPkCriteriaBranchBtn);
            _nextPkCriteriaBranchBtn.Name = "nextpkcritkey";
            _nextPkCriteriaBranchBtn.ButtonStyle = BranchStyle.Indent;
            _nextPkCriteriaBranchBtn.SetMultilineLabels(SoftpanelResources.NextPeakCriteria);
            _nextPkCriteriaBranchBtn.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Trace_Analysis_Next_PeakHelp; // Next Peak Criteria

            _nextPkCriteriaBranchBtn.BranchContext =
                new SoftPanelActivationInfo(typeof(NextPkCriteriaPanelInfo), _peakSearchParam);
            this.Add(_nextPkCriteriaBranchBtn);

        }
        #region connect and disconnect events
        /// <summary>
        /// Connects the events
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class is connected before this panel's own subscription.
            base.ConnectEvents();
            // param changes from GUI
            if (_peakSearchParam != null)
            {
                _peakSearchParam.PeakSearchCriteria.AfterValueChanged += UpdatePkSrchCriteriaReadback;
                // Fills the readback at once instead of waiting for the next change.
                UpdatePkSrchCriteriaReadback(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Disconnects the events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // param changes from GUI
            if (_peakSearchParam != null)
            {
                _peakSearchParam.PeakSearchCriteria.AfterValueChanged -= UpdatePkSrchCriteriaReadback;
            }
        }
        private void UpdatePkSrchCriteriaReadback(object sender, EventArgs args)
        {
            // Only Amplitude and Next set text; any other value leaves the previous readback
            // unchanged.
            if (_peakSearchParam.PeakSearchCriteria.Value == PeakCriteriaType.Amplitude)
                _pkSrchCriteriaBranchBtn.Readback1 = SoftpanelResources.HighestPeak;
            else if (_peakSearchParam.PeakSearchCriteria.Value == PeakCriteriaType.Next)
                _pkSrchCriteriaBranchBtn.Readback1 = SoftpanelResources.SameAsNextPk;

            // Without a created button, only the info object's readback is updated.
            if (_pkSrchCriteriaBranchBtn.SoftKey != null)
            {
                // Runs the button update through the control's invoke, since the change event may
                // arrive off the UI thread.
                Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke((Control)_pkSrchCriteriaBranchBtn.SoftKey,
                                      (MethodInvoker)delegate
                                      {
                                          // Updates only OneOfNBranchButton instances; any other
                                          // button type is skipped.
                                          OneOfNBranchButton one = _pkSrchCriteriaBranchBtn.SoftKey as OneOfNBranchButton;
                                          if (one != null)
                                          {
                                              // Reads Readback1 when the delegate runs, so the
                                              // latest readback text is shown.
                                              one.Readback1 = _pkSrchCriteriaBranchBtn.Readback1;
                                          }
                                      });
            }
        }
        #endregion

    }
}
