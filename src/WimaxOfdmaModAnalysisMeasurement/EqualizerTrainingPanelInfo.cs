/*
 * Builds a soft-key panel of three push keys that together form a one-of-N choice. The choice is
 * bound to the "SetupEqualizerTraining" enum parameter, and each key carries one EqualizerTraining
 * value. While the panel is active, it listens to the "Radio Device" parameter and relabels the
 * same three keys. A Bs device gets downlink text and Latching data/pilot keys; any other device
 * gets uplink text and Push keys.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    class EqualizerTrainingPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// InitializeComponent creates these keys without label text, so their labels first appear
        /// when OnActivated calls SwitchLabelOnRadioDevice.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_chanEstSeqButton;
        private IOneOfNSelectionSoftKeyInfo m_chanEstSeqDataButton;
        private IOneOfNSelectionSoftKeyInfo m_chanEstSeqPilotButton;

        /// <summary>
        /// The DL constants are used when Radio Device is Bs and the UL constants otherwise;
        /// two-line labels fill LabelText1 and LabelText2.
        /// </summary>
        const String DLPreambleLabel1 = "Preamble Only";
        const String DLPreambleDataLabel1 = "Preamble,";
        const String DLPreambleDataLabel2 = "Data && Pilots";
        const String DLPreamblePilotLabel1 = "Preamble";
        const String DLPreamblePilotLabel2 = "&& Pilots";
        const String ULPreambleLabel1 = "No Equalization";
        const String ULPreambleDataLabel1 = "Data && Pilots";
        const String ULPreamblePilotLabel1 = "Pilots Only";

		public EqualizerTrainingPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();

            // Binding the list of three keys to SetupEqualizerTraining makes them mutually
            // exclusive; the ButtonData assigned below is the enum value each key selects.
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(m_chanEstSeqButton);
            list.Add(m_chanEstSeqDataButton);
            list.Add(m_chanEstSeqPilotButton);
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupEqualizerTraining");
            OneOfNInfoListCollection.Add(list);

            // The values stay fixed when labels change, so with a non-Bs device the key reading
            // "No Equalization" still selects PreambleOnly.
            m_chanEstSeqButton.ButtonData = EqualizerTraining.PreambleOnly;
            m_chanEstSeqDataButton.ButtonData = EqualizerTraining.PreambleAndData;
            m_chanEstSeqPilotButton.ButtonData = EqualizerTraining.PreambleAndPilots;

            // Activation and deactivation attach and detach the Radio Device listener, so
            // relabeling only runs while the panel is shown.
            ActiveContext = new EventHandler(OnActivated);
            InactiveContext = new EventHandler(OnInactivated);
        }

        private void OnActivated(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
            radioDevice.AfterValueChanged += new EventHandler(OnRadioDeviceChanged);
            // Called once at activation because Radio Device changes made while the panel was
            // inactive were not observed.
            SwitchLabelOnRadioDevice();
        }

        private void OnInactivated(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
            // A new delegate for the same instance and method compares equal, so this removes the
            // handler added in OnActivated.
            radioDevice.AfterValueChanged -= new EventHandler(OnRadioDeviceChanged);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_chanEstSeqButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_chanEstSeqButton);
            this.m_chanEstSeqDataButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_chanEstSeqDataButton);
            this.m_chanEstSeqPilotButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_chanEstSeqPilotButton);
            this.m_chanEstSeqButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Push;
            this.m_chanEstSeqButton.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            this.m_chanEstSeqButton.HelpContext = 0x00004F5B;
            this.m_chanEstSeqButton.Name = "m_chanEstSeqButton";
            this.m_chanEstSeqDataButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Push;
            this.m_chanEstSeqDataButton.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            this.m_chanEstSeqDataButton.HelpContext = 0x00004F5B;
            this.m_chanEstSeqDataButton.Name = "m_chanEstSeqDataButton";
            this.m_chanEstSeqPilotButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Push;
            this.m_chanEstSeqPilotButton.BranchContext = Agilent.SA.Application.SoftPanelInfo.ReturnToPrevious;
            this.m_chanEstSeqPilotButton.HelpContext = 0x00004F5B;
            this.m_chanEstSeqPilotButton.Name = "m_chanEstSeqPilotButton";
            this.Add(this.m_chanEstSeqButton);
            this.Add(this.m_chanEstSeqDataButton);
            this.Add(this.m_chanEstSeqPilotButton);
            this.HelpContext = 0x00004F5B;
            this.Name = "EqualizerTrainingPanel";
            this.Title = "Eq Training";
		}
		#endregion

        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            SwitchLabelOnRadioDevice();
        }
        /// <summary>
        /// The Bs case is tested explicitly; every other RadioDevice value falls to the uplink
        /// labels.
        /// </summary>
        private void SwitchLabelOnRadioDevice()
        {
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            if(radioDevice.Value.Equals(RadioDevice.Bs))
            {
                m_chanEstSeqButton.LabelText1 = DLPreambleLabel1;
                m_chanEstSeqDataButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Latching;
                m_chanEstSeqDataButton.LabelText1 = DLPreambleDataLabel1;
                m_chanEstSeqDataButton.LabelText2 = DLPreambleDataLabel2;
                m_chanEstSeqPilotButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Latching;
                m_chanEstSeqPilotButton.LabelText1 = DLPreamblePilotLabel1;
                m_chanEstSeqPilotButton.LabelText2 = DLPreamblePilotLabel2;
            }
            else
            {
                m_chanEstSeqButton.LabelText1 = ULPreambleLabel1;
                // Because the key objects are reused, the non-Bs branch must restore Push style
                // and clear LabelText2, undoing what the Bs branch set.
                m_chanEstSeqDataButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Push;
                m_chanEstSeqDataButton.LabelText1 = ULPreambleDataLabel1;
                m_chanEstSeqDataButton.LabelText2 = String.Empty;
                m_chanEstSeqPilotButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Push;
                m_chanEstSeqPilotButton.LabelText1 = ULPreamblePilotLabel1;
                m_chanEstSeqPilotButton.LabelText2 = String.Empty;
            }
        }
	}
}
