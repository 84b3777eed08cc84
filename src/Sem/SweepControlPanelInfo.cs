/*
 * Builds the sweep-control soft panel: a pause/resume key, optional IF-dithering and
 * image-protection toggles, and a branch to the gate panel. The constructor reads the measurement
 * mode and the gate-source panel from optional arguments, binds parameters from the dictionary,
 * and then creates the keys. Binding has to come first because the pause click and both toggles
 * use the bound parameters. Change handlers keep the pause label and the gate key's indirect text
 * in step with their parameters.
 */
using System;
using Agilent.Common.UI;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationConst;
using Agilent.SA.Instruments;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Sweep control panel of measurement.
    /// </summary>
    internal class SweepControlPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _pauseButton;
        private IBranchSoftKeyInfo _gateButton;

        private IRotarySoftKeyInfo _ifDitheringBtn;
        private IRotarySoftKeyInfo _imageProtectionBtn;

        private IBooleanParameter _isPausing;
        private IBooleanParameter _gateState;
        private IEnumParameter _gateMethod;
        private IBooleanParameter _ifDitheringState;
        private IBooleanParameter _imageProtectionState;

        private MeasMode _measMode;
        private SoftPanel _gateSourcePanel;

        /// <summary>
        /// Construct a SoftPanel.
        /// </summary>
        /// <param name="data">The dictionary this measurement uses.</param>
        /// <param name="args">
        /// Arguments for soft panel activation.
        /// </param>
        public SweepControlPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Both arguments are optional. If they are absent, _measMode keeps its default value
            // and _gateSourcePanel stays null.
            if (args != null && args.Length > 0)
            {
                // This is a direct cast, so a first argument that is not a MeasMode throws.
                _measMode = (MeasMode)args[0];
            }

            if (args != null && args.Length > 1)
            {
                // The "as" cast gives null when the second argument is not a SoftPanel.
                _gateSourcePanel = args[1] as SoftPanel;
            }

            BindParameters();
            AddKeys();
        }

        /// <summary>
        /// Bind parameter object from the data dictionary.
        /// </summary>
        private void BindParameters()
        {
            // These two use the indexer with "as", so an entry of another type becomes null here.
            _isPausing = _dataDictionary["m_isPausing"] as IBooleanParameter;
            _gateState = _dataDictionary["GateState"] as IBooleanParameter;

            _gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");

            _ifDitheringState = _dataDictionary.SafeGet<IBooleanParameter>("IF Dithering");
            _imageProtectionState = _dataDictionary.SafeGet<IBooleanParameter>("Image Protection"); 

            // The handlers use _pauseButton and _gateButton, which AddKeys creates after this
            // method returns.
            AddEventInfo(_isPausing, OnPauseResumeChanged, "AfterValueChanged", true);
            AddEventInfo(_gateState, OnGateStateMethodChanged, "AfterValueChanged", true);
            AddEventInfo(_gateMethod, OnGateStateMethodChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Add keys into the panel.
        /// </summary>
        private void AddKeys()
        {
            //Key creation.
            _pauseButton = SoftKeyInfoFactory.CreateInstance(_pauseButton);
            _gateButton = SoftKeyInfoFactory.CreateInstance(_gateButton);

            Title = SoftpanelResources.SweepControlTitle;
            HelpContext = 9068;

            _pauseButton.HelpContext = 9069;

            // Two blank keys fill the slots ahead of the pause key.
            AddBlankKey();

            AddBlankKey();

            _pauseButton.ButtonStyle = ImmediateActionStyle.Normal;
            _pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            _pauseButton.Click = (sender, e) =>
            {
                // The click only toggles the parameter; the label switches through
                // OnPauseResumeChanged.
                _isPausing.Value = !_isPausing.Value;
            };

            Add(_pauseButton);

            // If the feature is unsupported, a blank key takes its place, so the number of keys
            // ahead of the gate key stays the same.
            if (InputOutputUtility.IsIfDitheringSupported(_dataDictionary) == true)
            {
                //IF Dithering
                //Key state is based on DataDictionary.
                _ifDitheringBtn = SoftKeyInfoFactory.CreateInstance(_ifDitheringBtn);
                _ifDitheringBtn.Name = "m_ifDitheringBtn";
                _ifDitheringBtn.ButtonStyle = RotaryStyle.Normal;
                _ifDitheringBtn.SetMultilineLabels(SoftpanelResources.IfDithering);
                _ifDitheringBtn.HelpContext = 0;
                _ifDitheringBtn.Position = 3;
                _ifDitheringBtn.SelectedBooleanParameter = _ifDitheringState;
                _ifDitheringBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

                Add(_ifDitheringBtn);
            }
            else
            {
                AddBlankKey();
            }

            // Works like the IF-dithering key: a blank key stands in when image protection is
            // unsupported.
            if (InputOutputUtility.IsImageProtectionSupported(_dataDictionary) == true)
            {
                //Image Protection
                //Key state is based on DataDictionary.
                _imageProtectionBtn = SoftKeyInfoFactory.CreateInstance(_imageProtectionBtn);
                _imageProtectionBtn.Name = "m_imageProtectionBtn";
                _imageProtectionBtn.ButtonStyle = RotaryStyle.Normal;
                _imageProtectionBtn.SetMultilineLabels(SoftpanelResources.ImageProtection);
                _imageProtectionBtn.HelpContext = 0;
                _imageProtectionBtn.Position = 4;
                _imageProtectionBtn.SelectedBooleanParameter = _imageProtectionState;
                _imageProtectionBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

                Add(_imageProtectionBtn);
            }
            else
            {
                AddBlankKey();
            }

            _gateButton.ButtonStyle = BranchStyle.Indirect;
            _gateButton.SetMultilineLabels(SoftpanelResources.Gate);
            _gateButton.IndirectText = SoftpanelResources.LOwithBrackets;
            // The gate panel receives the dictionary, the gate-source panel and several flags. The
            // third flag is true only when the mode is MeasMode.Normal.
            _gateButton.BranchContext = new SoftPanelActivationInfo(
                typeof(GatePanelInfo),
                new object[] { _dataDictionary, true, _measMode == MeasMode.Normal, false, _gateSourcePanel, true });

            _gateButton.HelpContext = 3292;

            Add(_gateButton);
        }

        /// <summary>
        /// Updates the label according to parameter state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPauseResumeChanged(object sender, EventArgs e)
        {
            // While the sweep is paused the key reads Resume, otherwise Pause.
            if (_isPausing.Value == true)
            {
                _pauseButton.SetMultilineLabels(SoftpanelResources.Resume);
            }
            else
            {
                _pauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            }
        }

        /// <summary>
        /// Fills the indirect text of the gate button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // The text has the form "[state, method]", built from each parameter's ToString. It is
            // rebuilt whenever either the gate state or the gate method changes.
            _gateButton.IndirectText =
                String.Format("[{0}, {1}]", _gateState.ToString(), _gateMethod.ToString());
        }
    }
}
