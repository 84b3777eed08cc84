/*
 * Builds the "Offset/Limits" soft panel from the data dictionary given to the constructor. It
 * holds a two-state limit toggle bound to the boolean "TxOutputLimitState" and five
 * active-function keys, each bound to one relative-amplitude limit parameter from
 * "TxOutputOffsetALimit" to "TxOutputOffsetELimit". The constructor passes the dictionary to the
 * base class and then runs InitializeLimitsPanel. That method creates every key through the
 * factory, configures and adds each one, and sets the panel's own name, title and help context
 * last. No event handlers are attached in this class, so the keys show and change values only
 * through the parameters bound to them.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedWlan
{
    public class LimitsPanelInfo : SoftPanelInfo
    {
        #region constructor stuff
        /// <summary>
        /// constructor
        /// </summary>
        public LimitsPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Runs in the constructor body, after base(data), because the bindings below read
            // their parameters through the base member _dataDictionary.
            InitializeLimitsPanel();
        }

        void InitializeLimitsPanel()
        {
            #region Create Softkeys

            // Each field is still null at this point, so only its declared interface type can
            // affect what the factory builds; the returned instance then replaces the field.
            m_limitTestButton = SoftKeyInfoFactory.CreateInstance(m_limitTestButton);
            m_offsetAButton = SoftKeyInfoFactory.CreateInstance(m_offsetAButton);
            m_offsetBButton = SoftKeyInfoFactory.CreateInstance(m_offsetBButton);
            m_offsetCButton = SoftKeyInfoFactory.CreateInstance(m_offsetCButton);
            m_offsetDButton = SoftKeyInfoFactory.CreateInstance(m_offsetDButton);
            m_offsetEButton = SoftKeyInfoFactory.CreateInstance(m_offsetEButton);

            #endregion Create Softkeys

            #region Configure Softkeys

            // m_limitTestButton
            m_limitTestButton.ButtonStyle = RotaryStyle.BinaryWithToggle;
            m_limitTestButton.LabelText1 = "Limit";
            m_limitTestButton.Name = "m_limitTestButton";
            m_limitTestButton.UserEnabled = false;
            // Gives the toggle its two states; SelectedBooleanParameter below ties them to the
            // limit-test state.
            m_limitTestButton.AddElement("On", "Off");
            // The "as" cast gives null rather than throwing if the entry is missing its expected
            // type, which leaves the key without a bound parameter.
            m_limitTestButton.SelectedBooleanParameter = _dataDictionary["TxOutputLimitState"] as IBooleanParameter;

            // m_offsetAButton
            m_offsetAButton.ButtonStyle = ActiveFunctionStyle.YellowBigButton;
            m_offsetAButton.LabelText1 = "Offset A";
            // Concatenates to the fixed text "(9MHz)". The frequency lives only in this label and
            // is not read from any parameter, and keys B to E follow the same pattern with 11, 20,
            // 30 and 50.
            m_offsetAButton.LabelText2 = "(" + 9 + "MHz)";
            m_offsetAButton.KeyState = SoftKeyStates.Normal;
            m_offsetAButton.Name = "m_offsetAButton";
            m_offsetAButton.UserEnabled = false;
            m_offsetAButton.SelectedDataParameter = _dataDictionary["TxOutputOffsetALimit"] as IRelativeAmplitudeParameter;

            // m_offsetBButton
            m_offsetBButton.ButtonStyle = ActiveFunctionStyle.YellowBigButton;
            m_offsetBButton.LabelText1 = "Offset B";
            m_offsetBButton.LabelText2 = "(" + 11 + "MHz)";
            m_offsetBButton.KeyState = SoftKeyStates.Normal;
            m_offsetBButton.Name = "m_offsetBButton";
            m_offsetBButton.UserEnabled = false;
            m_offsetBButton.SelectedDataParameter = _dataDictionary["TxOutputOffsetBLimit"] as IRelativeAmplitudeParameter;

            // m_offsetCButton
            m_offsetCButton.ButtonStyle = ActiveFunctionStyle.YellowBigButton;
            m_offsetCButton.LabelText1 = "Offset C";
            m_offsetCButton.LabelText2 = "(" + 20 + "MHz)";
            m_offsetCButton.KeyState = SoftKeyStates.Normal;
            m_offsetCButton.Name = "m_offsetCButton";
            m_offsetCButton.UserEnabled = false;
            m_offsetCButton.SelectedDataParameter = _dataDictionary["TxOutputOffsetCLimit"] as IRelativeAmplitudeParameter;

            // m_offsetDButton
            m_offsetDButton.ButtonStyle = ActiveFunctionStyle.YellowBigButton;
            m_offsetDButton.LabelText1 = "Offset D";
            m_offsetDButton.LabelText2 = "(" + 30 + "MHz)";
            m_offsetDButton.KeyState = SoftKeyStates.Normal;
            m_offsetDButton.Name = "m_offsetDButton";
            m_offsetDButton.UserEnabled = false;
            m_offsetDButton.SelectedDataParameter = _dataDictionary["TxOutputOffsetDLimit"] as IRelativeAmplitudeParameter;

            // m_offsetEButton
            m_offsetEButton.ButtonStyle = ActiveFunctionStyle.YellowBigButton;
            m_offsetEButton.LabelText1 = "Offset E";
            m_offsetEButton.LabelText2 = "(" + 50 + "MHz)";
            m_offsetEButton.KeyState = SoftKeyStates.Normal;
            m_offsetEButton.Name = "m_offsetEButton";
            m_offsetEButton.UserEnabled = false;
            m_offsetEButton.SelectedDataParameter = _dataDictionary["TxOutputOffsetELimit"] as IRelativeAmplitudeParameter;
            #endregion Configure Softkeys

            // Add softkeys to panel.
            #region Add Softkeys
            this.Add(m_limitTestButton);
            this.Add(m_offsetAButton);
            this.Add(m_offsetBButton);
            this.Add(m_offsetCButton);
            this.Add(m_offsetDButton);
            this.Add(m_offsetEButton);
            #endregion Add Softkeys

            // Final panel initialization
            #region Final Initialization
            this.HelpContext = -1;
            this.Name = "LimitsPanelInfo";
            this.Title = "Offset/Limits";
            #endregion Final Initialization
        }

        #endregion constructor stuff

        #region local variables

        /// <summary>
        /// Assigned by InitializeLimitsPanel during construction and null before it runs.
        /// </summary>
        IRotarySoftKeyInfo m_limitTestButton;
        IActiveFunctionSoftKeyInfo m_offsetAButton;
        IActiveFunctionSoftKeyInfo m_offsetBButton;
        IActiveFunctionSoftKeyInfo m_offsetCButton;
        IActiveFunctionSoftKeyInfo m_offsetDButton;
        IActiveFunctionSoftKeyInfo m_offsetEButton;

        #endregion local variables
    }
}
