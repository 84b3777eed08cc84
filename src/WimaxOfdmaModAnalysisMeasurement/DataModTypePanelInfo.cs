/*
 * Builds the "Mod Type" soft-key panel, whose seven modulation and code-rate keys form one
 * one-of-N group. An optional bool first argument chooses single burst or uniform zone mode, which
 * sets the help context and which setup parameter the group binds to. ConnectEvents subscribes to
 * "Radio Device" changes and runs the handler at once. The handler enables the three 64QAM keys
 * only for BaseStation and rebinds the group to the Bs or Ms parameter. DisconnectEvents removes
 * that subscription.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    internal class DataModTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Null until InitializeComponent assigns them; the constructor puts all seven into the
        /// panel's single one-of-N group and gives each a SingleBurstModType value.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_QPSK1by2Button;
        private IOneOfNSelectionSoftKeyInfo m_QPSK3by4Button;
        private IOneOfNSelectionSoftKeyInfo m_16QAM1by2Button;
        private IOneOfNSelectionSoftKeyInfo m_16QAM3by4Button;
        private IOneOfNSelectionSoftKeyInfo m_64QAM1by2Button;        
        private IOneOfNSelectionSoftKeyInfo m_64QAM2by3Button;        
        private IOneOfNSelectionSoftKeyInfo m_64QAM3by4Button;
        /// <summary>
        /// Starts true, and only a bool first constructor argument changes it; the value picks the
        /// help context and which of the two setup parameter pairs the group binds to.
        /// </summary>
        private bool m_IsSingleBurst = true;
        
        public DataModTypePanelInfo(IDataDictionary data,object[] args)
        : base(data, args)
        {
            // A null, empty or non-bool args leaves single burst mode; for example { false }
            // selects uniform zone, while { "false" } is ignored because the is-bool test fails.
            if (args != null)
            {
                if (args.Length > 0)
                {
                    if (args[0] is bool)
                    {
                        m_IsSingleBurst = Convert.ToBoolean(args[0]);
                    }                    
                }                
            }
            // Must run before the group is built, since the key fields are still null until this
            // call assigns them.
            InitializeComponent();

            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.Add(m_QPSK1by2Button);
            oneOfNList.Add(m_QPSK3by4Button);
            oneOfNList.Add(m_16QAM1by2Button);
            oneOfNList.Add(m_16QAM3by4Button);
            oneOfNList.Add(m_64QAM1by2Button);
            oneOfNList.Add(m_64QAM2by3Button);
            oneOfNList.Add(m_64QAM3by4Button);

            // The panel adds only this group, which is why RadioDeviceButtonControl can reach it
            // as OneOfNInfoListCollection[0].
            OneOfNInfoListCollection.Add(oneOfNList);

            // Both modes use the same SingleBurstModType values; only the bound parameter differs
            // between them.
            m_QPSK1by2Button.ButtonData = SingleBurstModType.QPSK1By2;
            m_QPSK3by4Button.ButtonData = SingleBurstModType.QPSK3By4;
            m_16QAM1by2Button.ButtonData = SingleBurstModType.QAM16By12;
            m_16QAM3by4Button.ButtonData = SingleBurstModType.QAM16By34;
            m_64QAM1by2Button.ButtonData = SingleBurstModType.QAM64By12;
            m_64QAM2by3Button.ButtonData = SingleBurstModType.QAM64By23;
            m_64QAM3by4Button.ButtonData = SingleBurstModType.QAM64By34;

            // Every key and the panel itself share one help context, chosen by mode.
            if (m_IsSingleBurst == true)
            {
                m_QPSK1by2Button.HelpContext = 20301;
                m_QPSK3by4Button.HelpContext = 20301;
                m_16QAM1by2Button.HelpContext = 20301;
                m_16QAM3by4Button.HelpContext = 20301;
                m_64QAM1by2Button.HelpContext = 20301;
                m_64QAM2by3Button.HelpContext = 20301;
                m_64QAM3by4Button.HelpContext = 20301;
                this.HelpContext = 20301;
            }
            else // Ref 20354
            {
                m_QPSK1by2Button.HelpContext = 20354;
                m_QPSK3by4Button.HelpContext = 20354;
                m_16QAM1by2Button.HelpContext = 20354;
                m_16QAM3by4Button.HelpContext = 20354;
                m_64QAM1by2Button.HelpContext = 20354;
                m_64QAM2by3Button.HelpContext = 20354;
                m_64QAM3by4Button.HelpContext = 20354;
                this.HelpContext = 20354;
            }
        }

        /// <summary>
        /// The handler is called once right after subscribing, so key enablement and the binding
        /// match the current Radio Device before any change arrives.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter<Agilent.SA.Types.RadioDevice> radioDeviceParam = _dataDictionary["Radio Device"] as IEnumParameter<Agilent.SA.Types.RadioDevice>;
            radioDeviceParam.AfterValueChanged += RadioDeviceValueChanged;
            RadioDeviceValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Undoes the subscription made in ConnectEvents, so later Radio Device changes no longer
        /// reach this panel.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter<Agilent.SA.Types.RadioDevice> radioDeviceParam = _dataDictionary.SafeGet<IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");
            radioDeviceParam.AfterValueChanged -= RadioDeviceValueChanged;
        }
        private void InitializeComponent()
        {
            m_QPSK1by2Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);
            m_QPSK3by4Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);
            m_16QAM1by2Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);
            m_16QAM3by4Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);
            m_64QAM1by2Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);            
            m_64QAM2by3Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);
            m_64QAM3by4Button = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2Button);
            // 
            // m_QPSK1by2Button
            // 
            m_QPSK1by2Button.LabelText1 = "QPSK-1/2";
            m_QPSK1by2Button.Name = "m_QPSK1by2Button";
            m_QPSK1by2Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // 
            // m_QPSK3by4Button
            // 
            m_QPSK3by4Button.LabelText1 = "QPSK-3/4";
            m_QPSK3by4Button.Name = "m_QPSK3by4Button";
            m_QPSK3by4Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // 
            // m_16QAM1by2Button
            // 
            m_16QAM1by2Button.LabelText1 = "16QAM-1/2";
            m_16QAM1by2Button.Name = "m_16QAM1by2Button";
            m_16QAM1by2Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // 
            // m_16QAM3by4Button
            // 
            m_16QAM3by4Button.LabelText1 = "16QAM-3/4";
            m_16QAM3by4Button.Name = "m_16QAM3by4Button";
            m_16QAM3by4Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // 
            // m_64QAM1by2Button
            // 
            m_64QAM1by2Button.LabelText1 = "64QAM-1/2";
            m_64QAM1by2Button.Name = "m_64QAM1by2Button";
            m_64QAM1by2Button.BranchContext = SoftPanelInfo.ReturnToPrevious;            
            // 
            // m_64QAM2by3Button
            // 
            m_64QAM2by3Button.LabelText1 = "64QAM-2/3";
            m_64QAM2by3Button.Name = "m_64QAM2by3Button";
            m_64QAM2by3Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // 
            // m_64QAM3by4Button
            // 
            m_64QAM3by4Button.LabelText1 = "64QAM-3/4";
            m_64QAM3by4Button.Name = "m_64QAM3by4Button";
            m_64QAM3by4Button.BranchContext = SoftPanelInfo.ReturnToPrevious;            

            this.Add(m_QPSK1by2Button);
            this.Add(m_QPSK3by4Button);
            this.Add(m_16QAM1by2Button);
            this.Add(m_16QAM3by4Button);
            this.Add(m_64QAM1by2Button);
            this.Add(m_64QAM2by3Button);
            this.Add(m_64QAM3by4Button);

            Name = "DataModTypePanel";
            Title = "Mod Type";
        }

        /// <summary>
        /// Sender and args are unused; the handler reads the current value from the data dictionary
        /// instead.
        /// </summary>
        private void RadioDeviceValueChanged(object sender, EventArgs e)
        {
            RadioDeviceButtonControl();            
        }

        /// <summary>
        /// Every Radio Device value other than BaseStation disables the 64QAM keys and binds an Ms
        /// parameter. Mode then picks between the two parameters: a non-BaseStation device in
        /// single burst mode binds SetupSingleBurstModTypeMs.
        /// </summary>
        private void RadioDeviceButtonControl()
        {
            IEnumParameter<Agilent.SA.Types.RadioDevice> radioDeviceParam = _dataDictionary["Radio Device"] as IEnumParameter<Agilent.SA.Types.RadioDevice>;
            Agilent.SA.Types.RadioDevice curRadioDevice = radioDeviceParam.Value;

            //Add 64QAM if RadioDevice is BaseStation
            if (curRadioDevice.Equals(Agilent.SA.Types.RadioDevice.BaseStation))
            {
                m_64QAM1by2Button.Enabled = true;
                m_64QAM2by3Button.Enabled = true;
                m_64QAM3by4Button.Enabled = true;
                // The binding is set here, not in the constructor, so it follows every Radio
                // Device change.
                var oneOfNList = OneOfNInfoListCollection[0];
                if (m_IsSingleBurst == true)
                {
                    oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeBs");
                }
                else
                {
                    oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupUniformZoneModTypeBs");
                }
            }
            else
            {
                m_64QAM1by2Button.Enabled = false;
                m_64QAM2by3Button.Enabled = false;
                m_64QAM3by4Button.Enabled = false;
                var oneOfNList = OneOfNInfoListCollection[0];
                if (m_IsSingleBurst == true)
                {
                    oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeMs");
                }
                else
                {
                    oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupUniformZoneModTypeMs");
                }
            }            
        }


    }
}
