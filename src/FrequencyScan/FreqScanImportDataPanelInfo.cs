/*
 * Builds the import soft panel for the frequency scan measurement and runs the import when Open is
 * pressed. Six selection keys (amplitude correction, trace, limit, signal list, scan table,
 * correction group) form one one-of-N group bound to the import data type parameter. Three of them
 * also branch to sub-panels where a specific trace, correction or limit is chosen.
 * UpdateSelectedParameter copies those sub-selections into the keys' supplemental text, once at
 * construction and again whenever the panel becomes active. OnClickOpen reads the chosen type and
 * sub-selection from the data dictionary, asks the save/recall service to import the matching data
 * container, and then steps the soft panel container back.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FreqScanImportDataPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Selection keys that also branch to a sub-panel; their supplemental text shows the
        /// sub-selection currently made there.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_trace;
        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;
        private IOneOfNSelectionBranchSoftKeyInfo m_limitLines;
        /// <summary>
        /// Plain selection keys with no sub-panel; their imports in OnClickOpen always pass index
        /// 1.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_signalList;
        private IOneOfNSelectionSoftKeyInfo m_scanTable;
        private IOneOfNSelectionSoftKeyInfo m_ampcorrGroup;
        /// <summary>
        /// Fetched once in the constructor; OnClickOpen skips importing when it is null but still
        /// steps back.
        /// </summary>
        ISaveRecallService m_saveRecallService;
        IImmediateActionSoftKeyInfo m_open;


        /// <summary>
        /// Keys are created in display order: the six selection keys take positions 0 to 5 and Open
        /// takes 6.
        /// </summary>
        public FreqScanImportDataPanelInfo(IDataDictionary data) : base(data)
        {
            Name = "ImportDataPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ImportDataTitle;
            HelpContext = 2648;
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            //Add Amplitude Correction button
            m_amptdCorr = AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.SoftpanelTransition, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AmplitudeCorrection, null, null);
            ((IOneOfNSelectionInfo)m_amptdCorr).ButtonData = FScanImportExportDataType.AmplitudeCorrection;
            ((IBranchInfo)m_amptdCorr).BranchContext = new SoftPanelActivationInfo(typeof(ImportAmptdCorrPanelInfo));
            ((ISoftKeyInfo)m_amptdCorr).HelpContext = 2649;
            ((ISoftKeyInfo)m_amptdCorr).Position = 0;

            //Add Trace button
            m_trace = AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.SubcontextExpand, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Trace, null, null);
            ((IOneOfNSelectionInfo)m_trace).ButtonData = FScanImportExportDataType.Trace;
            ((IBranchInfo)m_trace).BranchContext = new SoftPanelActivationInfo(typeof(ImportTracePanelInfo));
            ((ISoftKeyInfo)m_trace).HelpContext = 32019;
            ((ISoftKeyInfo)m_trace).Position = 1;
           

            // ButtonData tags each key with the FScanImportExportDataType value that OnClickOpen's
            // switch dispatches on; Limit, like Trace, expands into its own sub-panel.
            m_limitLines = AddOneOfNSelBranchKey(Agilent.SA.AppCommon.BranchStyle.SubcontextExpand, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Limit, null, null);
            ((IOneOfNSelectionInfo)m_limitLines).ButtonData = FScanImportExportDataType.Limit;
            ((IBranchInfo)m_limitLines).BranchContext = new SoftPanelActivationInfo(typeof(ImportLimitLinesPanelInfo));
            ((ISoftKeyInfo)m_limitLines).HelpContext = 32020;
            ((ISoftKeyInfo)m_limitLines).Position = 2;

            // Signal list Button
            m_signalList = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SignalList);
            ((IOneOfNSelectionInfo)m_signalList).ButtonData = FScanImportExportDataType.SignalList;
            ((ISoftKeyInfo)m_signalList).HelpContext = 33068;
            ((ISoftKeyInfo)m_signalList).Position = 3;

            // Scan Table Button
            m_scanTable = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ScanTable);
            ((IOneOfNSelectionInfo)m_scanTable).ButtonData = FScanImportExportDataType.ScanTable;
            ((ISoftKeyInfo)m_scanTable).HelpContext = 33069;
            ((ISoftKeyInfo)m_scanTable).Position = 4;

            // Correction Group Button
            m_ampcorrGroup = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CorrectionGroup);
            ((IOneOfNSelectionInfo)m_ampcorrGroup).ButtonData = FScanImportExportDataType.CorrectionGroup;
            ((ISoftKeyInfo)m_ampcorrGroup).HelpContext = 44364;
            ((ISoftKeyInfo)m_ampcorrGroup).Position = 5;

            // Grouping all six keys in one list makes them a single one-of-N choice tied to the
            // import data type parameter, which OnClickOpen reads back.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(m_amptdCorr, m_trace,m_limitLines,m_signalList,m_scanTable, m_ampcorrGroup);
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportDataType);
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // Open sits outside the group, so pressing it does not change the selected data type.
            m_open = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Open);
            m_open.Position = 6;
            m_open.HelpContext = 2654;
            m_open.Click = OnClickOpen;
            // Run now so the text is filled before first display, and again on every activation,
            // because the sub-panels change the selections while this panel is inactive.
            UpdateSelectedParameter();
            ActiveContext += (sender, e) => UpdateSelectedParameter();
        }
        /// <summary>
        /// Fills the supplemental text on the Trace, Amptd Corr and Limit keys from the current
        /// selections, when the panel is built and each time it becomes active.
        /// </summary>
        private void UpdateSelectedParameter()
        {
            // Only Trace1 to Trace3 set text; any other trace value leaves the previous
            // supplemental text in place.
            IEnumParameter tmp = _dataDictionary[NameStrings.FreqScanImportSelectedTrace] as IEnumParameter;
            TraceWOAll traceType = (TraceWOAll)((IDataObject)tmp).Value;
            switch (traceType)
            {
                case TraceWOAll.Trace1:
                    m_trace.SupplementalText = "1";
                    break;
                case TraceWOAll.Trace2:
                    m_trace.SupplementalText = "2";
                    break;
                case TraceWOAll.Trace3:
                    m_trace.SupplementalText = "3";
                    break;
            }
            // The amplitude correction text joins the directory parameter's value as a string with
            // the raw enum number; a directory value D and a correction value 2 give "[D,2]".
            var enumParam = ((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory")).Value;
            string tmp1 = enumParam.ToString(); ;
            AmptdCorr acType = (AmptdCorr)((IDataObject)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedAmptdCorr)).Value;
            int acTypeInt = (int) acType;
            m_amptdCorr.SupplementalText = "["+tmp1+","+acTypeInt.ToString()+"]";

            var enumParam2 = ((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory")).Value;
            tmp1 = enumParam2.ToString(); ;
            LimitLines limitType = (LimitLines)((IDataObject)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedLimit)).Value;
            // Limit numbering is shifted by one compared with amplitude correction: a limit enum
            // value of 0 with directory value D is shown as "[D,1]".
            int limitTypeInt = (int)limitType +1;
            m_limitLines.SupplementalText = "[" + tmp1 + "," + limitTypeInt.ToString() + "]";
        }

        private void OnClickOpen(object sender, EventArgs e)
        {
            // The import runs only while AppHelpProvider.State is false; otherwise the click does
            // nothing, not even the step back.
            if (AppHelpProvider.State == false)
            {
                if (m_saveRecallService != null)
                {
                    IEnumParameter importDataType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportDataType);
                    IEnumParameter importSelectedTrace = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedTrace);
                    IEnumParameter importSelectedAmptdCorr = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedAmptdCorr);
                    IEnumParameter importSelectedLimit = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedLimit);
                    IIntParameter parSignalListNumberOfSignal = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
                    // Both confirmation texts are built on every click, whatever type is selected;
                    // message gets a newline inserted into the resource format.
                    string cancel = "This will delete all signals. Are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
                    string message = String.Format(MessageResource.MsgCorrGroupImport, Environment.NewLine);
                    // The selected type picks the container type; Trace, AmplitudeCorrection and
                    // Limit pass the sub-selection's enum number as the index, and the rest pass
                    // 1.
                    switch ((FScanImportExportDataType)((IDataObject)importDataType).Value)
                    {
                        case FScanImportExportDataType.Trace:
                            m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.TraceDataContainerType, (int)(TraceWOAll)((IDataObject)importSelectedTrace).Value);
                            break;
                        case FScanImportExportDataType.AmplitudeCorrection:
                            m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.AmptdCorrDataContainerType, (int)(AmptdCorr)((IDataObject)importSelectedAmptdCorr).Value);
                            break;
                        case FScanImportExportDataType.Limit:
                            m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.LimitsDataContainerType, (int)(LimitLines)((IDataObject)importSelectedLimit).Value);
                            break;
                        case FScanImportExportDataType.ScanTable:
                            m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.ScanTableDataContainerType, 1);
                            break;
                        case FScanImportExportDataType.SignalList:
                            // With no signals present there is nothing to overwrite, so the import
                            // goes ahead without asking; otherwise it imports only if the user
                            // confirms with OK.
                            if (parSignalListNumberOfSignal.Value != 0)
                            {
                                if (System.Windows.Forms.MessageBox.Show(cancel, "Import Signal List", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                                    m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.SignalListDataContainerType, 1);
                            }
                            else
                                m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.SignalListDataContainerType, 1);
                            break;
                        case FScanImportExportDataType.CorrectionGroup:
                            // Correction group import always asks for confirmation; Cancel skips
                            // the import, but the panel still steps back below.
                            if (System.Windows.Forms.MessageBox.Show(message, MessageResource.MsgCorrGroupImportHeader, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                            {
                                m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.AmptdCorrGroupDataContainerType, 1);
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Steps back after any import attempt, cancelled confirmation or unmatched type;
                // the step is skipped when the parent isn't a SoftPanelContainer.
                SoftPanelContainer container = ParentControl as SoftPanelContainer;
                if (container != null)
                    container.Previous();
            }
        }
    }
}
