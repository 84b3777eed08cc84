/*
 * Builds the TDD preset-to-standard soft panel with three keys: a system-bandwidth menu bound
 * directly to ModeLTEPresetToStandardState, a UL/DL allocation branch, and a DwPTS/GP/UpPTS length
 * branch. The two branches open their own configuration panels. After the keys exist, handlers are
 * registered on the three related parameters. When a parameter changes, its handler hands it back
 * to the matching key, keeping the panel in step with changes made elsewhere.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Keysight.SA.Data;
using KS = Keysight.SA;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    #region TDD Preset/Standard System panel

    /// <summary>
    /// File containing information about a TDD Preset/Standard System softpanel.
    /// </summary>
    internal class TddPresetToStandardPanel : SoftPanelInfo
    {
        /// <summary>
        /// These fields are read by the change handlers, so they must be set before any handler can
        /// run.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo _bwKey;
        private IOneOfNBranchSoftKeyInfo _ulDlConfigKey;
        private IOneOfNBranchSoftKeyInfo _dwGpConfigKey;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public TddPresetToStandardPanel(IDataDictionary data) : base(data)
        {
            // InitializePanel must come before BindData, because the handlers that BindData
            // registers write to the key fields that InitializePanel creates.
            InitializePanel();
            BindData();
        }

        /// <summary>
        /// Initialize SoftKeys.
        /// </summary>
        private void InitializePanel()
        {
            // Unlike the FDD panel's click handler, this menu writes straight to
            // ModeLTEPresetToStandardState through its Param binding. It offers six bandwidths
            // with no license gating and no 200 kHz choice.
            _bwKey = SoftKeyInfoFactory.CreateInstance(_bwKey);
            _bwKey.ButtonStyle = OneOfNBranchStyle.TearOff; 
            _bwKey.SetMultilineLabels(Resources.LteAdvResources.SysBandwidth);
            _bwKey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { _bwKey });
            _bwKey.Add(LteStandards.E_UTRA_1_4, Resources.LteAdvResources.B1M4, Resources.LteAdvResources.B1M4_Sup, Resources.LteAdvResources.B1M4_Readback);
            _bwKey.Add(LteStandards.E_UTRA_3, Resources.LteAdvResources.B3M, Resources.LteAdvResources.B3M_Sup, Resources.LteAdvResources.B3M_Readback);
            _bwKey.Add(LteStandards.E_UTRA_5, Resources.LteAdvResources.B5M, Resources.LteAdvResources.B5M_Sup, Resources.LteAdvResources.B5M_Readback);
            _bwKey.Add(LteStandards.E_UTRA_10, Resources.LteAdvResources.B10M, Resources.LteAdvResources.B10M_Sup, Resources.LteAdvResources.B10M_Readback);
            _bwKey.Add(LteStandards.E_UTRA_15, Resources.LteAdvResources.B15M, Resources.LteAdvResources.B15M_Sup, Resources.LteAdvResources.B15M_Readback);
            _bwKey.Add(LteStandards.E_UTRA_20, Resources.LteAdvResources.B20M, Resources.LteAdvResources.B20M_Sup, Resources.LteAdvResources.B20M_Readback);
            _bwKey.HelpContext = 53023;
            _bwKey.Param = _dataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
            Add(_bwKey);

            // This key opens a separate panel type instead of listing choices itself. Its selected
            // parameter is assigned only in OnStdUlDlConfigChanged.
            _ulDlConfigKey = SoftKeyInfoFactory.CreateInstance(_ulDlConfigKey);
            _ulDlConfigKey.ButtonStyle = OneOfNBranchStyle.TearOff;
            _ulDlConfigKey.SetMultilineLabels(Resources.LteAdvResources.UlDlAlloc);
            _ulDlConfigKey.BranchContext = new SoftPanelActivationInfo(typeof(UlDlConfigPresetToStandardPanel));
            _ulDlConfigKey.HelpContext = 53024;
            Add(_ulDlConfigKey);

            // Like the UL/DL key, this key opens its own panel, but it uses the default style
            // rather than tear-off. Its selected parameter is assigned only in
            // OnStdDwGpConfigChanged.
            _dwGpConfigKey = SoftKeyInfoFactory.CreateInstance(_dwGpConfigKey);
            _dwGpConfigKey.ButtonStyle = OneOfNBranchStyle.Default;
            _dwGpConfigKey.SetMultilineLabels(Resources.LteAdvResources.DwGpUpLen);
            _dwGpConfigKey.BranchContext = new SoftPanelActivationInfo(typeof(DwGpUpLenConfigPresetToStandardPanel));
            _dwGpConfigKey.HelpContext = 53025;
            Add(_dwGpConfigKey);

            Name = "PresetToStandardPanelInfo";
            Title = Resources.LteAdvResources.PresetToStdTitle;
            HelpContext = 53022;
        }

        /// <summary>
        /// Bind to data parameters to keep GUI in sync with remote commands.
        /// </summary>
        private void BindData()
        {
            var modeLteStdState = _dataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
            // Each parameter is optional. A missing one gets no handler, and the matching key is
            // then never updated from it.
            if (modeLteStdState != null)
            {
                AddEventInfo(modeLteStdState, OnStdSystemBwChanged, EventInfoCategory.AfterValueChanged);
            }

            var pstUdDlConfig = _dataDictionary.SafeGet<IEnumParameter>("PresetToUlDlConfig");
            if (pstUdDlConfig != null)
            {
                AddEventInfo(pstUdDlConfig, OnStdUlDlConfigChanged, EventInfoCategory.AfterValueChanged);
            }

            var pstDwUpConfig = _dataDictionary.SafeGet<IEnumParameter>("PresetToDwGPUpLenConfig");
            if (pstDwUpConfig != null)
            {
                AddEventInfo(pstDwUpConfig, OnStdDwGpConfigChanged, EventInfoCategory.AfterValueChanged);
            }
        }

        /// <summary>
        /// Monitors changes to remote command parameter and update the GUI accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStdSystemBwChanged(object sender, System.EventArgs e)
        {
            var paramSender = sender as IEnumParameter;

            // Senders that are not enum parameters are ignored and leave the key unchanged.
            if (paramSender == null)
            {
                return;
            }

            // Reassigning the changed parameter to the key lets it reflect the new value,
            // including values set by remote commands.
            _bwKey.Param = paramSender;
        }

        /// <summary>
        /// Monitors changes to remote command parameter and update the GUI accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStdUlDlConfigChanged(object sender, System.EventArgs e)
        {
            var paramSender = sender as IEnumParameter;

            if (paramSender == null)
            {
                return;
            }

            // The changed parameter becomes the branch key's selected parameter, so the key
            // reflects the UL/DL configuration chosen elsewhere.
            _ulDlConfigKey.SelectedEnumParameter = paramSender;
        }

        /// <summary>
        /// Monitors changes to remote command parameter and update the GUI accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStdDwGpConfigChanged(object sender, System.EventArgs e)
        {
            var paramSender = sender as IEnumParameter;

            if (paramSender == null)
            {
                return;
            }

            // This handler does the same for the DwPTS/GP/UpPTS length key as the UL/DL handler
            // does for its key.
            _dwGpConfigKey.SelectedEnumParameter = paramSender;
        }
    }

    #endregion TDD Preset/Standard System panel
}
