/*
 * Builds the "Limits" soft panel, which holds three active-function keys for frequency error,
 * symbol rate error and RMS EVM limits. The constructor calls InitializePanel, which creates each
 * key through SoftKeyInfoFactory, sets its style, labels, help context and state, binds it to a
 * double parameter looked up by name in the data dictionary, and adds it to the panel before
 * setting the panel's own title, name and help context.
 */
using Agilent.CommonUtilities.UI;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// SoftPanelInfo class
    /// </summary>
    internal class BasicEvmTestLimitsPanelInfo : SoftPanelInfo
    {
       
        /// <summary>
        /// These keys stay null until InitializePanel runs from the constructor; they are protected
        /// so derived panels can reach them.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _freqErrorTestLimit;
        protected IActiveFunctionSoftKeyInfo _symbolRateErrorTestLimit;
        protected IActiveFunctionSoftKeyInfo _offsetRmsEvmTestLimit;

        /// <summary>
        /// New instance of <see cref="BasicEvmTestLimitsPanelInfo"/> class.
        /// </summary>
        /// <param name="dic"></param>
        public BasicEvmTestLimitsPanelInfo(IDataDictionary dic):base(dic)
        { 
          // InitializePanel reads _dataDictionary, so it runs only after the base constructor has
          // been given dic.
          InitializePanel();
        }

        private void InitializePanel()
        {
            // TOP LEFT
            _freqErrorTestLimit = SoftKeyInfoFactory.CreateInstance(_freqErrorTestLimit);
            _freqErrorTestLimit.ButtonStyle = ActiveFunctionStyle.StandardButton;
            _freqErrorTestLimit.LabelText1 = "Freq Error";
            _freqErrorTestLimit.HelpContext = 37077;
            _freqErrorTestLimit.Enabled = true;
            _freqErrorTestLimit.KeyState = SoftKeyStates.Active;
            _freqErrorTestLimit.Name = "_freqErrorTestLimit";
            // The key string must match the name the parameter is registered under in the
            // dictionary, or the key is bound to whatever SafeGet returns for a missing entry.
            _freqErrorTestLimit.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Basic Evm Limit Freq Error");
            // Keys are added in creation order: frequency error, symbol rate error, then RMS EVM.
            base.Add(_freqErrorTestLimit);

            _symbolRateErrorTestLimit = SoftKeyInfoFactory.CreateInstance(_symbolRateErrorTestLimit);
            // The two-line style is needed because this label is split over LabelText1 and
            // LabelText2.
            _symbolRateErrorTestLimit.ButtonStyle = ActiveFunctionStyle.TwoLineButton;
            _symbolRateErrorTestLimit.LabelText1 = "Symbol Rate";
            _symbolRateErrorTestLimit.LabelText2 = "Error";
            _symbolRateErrorTestLimit.HelpContext = 37078;
            _symbolRateErrorTestLimit.Enabled = true;
            _symbolRateErrorTestLimit.KeyState = SoftKeyStates.Active;
            _symbolRateErrorTestLimit.Name = "_symbolRateErrorTestLimit";
            _symbolRateErrorTestLimit.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Basic Evm Limit Symbol Error");
            base.Add(_symbolRateErrorTestLimit);

           _offsetRmsEvmTestLimit = SoftKeyInfoFactory.CreateInstance(_offsetRmsEvmTestLimit);
            _offsetRmsEvmTestLimit.ButtonStyle = ActiveFunctionStyle.StandardButton;
            _offsetRmsEvmTestLimit.LabelText1 = "RMS EVM Error";
            _offsetRmsEvmTestLimit.HelpContext = 37079;
            _offsetRmsEvmTestLimit.Enabled = true;
            _offsetRmsEvmTestLimit.KeyState = SoftKeyStates.Active;
            _offsetRmsEvmTestLimit.Name = "_offsetRmsEvmTestLimit";
            _offsetRmsEvmTestLimit.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Basic Evm Limit Rms Evm");
            base.Add(_offsetRmsEvmTestLimit);

            // Panel-level properties are set only after all three keys have been added.
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.LimitsTitle;
            Name = "Limits";
            HelpContext = 37093;
        }
    }  // CLASS BasicEvmTestLimitsPanelInfo 
}
