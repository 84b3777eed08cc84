/*
 * Builds the Settings sub-panel that LisnControlPanelInfo's branch key opens. It holds seven
 * On/Off toggle keys: phases N, L1, L2 and L3 at positions 0 to 3, then high-pass, PEGRO and PEFLO
 * at 4 to 6. Each key is bound through SelectedBooleanParameter to one data-dictionary boolean.
 * These are the same booleans LisnControlPanelInfo watches to rebuild its Settings summary. Clicks
 * on disabled keys go to a handler that posts a running-measurement advisory.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class LisnFinalPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The option keys are protected while the phase keys are private, so only the option keys
        /// are reachable from derived panels.
        /// </summary>
        protected IRotarySoftKeyInfo m_finalHighPass, m_finalPEGRO, m_finalPEFLO;
        private IRotarySoftKeyInfo m_fmePhaseN, m_fmePhaseL1, m_fmePhaseL2, m_fmePhaseL3;
        /// <summary>
        /// Used only for the measurement-running advisory text.
        /// </summary>
        private ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;
        #region Constructor

        public LisnFinalPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The factory is dereferenced at once, so the resource-manager service must be
            // registered before this panel is constructed.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            Name = "FinalPanel";
            Title = SoftpanelResources.SettingsTitle;
            HelpContext = HelpContexts.FinalSettingsForLisn;

            // Each toggle lists On (true) before Off (false), mapping its two labels onto the
            // bound boolean; the other six keys repeat this setup.
            m_fmePhaseN = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.PhaseN);
            m_fmePhaseN.HelpContext = HelpContexts.PhasesForQPand_CISPR_Avg;
            m_fmePhaseN.Position = 0;
            m_fmePhaseN.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseN);
            m_fmePhaseN.AddElement("On", true);
            m_fmePhaseN.AddElement("Off", false);
            m_fmePhaseN.DisabledClick = OnButton_DisabledClick;

            m_fmePhaseL1 = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.PhaseL1);
            m_fmePhaseL1.HelpContext = HelpContexts.PhasesForQPand_CISPR_Avg;
            m_fmePhaseL1.Position = 1;
            m_fmePhaseL1.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL1);
            m_fmePhaseL1.AddElement("On", true);
            m_fmePhaseL1.AddElement("Off", false);
            m_fmePhaseL1.DisabledClick = OnButton_DisabledClick;

            m_fmePhaseL2 = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.PhaseL2);
            m_fmePhaseL2.HelpContext = HelpContexts.PhasesForQPand_CISPR_Avg;
            m_fmePhaseL2.Position = 2;
            m_fmePhaseL2.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL2);
            m_fmePhaseL2.AddElement("On", true);
            m_fmePhaseL2.AddElement("Off", false);
            m_fmePhaseL2.DisabledClick = OnButton_DisabledClick;

            m_fmePhaseL3 = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.PhaseL3);
            m_fmePhaseL3.HelpContext = HelpContexts.PhasesForQPand_CISPR_Avg;
            m_fmePhaseL3.Position = 3;
            m_fmePhaseL3.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL3);
            m_fmePhaseL3.AddElement("On", true);
            m_fmePhaseL3.AddElement("Off", false);
            m_fmePhaseL3.DisabledClick = OnButton_DisabledClick;

            m_finalHighPass = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.Highpass);
            // ButtonStyle is set to ReadOnly right after the key is created as Toggle, so ReadOnly
            // is the style this key keeps.
            m_finalHighPass.ButtonStyle = RotaryStyle.ReadOnly;
            m_finalHighPass.HelpContext = HelpContexts.LISNFinalHighPassFilterMode;
            m_finalHighPass.Position = 4;
            m_finalHighPass.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalHighPassFilterMode);
            m_finalHighPass.AddElement("On", true);
            m_finalHighPass.AddElement("Off", false);
            m_finalHighPass.DisabledClick = OnButton_DisabledClick;

            // PEGRO and PEFLO share one help context and follow the high-pass key at positions 5
            // and 6.
            m_finalPEGRO = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.PEGRO);
            m_finalPEGRO.HelpContext = HelpContexts.FinalPeakExclutionOption;
            m_finalPEGRO.Position = 5;
            m_finalPEGRO.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPEGRO);
            m_finalPEGRO.AddElement("On", true);
            m_finalPEGRO.AddElement("Off", false);
            m_finalPEGRO.DisabledClick = OnButton_DisabledClick;

            m_finalPEFLO = AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.PEFLO);
            m_finalPEFLO.HelpContext = HelpContexts.FinalPeakExclutionOption;
            m_finalPEFLO.Position = 6;
            m_finalPEFLO.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FinalPEFLO);
            m_finalPEFLO.AddElement("On", true);
            m_finalPEFLO.AddElement("Off", false);
            m_finalPEFLO.DisabledClick = OnButton_DisabledClick;
        }

        /// <summary>
        /// The click eventhandler for buttons disabled when they should not be
        /// enabled. Responds with an appropriate message. 
        /// </summary>
        /// <param name="sender">SoftKey which was pressed.</param>
        /// <param name="e">EventArgs.</param>
        void OnButton_DisabledClick(Object sender, EventArgs e)
        {
            // As in the control panel, an advisory is posted only while scan, FM or remeasure is
            // still running; with all three stopped, the common PressRunContinueToProceed message
            // is fetched instead.
            IBooleanParameter param_IsScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter param_IsFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter param_IsREMStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IMessageService messageServ = InstrumentServiceProvider.GetService<IMessageService>();
            if (null != messageServ)
            {
                // just get this message from the premet standard messages file
                if (param_IsScanStopped.Value && param_IsFMStopped.Value && param_IsREMStopped.Value)
                    ApplicationResourceHelper.GetMessage(CommonResources.PressRunContinueToProceed);
                else
                    messageServ.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        #endregion
    }
}
