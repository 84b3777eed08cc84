/*
 * Builds the resource-block detection panel: an Auto/Man detection key, a detect-mode menu, and
 * on/off keys for power-level auto detection and per-antenna EPRE. For TDD only, it adds
 * multi-frame analysis and show-mapping controls. Which parameters are bound and which keys start
 * enabled depend on the link direction and the detection settings in Description. While events are
 * connected, detect-mode changes toggle the TDD controls, and DoApplyProperties re-applies the
 * rotary keys after the base pass.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;
    /// <summary>
    ///  Detection panel for resource block detection type
    /// </summary>
    internal class RbPanel : EditMappingBase
    {
        private IBooleanParameter _rbAutoParam;
        private IEnumParameter _autoDetectModeParam;
        private IBooleanParameter _autoDetectPowerLevelParam;
        private IBooleanParameter _usePerAntennaEpre;
        /// <summary>
        /// This and _showMapping are created only when a container exists and the duplex mode is
        /// TDD; otherwise both stay null.
        /// </summary>
        private IBooleanParameter _multiFrameAnalysis;
        private IEnumParameter _showMapping;

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { "RbAutoDetect", "RbAutoDetectMode", "AutoDetectPowerLevels", "AutoDetectULPowerLevels", "TwoFrameAnalysis", "ShowFrameIndex", "UsePerAntennaEPRE" };
            }
        }

        public RbPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Bound to RbAutoDetect and shown through the Auto/Man rotary built by
            // AddDetectionSoftKey.
            this._rbAutoParam = CreateParameter<BooleanParameter>("RbAutoDetect", LteResources.RbAutoDetect);

            AddDetectionSoftKey(_rbAutoParam, (int)LteHelpTopics.RbAutoDetectModeLabelButton);

            _autoDetectModeParam = CreateEnumParameter("RbAutoDetectMode", LteResources.RbAutoDetectModeLabel, typeof(LteDLAutoDetectMode));

            int[] _rbAutodetectHelpIDs = new int[] { (int)LteHelpTopics.PowerBasedRbAutoDetectMode, (int)LteHelpTopics.DecodedPdcchRbAutoDetectMode };
            string[] _rbAutodetectDisplayValues = new string[] { LteResources.PowerBased, LteResources.DecodedPdcchLabel };
            // The display and translation lists differ only in the second entry, where the display
            // label is DecodedPdcchLabel.
            string[] _rbAutodetectTranslationValues = new string[] { LteResources.PowerBased, LteResources.DecodedPdcch };

            IOneOfNMenuSoftKeyInfo RbAutoDetectSoftKey = AddOneOfNMenuSoftKey(LteResources.RbAutoDetectModeLabel, _autoDetectModeParam, (int)LteHelpTopics.RbAutoDetectModeLabelButton,
                                            _rbAutodetectDisplayValues, null, _rbAutodetectTranslationValues, _rbAutodetectHelpIDs);


            RbAutoDetectSoftKey.MenuTitle = LteResources.DetectMode;
            RbAutoDetectSoftKey.UserEnabled = true;
            // The detect-mode menu is user-enabled but starts enabled only for uplink.
            RbAutoDetectSoftKey.Enabled = (this.Description.Direction == LteLinkType.Uplink);
            int autoDetectPowerLevelHelpContext = 0;

            
            // Uplink binds AutoDetectPowerLevels and picks its help by whether auto detection runs
            // in DecodedPdcch mode. Downlink binds AutoDetectULPowerLevels with the EPRE help
            // topic. Both names appear in ShadowProperties, but only the one for the current
            // direction gets a parameter.
            if (this.Description.Direction == LteLinkType.Uplink)
            {
                _autoDetectPowerLevelParam = CreateParameter<BooleanParameter>("AutoDetectPowerLevels", LteResources.AutoDetectPowerLevelsLabel);
                autoDetectPowerLevelHelpContext = (this.Description.RbAutoDetect && this.Description.RbAutoDetectMode == LteRbAutoDetectMode.DecodedPdcch) ? (int)LteHelpTopics.PowerAutoDetectingForDecodedPdcch : (int)LteHelpTopics.PowerAutoDetectingForRbPowerBased;
            }
            else
            {
                _autoDetectPowerLevelParam = CreateParameter<BooleanParameter>("AutoDetectULPowerLevels", LteResources.AutoDetectPowerLevelsLabel);
                autoDetectPowerLevelHelpContext = (int)LteHelpTopics.PowerAutoDetectingForEpre;
            }

            IRotarySoftKeyInfo useAutoDetectPowerLevels = AddOnOffSoftKey(LteResources.AutoDetectPowerLevelsLabel, _autoDetectPowerLevelParam, autoDetectPowerLevelHelpContext);
            useAutoDetectPowerLevels.UserEnabled = true;
            // The power-level key starts enabled only when Description.RbAutoDetect is true.
            if (this.Description.RbAutoDetect)
            {
                useAutoDetectPowerLevels.Enabled = true;
            }
            else
            {
                useAutoDetectPowerLevels.Enabled = false;
            }

            // As a verbatim string, this holds a literal backslash followed by n, not a newline
            // character. The same text serves as both the parameter label and the soft key label.
            string usePerAntennaEPRESoftKeyLable = LteResources.UsePer + @"\n" + LteResources.AntennaEpre;
            _usePerAntennaEpre = CreateParameter<BooleanParameter>("UsePerAntennaEPRE", usePerAntennaEPRESoftKeyLable);
            IRotarySoftKeyInfo usePerAntennEPRESoftKey = AddOnOffSoftKey(usePerAntennaEPRESoftKeyLable, _usePerAntennaEpre, (int)LteHelpTopics.UsePerAntennaEPRE);
            usePerAntennEPRESoftKey.UserEnabled = true;
            // Like the detect-mode menu, this key starts enabled only for uplink.
            usePerAntennEPRESoftKey.Enabled = this.Description.Direction == LteLinkType.Uplink ? true : false;

            // Without a container, or in FDD, neither frame control is created.
            if (this.MeasViewContainer != null && this.MeasViewContainer.DuplexMode == LteDuplexMode.Tdd)
            {
                _multiFrameAnalysis = CreateParameter<BooleanParameter>("TwoFrameAnalysis", LteResources.MultiFrameAnalysis1);
                AddMultiFrameAnalysisSoftKey(_multiFrameAnalysis, (int)LteHelpTopics.MultiFrameAnalysis);

                int[] showMappingHelpIDs = new int[] { (int)LteHelpTopics.ShowMappingFrame0, (int)LteHelpTopics.ShowMappingFrame1 };
                string[] showMappingDisplayValues = new string[] { LteResources.Frame0, LteResources.Frame1 };
                string[] showMappingTranslationValues = new string[] { LteResources.Frame0, LteResources.Frame1 };

                _showMapping = CreateEnumParameter("ShowFrameIndex", LteResources.ShowMapping, typeof(LteFrameNum));

                AddOneOfNMenuSoftKey(LteResources.ShowMapping, _showMapping, (int)LteHelpTopics.ShowMapping,
                                                showMappingDisplayValues, null, showMappingTranslationValues, showMappingHelpIDs);

                // If AutoDetect, MultiFrameAnalysis, and ShowMapping are set to be disabled, set the appropriate parameters in the measurement to disable them.
                if ((LteDLAutoDetectMode)_autoDetectModeParam.Value == LteDLAutoDetectMode.DecodedPdcch)
                {
                    // The starting state matches OnAutoDetectModeParam_ValueChanged: DecodedPdcch
                    // mode disables both frame controls; otherwise they are left as created.
                    _multiFrameAnalysis.Enabled = false;
                    _showMapping.Enabled = false;
                }
            }

            // Uplink and downlink get separate help topics; the title is shared.
            this.HelpContext = this.Description.Direction == LteLinkType.Uplink ? (int)LteHelpTopics.RbAutoDetectUl : (int)LteHelpTopics.RbAutoDetect;
            this.Title = LteResources.AutoDetect;
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            if (IsReturning)
            {
                this.MeasViewContainer.SetFocus(Context, _rbAutoParam.Key);
            }
        }

        protected override void DoApplyProperties()
        {
            base.DoApplyProperties();

            // After the base pass, only rotary soft keys get ApplyProperties again; other key
            // types are left to the base.
            foreach (ISoftKeyInfo softKeyInfo in _softKeys)
            {
                if (softKeyInfo is RotarySoftKeyInfo)
                {
                    softKeyInfo.ApplyProperties();
                }
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Subscribed here and removed in DisconnectEvents, so the TDD controls track mode
            // changes only while the panel's events are connected.
            _autoDetectModeParam.AfterValueChanged += new EventHandler(OnAutoDetectModeParam_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            _autoDetectModeParam.AfterValueChanged -= new EventHandler(OnAutoDetectModeParam_ValueChanged);
        }

        protected void OnAutoDetectModeParam_ValueChanged(object sender, EventArgs e)
        {
            // Only TDD creates the frame controls, so other duplex modes skip the update. Example:
            // switching the mode to DecodedPdcch disables multi-frame analysis and show mapping,
            // and switching to any other mode enables both again.
            if (this.MeasViewContainer.DuplexMode == LteDuplexMode.Tdd)
            {
                // If AutoDetect, MultiFrameAnalysis, and ShowMapping are set to be disabled, set the appropriate parameters in the measurement to disable them.
                if ((LteDLAutoDetectMode)_autoDetectModeParam.Value == LteDLAutoDetectMode.DecodedPdcch)
                {
                    _multiFrameAnalysis.Enabled = false;
                    _showMapping.Enabled = false;
                }
                else
                {
                    _multiFrameAnalysis.Enabled = true;
                    _showMapping.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds an OffOn rotary labelled Detection, whose two elements are Auto and Man, binds it
        /// to the given flag and adds it to the panel.
        /// </summary>
        private IRotarySoftKeyInfo AddDetectionSoftKey(IBooleanParameter boolParameter, int helpContext)
        {
            IRotarySoftKeyInfo rotary = null;
            rotary = SoftKeyInfoFactory.CreateInstance(rotary);
            rotary.ButtonStyle = RotaryStyle.OffOn;
            rotary.SelectedBooleanParameter = boolParameter;
            rotary.HelpContext = helpContext;
            rotary.AddElement(LteResources.Auto, LteResources.Man);
            rotary.LabelText1 = LteResources.Detection;
            Add(rotary);
            return rotary;
        }

        /// <summary>
        /// Same pattern, using the TwoLabels_OnOff style, On/Off elements and a label split across
        /// LabelText1 and LabelText2.
        /// </summary>
        private IRotarySoftKeyInfo AddMultiFrameAnalysisSoftKey(IBooleanParameter boolParameter, int helpContext)
        {
            IRotarySoftKeyInfo rotary = null;
            rotary = SoftKeyInfoFactory.CreateInstance(rotary);
            rotary.ButtonStyle = RotaryStyle.TwoLabels_OnOff;
            rotary.SelectedBooleanParameter = boolParameter;
            rotary.HelpContext = helpContext;
            rotary.AddElement(LteResources.On, LteResources.Off);
            rotary.LabelText1 = LteResources.MultiFrameAnalysis1;
            rotary.LabelText2 = LteResources.MultiFrameAnalysis2;
            Add(rotary);
            return rotary;
        }
    }
}
