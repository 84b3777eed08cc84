/*
 * Builds a panel with two branch keys, power-based and decoded PDCCH, that act as a one-of-N
 * choice over the selected component carrier's detect-mode parameter. Each key opens an
 * AutoDetectPowerLevels panel, passing its own mode as the argument. `_dataDictionaryCC` tracks
 * the parameter set of the carrier chosen by the selector enum; a selector change swaps that set,
 * re-binds the group and sets the key states by hand. Two per-carrier boolean flags drive each
 * key's "(label:On/Off)" supplemental text: the PowerLevels flag feeds the decoded-PDCCH key and
 * the InPowerMode flag feeds the power-based key. The text is refreshed on activation, on a
 * carrier change, and through UI-thread handlers whenever either flag changes.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Common;
using Agilent.SA.Application;
using Agilent.SA.Utils.Library.Graphics;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    class AutoDetectModePanel : SoftPanelInfo
    {
        protected IOneOfNSelectionBranchSoftKeyInfo m_PowerBased;
        protected IOneOfNSelectionBranchSoftKeyInfo m_PDCCHDecoded;
        /// <summary>
        /// Carrier selector. Its integer value indexes LteAdvEvmNameStrings.LteAdvParamSet to pick
        /// the per-carrier sub-dictionary.
        /// </summary>
        protected IEnumParameter _SelectedCC;
        /// <summary>
        /// Sub-dictionary of the current carrier. Every key and flag lookup goes through it, so on
        /// a carrier change it must be reassigned before anything is resynced.
        /// </summary>
        protected IDataDictionary _dataDictionaryCC;
        private OneOfNInfoList Group;
        public AutoDetectModePanel(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>(LteServiceParams.LteAdvEvmSelectedComponentCarrier);
            // The enum value is cast to int and used as an array index, so each selector value
            // needs a matching LteAdvParamSet entry. For example, a value of 1 reads
            // LteAdvParamSet[1].
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            

            m_PowerBased = SoftKeyInfoFactory.CreateInstance(m_PowerBased);
            m_PowerBased.ButtonStyle = BranchStyle.ToPanelNoSound;
            m_PowerBased.SetMultilineLabels(LteResources.PowerBased);
            m_PowerBased.ButtonData = LteDLAutoDetectMode.AnalyzerPowerBased;
            // The single object in the branch context is read by AutoDetectPowerLevels as args[0],
            // and it decides which flag that panel's On/Off key edits.
            m_PowerBased.BranchContext = new SoftPanelActivationInfo(typeof(AutoDetectPowerLevels), new Object[] { LteDLAutoDetectMode.AnalyzerPowerBased });
            m_PowerBased.HelpContext = 940971;
            Add(m_PowerBased);

            m_PDCCHDecoded = SoftKeyInfoFactory.CreateInstance(m_PDCCHDecoded);
            m_PDCCHDecoded.ButtonStyle = BranchStyle.ToPanelNoSound;
            m_PDCCHDecoded.SetMultilineLabels(LteResources.DecodedPdcchLabel);
            m_PDCCHDecoded.ButtonData = LteDLAutoDetectMode.DecodedPdcch;
            // This passes DecodedPdcch, so the opened panel edits the PowerLevels flag and uses
            // help context 929090.
            m_PDCCHDecoded.BranchContext = new SoftPanelActivationInfo(typeof(AutoDetectPowerLevels), new Object[] { LteDLAutoDetectMode.DecodedPdcch });
            m_PDCCHDecoded.HelpContext = 929090;
            Add(m_PDCCHDecoded);

            // Binding the group to the per-carrier detect-mode parameter makes the two keys behave
            // as a one-of-N choice for the selected carrier; a carrier change re-binds it.
            Group = new OneOfNInfoList();
            Group.BindParameter = _dataDictionaryCC.SafeGet<IEnumParameter>(LteParams.DemodLTERbAutoDetectMode);
            Group.Add(m_PowerBased);
            Group.Add(m_PDCCHDecoded);

            OneOfNInfoListCollection.Add(Group);
            HelpContext = 929084;
            Title = LteResources.DetectMode;
            // When the panel is activated, both keys' supplemental text is resynced from the
            // current carrier's flags.
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Subscribes to both flags in the current carrier's sub-dictionary and to the carrier
        /// selector; DisconnectEvents removes the same three handlers.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary != null)
              {
                IBooleanParameter autoDetectPowerLevels = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevels);
                autoDetectPowerLevels.AfterValueChanged += new EventHandler(autoDetectPowerLevles_ValueChanged);
                IBooleanParameter autoDetectPowerLevelsInPowerMode = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevelsInPowerMode);
                autoDetectPowerLevelsInPowerMode.AfterValueChanged += new EventHandler(autoDetectPowerLevlesInPowerMode_ValueChanged);               
            }
            _SelectedCC.AfterValueChanged += new EventHandler(SelectedCC_ValueChanged);
        }

        /// <summary>
        /// Reads the InPowerMode flag on the raising thread, then queues the text update on
        /// ParentControl's thread, because it changes key properties. This flag maps to the
        /// power-based key.
        /// </summary>
        private void autoDetectPowerLevlesInPowerMode_ValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter autoDetectPowerLevelsInPowerMode = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevelsInPowerMode);
            bool IsAuto = autoDetectPowerLevelsInPowerMode.Value;
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(() =>
            {
                ChangeAutoDetectPowerLevels(IsAuto, LteDLAutoDetectMode.AnalyzerPowerBased);
            })
            );
        }

        /// <summary>
        /// Same pattern as the InPowerMode handler, but the PowerLevels flag maps to the
        /// decoded-PDCCH key.
        /// </summary>
        private void autoDetectPowerLevles_ValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter autoDetectPowerLevels = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevels);
            bool IsAuto = autoDetectPowerLevels.Value;
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(() =>
            {
                ChangeAutoDetectPowerLevels(IsAuto, LteDLAutoDetectMode.DecodedPdcch);
            })
            );
        }
        /// <summary>
        /// Sets the given mode's key text to "(" + auto-detect label + ":" + On or Off + ")". Any
        /// mode other than the two listed changes nothing. For example, val true with DecodedPdcch
        /// gives the PDCCH key "(label:On)" with the localized On string.
        /// </summary>
        private void ChangeAutoDetectPowerLevels(bool val,LteDLAutoDetectMode detectMode)
        {
          
            
            string onofftext=val ? SoftpanelResources.On : SoftpanelResources.Off;

            switch (detectMode)
            {
                case LteDLAutoDetectMode.AnalyzerPowerBased:
                    m_PowerBased.SupplementalText = "(" + LteResources.AutoDetectLabel + ":" + onofftext + ")";
                    break;
                case LteDLAutoDetectMode.DecodedPdcch:
                    m_PDCCHDecoded.SupplementalText = "(" + LteResources.AutoDetectLabel + ":" + onofftext + ")";
                    break;
            }           
        }
        /// <summary>
        /// Looks up the flags through the indexer with an `as` cast, so an entry that is not an
        /// IBooleanParameter yields null and its unsubscribe is skipped.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
           if (_dataDictionary != null)
            {
                IBooleanParameter autoDetectPowerLevels = _dataDictionaryCC[LteParams.DemodLTEAutoDetectPowerLevels] as IBooleanParameter;
                if (autoDetectPowerLevels != null)
                    autoDetectPowerLevels.AfterValueChanged -= new EventHandler(autoDetectPowerLevles_ValueChanged);
                IBooleanParameter autoDetectPowerLevelsInPowerMode = _dataDictionaryCC[LteParams.DemodLTEAutoDetectPowerLevelsInPowerMode] as IBooleanParameter;
                if (autoDetectPowerLevelsInPowerMode != null)
                    autoDetectPowerLevelsInPowerMode.AfterValueChanged -= new EventHandler(autoDetectPowerLevlesInPowerMode_ValueChanged);               
            }
            // Removing a freshly built delegate works because delegate equality compares the
            // target and method, not the instance.
            _SelectedCC.AfterValueChanged -= new EventHandler(SelectedCC_ValueChanged);
        }

        /// <summary>
        /// Pushes both flags of the current carrier into the key text with the same pairing the
        /// change handlers use. Unlike those handlers, it runs directly on the caller's thread.
        /// </summary>
        private void SyncPanelToDataObjects()
        {
          if (_dataDictionary != null)
          {
            IBooleanParameter autoDetectPowerLevels = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevels);
            ChangeAutoDetectPowerLevels(autoDetectPowerLevels.Value, LteDLAutoDetectMode.DecodedPdcch);
            IBooleanParameter autoDetectPowerLevelsInPowerMode = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevelsInPowerMode);
            ChangeAutoDetectPowerLevels(autoDetectPowerLevelsInPowerMode.Value, LteDLAutoDetectMode.AnalyzerPowerBased);
          }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }

        /// <summary>
        /// The order matters: the sub-dictionary is swapped first so the resync and the detect-mode
        /// lookup both read the new carrier.
        /// </summary>
        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            int value = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[value]);
            SyncPanelToDataObjects();
            IEnumParameter detectMode = _dataDictionaryCC.SafeGet<IEnumParameter>(LteParams.DemodLTERbAutoDetectMode);
            Group.BindParameter = detectMode;
            // The group is re-bound to the new carrier's parameter, and the on and off branch
            // states are set by hand from the new carrier's mode; an unlisted mode leaves
            // the keys as they are.
            switch ((LteRbAutoDetectMode)detectMode.Value)
            {
                case LteRbAutoDetectMode.AnalyzerPowerBased:
                    m_PowerBased.KeyState = SoftKeyStates.On_Branch;
                    m_PDCCHDecoded.KeyState = SoftKeyStates.Off_Branch;
                    break;
                case LteRbAutoDetectMode.DecodedPdcch:
                    m_PDCCHDecoded.KeyState = SoftKeyStates.On_Branch;
                    m_PowerBased.KeyState = SoftKeyStates.Off_Branch;
                    break;
            }
        }
    }
}
