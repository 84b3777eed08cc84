/*
 * Builds the APD Export Data soft panel: four one-of-N keys for amplitude correction, trace, limit
 * and signal list, grouped on the export data type parameter, plus a Save As key. The correction,
 * trace and limit keys branch to sub-panels that store their pick in separate enum parameters of
 * the shared data dictionary. UpdateSelectedParameter reads those parameters back into each key's
 * supplemental text, both at construction and whenever the panel becomes active. Save As reads the
 * export type and the selected item, asks the save/recall service to export the matching data
 * container, and then steps back to the previous panel.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Apd
{
    public class ApdExportDataPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;
        private IOneOfNSelectionBranchSoftKeyInfo m_trace;
        private IOneOfNSelectionBranchSoftKeyInfo m_limitLines;
        private IOneOfNSelectionSoftKeyInfo m_signalList;
        private IImmediateActionSoftKeyInfo m_saveAs;
        /// <summary>
        /// Fetched once in the constructor; when it is null, Save As exports nothing but still
        /// navigates back.
        /// </summary>
        private ISaveRecallService m_saveRecallService;

        public ApdExportDataPanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = ResourceCatalog.SoftpanelResources.ExportData;
            HelpContext = 2611;

            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            // ButtonData pairs each key with an ApdImportExportDataType value, and the group built
            // below binds these keys to ApdExportDataType; this key alone uses
            // BranchStyle.NormalList, the other branch keys use List.
            m_amptdCorr = AddOneOfNSelBranchKey(BranchStyle.NormalList, ResourceCatalog.SoftpanelResources.AmplitudeCorrection, null, null);
            m_amptdCorr.ButtonData = ApdImportExportDataType.AmptdCorr;
            // The sub-panel opened here binds its keys to ApdExportSelectedAmptdCorr, which
            // UpdateSelectedParameter and OnClickSaveAs read back.
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(ExportAmptdCorrPanelInfo));
            m_amptdCorr.HelpContext = 2612;
            m_amptdCorr.Position = 0;

            m_trace = AddOneOfNSelBranchKey(BranchStyle.List, ResourceCatalog.SoftpanelResources.Trace, null, null);
            m_trace.ButtonData = ApdImportExportDataType.Trace;
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(ExportTracePanelInfo));
            m_trace.HelpContext = 48115;
            m_trace.Position = 1;

            m_limitLines = AddOneOfNSelBranchKey(BranchStyle.List, ResourceCatalog.SoftpanelResources.Limit, null, null);
            m_limitLines.ButtonData = ApdImportExportDataType.LimitLines;
            m_limitLines.BranchContext = new SoftPanelActivationInfo(typeof(ExportLimitLinesPanelInfo));
            m_limitLines.HelpContext = 48116;
            m_limitLines.Position = 2;

            // Create Exported SignalList button
            m_signalList = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.SignalList);
            // This key has no BranchContext because there is no item to pick, and Save As exports
            // it with item index 0.
            m_signalList.ButtonData = ApdImportExportDataType.SignalList;
            m_signalList.HelpContext = 48117;
            m_signalList.Position = 3;

            // Create Types OneOfNInfoList
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_amptdCorr, m_trace, m_limitLines, m_signalList
            });
            // OnClickSaveAs switches on this same parameter, so the four ButtonData values and the
            // cases there must stay in step.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdExportDataType);
            OneOfNInfoListCollection.Add(list);

            m_saveAs = AddImmediateActionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.SaveAs);
            // Position 6 leaves positions 4 and 5 empty on this panel.
            m_saveAs.Position = 6;
            m_saveAs.HelpContext = 2617;
            m_saveAs.Click = OnClickSaveAs;

            // Runs here and each time the panel becomes active, so the supplemental text reflects
            // the selections made in the sub-panels.
            UpdateSelectedParameter();
            // Without this handler, a choice made in a sub-panel would not show on its branch key
            // after returning here.
            ActiveContext += (sender, e) => UpdateSelectedParameter();
        }

        /// <summary>
        /// Each enum value maps to fixed text, for example ApdAmptdCorr.Three shows "3" on the
        /// correction key; a value with no case leaves that key's previous text unchanged.
        /// </summary>
        void UpdateSelectedParameter()
        {
            //Show the selected trace on the trace key
            IEnumParameter traceParam = _dataDictionary[NameStrings.ApdExportSelectedTrace] as IEnumParameter;
            ApdTraceWAll trace = (ApdTraceWAll)traceParam.Value;
            switch (trace)
            {
                case ApdTraceWAll.Measured:
                    m_trace.SupplementalText = "Measured"; break;
                case ApdTraceWAll.Measured2:
                    m_trace.SupplementalText = "Measured 2"; break;
                case ApdTraceWAll.ExceededLimit:
                    m_trace.SupplementalText = "Exceeded Limit"; break;
                case ApdTraceWAll.All:
                    m_trace.SupplementalText = "All"; break;
            }

            //Show the selected correction on the amptdcorr key
            IEnumParameter amptdCorrParam = _dataDictionary[NameStrings.ApdExportSelectedAmptdCorr] as IEnumParameter;
            ApdAmptdCorr amptdCorr = (ApdAmptdCorr)amptdCorrParam.Value;
            switch (amptdCorr)
            {
                case ApdAmptdCorr.One:
                    m_amptdCorr.SupplementalText = "1"; break;
                case ApdAmptdCorr.Two:
                    m_amptdCorr.SupplementalText = "2"; break;
                case ApdAmptdCorr.Three:
                    m_amptdCorr.SupplementalText = "3"; break;
                case ApdAmptdCorr.Four:
                    m_amptdCorr.SupplementalText = "4"; break;
                case ApdAmptdCorr.Five:
                    m_amptdCorr.SupplementalText = "5"; break;
                case ApdAmptdCorr.Six:
                    m_amptdCorr.SupplementalText = "6"; break;
                case ApdAmptdCorr.Seven:
                    m_amptdCorr.SupplementalText = "7"; break;
                case ApdAmptdCorr.Eight:
                    m_amptdCorr.SupplementalText = "8"; break;
            }

            //Show the selected limit line number on the limit key
            IEnumParameter limitLinesParam = _dataDictionary[NameStrings.ApdExportSelectedLimit] as IEnumParameter;
            ApdLimitLines limitLines = (ApdLimitLines)limitLinesParam.Value;
            // Only ApdLimitLines.One gets text, which matches the limit sub-panel, where Limit 1
            // is the only key with ButtonData.
            if (limitLines == ApdLimitLines.One)
                m_limitLines.SupplementalText = "1";
        }

        /// <summary>
        /// When AppHelpProvider.State is set, the click does nothing at all, including navigation.
        /// </summary>
        private void OnClickSaveAs(object sender, EventArgs e)
        {
            if (!AppHelpProvider.State)
            {
                if (m_saveRecallService != null)
                {
                    IEnumParameter exportTypeParam = _dataDictionary[NameStrings.ApdExportDataType] as IEnumParameter;
                    IEnumParameter exportTrace = _dataDictionary[NameStrings.ApdExportSelectedTrace] as IEnumParameter;
                    IEnumParameter exportCorr = _dataDictionary[NameStrings.ApdExportSelectedAmptdCorr] as IEnumParameter;
                    IEnumParameter exportLimit = _dataDictionary[NameStrings.ApdExportSelectedLimit] as IEnumParameter;
                    // For example, Trace with ApdTraceWAll.Measured2 selected calls
                    // ExportAsDataToFile(TraceDataContainerType, (int)ApdTraceWAll.Measured2), so
                    // the enum's underlying value is the item index.
                    switch ((ApdImportExportDataType)exportTypeParam.Value)
                    {
                        case ApdImportExportDataType.Trace:
                            m_saveRecallService.ExportAsDataToFile(ApdMeasurement.TraceDataContainerType, (int)(ApdTraceWAll)exportTrace.Value);
                            break;
                        case ApdImportExportDataType.AmptdCorr:
                            m_saveRecallService.ExportAsDataToFile(ApdMeasurement.AmptdCorrDataContainerType, (int)(ApdAmptdCorr)exportCorr.Value);
                            break;
                        case ApdImportExportDataType.LimitLines:
                            // Limit lines and signal list pass 0 whatever their sub-panel
                            // selection is.
                            m_saveRecallService.ExportAsDataToFile(ApdMeasurement.LimitDataContainerType, 0);
                            break;
                        case ApdImportExportDataType.SignalList:
                            m_saveRecallService.ExportAsDataToFile(ApdMeasurement.SignalListContainerType, 0);
                            break;
                    }
                }
                // Runs whether or not an export happened, but only when the panel sits in a
                // SoftPanelContainer.
                SoftPanelContainer parent = ParentControl as SoftPanelContainer;
                if (parent != null)
                    parent.Previous();
            }
        }
    }
}
