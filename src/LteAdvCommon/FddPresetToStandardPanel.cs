/*
 * Builds the FDD preset-to-standard soft panel as a set of immediate-action keys, one per system
 * bandwidth. Which keys exist depends on license checks made once at construction. Every key
 * shares one click handler. The handler writes the pressed key's ButtonData into the
 * ModeLTEPresetToStandardState parameter, so pressing a key records the chosen standard bandwidth.
 * All keys and the panel use help id 53023.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.LteAdv;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Keysight.SA.Data;
using KS = Keysight.SA;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// File containing information about an FDD Preset/Standard System softpanel.
    /// </summary>
    ///

    #region FDD Preset/Standard System panel

    internal class FddPresetToStandardPanel : SoftPanelInfo
    {
        /// <summary>
        /// There is one key per bandwidth. A key whose license check fails is never created and its
        /// field stays null.
        /// </summary>
        private IImmediateActionSoftKeyInfo _B1M4;
        private IImmediateActionSoftKeyInfo _B3M;
        private IImmediateActionSoftKeyInfo _B5M;
        private IImmediateActionSoftKeyInfo _B10M;
        private IImmediateActionSoftKeyInfo _B15M;
        private IImmediateActionSoftKeyInfo _B20M;
        private IImmediateActionSoftKeyInfo _B200K;

        public FddPresetToStandardPanel(IDataDictionary data) : this(data, null)
        {
        }

        public FddPresetToStandardPanel(IDataDictionary data, object[] args) : base(data, args)
        {
            InitializePanel();
        }

        /// <summary>
        /// Initialize SoftKeys.
        /// </summary>
        private void InitializePanel()
        {
            // A single handler serves every key. The keys differ only in their ButtonData, which
            // is the value the handler writes.
            EventHandler clickHandler = OnButtonClick;

            // The 1.4 MHz key is added without any license check.
            _B1M4 = SoftKeyInfoFactory.CreateInstance(_B1M4);
            _B1M4.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
            _B1M4.ButtonData = LteStandards.E_UTRA_1_4;
            _B1M4.SetMultilineLabels(Resources.LteAdvResources.B1M4);
            _B1M4.SupplementalText = Resources.LteAdvResources.B1M4_Sup;
            _B1M4.Click = clickHandler;
            _B1M4.HelpContext = 53023;
            Add(_B1M4);

            // Either the Measure or the Library enhanced license unlocks the 3 to 20 MHz keys. The
            // check runs only here, so a later license change does not alter a panel that is
            // already built.
            if (LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.Measure)
                || LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.Library)) ////If advanced license, display all BWs
            {
                _B3M = SoftKeyInfoFactory.CreateInstance(_B3M);
                _B3M.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
                _B3M.ButtonData = LteStandards.E_UTRA_3;
                _B3M.SetMultilineLabels(Resources.LteAdvResources.B3M);
                _B3M.SupplementalText = Resources.LteAdvResources.B3M_Sup;
                _B3M.Click = clickHandler;
                _B3M.HelpContext = 53023;
                Add(_B3M);

                _B5M = SoftKeyInfoFactory.CreateInstance(_B5M);
                _B5M.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
                _B5M.ButtonData = LteStandards.E_UTRA_5;
                _B5M.SetMultilineLabels(Resources.LteAdvResources.B5M);
                _B5M.SupplementalText = Resources.LteAdvResources.B5M_Sup;
                _B5M.Click = clickHandler;
                _B5M.HelpContext = 53023;
                Add(_B5M);

                _B10M = SoftKeyInfoFactory.CreateInstance(_B10M);
                _B10M.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
                _B10M.ButtonData = LteStandards.E_UTRA_10;
                _B10M.SetMultilineLabels(Resources.LteAdvResources.B10M);
                _B10M.SupplementalText = Resources.LteAdvResources.B10M_Sup;
                _B10M.Click = clickHandler;
                _B10M.HelpContext = 53023;
                Add(_B10M);

                _B15M = SoftKeyInfoFactory.CreateInstance(_B15M);
                _B15M.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
                _B15M.ButtonData = LteStandards.E_UTRA_15;
                _B15M.SetMultilineLabels(Resources.LteAdvResources.B15M);
                _B15M.SupplementalText = Resources.LteAdvResources.B15M_Sup;
                _B15M.Click = clickHandler;
                _B15M.HelpContext = 53023;
                Add(_B15M);

                _B20M = SoftKeyInfoFactory.CreateInstance(_B20M);
                _B20M.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
                _B20M.ButtonData = LteStandards.E_UTRA_20;
                _B20M.SetMultilineLabels(Resources.LteAdvResources.B20M);
                _B20M.SupplementalText = Resources.LteAdvResources.B20M_Sup;
                _B20M.Click = clickHandler;
                _B20M.HelpContext = 53023;
                Add(_B20M);
            }

            // The 200 kHz key depends only on the eMTC library license, separately from the check
            // above. So it can appear alongside just the 1.4 MHz key.
            if (LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.eMTCLibrary)) //If appropriate license, display additional behind BW = eMTC
            {
                _B200K = SoftKeyInfoFactory.CreateInstance(_B200K);
                _B200K.ButtonStyle = ImmediateActionStyle.NoLedNoRedDot;
                _B200K.ButtonData = LteStandards.E_UTRA_200K;
                _B200K.SetMultilineLabels(Resources.LteAdvResources.B200K);
                _B200K.SupplementalText = Resources.LteAdvResources.B200K_Sup;
                _B200K.Click = clickHandler;
                _B200K.HelpContext = 53023;
                Add(_B200K);
            }

            Name = "FddPresetToStdPanelInfo";
            Title = Resources.LteAdvResources.PresetToStdTitle;
            HelpContext = 53023;

        }

        /// <summary>
        /// Handle button clicks.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButtonClick(object sender, EventArgs e)
        {
            // The sender is the pressed button, whose ButtonData carries the LteStandards value
            // given to its key in InitializePanel.
            ImmediateActionButton button = sender as ImmediateActionButton;

            // The parameter is looked up on every click rather than cached. For example, pressing
            // the 5 MHz key sets it to E_UTRA_5.
            var modeLteStdState = _dataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");

            modeLteStdState.Value = button.ButtonData;
        }
    }

    #endregion FDD Preset/Standard System panel
}
