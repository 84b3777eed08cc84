/*
 * Builds a soft-key panel for picking the cold temperature that the noise figure measurement uses.
 * It holds a User/Default pair bound to the TColdMode enum, an on/off rotary key for the SNS cold
 * mode, and an action key that sets a boolean parameter. The constructor looks up the dictionary
 * parameters before creating the keys. One handler runs once from the constructor and again
 * whenever SNS Attached, SNS cold mode or TColdMode changes; it sets the keys' enabled states and
 * supplemental text, and SetActiveFunction then picks what the active function edits.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Measurements.NoiseFigure.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class TColdPanelInfo : SoftPanelInfo
    {
        private IActiveOneOfNSelectionSoftKeyInfo m_UserButton;
        private IOneOfNSelectionSoftKeyInfo m_DefaultButton;
        private IRotarySoftKeyInfo m_SNSTColdModeButton;
        private IImmediateActionSoftKeyInfo m_UserTColdFromSNSButton;
        private IEnumParameter m_TColdMode;
        private ITemperatureParameter m_UserTcoldTempParam;
        private IBooleanParameter m_SNSAttached;
        private IDoubleParameter m_SNSTColdValue;
        private IBooleanParameter m_SNSTColdMode;
        private IEnumParameter m_NoiseSourcePreference;
        private IBooleanParameter m_UserTColdFromSNS;

        public TColdPanelInfo(IDataDictionary dd) : base(dd)
        {
            // These lookups must come before InitializeComponent, which reads m_SNSTColdMode to
            // set up the rotary key, and before the handler call at the end of the constructor,
            // which reads all of them.
            m_TColdMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TColdMode);
            m_SNSAttached = _dataDictionary.SafeGet<IBooleanParameter>("SNS Attached");
            m_SNSTColdValue = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SNSTColdValue);
            m_SNSTColdMode = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);
            m_NoiseSourcePreference = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
            m_UserTColdFromSNS = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UserTColdFromSNS);
            
            InitializeComponent();

            // Instantiate parameters
            m_UserTcoldTempParam = new TemperatureParameter();

            // Value, MaxValue and MinValue are all 296.5, so this display-only parameter allows
            // exactly one value; SetActiveFunction shows it when the mode is DefaultHot.
            m_UserTcoldTempParam.Value = 296.5;

            m_UserTcoldTempParam.MaxValue = 296.5;
            m_UserTcoldTempParam.MinValue = 296.5;

            m_UserTcoldTempParam.FormatString = "{0:F2}K";
            m_UserTcoldTempParam.FormattedValue = "296.50";

            m_UserTcoldTempParam.DisplayName = NoiseFigureResources.DefaultTcold;
      
            // Hook up the buttons to the parameters
            OneOfNInfoList of2list =
                new OneOfNInfoList(new IOneOfNSelectionInfo[]
                                       {
                                           m_UserButton, m_DefaultButton
                                       });
            // Binding the list to m_TColdMode makes the two keys a one-of-two choice; the
            // ButtonData set below gives each key the enum value it stands for.
            of2list.BindParameter = m_TColdMode;

            OneOfNInfoListCollection.Add(of2list);

            m_UserButton.ButtonData = NoiseFigureEnums.TColdMode.User;
            m_DefaultButton.ButtonData = NoiseFigureEnums.TColdMode.DefaultHot;

            // Passing this as sender sets the enabled states and supplemental text but skips
            // SetActiveFunction, which ConnectEvents calls later.
            SNSAttachedOrTColdModeValueChanged(this, new EventArgs());

			Name = "_Tcold";
            Title = SoftpanelResources.TColdTitle;
            HelpContext = 27458;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // SNS Attached, SNS cold mode and TColdMode share one handler because each one feeds
            // the same enable decision; the SNS cold value only refreshes the rotary key's text.
            m_SNSAttached.AfterValueChanged += SNSAttachedOrTColdModeValueChanged;
            m_SNSTColdValue.AfterValueChanged += SNSTColdValueValueChanged;
            m_SNSTColdMode.AfterValueChanged += SNSAttachedOrTColdModeValueChanged;
            m_TColdMode.AfterValueChanged += SNSAttachedOrTColdModeValueChanged;
            
            SetActiveFunction();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // These must remove exactly the handlers ConnectEvents added, or the panel stays
            // subscribed to dictionary parameters after it is hidden.
            m_SNSAttached.AfterValueChanged -= SNSAttachedOrTColdModeValueChanged;
            m_SNSTColdValue.AfterValueChanged -= SNSTColdValueValueChanged;
            m_SNSTColdMode.AfterValueChanged -= SNSAttachedOrTColdModeValueChanged;
            m_TColdMode.AfterValueChanged -= SNSAttachedOrTColdModeValueChanged;
        }


        private void InitializeComponent()
        {
            // User button
            m_UserButton = SoftKeyInfoFactory.CreateInstance(m_UserButton);
            m_DefaultButton = SoftKeyInfoFactory.CreateInstance(m_DefaultButton);
            m_SNSTColdModeButton = SoftKeyInfoFactory.CreateInstance(m_SNSTColdModeButton);
            m_UserTColdFromSNSButton = SoftKeyInfoFactory.CreateInstance(m_UserTColdFromSNSButton);

            m_UserButton.ButtonStyle = Agilent.SA.AppCommon.ActiveOneOfNSelectionStyle.Active;
            m_UserButton.Enabled = true;
            m_UserButton.HelpContext = 27460;
            ((IActiveOneOfNSelectionSoftKeyInfo) m_UserButton).SelectedDataParameter = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.TCold);
            m_UserButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;

            //******Multi-Line, User Button Info keys
            m_UserButton.SetMultilineLabels(SoftpanelResources.User);
            m_UserButton.Name = "m_UserButton";
			m_UserButton.Position = 0;
			m_UserButton.UserEnabled = true;
            m_UserButton.Visible = true;

            Add(m_UserButton);

            ((IImmediateActionSoftKeyInfo) m_DefaultButton).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneOfN;
            m_DefaultButton.Enabled = true;
            m_DefaultButton.HelpContext = 27458;
            m_DefaultButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.OnOff;
            //******Multi-Line, Default Button Info keys
            m_DefaultButton.SetMultilineLabels(SoftpanelResources.Default);
            ((IImmediateActionSoftKeyInfo) m_DefaultButton).SupplementalText = "296.50 K";
            m_DefaultButton.Name = "m_DefaultButton";
            m_DefaultButton.Position = 1;
            m_DefaultButton.UserEnabled = false;
            m_DefaultButton.Visible = true;
            m_DefaultButton.Click += OnDefaultClick;
            
            Add(m_DefaultButton);


			// SNS Tcold Mode button
			m_SNSTColdModeButton.ButtonStyle = RotaryStyle.RotaryBoolean;
			m_SNSTColdModeButton.Enabled = true;
			m_SNSTColdModeButton.HelpContext = 27461;
            m_SNSTColdModeButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
            //******Multi-Line, SNS TCold Button Info keys
            m_SNSTColdModeButton.SetMultilineLabels(SoftpanelResources.SnsTCold);
			m_SNSTColdModeButton.SupplementalText = "---";
			m_SNSTColdModeButton.Name = "m_SNSButton";
			m_SNSTColdModeButton.Position = 2;
			m_SNSTColdModeButton.UserEnabled = false;
			m_SNSTColdModeButton.Visible = true;

			if (m_SNSTColdMode != null)
			{
				m_SNSTColdModeButton.AddElement(SoftpanelResources.On, true);
				m_SNSTColdModeButton.AddElement(SoftpanelResources.Off, false);
				m_SNSTColdModeButton.SelectedBooleanParameter = m_SNSTColdMode;
				m_SNSTColdModeButton.Enabled = m_SNSTColdMode.Enabled;
			}

            Add(m_SNSTColdModeButton);


            // UserTColdFromSNS button
            m_UserTColdFromSNSButton.ButtonStyle = ImmediateActionStyle.Action;
            m_UserTColdFromSNSButton.Enabled = false;
            m_UserTColdFromSNSButton.HelpContext = 27462;
            m_UserTColdFromSNSButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
            m_UserTColdFromSNSButton.SetMultilineLabels(SoftpanelResources.UserTColdfromSns);
            m_UserTColdFromSNSButton.Name = "m_UserTColdFromSNSButton";
            m_UserTColdFromSNSButton.Position = 3;
            m_UserTColdFromSNSButton.UserEnabled = false;
            m_UserTColdFromSNSButton.Visible = true;
            m_UserTColdFromSNSButton.Click = OnUserTColdFromSNSClick;
            
            Add(m_UserTColdFromSNSButton);
        }

        /// <summary>
        /// Clears whatever the active function is editing and deselects the User key, so the fixed
        /// default value is left in effect.
        /// </summary>
        private void OnDefaultClick(object sender, EventArgs e)
        {
            SoftPanelContainer sftpanctr = ParentControl as SoftPanelContainer;
            ActiveFunctionControl af = sftpanctr.ActiveFunction;
            af.SelectedObject = null;

            m_UserButton.SelectedKeyState = false;
        }

        private void OnUserTColdFromSNSClick(object sender, EventArgs e)
        {
            m_UserTColdFromSNS.Value = true;  // This is not used, but if a script follows this step with a hold,
                                              // and the incorrect value of the stored key was the state at the time of Hold,
                                              // the measurement still would hold state with UserTCold
        }

        private void SNSAttachedOrTColdModeValueChanged(object sender, EventArgs e)
        {
            // Every condition must hold for the key to be enabled: for example SNS attached,
            // NoiseDiode preference, SNS cold mode off and TColdMode User enables it, and turning
            // SNS cold mode on disables it.
            m_UserTColdFromSNSButton.Enabled =  m_SNSAttached.Value &&
                                                (Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.NFNoiseSourceType) m_NoiseSourcePreference.Value == Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.NFNoiseSourceType.NoiseDiode &&
                                                !m_SNSTColdMode.Value &&
                                                (Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.TColdMode) m_TColdMode.Value == Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.TColdMode.User;

			// When an attached SNS supplies the cold temperature, both User and Default are
			// deselected and disabled, and the rotary key shows the SNS value; otherwise the key
			// shows "---" and both are enabled again.
			if (m_SNSTColdMode.Value && m_SNSAttached.Value)
			{
				m_UserButton.SelectedKeyState = false;
				m_DefaultButton.SelectedKeyState = false;
				m_UserButton.Enabled = false;
				m_DefaultButton.Enabled = false;
				m_SNSTColdModeButton.SupplementalText = m_SNSTColdValue.FormattedValue;
				// Only event-driven calls refresh the active function; the constructor's own call
				// passes this and skips it.
				if (sender != this)
				{
					SetActiveFunction();
				}
			}
			else
			{
				m_SNSTColdModeButton.SupplementalText = "---";
				m_UserButton.Enabled = true;
				m_DefaultButton.Enabled = true;
				if (sender != this)
				{
					SetActiveFunction();
				}
			}


        }

        private void SetActiveFunction()
        {
            SoftPanelContainer sftpanctr = ParentControl as SoftPanelContainer;
			// Reads SNS mode through the rotary key's bound parameter, which InitializeComponent
			// sets to m_SNSTColdMode. With SNS active nothing is editable; with DefaultHot the
			// fixed 296.5 K parameter is shown; otherwise the dictionary TCold parameter attached
			// to the User key is edited.
			if (m_SNSTColdModeButton.SelectedBooleanParameter.Value && m_SNSAttached.Value)
			{
				sftpanctr.ActiveFunction.SelectedObject = null;
			}
			else
			{
				if ((Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.TColdMode) m_TColdMode.Value == Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.TColdMode.DefaultHot)
				{
					sftpanctr.ActiveFunction.SelectedObject = m_UserTcoldTempParam;
				}
				else
				{
					sftpanctr.ActiveFunction.SelectedObject = m_UserButton.SelectedDataParameter;
				}
			}

        }

        private void SNSTColdValueValueChanged(object sender, EventArgs e)
        {
            // Keeps the rotary key's text in step with the latest SNS cold value.
            m_SNSTColdModeButton.SupplementalText = m_SNSTColdValue.FormattedValue;
        }
    }
}
