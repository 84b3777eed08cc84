using Agilent.SA.Application;
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Panel for picking the frequency at which the uncertainty calculator is updated.
    /// It offers an active function key for the selected frequency, a button to update
    /// at the selected frequency and a button to update at the center frequency.
    /// </summary>
    public class UpdatePanelInfo : SoftPanelInfo
    {
        #region Constructors
        /// <summary>
        /// Creates an instance of this class
        /// </summary>
        /// <param name="dic">the DataDictionary</param>
        /// <param name="args">the args</param>
        public UpdatePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // With no args, m_Calculator stays null and both update buttons would throw when
            // pressed.
            if (args != null && args.Length > 0)
            {
                // Dig out the Uncertainty calculator object from the panelinfo args
                m_Calculator = (INFUncertCalculator)args[0];
            }

            // Dig out needed parameters
            m_SelectedFreq = dic.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcSelectedFreq);
            // Both parameters are used without a null check, so the dictionary must hold them.
            m_AutomateSettings = dic.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcAutomateSettings);

            // Create ActiveFunction key bound to the selected frequency parameter
            m_SelectedFreqKey = SoftKeyInfoFactory.CreateInstance(m_SelectedFreqKey);  // Selected Freq ActiveFunction
            m_SelectedFreqKey.Enabled = m_AutomateSettings.Value;
            m_SelectedFreqKey.KeyState = SoftKeyStates.Off;
            m_SelectedFreqKey.SetMultilineLabels("Selected Freq");
            m_SelectedFreqKey.Name = "m_SelectedFreqKey";
            m_SelectedFreqKey.Position = 2;
            // The frequency key is enabled only when automate settings is on, but
            // AutomateSettingsValueChanged updates just the two buttons, so this key keeps its
            // first state.
            m_SelectedFreqKey.UserEnabled = false;
            m_SelectedFreqKey.Visible = true;
            m_SelectedFreqKey.SelectedDataParameter = m_SelectedFreq;
            m_SelectedFreqKey.HelpContext = 57003;
            Add(m_SelectedFreqKey);

            // Update at center freq button
            m_UpdateAtCFKey = SoftKeyInfoFactory.CreateInstance(m_UpdateAtCFKey);  // Selected Freq Update at CF button
            m_UpdateAtCFKey.Name = "m_UpdateAtCFKey";
            m_UpdateAtCFKey.ButtonStyle = ImmediateActionStyle.AcquireButton;
            m_UpdateAtCFKey.Position = 0;
            m_UpdateAtCFKey.SetMultilineLabels("Update at CF");
            m_UpdateAtCFKey.Click += UpdateAtCenterFreqClicked;
            m_UpdateAtCFKey.Enabled = m_AutomateSettings.Value;
            m_UpdateAtCFKey.HelpContext = 57001;
            Add(m_UpdateAtCFKey);

            // Update at selected freq button
            m_UpdateAtSelectedFreqKey = SoftKeyInfoFactory.CreateInstance(m_UpdateAtSelectedFreqKey);  // Selected Freq Update at Selected Freq button
            m_UpdateAtSelectedFreqKey.Name = "m_UpdateAtSelectedFreqKey";
            m_UpdateAtSelectedFreqKey.ButtonStyle = ImmediateActionStyle.ParentPanel;
            m_UpdateAtSelectedFreqKey.Position = 1;
            m_UpdateAtSelectedFreqKey.SetMultilineLabels("Update at\nSelected Freq");
            m_UpdateAtSelectedFreqKey.Click += UpdateAtSelectedFreqClicked;
            m_UpdateAtSelectedFreqKey.Enabled = m_AutomateSettings.Value;
            m_UpdateAtSelectedFreqKey.HelpContext = 57002;
            Add(m_UpdateAtSelectedFreqKey);

            Title = "Update";
            HelpContext = 57046;

            // Makes selected frequency the active function, so entries on this panel edit
            // m_SelectedFreq.
            ActiveFunction = m_SelectedFreqKey;
            // Track changes of the automate settings parameter
            AddEventInfo(m_AutomateSettings, new EventHandler(AutomateSettingsValueChanged), "AfterValueChanged", true);
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Called when the automate settings parameter changes.
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the arguments of the event</param>
        private void AutomateSettingsValueChanged(object sender, EventArgs e)
        {
            // Buttons follow automate settings, so both updates are only offered while it is on.
            m_UpdateAtCFKey.Enabled = m_AutomateSettings.Value;
            m_UpdateAtSelectedFreqKey.Enabled = m_AutomateSettings.Value;

        }
        /// <summary>
        /// Called when the button is pressed to update the uncertainty calculator
        /// at the selected frequency.
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the arguments of the event</param>
        private void UpdateAtSelectedFreqClicked(object sender, EventArgs e)
        {
            m_Calculator.UpdateAtSelectedFreq();
        }

        /// <summary>
        /// Called when the button is pressed to update the uncertainty calculator
        /// using the center frequency as the selected frequency.
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the arguments of the event</param>
        private void UpdateAtCenterFreqClicked(object sender, EventArgs e)
        {
            m_Calculator.UpdateAtCenterFreq();
        }

        /// <summary>
        /// The uncertainty calculator
        /// </summary>
        private INFUncertCalculator m_Calculator;

        /// <summary>
        /// The selected frequency parameter, bound to the active function key
        /// </summary>
        private IFrequencyParameter m_SelectedFreq;

        /// <summary>
        /// The automate settings parameter
        /// </summary>
        IBooleanParameter m_AutomateSettings;
        #endregion

        #region SoftKeys
        /// <summary>
        /// The keys.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_UpdateAtCFKey;
        private IImmediateActionSoftKeyInfo m_UpdateAtSelectedFreqKey;
        private IActiveFunctionSoftKeyInfo m_SelectedFreqKey;
        #endregion
    }
}
