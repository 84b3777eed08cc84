/*
 * Builds the Import Data soft-key panel, the counterpart of the export panel. Three one-of-N
 * branch keys choose whether to import an amplitude correction, a trace or a limit, and an Open
 * key runs the import. The keys share one group bound to "Emi Import Data Type", and their
 * branches open sub-panels that set the import selections. On each activation the supplemental
 * text shows the selected trace and, for corrections and limits, the default directory with the
 * selected index. Open reads the same parameters, passes the data type and index to the
 * save/recall service, then steps back to the previous panel.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application.ExceptionHandling;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Serialize;
    using Keysight.Ccl.Api;
    using Agilent.SA.Types;

    public class EmiImportDataPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// save recall service
        /// </summary>
        private ISaveRecallService m_saveRecallService;

        /// <summary>
        /// integer parameter for correction file recall selection
        /// </summary>
        private IIntParameter m_corrRecallSelection;

        /// <summary>
        /// open as one of N option of amplitude correction
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;

        /// <summary>
        /// open as one of N option of trace
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_trace;

        /// <summary>
        /// open as one of N option of limit
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_limits;

        /// <summary>
        /// open as immediate action
        /// </summary>
        private IImmediateActionSoftKeyInfo m_open;

        /// <summary>
        /// The service and correction parameter are fetched first; the keys are then created and
        /// only afterwards grouped by BindData.
        /// </summary>
        public EmiImportDataPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            HelpContext = 2648;

            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // Uses the same "AmpcorSelected" parameter name as the export panel.
            m_corrRecallSelection = _dataDictionary.SafeGet<IIntParameter>("AmpcorSelected");
           
            InitializePanel();
            BindData();
        }

        /// <summary>
        /// add soft keys to the panel
        /// </summary>
        private void InitializePanel()
        {
            m_amptdCorr = this.AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.OneOfN, SoftpanelResources.AmplitudeCorrection, // "Amplitude Correction",
                                                     null,
                                                     null);
            m_amptdCorr.ButtonData = enumEmiDataFileType.AmptdCorr;
            // Unlike the export panel, the amplitude correction branch opens its sub-panel with no
            // extra arguments.
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(EmiImportAmptdCorrPanelInfo));
            m_amptdCorr.Position = 0;
            m_amptdCorr.HelpContext = 2649;

            m_trace = this.AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.ThreeOfN, SoftpanelResources.Trace, // "Trace",
                                                 null,
                                                 null);
            m_trace.ButtonData = enumEmiDataFileType.Trace;
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(EmiImportTracePanelInfo));
            m_trace.Position = 1;
            m_trace.HelpContext = 32019;

            m_limits = this.AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.ThreeOfN, SoftpanelResources.Limit, // "Limits",
                                                  null,
                                                  null);
            m_limits.ButtonData = enumEmiDataFileType.Limit;
            m_limits.BranchContext = new SoftPanelActivationInfo(typeof(EmiImportLimitPanelInfo));
            // The limits key starts enabled, and no disabled-click handler is attached here.
            m_limits.Enabled = true;
            m_limits.Position = 2;
            m_limits.HelpContext = 32020;

            m_open = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Momentary, SoftpanelResources.OpenDots); // "Open...");
            // Only the Open key is given an explicit Name. Placing it at position 6 leaves
            // positions 3 to 5 without a key from this panel.
            m_open.Name = "m_open";
            m_open.Click = new EventHandler(OnClickOpen);
            m_open.Position = 6;
            m_open.HelpContext = 2654;

            Name = "ImportDataPanel";

            Title = SoftpanelResources.ImportDataTitle; // ("Import Data", 694, "Import Data"),

            // Activation refreshes the supplemental text so it reflects choices made in the branch
            // sub-panels.
            ActiveContext += new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Set data parameter to panel
        /// </summary>
        private void BindData()
        {
            // Grouping ties each key's ButtonData to a value of the "Emi Import Data Type"
            // parameter, which OnClickOpen switches on.
            OneOfNInfoList OneOfNSel = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace, m_limits });
            OneOfNSel.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Data Type");
            base.OneOfNInfoListCollection.Add(OneOfNSel);
        }

        #region event handling
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateSupplementalText();
        }
        #endregion
        
        /// <summary>
        /// Update soft key supplemental text for open as soft key
        /// </summary>
        private void UpdateSupplementalText()
        {
            // The switch handles only One, Two and Three, which show "1" to "3". Any other value
            // leaves the text as it was.
            IEnumParameter pTrace = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Trace");
            switch ((enumEmiTraceWOAll)pTrace.Value)
            {
                case enumEmiTraceWOAll.One:
                    m_trace.SupplementalText = "1";
                    break;
                case enumEmiTraceWOAll.Two:
                    m_trace.SupplementalText = "2";
                    break;
                case enumEmiTraceWOAll.Three:
                    m_trace.SupplementalText = "3";
                    break;
                default:
                    break;
            }

            // The correction key shows "[directory,index]", built from the default directory
            // parameter's value as text and the correction index. For example, an index of 4 gives
            // "[<directory>,4]".
            IEnumParameter pCorrDir = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
            string defDir = pCorrDir.Value.ToString();
            int selection = m_corrRecallSelection.Value;
            this.m_amptdCorr.SupplementalText = "[" + defDir + "," + selection.ToString() + "]";

            // The limit key uses the same bracketed form, with the selected limit's integer value
            // as the index.
            IEnumParameter pLimitDir = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory");
            defDir = pLimitDir.Value.ToString();
            IEnumParameter pLimit = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Limit");
            selection = (int)pLimit.Value;
            this.m_limits.SupplementalText = "[" + defDir + "," + selection.ToString() + "]";
        }

        private void OnClickOpen(object sender, EventArgs e)
        {
            // In help mode the key does nothing and stays on this panel.
            if (AppHelpProvider.State)
                return;

            // A missing service skips the import, but control still reaches the navigation step.
            if (m_saveRecallService != null)
            {
                IEnumParameter pDataType = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Data Type");
                IEnumParameter pTrace = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Trace");
                IEnumParameter pLimit = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Limit");

                // The stored data type selects the container type and the index argument.
                // Measurement result and workspace imports use 0, and unlisted types import
                // nothing.
                switch ((enumEmiDataFileType)pDataType.Value)
                {
                    case enumEmiDataFileType.AmptdCorr:
                        m_saveRecallService.ImportDataFromFile(DataContainerType.AmplitudeCorrection, m_corrRecallSelection.Value);
                        break;
                    case enumEmiDataFileType.Trace:
                        m_saveRecallService.ImportDataFromFile(DataContainerType.Trace, (int)(enumEmiTraceWOAll)pTrace.Value);
                        break;
                    case enumEmiDataFileType.Limit:
                        // The cast to int happens before the subtraction, so a limit whose value
                        // is 3 sends index 2.
                        m_saveRecallService.ImportDataFromFile(DataContainerType.LimitLine, (int)(enumEmiLimitLines)pLimit.Value - 1);    // array is zero based
                        break;
                    case enumEmiDataFileType.MeasResult:
                        m_saveRecallService.ImportDataFromFile(DataContainerType.EmiMeasResult, 0);
                        break;
                    case enumEmiDataFileType.EmiSetupZip:
                        m_saveRecallService.ImportDataFromFile(DataContainerType.EmiWorkspace, 0);
                        break;
                    default:
                        break;
                }
            }

            // Goes back only when the parent is a SoftPanelContainer.
            var panel = ParentControl as SoftPanelContainer;
            if (panel != null)
                panel.Previous();
        }
    }
}
