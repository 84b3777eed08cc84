/*
 * Builds the Export Data menu and performs the export. Four keys (amplitude correction, trace,
 * disturbance list, measurement results) form one one-of-N group bound to the export data-type
 * parameter. The correction and results keys branch to sub-panels that pick what to export. Save
 * As reads the data type plus the selected trace and correction parameters, passes the matching
 * container type and index to the save/recall service, then steps back a menu. The correction
 * key's supplemental text mirrors the selected correction and is refreshed each time the panel
 * becomes active.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types.BasicTypes;
using Agilent.SA.Graph;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class DanExportDataPanelInfo : SoftPanelInfo
    {

        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;
        private IOneOfNSelectionSoftKeyInfo m_distList;
        private IOneOfNSelectionSoftKeyInfo m_trace;
        private IOneOfNSelectionBranchSoftKeyInfo m_measResults;
        private IImmediateActionSoftKeyInfo m_saveAs;
        private ISaveRecallService m_saveRecallService;
        /// <summary>
        /// Static, so every instance shares it. The args constructor overwrites it; the
        /// one-argument constructor leaves whatever an earlier instance stored, or null if none
        /// did.
        /// </summary>
        private static DanViewContainer m_vc;

        public DanExportDataPanelInfo(IDataDictionary data, object[] args)
            : base(data)
        {
            // args[0] must be a DanViewContainer. Another type throws InvalidCastException, and an
            // empty array throws IndexOutOfRangeException.
            m_vc = (DanViewContainer)args[0];
            InitializeParameters();
        }

        public DanExportDataPanelInfo(IDataDictionary data)
            : base(data)
        {
            InitializeParameters();
        }

        private void InitializeParameters()
        {
            Name = "ExportDataPanel";
            Title = SoftpanelResources.ExportDataTitle;
            HelpContext = 2611;
            // OnClickSaveAs skips the export when this is null but still navigates back.
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            m_amptdCorr = AddOneOfNSelBranchKey(BranchStyle.Bfm, SoftpanelResources.AmplitudeCorrection, null, null);           
            m_amptdCorr.ButtonData = DisturbanceAnalyzerImportExportDataType.AmplitudeCorrection;
            // Branch target: this key opens the correction picker, whose choice
            // UpdateSelectedParameter later shows here.
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(DanExportAmptdCorrPanelInfo));
            m_amptdCorr.HelpContext = 2612;
            m_amptdCorr.Position = 0;

            m_trace = AddOneOfnSelectionKey(ImmediateActionStyle.Ecl, SoftpanelResources.Trace);
            m_trace.SupplementalText = SoftpanelResources.AllTracesInBracket;
            m_trace.ButtonData = DisturbanceAnalyzerImportExportDataType.Trace; 
            m_trace.HelpContext = 47074;
            m_trace.Position = 1;

            m_distList = AddOneOfnSelectionKey(ImmediateActionStyle.Default, SoftpanelResources.DisturbanceList);
            m_distList.ButtonData = DisturbanceAnalyzerImportExportDataType.DisturbanceList;
            m_distList.HelpContext = 47075; 
            m_distList.Position = 3;

            m_measResults = AddOneOfNSelBranchKey(BranchStyle.Normal, SoftpanelResources.MeasResults, null, null);
            m_measResults.ButtonData = DisturbanceAnalyzerImportExportDataType.MeasurementResults;
            m_measResults.BranchContext = new SoftPanelActivationInfo(typeof(DanExportMeasResultPanelInfo));
            m_measResults.HelpContext = 47076;
            // On click, the measurement-result setup opens only if this key's selected state is
            // true.
            m_measResults.Click = OnMeasResultClick;
            m_measResults.Position = 5;

            // The bound DANExportDataType value is what OnClickSaveAs switches on to choose the
            // container type.
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace, m_distList, m_measResults });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANExportDataType);
            this.OneOfNInfoListCollection.Add(infoList);

            m_saveAs = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.SaveAs);
            m_saveAs.Position = 6;
            m_saveAs.HelpContext = 2611;
            m_saveAs.Click = OnClickSaveAs;

            // Shows the currently selected correction number next to the Amplitude Correction key
            // when the menu is built and each time it becomes active, so it follows a correction
            // chosen in its sub-panel.
            UpdateSelectedParameter();
            ActiveContext += (sender, e) => UpdateSelectedParameter();
        }

        /// <summary>
        /// Maps the selected correction to its digit; for example, DANAmptCorr5 sets the text to
        /// "5". A value outside the eight cases leaves the previous text in place.
        /// </summary>
        private void UpdateSelectedParameter()
        {
            IEnumParameter amptdCorrParam = _dataDictionary[NameStrings.DANExportSelectedAmptdCorr] as IEnumParameter;
            switch ((DANAmptdCorr)amptdCorrParam.Value)
            {
                case DANAmptdCorr.DANAmptCorr1:
                    m_amptdCorr.SupplementalText = "1";
                    break;

                case DANAmptdCorr.DANAmptCorr2:
                    m_amptdCorr.SupplementalText = "2";
                    break;

                case DANAmptdCorr.DANAmptCorr3:
                    m_amptdCorr.SupplementalText = "3";
                    break;

                case DANAmptdCorr.DANAmptCorr4:
                    m_amptdCorr.SupplementalText = "4";
                    break;

                case DANAmptdCorr.DANAmptCorr5:
                    m_amptdCorr.SupplementalText = "5";
                    break;

                case DANAmptdCorr.DANAmptCorr6:
                    m_amptdCorr.SupplementalText = "6";
                    break;

                case DANAmptdCorr.DANAmptCorr7:
                    m_amptdCorr.SupplementalText = "7";
                    break;

                case DANAmptdCorr.DANAmptCorr8:
                    m_amptdCorr.SupplementalText = "8";
                    break;
            }

        }

        private void OnMeasResultClick(object sender, EventArgs e)
        {
            if (this.m_measResults.SelectedKeyState)
            {
                // Depends on the static view container set by the two-argument constructor.
                m_vc.ShowMeasResultSetup();
            }
        }

        private void OnClickSaveAs(object sender, EventArgs e)
        {
            // Runs only when AppHelpProvider.State is false. Otherwise the click neither exports
            // nor navigates back.
            if (AppHelpProvider.State == false)
            {
                if (m_saveRecallService != null)
                {
                    IEnumParameter exportedDataType = _dataDictionary[NameStrings.DANExportDataType] as IEnumParameter;
                    IEnumParameter exportedTrace = _dataDictionary[NameStrings.DANExportSelectedTrace] as IEnumParameter;
                    IEnumParameter exportedAmptdCorr = _dataDictionary[NameStrings.DANExportSelectedAmptdCorr] as IEnumParameter;

                    switch ((DisturbanceAnalyzerImportExportDataType)exportedDataType.Value)
                    {
                        case DisturbanceAnalyzerImportExportDataType.Trace:
                            // The trace index is the selected DANTraceWAll value cast to int, so
                            // choosing All passes the eAll value itself.
                            m_saveRecallService.ExportAsDataToFile(DanMeasurement.TraceDataContainerType, (int)(DANTraceWAll)exportedTrace.Value);
                            break;
                        case DisturbanceAnalyzerImportExportDataType.AmplitudeCorrection:
                            // The correction index is the selected DANAmptdCorr value cast to int.
                            m_saveRecallService.ExportAsDataToFile(DanMeasurement.AmptdCorrDataContainerType, (int)(DANAmptdCorr)exportedAmptdCorr.Value);
                            break;
                        case DisturbanceAnalyzerImportExportDataType.DisturbanceList:
                            // The disturbance list and measurement results use fixed indices, 1
                            // and 0, instead of a selection.
                            m_saveRecallService.ExportAsDataToFile(DanMeasurement.DisturbanceListDataContainerType, 1);
                            break;
                        case DisturbanceAnalyzerImportExportDataType.MeasurementResults:
                            m_saveRecallService.ExportAsDataToFile(DanMeasurement.MeasResultDataContainerType, 0);
                            break;
                        default:
                            break;
                    }
                }

                // Navigation back happens after any export, and also when the service is null or
                // the type matched no case.
                SoftPanelContainer m_parentControl = this.ParentControl as SoftPanelContainer;
                if (m_parentControl != null)
                {
                    m_parentControl.Previous();
                }
            }
        }
    }
}
