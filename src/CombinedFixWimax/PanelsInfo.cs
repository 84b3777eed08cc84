/*
 * Defines the setup soft-key panels for the Tx Output Spectrum and Tx Power measurements, plus the
 * Test Range sub-panel reached from the spectrum panel. Each constructor first creates and
 * configures its key infos and adds them to itself. Only then does it bind keys to named entries
 * in the shared data dictionary, so BindData always finds the keys it dereferences. Branch keys do
 * not build their target panels; each carries a SoftPanelActivationInfo that names the panel type
 * to open. None of these panels subscribes to parameter events itself; bound keys are handed the
 * parameter objects directly.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    /// <summary>
    /// Measurement TxOutputSpecMaskPanelInfo
    /// </summary>
    public class TxOutputSpecMaskPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Protected, unlike the other keys, so derived panels can reach it; it is the only key in
        /// this panel that BindData ties to a data parameter.
        /// </summary>
        protected IRotarySoftKeyInfo m_TxSpecButton;
        private IRotarySoftKeyInfo m_fartherOffsetButton;
        private IBranchSoftKeyInfo m_testRangeButton;
        private IBranchSoftKeyInfo m_limitsButton;

        /// <summary>
        /// Measurements TxOutputSpecMaskPanelInfo
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public TxOutputSpecMaskPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Initialization must come before BindData: the key fields stay null until
            // InitializeMeasSetupPanel creates them, and BindData would then throw
            // NullReferenceException.
            InitializeMeasSetupPanel();
            BindData();
        }

        #region private member prototypes

        private void BindData()
        {
            // The 'as' cast yields null instead of throwing when the "TXOutputEnable" entry is not
            // an IBooleanParameter, which leaves the key without a parameter.
            m_TxSpecButton.SelectedBooleanParameter = _dataDictionary["TXOutputEnable"]
                as IBooleanParameter;
        }
 
        private void InitializeMeasSetupPanel()
        {
            // Every key info is created here before any of its properties are set below; until
            // these assignments the fields are null.
            m_fartherOffsetButton = SoftKeyInfoFactory.CreateInstance(m_fartherOffsetButton);
            m_testRangeButton = SoftKeyInfoFactory.CreateInstance(m_testRangeButton);
            m_limitsButton = SoftKeyInfoFactory.CreateInstance(m_limitsButton);
            m_TxSpecButton = SoftKeyInfoFactory.CreateInstance(m_TxSpecButton);

            //// m_TxSpecButton
            m_TxSpecButton.ButtonStyle = RotaryStyle.OffOn;
            m_TxSpecButton.LabelText1 = "TX output";
            m_TxSpecButton.LabelText2 = "Spectrum";
            m_TxSpecButton.Enabled = true;
            m_TxSpecButton.KeyState = SoftKeyStates.Normal;
            m_TxSpecButton.Name = "m_limitTestButton";
            m_TxSpecButton.UserEnabled = false;
            m_TxSpecButton.Visible = true;
            // The two elements pair each label with a Boolean value, On with true and Off with
            // false, which is what links the key to the Boolean parameter bound in BindData.
            m_TxSpecButton.AddElement("On", true);
            m_TxSpecButton.AddElement("Off", false);
            m_TxSpecButton.HelpContext = 14527;

            //// m_fartherOffsetButton
            m_fartherOffsetButton.ButtonStyle = RotaryStyle.OnOff;
            m_fartherOffsetButton.LabelText1 = "Farther Offset";
            m_fartherOffsetButton.Name = "m_fartherOffsetButton";
            m_fartherOffsetButton.UserEnabled = false;
            // Unlike the spectrum key, this rotary gets two plain labels with no values, and
            // BindData binds no parameter to it.
            m_fartherOffsetButton.AddElement("On",
                "Off");
            
            //// m_testRangeButton
            m_testRangeButton.ButtonStyle = BranchStyle.Normal;
            m_testRangeButton.HelpContext = -1;
            m_testRangeButton.KeyState = SoftKeyStates.Normal;
            m_testRangeButton.Name = "m_testRangeButton";
            m_testRangeButton.LabelText1 = "Test Range";
            m_testRangeButton.UserEnabled = false;
            // The target is given as a type, TOSPTestRangePanelInfo defined below, not as a built
            // panel; that class takes an IDataDictionary in its constructor just like this one.
            m_testRangeButton.BranchContext =
                new SoftPanelActivationInfo(typeof(TOSPTestRangePanelInfo));

            //// m_limitsButton
            m_limitsButton.ButtonStyle = BranchStyle.Normal;
            m_limitsButton.HelpContext = -1;
            m_limitsButton.KeyState = SoftKeyStates.Normal;
            m_limitsButton.LabelText1 = "Offset/Limits";
            m_limitsButton.Name = "m_limitsButton";
            m_limitsButton.UserEnabled = false;
            m_limitsButton.BranchContext =
                new SoftPanelActivationInfo(typeof(LimitsPanelInfo));


            // Only keys added here belong to the panel; a key configured above but not added would
            // not appear on it.
            this.Add(m_TxSpecButton);
            this.Add(m_fartherOffsetButton);
            this.Add(m_testRangeButton);
            this.Add(m_limitsButton);

            HelpContext = -1;
            Name = "TxOutputSpecMaskPanelInfo";
            Title = "Tx Output Spectrum Setup";
        }

        #endregion private member prototypes

        /// <summary>
        /// Only forwards to the base class, as DisconnectEvents does; the bound keys receive their
        /// parameter objects in BindData, so the panel adds no handlers of its own.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

    }

    /// <summary>
    /// Test Range sub-panel opened from the spectrum panel's Test Range key, holding two
    /// active-function keys for the start and stop burst of the range.
    /// </summary>
    public class TOSPTestRangePanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_startButton;
        private IActiveFunctionSoftKeyInfo m_stopButton;

        // constructor for the panel
        public TOSPTestRangePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Same order rule as the spectrum panel: both keys must exist before BindData assigns
            // their parameters.
            InitializePanel();
            BindData();
        }
        // private member prototypes

        // rebind accessors to data here
        private void BindData()
        {
            // A direct cast, unlike the 'as' casts in the other panels: an entry of another type
            // throws InvalidCastException, while a null lookup result passes through the cast as
            // null.
            m_startButton.SelectedDataParameter =
                (Keysight.SA.Data.IIntParameter)_dataDictionary.SafeGet("TxOutputStartBurst");
            m_stopButton.SelectedDataParameter =
                (Keysight.SA.Data.IIntParameter)_dataDictionary.SafeGet("TxOutputStopBurst");
        }

        private void InitializePanel()
        {
            m_startButton = SoftKeyInfoFactory.CreateInstance(m_startButton);
            m_stopButton = SoftKeyInfoFactory.CreateInstance(m_stopButton);
            
            // build the panel's buttons and ranges here
            m_startButton.ButtonStyle = ActiveFunctionStyle.Normal;
            m_startButton.LabelText1 = "Start Burst";
            m_startButton.Name = "m_startButton";
            m_startButton.UserEnabled = false;
            m_startButton.HelpContext = -1;
            m_stopButton.ButtonStyle = ActiveFunctionStyle.Normal;
            m_stopButton.LabelText1 = "Stop Burst";
            m_stopButton.Name = "m_stopButton";
            m_stopButton.UserEnabled = false;
            m_stopButton.HelpContext = -1;

            this.Add(m_startButton);
            this.Add(m_stopButton);

            Name = "TestRangePanelInfo";
            Title = "Test Range";
        }

    }

    /// <summary>
    /// Measurement TxPowerPanelInfo
    /// </summary>
    public class TxPowerPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_averageButton;
        private IBranchSoftKeyInfo m_testRangeButton;
        private IBranchSoftKeyInfo m_limitsButton;

        /// <summary>
        /// Measurements TxPowerPanelInfo
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public TxPowerPanelInfo(IDataDictionary data)
            : base(data)
        {
            // InitializeLimitsPanel builds all three keys of this panel and must run before
            // BindData dereferences m_averageButton.
            InitializeLimitsPanel();
            BindData();
        }

        private void BindData()
        {
            // Only the Average key is bound to data; the two branch keys carry panel types instead
            // of parameters.
            m_averageButton.SelectedBooleanParameter = _dataDictionary["TxPowerAverageState"]
                as IBooleanParameter;
        }

        #region Before and after handlers

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }
        #endregion Before and after handlers

        #region private member prototypes

        private void InitializeLimitsPanel()
        {
            m_averageButton = SoftKeyInfoFactory.CreateInstance(m_averageButton);
            m_testRangeButton = SoftKeyInfoFactory.CreateInstance(m_testRangeButton);
            m_limitsButton = SoftKeyInfoFactory.CreateInstance(m_limitsButton);

            //// m_averageButton is a IRotarySoftKey
            m_averageButton.ButtonStyle = RotaryStyle.OnOff;
            m_averageButton.LabelText1 = "Average";
            m_averageButton.Name = "m_averageButton";
            m_averageButton.UserEnabled = false;
            m_averageButton.AddElement("On", "Off");
            
            //// m_testRangeButton is a IBranchSoftKey
            m_testRangeButton.ButtonStyle = BranchStyle.Normal;
            m_testRangeButton.HelpContext = -1;
            m_testRangeButton.KeyState = SoftKeyStates.Normal;
            m_testRangeButton.Name = "m_testRangeButton";
            m_testRangeButton.LabelText1 = "Test Range";
            m_testRangeButton.UserEnabled = false;
            // This panel routes its Test Range key to TxPowerTestRangePanelInfo, a different type
            // from the one the spectrum panel opens.
            m_testRangeButton.BranchContext =
                new SoftPanelActivationInfo(typeof(TxPowerTestRangePanelInfo));

            //// m_limitsButton is a IBranchSoftKey
            m_limitsButton.ButtonStyle = BranchStyle.Normal;
            m_limitsButton.HelpContext = -1;
            m_limitsButton.KeyState = SoftKeyStates.Normal;
            m_limitsButton.LabelText1 = "Limits";
            m_limitsButton.Name = "m_limitsButton";
            m_limitsButton.UserEnabled = false;
            m_limitsButton.BranchContext =
                new SoftPanelActivationInfo(typeof(TxPowerLimitsPanelInfo));


            this.Add(m_averageButton);
            this.Add(m_testRangeButton);
            this.Add(m_limitsButton);

            HelpContext = -1; 
            Name = "TxPowerPanelInfo";
            Title = "Tx Power Setting";
        }

        #endregion private member prototypes
    }
}
