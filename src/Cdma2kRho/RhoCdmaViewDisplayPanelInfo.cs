/*
 * Builds the Rho view-selection panel, which offers three mutually exclusive views bound to the
 * ViewSwitch parameter. The constructor stores the view container and looks up the radio
 * configuration before calling AddKeys, because both are used while the keys are built. Two of the
 * keys branch to sub-panels: the I/Q Polar key opens ViewSettingsPanelInfo, and the Power Timing
 * key opens ViewSettingsCdeTablePanelInfo with the data dictionary and view container it needs for
 * paging. The inherited display entry branches to RhoCdma2kDisplayPanelInfo, and Power Timing is
 * only enabled for radio configuration 1.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.CodeDomainCdma2k;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Info for creating display panel.
    /// </summary>
    internal class RhoCdmaViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_ErrorButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_powerTiming;
        private IOneOfNSelectionBranchSoftKeyInfo m_IQPolarButton;
        MeasurementViewContainer _theView;
        /// <summary>
        /// Looked up by name in the constructor and may be null; AddKeys checks for that before
        /// using it.
        /// </summary>
        IEnumParameter m_RadioConfig;

        public RhoCdmaViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer view)
            : base(data, view)
        {
            _theView = view;
            m_RadioConfig = data.SafeGet<IEnumParameter>("Radio Config");
            // The inherited display entry opens the Rho display panel, which receives the same
            // data dictionary and view container.
            _display.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma2kDisplayPanelInfo),data,view);
            // Runs last because AddKeys reads both _theView and m_RadioConfig.
            AddKeys();
                         
        }

        private void AddKeys()
        {
            #region Main Keys
            // construct soft key for I/Q/Polar_graph.
            m_IQPolarButton = SoftKeyInfoFactory.CreateInstance(m_IQPolarButton);
            m_IQPolarButton.Name = "m_IQPolarButton";
            m_IQPolarButton.ButtonStyle = BranchStyle.DaisyChain;
            m_IQPolarButton.LabelText1 = "I/Q Measured";
            m_IQPolarButton.LabelText2 = "Polar Graph";
            // This branch is created without the data dictionary or view, unlike the Power Timing
            // branch below.
            m_IQPolarButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo));
            Add(m_IQPolarButton);

            // construct Error button
            m_ErrorButton = SoftKeyInfoFactory.CreateInstance(m_ErrorButton);
            m_ErrorButton.Name = "m_ErrorButton";
            m_ErrorButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_ErrorButton.LabelText1 = "I/Q Error";
            Add(m_ErrorButton);

            m_powerTiming = SoftKeyInfoFactory.CreateInstance(m_powerTiming);
            m_powerTiming.Name = "m_powerTiming";
            m_powerTiming.ButtonStyle = BranchStyle.DaisyChain;
            m_powerTiming.LabelText1 = "Power Timing";
            m_powerTiming.LabelText2 = "&& Phase";
            // The CDE table panel needs the view container to find the timing/phase view when a
            // paging key is pressed.
            m_powerTiming.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsCdeTablePanelInfo),_dataDictionary,_theView);            
            Add(m_powerTiming);

            // Power Timing is enabled only for Radio Config 1; when the parameter is absent, the
            // key keeps the enabled state it was created with.
            if (m_RadioConfig != null)
            {
                if (m_RadioConfig.Value.Equals(RadioConfig.Config1))
                {
                    m_powerTiming.Enabled = true;
                }
                else
                {
                    m_powerTiming.Enabled = false;
                }
            }
            #endregion Main Keys

            // Set all ther set HelpContext.
            this.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_DISPLAYPANEL_KEY;
            m_IQPolarButton.HelpContext = 26397;
            m_ErrorButton.HelpContext = 26410;
            m_powerTiming.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_POWERTIMING_KEY;

            // Bind the ViewSwith soft keys.
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            // Set button data
            m_IQPolarButton.ButtonData = ViewSelect.IqPolar;
            m_ErrorButton.ButtonData = ViewSelect.IqError;
            m_powerTiming.ButtonData = ViewSelect.PowerTiming;
                      
            // Groups the three keys as one selection, tied to ViewSwitch, so the selected key and
            // the parameter follow each other.
            OneOfNInfoList oneOfNInfo = new OneOfNInfoList(m_IQPolarButton,m_ErrorButton,m_powerTiming);
            oneOfNInfo.BindParameter = viewSwitch;
            this.OneOfNInfoListCollection.Add(oneOfNInfo);
        }
    }
}
