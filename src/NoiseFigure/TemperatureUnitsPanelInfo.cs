/*
 * Builds a units sub-panel with three keys labelled kelvin, Celsius and Fahrenheit, at positions
 * 0, 1 and 2. The constructor stores the temperature parameter and the new value it receives, then
 * creates the keys in position order. Every key's click handler makes the same single call to
 * Previous, so the panel reaches the same outcome whichever unit is pressed.
 */
using System;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class TemperatureUnitsPanelInfo : SoftPanelInfo
    {
        // Keys
        protected IImmediateActionSoftKeyInfo m_KelvinButton;
        protected IImmediateActionSoftKeyInfo m_CentigradeButton;
        protected IImmediateActionSoftKeyInfo m_FahrenheitButton;

        private ITemperatureParameter m_parameter;
        private double m_newValue;

        /// <summary>
        /// The parameter and value are only stored here; none of the handlers below reads them.
        /// </summary>
        public TemperatureUnitsPanelInfo(IDataDictionary dd, ITemperatureParameter parameter, double newValue) : base(dd)
        {
            m_parameter = parameter;
            m_newValue = newValue;

            InitKelvinButton();
            InitCentigradeButton();
            InitFahrenheitButton();

            Name = "TemperatureUnitsPanel";
            Title = SoftpanelResources.UnitsTitle;
            HelpContext = -1;
        }

        #region INIT KELVIN BUTTON
        private void InitKelvinButton()
        {
            // The field is null before this call; the factory's returned instance replaces it, and
            // every later setting in this method acts on that instance.
            m_KelvinButton = SoftKeyInfoFactory.CreateInstance(m_KelvinButton);

            m_KelvinButton.Name = "m_KelvinButton";
            m_KelvinButton.Position = 0;
            m_KelvinButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_KelvinButton.SetMultilineLabels(SoftpanelResources.KUnit);
            // The key uses the same help context, -1, as the panel itself.
            m_KelvinButton.HelpContext = -1;
            m_KelvinButton.Click += OnKelvinClick;
            Add(m_KelvinButton);
        }

        /// <summary>
        /// This handler does the same thing as the Celsius and Fahrenheit handlers: its only step
        /// is the call to Previous.
        /// </summary>
        private void OnKelvinClick(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion

        #region INIT CENTIGRADE BUTTON
        private void InitCentigradeButton()
        {
            m_CentigradeButton = SoftKeyInfoFactory.CreateInstance(m_CentigradeButton);

            m_CentigradeButton.Name = "m_CentigradeButton";
            m_CentigradeButton.Position = 1;
            m_CentigradeButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_CentigradeButton.SetMultilineLabels(SoftpanelResources.DegreeC);
            m_CentigradeButton.HelpContext = -1;
            m_CentigradeButton.Click += OnCentigradeClick;
            Add(m_CentigradeButton);
        }

        private void OnCentigradeClick(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion

        #region INIT FAHRENHEIT BUTTON
        private void InitFahrenheitButton()
        {
            m_FahrenheitButton = SoftKeyInfoFactory.CreateInstance(m_FahrenheitButton);

            m_FahrenheitButton.Name = "m_FahrenheitButton";
            m_FahrenheitButton.Position = 2;
            m_FahrenheitButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_FahrenheitButton.SetMultilineLabels(SoftpanelResources.DegreeF);
            m_FahrenheitButton.HelpContext = -1;
            m_FahrenheitButton.Click += OnFahrenheitClick;
            Add(m_FahrenheitButton);
        }

        private void OnFahrenheitClick(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion



    }
}
