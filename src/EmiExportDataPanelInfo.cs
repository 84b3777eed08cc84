/*
 * Builds the Export Data soft-key panel. Three one-of-N branch keys choose the kind of EMI data to
 * export (amplitude correction, trace or limit), and a Save As key carries out the export. The
 * three keys share one one-of-N group bound to the "Emi Export Data Type" parameter. Their
 * branches open sub-panels that set the chosen correction, trace or limit. Each time the panel
 * becomes active, the keys' supplemental text is refreshed from the parameters those sub-panels
 * change. Save As reads the same parameters, passes the data type and index to the save/recall
 * service, then steps back to the previous panel.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Linq;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ExceptionHandling;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Serialize;
    using Keysight.SA.Data;
    using Agilent.SA.AppCommon;
    using Keysight.Ccl.Api;
    using Agilent.SA.Types;

    public class EmiExportDataPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// save recall service
        /// </summary>
        private ISaveRecallService m_saveRecallService;

        /// <summary>
        /// integer parameter for correction file save selection
        /// </summary>
        private IIntParameter m_corrSaveSelection;

        /// <summary>
        /// integer parameter for mp adapter file save selection
        /// </summary>
        private IIntParameter m_mapCorrSaveSelection;

        /// <summary>
        /// save as one of N option of amplitude correction
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;

        /// <summary>
        /// save as one of N option of trace
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_trace;

        /// <summary>
        /// save as one of N option of limit
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_limits;

        /// <summary>
        /// save as immediate action 
        /// </summary>
        private IImmediateActionSoftKeyInfo m_saveAs;

        /// <summary>
        /// The service and both integer parameters are fetched before InitializePanel, because the
        /// amplitude correction branch passes both parameters to its sub-panel. BindData must
        /// follow InitializePanel, since it groups the keys that InitializePanel creates.
        /// </summary>
        public EmiExportDataPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            HelpContext = 2611;

            // OnClickSaveAs checks this for null and skips the export when it is.
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            // This is the correction index shown on the amplitude correction key and used by Save
            // As. The same parameter reference is also passed to the branch sub-panel.
            m_corrSaveSelection = _dataDictionary.SafeGet<IIntParameter>("AmpcorSelected");
            m_mapCorrSaveSelection = _dataDictionary.SafeGet<IIntParameter>("MPAdapterAmpcorSaveSelection");


            InitializePanel();
            BindData();
        }

        /// <summary>
        /// add soft keys to the panel container
        /// </summary>
        private void InitializePanel()
        {
            // These help contexts are handed to the amplitude correction sub-panel. The first is
            // also this branch key's own help context.
            int helpCorrContext = 2612;
            int helpAmptdCorrContext = 2613;
            
            m_amptdCorr = this.AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.OneOfN, SoftpanelResources.AmplitudeCorrection, // "Amplitude Correction",
                                                     null,
                                                     null);
            m_amptdCorr.ButtonData = enumEmiDataFileType.AmptdCorr;
            // The sub-panel receives, in this order, the dictionary, the correction and adapter
            // correction selection parameters, and both help contexts.
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(AmptdCorrSelectPanelInfo), new object[] { _dataDictionary, m_corrSaveSelection, m_mapCorrSaveSelection, helpCorrContext, helpAmptdCorrContext });
            m_amptdCorr.Position = 0;
            m_amptdCorr.HelpContext = helpCorrContext;

            m_trace = this.AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.ThreeOfN, SoftpanelResources.Trace, // "Trace",
                                                 null,
                                                 null);
            m_trace.ButtonData = enumEmiDataFileType.Trace;
            // The trace and limit branches open their sub-panels with no extra arguments, since
            // those panels are built from the data dictionary alone.
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(EmiExportTracePanelInfo));
            m_trace.Position = 1;
            m_trace.HelpContext = 32032;

            m_limits = this.AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.ThreeOfN, SoftpanelResources.Limit, // "Limits", 
                                                  null,
                                                  null);
            m_limits.ButtonData = enumEmiDataFileType.Limit;
            m_limits.BranchContext = new SoftPanelActivationInfo(typeof(EmiExportLimitsPanelInfo));
            // If the limits key is shown disabled, pressing it posts a settings-conflict error
            // with the limit-line license message. The key itself starts enabled.
            m_limits.DisabledClick = new EventHandler(OnLimitDisabledClick);
            m_limits.Enabled = true;
            m_limits.Position = 2;
            m_limits.HelpContext = 32037;

            m_saveAs = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Momentary, SoftpanelResources.SaveAs); // "Save As...");
            m_saveAs.Click = new EventHandler(OnClickSaveAs);
            // This panel puts no key at positions 3 to 5.
            m_saveAs.Position = 6;
            m_saveAs.HelpContext = 2617;

            Name = "ExportDataPanel";

            Title = SoftpanelResources.ExportDataTitle; // ("Export Data", 710, "Export Data Title"),

            // Refreshing on activation lets the supplemental text pick up selections made in the
            // sub-panels.
            ActiveContext += new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// bind data to the panel container
        /// </summary>
        private void BindData()
        {
            // One group holds all three branch keys, so only one data type is selected at a time.
            // The ButtonData values tie each key to a value of the "Emi Export Data Type"
            // parameter, which OnClickSaveAs later reads.
            OneOfNInfoList OneOfNSel = new OneOfNInfoList( new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace, m_limits });
            OneOfNSel.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Data Type");
            base.OneOfNInfoListCollection.Add(OneOfNSel);
        }

       #region event handling
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateSupplementalText();
        }
        #endregion

        /// <summary>
        /// Update soft key supplemental text for save as soft key
        /// </summary>
        private void UpdateSupplementalText()
        {
            // Shows the selected trace number on the trace key; for example, Trace 2 gives "2".
            // All uses the localized multiline text, and any other value leaves the previous text
            // unchanged.
            IEnumParameter pTrace = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Selected Trace");
            switch ((enumEmiTraceWAll)pTrace.Value)
            {
                case enumEmiTraceWAll.One:
                    m_trace.SupplementalText = "1";
                    break;
                case enumEmiTraceWAll.Two:
                    m_trace.SupplementalText = "2";
                    break;
                case enumEmiTraceWAll.Three:
                    m_trace.SupplementalText = "3";
                    break;
                case enumEmiTraceWAll.All:
                    m_trace.SetMultilineSupplemental(SoftpanelResources.All);
                    break;
                default:
                    break;
            }

            IEnumParameter pLimit = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Selected Limit");
            // The limit key shows the integer value of the selected limit enum, and the amplitude
            // correction key shows the raw correction index.
            m_limits.SupplementalText = ((int)pLimit.Value).ToString();

            m_amptdCorr.SupplementalText = m_corrSaveSelection.Value.ToString();
        }

        /// <summary>
        /// Runs for a disabled limits key and posts the error through the message service.
        /// </summary>
        private void OnLimitDisabledClick(object sender, EventArgs e)
        {
            // To match TELSA message for this warning.
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.LimitLineLicense);
        }

        private void OnSignalListDisabledClick(object sender, EventArgs e)
        {
            // To match TELSA message for this warning.
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.LimitLineLicense);
        }

        private void OnScanTableDisabledClick(object sender, EventArgs e)
        {
            // To match TELSA message for this warning.
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.LimitLineLicense);        
        }


        private void OnMeasResultClick(object sender, EventArgs e)
        {
        }

        private void OnMeasResultDisabledClick(object sender, EventArgs e)
        {
            // To match TELSA message for this warning.
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.LimitLineLicense);
        }

        private void OnClickSaveAs(object sender, EventArgs e)
        {
            // While help mode is on, pressing Save As does nothing at all, not even navigating
            // back.
            if (AppHelpProvider.State)
                return;

            // Without the service no export happens, but the panel still returns to the previous
            // one below.
            if (m_saveRecallService != null)
            {
                IEnumParameter pDataType = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Data Type");
                IEnumParameter pTrace = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Selected Trace");
                IEnumParameter pLimit = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Selected Limit");
                
                // The stored data type picks the container type. The second argument is the index
                // within it, taken from the matching selection parameter, or 0 for types that have
                // no index here.
                switch ((enumEmiDataFileType)pDataType.Value)
                {
                    case enumEmiDataFileType.AmptdCorr:
                        m_saveRecallService.ExportAsDataToFile(DataContainerType.AmplitudeCorrection, m_corrSaveSelection.Value);
                        break;
                    case enumEmiDataFileType.Trace:
                        // The selected trace value is cast through TraceWAll before being passed
                        // as an int.
                        m_saveRecallService.ExportAsDataToFile(DataContainerType.Trace, (int)(TraceWAll)pTrace.Value);
                        break;
                    case enumEmiDataFileType.Limit:
                        // The limit enum's numeric value is passed unchanged.
                        m_saveRecallService.ExportAsDataToFile(DataContainerType.LimitLine, (int)((enumEmiLimitLines)pLimit.Value));
                        break;
                    case enumEmiDataFileType.MeasResult:
                        m_saveRecallService.ExportAsDataToFile(DataContainerType.EmiMeasResult, 0);
                        break;
                    case enumEmiDataFileType.EmiSetupZip:
                        m_saveRecallService.ExportAsDataToFile(DataContainerType.EmiWorkspace, 0);
                        break;
                    // Adapter correction exports use index 0, and this data type has no key on
                    // this panel.
                    case enumEmiDataFileType.MapAmptdCorr:
                        m_saveRecallService.ExportAsDataToFile(DataContainerType.MPAmplitudeCorrection, 0);
                        break;
                    // Unlisted data types export nothing but still reach the navigation step
                    // below.
                    default:
                        break;
                }
            }

            // Steps back only when hosted in a SoftPanelContainer; otherwise the panel stays where
            // it is.
            var panel = ParentControl as SoftPanelContainer;
            if (panel != null)
                panel.Previous();
        }
    }
}
