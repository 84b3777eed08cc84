/*
 * Shows the Result Format panel: three On/Off combo keys bound to booleans of the selected
 * component carrier's dictionary, plus a branch key that opens UeRsWeightsPanel. InitializePanel
 * finds the carrier dictionary from the selected-carrier index and binds the three toggles.
 * ConnectEvents subscribes to link type and carrier changes and calls both handlers at once, so
 * the panel matches the current values. A carrier change rebinds only the three toggles, while the
 * link type only enables or disables the branch key.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LTECommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// The Result Format panel.
    /// </summary>
    internal class ResultFormatPanel : VsaSoftPanelInfo
    {
        #region Elements

        private IRotarySoftKeyInfo _reportEvmInDb;
        private IRotarySoftKeyInfo _reportPowerInDb;
        private IRotarySoftKeyInfo _powerBoostNormalize;
        private IBranchSoftKeyInfo _uersWeights;

        /// <summary>
        /// Link type from the main dictionary, shared by all carriers; it controls only whether the
        /// UE RS weights key is enabled.
        /// </summary>
        private IEnumParameter _direction;
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Dictionary of the carrier selected now; replaced on each carrier change before the
        /// toggles are rebound from it.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;

        #endregion

        /// <summary>
        /// Constructor for the Result Format panel.
        /// </summary>
        /// <param name="data">The data dictionary</param>
        public ResultFormatPanel(IDataDictionary data)
            : base(data)
        {
            // Nothing extra to do
        }

        /// <summary>
        /// Perform the one time screen initialization.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The enum value cast to int indexes LteAdvParamSet; for example, value 1 picks
            // LteAdvParamSet[1].
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>
                (LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");

            // The three toggles share one setup: combo style, On and Off elements, and a SafeGet
            // binding to a carrier boolean. UpdatePanelContextParams repeats the binding with the
            // same names.
            _reportEvmInDb.ButtonStyle = RotaryStyle.BinaryParameterComboButton;
            _reportEvmInDb.AddElement(LteResources.On, LteResources.Off);
            _reportEvmInDb.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb");
            _reportEvmInDb.HelpContext = 929234;

            _reportPowerInDb.ButtonStyle = RotaryStyle.BinaryParameterComboButton;
            _reportPowerInDb.AddElement(LteResources.On, LteResources.Off);
            _reportPowerInDb.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls");
            _reportPowerInDb.HelpContext = 940848;

            _powerBoostNormalize.ButtonStyle = RotaryStyle.BinaryParameterComboButton;
            _powerBoostNormalize.AddElement(LteResources.On, LteResources.Off);
            _powerBoostNormalize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPowerBoostNormalize"); 
            _powerBoostNormalize.HelpContext = 930807;

            _uersWeights.ButtonStyle = BranchStyle.Standard;
            // The branch target is set once and does not depend on the carrier, so
            // UpdatePanelContextParams leaves this key alone.
            _uersWeights.BranchContext = new SoftPanelActivationInfo(typeof(UeRsWeightsPanel));
            _uersWeights.UserEnabled = true;
            _uersWeights.HelpContext = 940864;
            
            Add(_reportEvmInDb);
            Add(_reportPowerInDb);
            Add(_powerBoostNormalize);
            Add(_uersWeights);

            HelpContext = 29327;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            
            if (_direction != null)
            {
                _direction.AfterValueChanged += Direction_ValueChanged;
            }

            // Called straight after subscribing so the branch key's enabled state reflects the
            // current link type without waiting for a change.
            Direction_ValueChanged(_direction, null);

            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
            // _SelectedCC is passed as sender because the handler casts sender to read the index.
            // This rebinds the toggles to the carrier selected now, which can differ from the one
            // at initialization.
            SelectedCC_ValueChanged(_SelectedCC, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            
            if (_direction != null)
            {
                _direction.AfterValueChanged -= Direction_ValueChanged;
            }

            // Detaches the carrier handler so a carrier change while disconnected does not rebind
            // keys; ConnectEvents rebinds on the next connect anyway.
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        /// <summary>
        /// Ignores sender and reads _direction directly: ReverseLink disables the UE RS weights
        /// key, and any other link type enables it.
        /// </summary>
        private void Direction_ValueChanged(object sender, EventArgs e)
        {
            // Disable this button if the Uplink mode is used
            if ((LteLinkType)_direction.Value == LteLinkType.ReverseLink)
            {
                _uersWeights.Enabled = false;
            }
            else
            {
                _uersWeights.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a new ResourceManager on every access, for the LteResources base name in the
        /// assembly that holds LteResources.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(@"Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly);
            }
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // Sender must be the selected-carrier enum parameter, since its value is cast to the
            // LteAdvParamSet index.
            int selectedValue = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>
                (LteAdvEvmNameStrings.LteAdvParamSet[selectedValue]);
            // Update the REFERENCED panel context parameters
            UpdatePanelContextParams();
        }

        /// <summary>
        /// Rebinds the three toggles with SafeGet to the same-named booleans of the current carrier
        /// dictionary; these names must match those used in InitializePanel.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            _reportEvmInDb.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb");

            _reportPowerInDb.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls");

            _powerBoostNormalize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPowerBoostNormalize");
        }
    }
}
