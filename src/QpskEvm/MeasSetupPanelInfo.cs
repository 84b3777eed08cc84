/*
 * Builds the Meas Setup menu of the QPSK EVM measurement and its Limits and Offset & Interval
 * sub-panels, binding each key to a named parameter in the data dictionary. MeasSetupPanelInfo
 * needs the measurement object for three things. It reads the measurement mode once while building
 * keys, to choose between a plain Meas Interval key and a branch to the offset and interval panel.
 * It runs Preset from the Meas Preset key. It also passes the dictionary and the measurement on to
 * the Advanced panel. The two sub-panels take only the dictionary and bind their parameters after
 * adding their keys.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.QpskEvm {
    /// <summary>
    /// Keys fill two pages. The first holds the averaging, interval and limits keys. After the page
    /// break come three blanks, then Spectrum, Meas Preset and Advanced.
    /// </summary>
    class MeasSetupPanelInfo : SoftPanelInfo {
        IActiveFunctionSoftKeyInfo m_AvgNumberButton;
        IRotarySoftKeyInfo m_AvgModeButton;
        IActiveFunctionSoftKeyInfo m_MeasIntervalButton;
        IBranchSoftKeyInfo m_Limits;
        IBranchSoftKeyInfo m_measOffsetInterval;
        IRotarySoftKeyInfo m_SpectrumButton;
        IGreenSoftKeyInfo m_RestoreButton;
        IBranchSoftKeyInfo m_Advanced;
        QpskEvmMeasurement _theMeas;

        /// <summary>
        /// The measurement goes to the base in the args array after the dictionary and is also kept
        /// in _theMeas. The field must be set before AddKeys, which reads the mode and captures the
        /// field in the preset handler.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, QpskEvmMeasurement meas) : base(data, new object[] { data, meas }) {
            _theMeas = meas;
            AddKeys();
        }

        void AddKeys() {
            Title = "Meas Setup";
            Name = "_measSetup";
            HelpContext = 17579;

            #region AveragingControlButton

            m_AvgNumberButton = SoftKeyInfoFactory.CreateInstance(m_AvgNumberButton);
            m_AvgNumberButton.Name = "m_AvgNumberButton";
            // In on/off style, one key edits the integer average count through Average Number and
            // turns averaging on or off through the Average State boolean.
            m_AvgNumberButton.ButtonStyle = ActiveFunctionStyle.OnOff;
            m_AvgNumberButton.LabelText1 = "Avg Number";
            m_AvgNumberButton.BinaryLeftText = "On";
            m_AvgNumberButton.BinaryRightText = "Off";
            m_AvgNumberButton.HelpContext = 17530;
            m_AvgNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number") as IParameter;
            m_AvgNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            Add(m_AvgNumberButton);

            #endregion

            #region AveragingModeButton

            m_AvgModeButton = SoftKeyInfoFactory.CreateInstance(m_AvgModeButton);
            m_AvgModeButton.Name = "m_AvgModeButton";
            m_AvgModeButton.ButtonStyle = RotaryStyle.Standard;
            m_AvgModeButton.LabelText1 = "Avg Mode";
            m_AvgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            m_AvgModeButton.HelpContext = 17531;
            m_AvgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // There are two fixed choices, each label paired with an ExpRepeat value: Exp with
            // Exponential, and Repeat with Repeat.
            m_AvgModeButton.AddElement("Exp", Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Exponential);
            m_AvgModeButton.AddElement("Repeat", Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Repeat);
            Add(m_AvgModeButton);

            // This blank third key places Meas Interval fourth on the first page.
            AddBlankKey();

            #endregion

            #region MeasurementIntervalButton

            m_MeasIntervalButton = SoftKeyInfoFactory.CreateInstance(m_MeasIntervalButton);
            m_MeasIntervalButton.Name = "m_MeasIntervalButton";
            m_MeasIntervalButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_MeasIntervalButton.LabelText1 = "Meas Interval";
            m_MeasIntervalButton.HelpContext = 17533;
            m_MeasIntervalButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MeasInterval");
            Add(m_MeasIntervalButton);

            #endregion

            #region LimitsButton

            m_Limits = SoftKeyInfoFactory.CreateInstance(m_Limits);
            m_Limits.Name = "m_Limits";
            m_Limits.ButtonStyle = BranchStyle.Standard;
            m_Limits.LabelText1 = "Limits";
            m_Limits.HelpContext = 17580;
            // This branch passes no activation args, unlike the Advanced branch below.
            m_Limits.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupLimitsPanelInfo));
            Add(m_Limits);

            #endregion

            #region measOffsetIntervalButton
            m_measOffsetInterval = SoftKeyInfoFactory.CreateInstance(m_measOffsetInterval);
            m_measOffsetInterval.Name = "m_measOffsetInterval";
            m_measOffsetInterval.ButtonStyle = BranchStyle.mSXA;
            m_measOffsetInterval.LabelText1 = "Meas Offset";
            m_measOffsetInterval.LabelText2 = "&& Interval";
            // The key starts hidden and without a branch target. In any mode other than EVMBurst
            // it stays that way.
            m_measOffsetInterval.Visible = false;
            Add(m_measOffsetInterval);

            // The mode is checked only here, while keys are built. In EVMBurst mode the
            // offset-and-interval branch replaces the plain Meas Interval key, so exactly one of
            // the two is visible. A later mode change does not affect an already built panel info.
            if (_theMeas.QpskMeasMode == MeasMode.EVMBurst) {
                m_measOffsetInterval.Visible = true;
                m_measOffsetInterval.BranchContext = new SoftPanelActivationInfo(typeof(MeasOffsetIntervalPanelInfo));
                m_MeasIntervalButton.Visible = false;
            }

            #endregion

            AddPageBreak();

            AddBlankKey();
            AddBlankKey();
            AddBlankKey();

            #region SpectrumButton

            m_SpectrumButton = SoftKeyInfoFactory.CreateInstance(m_SpectrumButton);
            m_SpectrumButton.Name = "m_SpectrumButton";
            m_SpectrumButton.ButtonStyle = RotaryStyle.Standard;
            m_SpectrumButton.LabelText1 = "Spectrum";
            m_SpectrumButton.HelpContext = 17532;
            // The rotary takes its element list from the SpectralInversion parameter itself and is
            // then bound to that same parameter.
            m_SpectrumButton.AddElement(_dataDictionary.SafeGet<IEnumParameter>("SpectralInversion"));
            m_SpectrumButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SpectralInversion");
            Add(m_SpectrumButton);

            #endregion

            #region RestoreButton

            m_RestoreButton = SoftKeyInfoFactory.CreateInstance(m_RestoreButton);
            m_RestoreButton.Name = "m_RestoreButton";
            m_RestoreButton.ButtonStyle = GreenButtonStyle.Standard;
            m_RestoreButton.LabelText1 = "Meas Preset";
            m_RestoreButton.HelpContext = 17541;
            // The lambda reads _theMeas when clicked and calls Preset on the measurement given to
            // the constructor.
            m_RestoreButton.Click = (sender, e) => {
                _theMeas.Preset();
            };
            Add(m_RestoreButton);

            #endregion

            #region AdvancedButton

            m_Advanced = SoftKeyInfoFactory.CreateInstance(m_Advanced);
            m_Advanced.Name = "m_Advanced";
            m_Advanced.ButtonStyle = BranchStyle.Standard;
            m_Advanced.LabelText1 = "Advanced";
            m_Advanced.HelpContext = 17581;
            // Unlike the other branches, this one passes the dictionary and the measurement as
            // activation args, in that order.
            m_Advanced.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupAdvancedPanelInfo),
                new object[] { _dataDictionary, _theMeas });
            Add(m_Advanced);

            #endregion
        }


    }

    /// <summary>
    /// Holds two limit keys: RMS EVM edits the RmsEvmLimit double, and Freq Error edits the
    /// FreqErrorLimit frequency parameter.
    /// </summary>
    class MeasSetupLimitsPanelInfo : SoftPanelInfo {
        IActiveFunctionSoftKeyInfo m_RmsEvmButton;
        IActiveFunctionSoftKeyInfo m_FreqErrorButton;

        public MeasSetupLimitsPanelInfo(IDataDictionary data) : base(data) {
            AddKeys();
        }

        void AddKeys() {
            Title = "Limits";
            Name = "_limits";

            #region RmsEvmButton

            m_RmsEvmButton = SoftKeyInfoFactory.CreateInstance(m_RmsEvmButton);
            m_RmsEvmButton.Name = "m_RmsEvmButton";
            m_RmsEvmButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_RmsEvmButton.LabelText1 = "RMS EVM";
            Add(m_RmsEvmButton);

            #endregion

            #region FreqErrorButton

            m_FreqErrorButton = SoftKeyInfoFactory.CreateInstance(m_FreqErrorButton);
            m_FreqErrorButton.Name = "m_FreqErrorButton";
            m_FreqErrorButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_FreqErrorButton.LabelText1 = "Freq Error";
            Add(m_FreqErrorButton);

            #endregion

            // Parameters and help contexts are applied only after both keys have been added.
            m_RmsEvmButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("RmsEvmLimit");
            m_FreqErrorButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("FreqErrorLimit");
            HelpContext = 17580;
            m_RmsEvmButton.HelpContext = 17534;
            m_FreqErrorButton.HelpContext = 17535;
        }
    }

    /// <summary>
    /// The panel is reached from Meas Setup only in EVMBurst mode. Offset is added first, so it
    /// comes before Interval even though the fields are declared in the opposite order.
    /// </summary>
    class MeasOffsetIntervalPanelInfo : SoftPanelInfo {
        IActiveFunctionSoftKeyInfo m_measIntervalButton;
        IActiveFunctionSoftKeyInfo m_measOffsetButton;

        public MeasOffsetIntervalPanelInfo(IDataDictionary data) : base(data) {
            AddKeys();
        }

        void AddKeys() {
            Title = "Offset & Interval";
            Name = "_measOffsetInterval";

            #region MeasOffsetButton

            m_measOffsetButton = SoftKeyInfoFactory.CreateInstance(m_measOffsetButton);
            m_measOffsetButton.Name = "m_measOffsetButton";
            m_measOffsetButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_measOffsetButton.LabelText1 = "Offset";
            Add(m_measOffsetButton);

            #endregion

            #region MeasIntervalButton

            m_measIntervalButton = SoftKeyInfoFactory.CreateInstance(m_measIntervalButton);
            m_measIntervalButton.Name = "m_measIntervalButton";
            m_measIntervalButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_measIntervalButton.LabelText1 = "Interval";
            Add(m_measIntervalButton);

            #endregion


            // Offset and Interval edit the two integer parameters stored under these start and
            // length names.
            m_measOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("CDMA1XEVDO_OI_START");
            m_measIntervalButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("CDMA1XEVDO_OI_LENGTH");

            HelpContext = 17595;
            m_measOffsetButton.HelpContext = 17593;
            m_measIntervalButton.HelpContext = 17594;
        }
    }
}
