/*
 * Builds the trigger-setup soft panels for baseband IQ triggering. An abstract base lays out
 * Level, Slope and Delay keys and binds them to data-dictionary parameters. Six concrete panels
 * differ only in the dictionary keys, resource title and help contexts they supply. The base
 * constructor creates the keys first and binds parameters second, and both steps call virtual
 * hooks so a subclass can add keys; the Aux IQ Mag panel uses these hooks to add trigger
 * center-frequency and bandwidth keys at positions 3 and 4. When a panel becomes active it makes
 * one of its own keys the active function.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Text;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCommon;
using Keysight.SA.Data;
using Keysight.SA.Drawing;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Subclasses supply the parameters, title and help contexts through the abstract getters.
    /// These are called from the base constructor, so overrides run before the subclass constructor
    /// body and must not rely on state set there.
    /// </summary>
    public abstract class BbiqTriggerSetupPanelInfo : SoftPanelInfo
    {
#region Private Data Members

        protected IActiveFunctionSoftKeyInfo m_levelButton; //trigger Level key 
        protected IRotarySoftKeyInfo m_slopeButton; //trigger Slope key 
        protected IActiveFunctionSoftKeyInfo m_delayButton; //trigger Delay key
        /// <summary>
        /// Fetched once in BindData; they stay null when the data dictionary is null.
        /// </summary>
        private IAmplitudeParameter m_levelParameter;
        private IEnumParameter m_slopeParameter;
        private ITimeParameter m_delayParameter;
        private IBooleanParameter m_delayParameterState;
#endregion

#region Protected Abstract Functions
        /// <summary>
        /// Called during construction: the title and help contexts from InitializeComponent, the
        /// parameter getters from BindData.
        /// </summary>
        protected abstract string GetTrigSetupPanelTitle(ResourceManager res);
        protected abstract IAmplitudeParameter GetLevelParameter();
        protected abstract IEnumParameter GetSlopeParameter();
        protected abstract ITimeParameter GetDelayParameter();
        protected abstract IBooleanParameter GetDelayStateParameter();
        protected abstract int GetLevelHelpContext();
        protected abstract int GetSlopeHelpContext();
        protected abstract int GetDelayHelpContext();

#endregion


#region Constructor
        /// <summary>
        /// Keys are created and laid out before any parameter is bound, because BindData assigns
        /// parameters onto the key objects that InitializeComponent creates.
        /// </summary>
        protected BbiqTriggerSetupPanelInfo (IDataDictionary dic)
            : base(dic)
        {
            InitializeComponent();
            BindData();
        }
#endregion

#region Initializatin
        /// <summary>
        /// Creates the three base keys at positions 0 to 2, then lets the subclass create its extra
        /// keys, then sets the title. It adds the base keys before calling AddAdditionalButtons, so
        /// subclass keys follow them in the panel. Labels are looked up by key in the resource set
        /// named by BbiqTriggerPanelInfo.ResourceFileName in the executing assembly. The
        /// ActiveContext handler is subscribed last.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager res = new ResourceManager(BbiqTriggerPanelInfo.ResourceFileName, Assembly.GetExecutingAssembly());

            this.m_levelButton = SoftKeyInfoFactory.CreateInstance(m_levelButton);
            this.m_slopeButton = SoftKeyInfoFactory.CreateInstance(m_slopeButton);
            this.m_delayButton = SoftKeyInfoFactory.CreateInstance(m_delayButton);

            // 
            // m_levelButton
            // 
            this.m_levelButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Standard;
            this.m_levelButton.BinaryVisible = false;
            this.m_levelButton.Enabled = true;
            this.m_levelButton.HelpContext = this.GetLevelHelpContext();
            this.m_levelButton.LabelText1 = res.GetString("TriggerLevel");
            this.m_levelButton.Name = "m_levelButton";
            this.m_levelButton.Position = 0;
            this.m_levelButton.UserEnabled = false;
            this.m_levelButton.Visible = true;
            // 
            // m_slopeButton
            // 
            this.m_slopeButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.RotaryHorizontal;
            this.m_slopeButton.Enabled = true;
            this.m_slopeButton.HelpContext = this.GetSlopeHelpContext();
            this.m_slopeButton.LabelText1 = res.GetString("TrigSlope");
            this.m_slopeButton.Name = "m_slopeButton";
            this.m_slopeButton.Position = 1;
            this.m_slopeButton.UserEnabled = false;
            this.m_slopeButton.Visible = true;
            this.m_slopeButton.AddElement(res.GetString("SlopePositive"), Slope.SlopePositive);
            this.m_slopeButton.AddElement(res.GetString("SlopeNegative"), Slope.SlopeNegative);
            
            // 
            // m_delayButton
            // 
            this.m_delayButton.BinaryLeftText = "On";
            this.m_delayButton.BinaryRightText = "Off";
            this.m_delayButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Binary;
            this.m_delayButton.Enabled = true;
            this.m_delayButton.HelpContext = this.GetDelayHelpContext();
            this.m_delayButton.LabelText1 = res.GetString("TrigDelay");
            this.m_delayButton.Name = "m_delayButton";
            this.m_delayButton.Position = 2;
            this.m_delayButton.UserEnabled = false;
            this.m_delayButton.Visible = true;

            this.CreateAdditionalButtons(res);

            this.Title = GetTrigSetupPanelTitle(res);

            this.Add(m_levelButton);
            this.Add(m_slopeButton);
            this.Add(m_delayButton);
            this.AddAdditionalButtons();

            this.ActiveContext += new System.EventHandler(this.OnActiveContext);
        }

        /// <summary>
        /// Binds each key to its subclass-provided parameter; with no data dictionary the keys stay
        /// unbound. The delay key carries both the time value and the on/off state. Its toggle is
        /// read from the state's current Value, so GetDelayStateParameter must return a non-null
        /// IBooleanParameter here. Subclass parameters are bound last.
        /// </summary>
        private void BindData()
        {
            // Returning here also skips BindAdditionalParameters, so any subclass keys are left
            // unbound as well.
            if (null == _dataDictionary)
                return;

            m_levelParameter = GetLevelParameter();
            m_slopeParameter = GetSlopeParameter();
            m_delayParameter = GetDelayParameter();
            m_delayParameterState = GetDelayStateParameter();

            m_levelButton.SelectedDataParameter = m_levelParameter;
            m_slopeButton.SelectedEnumParameter = m_slopeParameter;

            m_delayButton.SelectedDataParameter = m_delayParameter;
            m_delayButton.SelectedBooleanParameter = m_delayParameterState;
            // Seeds the On/Off toggle to match the delay state held by the parameter when the
            // panel is built.
            m_delayButton.BinaryToggle = m_delayParameterState.Value;
            m_delayButton.BinaryVisible = true;

            // Reached only after the base keys are bound and only when the dictionary exists.
            this.BindAdditionalParameters();
        }

#endregion

#region Event Handlers
        /// <summary>
        /// Applies dynamic properties before checking the active function, so the check sees the
        /// panel's updated state.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            ApplyProperties(); // Apply any dynamic properties

            // in case panel is activated through BTI key, no active function 
            // has been assigned. If user presses Next, Prev, than first softkey
            // should become selected active function
            if (!ActiveFunctionIsFromThis())
                ActiveFunction = m_levelButton;
        }
#endregion

#region Overridable Functions
        /// <summary>
        /// Called from InitializeComponent before Title is set and before any key is added. An
        /// override creates and configures its keys here and adds them in AddAdditionalButtons.
        /// </summary>
        protected virtual void CreateAdditionalButtons(ResourceManager res)
        {
        }
        /// <summary>
        /// Called after the three base keys are added, so keys added here come after them.
        /// </summary>
        protected virtual void AddAdditionalButtons()
        {
        }

        /// <summary>
        /// Called at the end of BindData, and only when the data dictionary is non-null.
        /// </summary>
        protected virtual void BindAdditionalParameters()
        {
        }
        /// <summary>
        /// Reports whether the current active function belongs to this panel. The base checks only
        /// the level and delay keys; the slope key is not checked.
        /// </summary>
        protected virtual bool ActiveFunctionIsFromThis()
        {
            if (ActiveFunction == m_levelButton)
                return true;
            if (ActiveFunction == m_delayButton)
                return true;
            else
                return false;
        }
#endregion

    }

    /// <summary>
    /// Panel titled by the "IQMag" resource and bound to the "BBIQ Mag Trigger ..." dictionary
    /// entries.
    /// </summary>
    public class BbiqTriggerIQMagPanelInfo : BbiqTriggerSetupPanelInfo
    {
        public BbiqTriggerIQMagPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        protected override string GetTrigSetupPanelTitle(ResourceManager res)
        {
            return res.GetString("IQMag");
        }
        protected override IAmplitudeParameter GetLevelParameter()
        {
            return _dataDictionary["BBIQ Mag Trigger Level"] as IAmplitudeParameter;
        }
        protected override IEnumParameter GetSlopeParameter()
        {
            return _dataDictionary["BBIQ Mag Trigger Slope"] as IEnumParameter;
        }
        protected override ITimeParameter GetDelayParameter()
        {
            return _dataDictionary["BBIQ Mag Trigger Delay"] as ITimeParameter;
        }
        protected override IBooleanParameter GetDelayStateParameter()
        {
            return _dataDictionary["BBIQ Mag Trigger Delay State"] as IBooleanParameter;
        }
        protected override int GetLevelHelpContext()
        {
            return 29953;
        }
        protected override int GetSlopeHelpContext()
        {
            return 29954;
        }
        protected override int GetDelayHelpContext()
        {
            return 29955;
        }
    }

    /// <summary>
    /// Panel titled by the "I" resource and bound to the "BBIQ I Trigger ..." dictionary entries.
    /// </summary>
    public class BbiqTriggerIDemodPanelInfo : BbiqTriggerSetupPanelInfo
    {
        public BbiqTriggerIDemodPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        protected override string GetTrigSetupPanelTitle(ResourceManager res)
        {
            return res.GetString("I");
        }
        protected override IAmplitudeParameter GetLevelParameter()
        {
            return _dataDictionary["BBIQ I Trigger Level"] as IAmplitudeParameter;
        }
        protected override IEnumParameter GetSlopeParameter()
        {
            return _dataDictionary["BBIQ I Trigger Slope"] as IEnumParameter;
        }
        protected override ITimeParameter GetDelayParameter()
        {
            return _dataDictionary["BBIQ I Trigger Delay"] as ITimeParameter;
        }
        protected override IBooleanParameter GetDelayStateParameter()
        {
            return _dataDictionary["BBIQ I Trigger Delay State"] as IBooleanParameter;
        }
        protected override int GetLevelHelpContext()
        {
            return 29957;
        }
        protected override int GetSlopeHelpContext()
        {
            return 29958;
        }
        protected override int GetDelayHelpContext()
        {
            return 29959;
        }
    }

    /// <summary>
    /// Panel titled by the "Q" resource and bound to the "BBIQ Q Trigger ..." dictionary entries.
    /// </summary>
    public class BbiqTriggerQDemodPanelInfo : BbiqTriggerSetupPanelInfo
    {
        public BbiqTriggerQDemodPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        protected override string GetTrigSetupPanelTitle(ResourceManager res)
        {
            return res.GetString("Q");
        }
        protected override IAmplitudeParameter GetLevelParameter()
        {
            return _dataDictionary["BBIQ Q Trigger Level"] as IAmplitudeParameter;
        }
        protected override IEnumParameter GetSlopeParameter()
        {
            return _dataDictionary["BBIQ Q Trigger Slope"] as IEnumParameter;
        }
        protected override ITimeParameter GetDelayParameter()
        {
            return _dataDictionary["BBIQ Q Trigger Delay"] as ITimeParameter;
        }
        protected override IBooleanParameter GetDelayStateParameter()
        {
            return _dataDictionary["BBIQ Q Trigger Delay State"] as IBooleanParameter;
        }
        protected override int GetLevelHelpContext()
        {
            return 29960;
        }
        protected override int GetSlopeHelpContext()
        {
            return 29961;
        }
        protected override int GetDelayHelpContext()
        {
            return 29962;
        }
    }

    /// <summary>
    /// Panel titled by the "InputI" resource and bound to the "BBIQ I Input Trigger ..." dictionary
    /// entries.
    /// </summary>
    public class BbiqTriggerIInputPanelInfo : BbiqTriggerSetupPanelInfo
    {
        public BbiqTriggerIInputPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        protected override string GetTrigSetupPanelTitle(ResourceManager res)
        {
            return res.GetString("InputI");
        }
        protected override IAmplitudeParameter GetLevelParameter()
        {
            return _dataDictionary["BBIQ I Input Trigger Level"] as IAmplitudeParameter;
        }
        protected override IEnumParameter GetSlopeParameter()
        {
            return _dataDictionary["BBIQ I Input Trigger Slope"] as IEnumParameter;
        }
        protected override ITimeParameter GetDelayParameter()
        {
            return _dataDictionary["BBIQ I Input Trigger Delay"] as ITimeParameter;
        }
        protected override IBooleanParameter GetDelayStateParameter()
        {
            return _dataDictionary["BBIQ I Input Trigger Delay State"] as IBooleanParameter;
        }
        protected override int GetLevelHelpContext()
        {
            return 29964;
        }
        protected override int GetSlopeHelpContext()
        {
            return 29965;
        }
        protected override int GetDelayHelpContext()
        {
            return 29966;
        }
    }
    /// <summary>
    /// Panel titled by the "InputQ" resource and bound to the "BBIQ Q Input Trigger ..." dictionary
    /// entries.
    /// </summary>
    public class BbiqTriggerQInputPanelInfo : BbiqTriggerSetupPanelInfo
    {
        public BbiqTriggerQInputPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        protected override string GetTrigSetupPanelTitle(ResourceManager res)
        {
            return res.GetString("InputQ");
        }
        protected override IAmplitudeParameter GetLevelParameter()
        {
            return _dataDictionary["BBIQ Q Input Trigger Level"] as IAmplitudeParameter;
        }
        protected override IEnumParameter GetSlopeParameter()
        {
            return _dataDictionary["BBIQ Q Input Trigger Slope"] as IEnumParameter;
        }
        protected override ITimeParameter GetDelayParameter()
        {
            return _dataDictionary["BBIQ Q Input Trigger Delay"] as ITimeParameter;
        }
        protected override IBooleanParameter GetDelayStateParameter()
        {
            return _dataDictionary["BBIQ Q Input Trigger Delay State"] as IBooleanParameter;
        }
        protected override int GetLevelHelpContext()
        {
            return 29968;
        }
        protected override int GetSlopeHelpContext()
        {
            return 29969;
        }
        protected override int GetDelayHelpContext()
        {
            return 29970;
        }
    }

    /// <summary>
    /// Adds trigger center-frequency and bandwidth keys, at positions 3 and 4, to the three base
    /// keys. They are bound to the "BBIQ Aux Mag Trigger CF" and "BBIQ Aux Mag Trigger BW" entries.
    /// </summary>
    public class BbiqTriggerAuxIQMagPanelInfo : BbiqTriggerSetupPanelInfo
    {
        /// <summary>
        /// Assigned in CreateAdditionalButtons, which runs inside the base constructor, so these
        /// are set before this class's constructor body runs.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_centerFreqButton; //CF key 
        protected IActiveFunctionSoftKeyInfo m_bandwidthButton; //BW key 
        private IFrequencyParameter m_centerFreqParameter;
        private IFrequencyParameter m_bandwidthParameter;

        public BbiqTriggerAuxIQMagPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        protected override string GetTrigSetupPanelTitle(ResourceManager res)
        {
            return res.GetString("AuxIQMag");
        }
        protected override IAmplitudeParameter GetLevelParameter()
        {
            return _dataDictionary["BBIQ Aux Mag Trigger Level"] as IAmplitudeParameter;
        }
        protected override IEnumParameter GetSlopeParameter()
        {
            return _dataDictionary["BBIQ Aux Mag Trigger Slope"] as IEnumParameter;
        }
        protected override ITimeParameter GetDelayParameter()
        {
            return _dataDictionary["BBIQ Aux Mag Trigger Delay"] as ITimeParameter;
        }
        protected override IBooleanParameter GetDelayStateParameter()
        {
            return _dataDictionary["BBIQ Aux Mag Trigger Delay State"] as IBooleanParameter;
        }
        protected override int GetLevelHelpContext()
        {
            return 29972;
        }
        protected override int GetSlopeHelpContext()
        {
            return 29973;
        }
        protected override int GetDelayHelpContext()
        {
            return 29974;
        }

        /// <summary>
        /// Runs from the base InitializeComponent. It creates and configures the two keys but does
        /// not add them; AddAdditionalButtons adds them after the base keys. The center-frequency
        /// key shows two label lines.
        /// </summary>
        protected override void CreateAdditionalButtons(ResourceManager res)
        {
            this.m_centerFreqButton = SoftKeyInfoFactory.CreateInstance(m_centerFreqButton);
            this.m_bandwidthButton = SoftKeyInfoFactory.CreateInstance(m_bandwidthButton);
            // 
            // m_centerFreqButton
            // 
            this.m_centerFreqButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.RotaryVertical;
            this.m_centerFreqButton.BinaryVisible = false;
            this.m_centerFreqButton.Enabled = true;
            this.m_centerFreqButton.HelpContext = 29975;
            this.m_centerFreqButton.LabelText1 = res.GetString("Trigger");
            this.m_centerFreqButton.LabelText2 = res.GetString("CenterFreq");
            this.m_centerFreqButton.Name = "m_centerFreqButton";
            this.m_centerFreqButton.Position = 3;
            this.m_centerFreqButton.UserEnabled = false;
            this.m_centerFreqButton.Visible = true;
            // 
            // m_bandwidthButton
            // 
            this.m_bandwidthButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Standard;
            this.m_bandwidthButton.BinaryVisible = false;
            this.m_bandwidthButton.Enabled = true;
            this.m_bandwidthButton.HelpContext = 29976;
            this.m_bandwidthButton.LabelText1 = res.GetString("TriggerBW");
            this.m_bandwidthButton.Name = "m_bandwidthButton";
            this.m_bandwidthButton.Position = 4;
            this.m_bandwidthButton.UserEnabled = false;
            this.m_bandwidthButton.Visible = true;
        }
        /// <summary>
        /// Adds the keys in position order after the base Level, Slope and Delay keys.
        /// </summary>
        protected override void AddAdditionalButtons()
        {
            this.Add(m_centerFreqButton);
            this.Add(m_bandwidthButton);
        }

        /// <summary>
        /// Reached only from BindData after its null check, so _dataDictionary is non-null here.
        /// Both entries are read as IFrequencyParameter.
        /// </summary>
        protected override void BindAdditionalParameters()
        {
            m_centerFreqParameter = _dataDictionary["BBIQ Aux Mag Trigger CF"] as IFrequencyParameter;
            m_centerFreqButton.SelectedDataParameter = m_centerFreqParameter;

            m_bandwidthParameter = _dataDictionary["BBIQ Aux Mag Trigger BW"] as IFrequencyParameter;
            m_bandwidthButton.SelectedDataParameter = m_bandwidthParameter;
        }

        /// <summary>
        /// Checks this panel's two keys first and then the base keys. This way, activating the
        /// panel keeps a center-frequency or bandwidth active function instead of switching to
        /// Level.
        /// </summary>
        protected override bool ActiveFunctionIsFromThis()
        {
            if (ActiveFunction == m_centerFreqButton)
                return true;
            if (ActiveFunction == m_bandwidthButton)
                return true;
            return base.ActiveFunctionIsFromThis();
        }
    }

}
