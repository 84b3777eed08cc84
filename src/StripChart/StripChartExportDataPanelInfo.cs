/*
 * Builds the export-data panel, which has two branch keys (Amplitude Correction and Trace) and a
 * Save As key. The branch keys form a one-of-N group bound to "StripChartExportDataType", and each
 * opens a sub-panel where the user picks a trace or correction number. The supplemental text of
 * each branch key mirrors the sub-panel's choice; it is refreshed when the panel is built and
 * whenever the panel becomes active again. Save As reads the export type and the selected trace or
 * correction. It asks the save/recall service to export the matching data container, then returns
 * to the previous panel.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.StripChart
{
    public class StripChartExportDataPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr, m_trace;
        private IImmediateActionSoftKeyInfo m_saveAs;
        /// <summary>
        /// May be null if the service is not registered; OnClickSaveAs then skips the export but
        /// still navigates back.
        /// </summary>
        private ISaveRecallService m_saveRecallService;

        public StripChartExportDataPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ExportDataPanel";
            Title = SoftpanelResources.ExportDataTitle;
            HelpContext = 2637;

            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            //Register context to let Amplitude Correction panel come on softkey click.
            m_amptdCorr = AddOneOfNSelBranchKey(BranchStyle.GreenCheck, SoftpanelResources.AmplitudeCorrection, null, null);
            // ButtonData is the StripChartImportExportDataType value that the bound
            // "StripChartExportDataType" parameter takes when this key is chosen.
            m_amptdCorr.ButtonData = StripChartImportExportDataType.AmptdCorr;
            // Opens the amplitude-correction sub-panel, which writes SCHExportSelectedAmptdCorr
            // and then returns here.
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(StripChartExportAmptdCorrPanelInfo));
            m_amptdCorr.HelpContext = 2612;
            m_amptdCorr.Position = 0;

            //Register context to let Trace panel come on softkey click.
            m_trace = AddOneOfNSelBranchKey(BranchStyle.FileGreenCheck, SoftpanelResources.Trace, null, null);
            m_trace.ButtonData = StripChartImportExportDataType.Trace;
            // Opens the trace sub-panel, which writes SCHExportSelectedTrace and then returns
            // here.
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(StripChartExportTracePanelInfo));
            m_trace.HelpContext = 32032;
            m_trace.Position = 1;

            //Register OneOfNSelectionSoftKeyInfo objects into a collection and bind them to a data object.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace });
            // Ties the two branch keys to the export type, so the one chosen decides what Save As
            // exports.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("StripChartExportDataType");
            OneOfNInfoListCollection.Add(list);

            m_saveAs = AddImmediateActionKey(ImmediateActionStyle.Blue, SoftpanelResources.SaveAs);
            m_saveAs.Position = 6;
            m_saveAs.HelpContext = 2617;
            m_saveAs.Click = OnClickSaveAs;

            // Fills in the supplemental text when the panel is built and each time it becomes
            // active, so it follows a choice made in a sub-panel.
            UpdateSelectedParameter();
            ActiveContext += (sender, e) => UpdateSelectedParameter();
        }

        /// <summary>
        /// Maps the two selection parameters to short labels; a value not listed in a switch leaves
        /// that key's earlier text in place, because neither switch has a default.
        /// </summary>
        private void UpdateSelectedParameter()
        {
            IEnumParameter selectedTrace = _dataDictionary[NameStrings.SCHExportSelectedTrace] as IEnumParameter;
            // The parameter must exist and hold an SCHTraceWAll value; a missing entry makes the
            // "as" cast null and this line throw.
            switch ((SCHTraceWAll)selectedTrace.Value)
            {
                case SCHTraceWAll.One:
                    m_trace.SupplementalText = "1";
                    break;
                case SCHTraceWAll.Two:
                    m_trace.SupplementalText = "2";
                    break;
                case SCHTraceWAll.Three:
                    m_trace.SupplementalText = "3";
                    break;
                case SCHTraceWAll.All:
                    m_trace.SupplementalText = "All";
                    break;
            }
            // The same rule holds for the correction parameter, whose eight values map to the
            // labels "1" to "8".
            IEnumParameter selectedamptdCorr = _dataDictionary[NameStrings.SCHExportSelectedAmptdCorr] as IEnumParameter;
            switch ((SCHAmptdCorr)selectedamptdCorr.Value)
            {
                case SCHAmptdCorr.One:
                    m_amptdCorr.SupplementalText = "1";
                    break;
                case SCHAmptdCorr.Two:
                    m_amptdCorr.SupplementalText = "2";
                    break;
                case SCHAmptdCorr.Three:
                    m_amptdCorr.SupplementalText = "3";
                    break;
                case SCHAmptdCorr.Four:
                    m_amptdCorr.SupplementalText = "4"; 
                    break;
                case SCHAmptdCorr.Five:
                    m_amptdCorr.SupplementalText = "5"; 
                    break;
                case SCHAmptdCorr.Six:
                    m_amptdCorr.SupplementalText = "6"; 
                    break;
                case SCHAmptdCorr.Seven:
                    m_amptdCorr.SupplementalText = "7"; 
                    break;
                case SCHAmptdCorr.Eight:
                    m_amptdCorr.SupplementalText = "8";
                    break;
            }
        }

        private void OnClickSaveAs(object sender, System.EventArgs e)
        {
            // While AppHelpProvider.State is true, the click neither exports nor navigates back.
            if (AppHelpProvider.State)
            {
                return;
            }
            if (m_saveRecallService != null)
            {
                IEnumParameter exportType = _dataDictionary["StripChartExportDataType"] as IEnumParameter;
                IEnumParameter selectedTrace = _dataDictionary[NameStrings.SCHExportSelectedTrace] as IEnumParameter;
                IEnumParameter selectedamptdCorr = _dataDictionary[NameStrings.SCHExportSelectedAmptdCorr] as IEnumParameter;
                // MeasResultData has no key on this panel but is still handled; an export-type
                // value that matches no case exports nothing.
                switch ((StripChartImportExportDataType)exportType.Value)
                {
                    case StripChartImportExportDataType.Trace:
                        m_saveRecallService.ExportAsDataToFile(
                                StripChartMeasurement.TraceDataContainerType,
                                (int)(SCHTraceWAll)selectedTrace.Value);
                        break;
                    case StripChartImportExportDataType.AmptdCorr:
                        m_saveRecallService.ExportAsDataToFile(
                                StripChartMeasurement.AmptdCorrDataContainerType,
                                (int)(SCHAmptdCorr)selectedamptdCorr.Value);
                        break;
                    case StripChartImportExportDataType.MeasResultData:
                        m_saveRecallService.ExportAsDataToFile(
                                StripChartMeasurement.MeasResultContainerType,
                                0);
                        break;
                }

            }
            // Returns through the parent container, and only when the parent is a
            // SoftPanelContainer; otherwise the panel stays shown.
            SoftPanelContainer scontainer = ParentControl as SoftPanelContainer;
            if (scontainer != null)
            {
                scontainer.Previous();
            }
        }
    }
}
