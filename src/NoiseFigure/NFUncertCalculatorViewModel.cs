using System;
using System.Windows.Input;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// View model for the NF uncertainty calculator control
    /// </summary>
    public class NFUncertCalculatorViewModel : NFUncertCalcViewModelBase
    {
        #region Variables

        /// <summary>
        /// All bound properties read and write the calculator's parameters directly; this view
        /// model keeps no copies of the values.
        /// </summary>
        private readonly INFUncertCalculator m_NFUncertCalculator;
        private NFUncertCalcConfigViewModel m_ConfigViewModel;
        private NFUncertCalcParametersViewModel m_ParametersViewModel;
        private NFUncertCalcResultsViewModel m_ResultsViewModel;
        private NFUncertCalcTracesViewModel m_SweepTracesViewModel;
        private ICommand m_UpdateAtCenterFreqCommand;
        private ICommand m_UpdateAtSelectedFreqCommand;
        #endregion

        public NFUncertCalculatorViewModel(Agilent.SA.InstInterfaces.IDataDictionary data, INFUncertCalculator calculator)
        {
            m_NFUncertCalculator = calculator;
            m_ConfigViewModel = new NFUncertCalcConfigViewModel(calculator);
            m_ParametersViewModel = new NFUncertCalcParametersViewModel(calculator.Parameters);
            m_SweepTracesViewModel = new NFUncertCalcTracesViewModel(data, calculator.Results, calculator.SweepParameters);
            m_ResultsViewModel = new NFUncertCalcResultsViewModel(calculator.Results, calculator.SweepParameters, m_SweepTracesViewModel);
            m_UpdateAtCenterFreqCommand = new NFUncertCalcUpdateCommand(UpdateAtCenterFreq, () => true);
            m_UpdateAtSelectedFreqCommand = new NFUncertCalcUpdateCommand(UpdateAtSelectedFreq, () => true);
        }

        /// <summary>
        /// Gets the config view model.
        /// </summary>
        public NFUncertCalcConfigViewModel ConfigViewModel
        {
            get
            {
                return m_ConfigViewModel;
            }
        }

        /// <summary>
        /// Gets the parameters view model.
        /// </summary>
        public NFUncertCalcParametersViewModel ParametersViewModel
        {
            get
            {
                return m_ParametersViewModel;
            }
        }

        /// <summary>
        /// Gets the results view model.
        /// </summary>
        public NFUncertCalcResultsViewModel ResultsViewModel
        {
            get
            {
                return m_ResultsViewModel;
            }
        }

        #region properties

        /// <summary>
        /// Gets or sets the selected frequency
        /// </summary>
        public string SelectedFreq
        {
            // Both reads and writes go through the parameter's FormattedValue text. The XAML
            // binding uses LostFocus, so the value is written only when the field loses focus.
            get { return m_NFUncertCalculator.SelectedFreq.FormattedValue; }
            set { m_NFUncertCalculator.SelectedFreq.FormattedValue = value; }
        }

        /// <summary>
        /// Gets or sets the Center frequency
        /// </summary>
        public string CenterFreq
        {
            get { return m_NFUncertCalculator.CenterFreq.FormattedValue; }
            set { m_NFUncertCalculator.CenterFreq.FormattedValue = value; }
        }

        /// <summary>
        /// Gets or sets the boolean AutomateSettings
        /// </summary>
        public Boolean AutomateSettings
        {
            get
            {
                return m_NFUncertCalculator.AutomateSettings.Value;
            }
            set
            {
                // The parameter is written only on a real change, so the binding pushing back the
                // value it already holds does not write it again.
                if (m_NFUncertCalculator.AutomateSettings.Value != value)
                {
                    m_NFUncertCalculator.AutomateSettings.Value = value;
                }
            }
        }

        /// <summary>
        /// Update at Center Freq Command handles the call to <see cref="m_NFUncertCalculator.UpdateAtCenterFreq()"/>
        /// that syncs the DUT parameters with the data arrays.
        /// </summary>
        public ICommand UpdateAtCenterFreqCommand
        {
            get { return m_UpdateAtCenterFreqCommand; }
        }

        /// <summary>
        /// Update at Selected frequency Command handles the call to <see cref="m_NFUncertCalculator.UpdateAtSelectedFreq()"/>
        /// that syncs the DUT parameters with the data arrays.
        /// </summary>
        public ICommand UpdateAtSelectedFreqCommand
        {
            get { return m_UpdateAtSelectedFreqCommand; }
        }
        #endregion

        #region public methods
        /// <inheritdoc />
        public override void ConnectEvents()
        {
            m_NFUncertCalculator.SelectedFreq.AfterValueChanged += SelectedFreqOnValueChanged;
            m_NFUncertCalculator.CenterFreq.AfterValueChanged += CenterFreqOnValueChanged;
            m_NFUncertCalculator.AutomateSettings.AfterValueChanged += AutomateSettingsValueChanged;
            m_ConfigViewModel.ConnectEvents();
            m_ParametersViewModel.ConnectEvents();
            m_ResultsViewModel.ConnectEvents();

            // After subscribing, PropertyChanged is raised once for each property so the view
            // picks up values that changed while events were disconnected.
            SelectedFreqOnValueChanged(null, null);
            CenterFreqOnValueChanged(null, null);
            AutomateSettingsValueChanged(null, null);
        }
        /// <inheritdoc />
        public override void DisconnectEvents()
        {
            // This must mirror ConnectEvents. A handler left attached keeps this view model
            // reachable from the calculator's parameters.
            m_NFUncertCalculator.SelectedFreq.AfterValueChanged -= SelectedFreqOnValueChanged;
            m_NFUncertCalculator.CenterFreq.AfterValueChanged -= CenterFreqOnValueChanged;
            m_NFUncertCalculator.AutomateSettings.AfterValueChanged -= AutomateSettingsValueChanged;
            m_ConfigViewModel.DisconnectEvents();
            m_ParametersViewModel.DisconnectEvents();
            m_ResultsViewModel.DisconnectEvents();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Handles changes to the automate settings object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutomateSettingsValueChanged(object sender, EventArgs e)
        {
            // The string passed to OnPropertyChanged must match the property name exactly, or the
            // WPF bindings will not refresh.
            OnPropertyChanged("AutomateSettings");
        }

        /// <summary>
        /// Handles changes to the center frequency object
        /// </summary>
        private void CenterFreqOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("CenterFreq");
        }

        /// <summary>
        /// Handles changes to the selected frequency object
        /// </summary>
        private void SelectedFreqOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("SelectedFreq");
        }
        #endregion


        #region public methods
        /// <summary>
        /// Update at center frequency method.
        /// </summary>
        public void UpdateAtCenterFreq()
        {
            m_NFUncertCalculator.UpdateAtCenterFreq();
        }

        /// <summary>
        /// Update at selected frequency method.
        /// </summary>
        public void UpdateAtSelectedFreq()
        {
            m_NFUncertCalculator.UpdateAtSelectedFreq();
        }
        #endregion


    }
}
