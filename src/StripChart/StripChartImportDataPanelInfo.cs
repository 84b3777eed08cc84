/*
 * Builds the top-level import panel. The user picks a data type (amplitude correction or trace),
 * chooses the target in that type's sub-panel, then presses Open to import. The two type keys form
 * a one-of-N group bound to "SCHImportDataType", and each one branches to its own sub-panel.
 * UpdateSelectedParameter copies the sub-panel choices into supplemental labels, both at
 * construction and on every activation. OnClickOpen reads the three parameters, calls
 * ImportDataFromFile with the matching container type and slot, and then goes back one panel.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Kernel;
using Agilent.SA.AppCommon;

using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Strip chart import data soft panel info class
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class StripChartImportDataPanelInfo : SoftPanelInfo
    {
        #region Private and Protected Fields

        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;
        private IOneOfNSelectionBranchSoftKeyInfo m_trace;
        private IImmediateActionSoftKeyInfo m_open;
        private ISaveRecallService m_saveRecallService;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public StripChartImportDataPanelInfo(IDataDictionary data) : base(data)
        {
            Name = "ImportDataPanel";
            Title = SoftpanelResources.ImportDataTitle;
            this.HelpContext = 2648;

            // The service can be null; OnClickOpen checks it before importing but still navigates
            // back.
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            // Amplitude Correction
            m_amptdCorr = this.AddOneOfNSelBranchKey(BranchStyle.TwoLevelIndirect, SoftpanelResources.AmplitudeCorrection, null, null);
            // ButtonData is written into SCHImportDataType when this key is chosen, and
            // OnClickOpen switches on it to pick the amplitude-correction container.
            m_amptdCorr.ButtonData = StripChartImportExportDataType.AmplitudeCorrection;
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(SCHImportAmptdCorrPanelInfo));
            m_amptdCorr.HelpContext = 2649;
            m_amptdCorr.Position = 0;
            
            // Trace
            m_trace = this.AddOneOfNSelBranchKey(BranchStyle.Indirect, SoftpanelResources.Trace, null, null);
            m_trace.ButtonData = StripChartImportExportDataType.Trace;
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(SCHImportTracePanelInfo));
            m_trace.HelpContext = 32019;
            m_trace.Position = 1;
            
            // Binding the pair to SCHImportDataType makes it the single record of which kind of
            // data Open imports.
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SCHImportDataType");
            this.OneOfNInfoListCollection.Add(infoList);
            
            // Open
            m_open = this.AddImmediateActionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Open);
            // Position 6 puts Open apart from the two type keys at 0 and 1.
            m_open.Position = 6;
            m_open.HelpContext = 2654;
            m_open.Click += OnClickOpen;
            
            // Supplemental text is set here and each time the panel becomes active, so it shows the
            // selections made in its sub-panels.
            UpdateSelectedParameter();
            this.ActiveContext += (sender, e) => UpdateSelectedParameter();
        }

        #endregion

        #region Public Functions
        #endregion

        #region Protected and Private Functions

        private void OnTraceDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, CommonResources.AvailableInSeqAnlSysLkr);
        }

        /// <summary>
        /// Update the selected parameter
        /// </summary>
        private void UpdateSelectedParameter()
        {
            // Values other than the three traces leave the Trace label as it was.
            IEnumParameter selectedTrace = _dataDictionary[NameStrings.SCHImportSelectedTrace] as IEnumParameter;
            switch ((SCHTraceWOAll)selectedTrace.Value)
            {
                case SCHTraceWOAll.Trace1:
                    m_trace.SupplementalText = "1";
                    break;
                case SCHTraceWOAll.Trace2:
                    m_trace.SupplementalText = "2";
                    break;
                case SCHTraceWOAll.Trace3:
                    m_trace.SupplementalText = "3";
                    break;
            }

            IEnumParameter amptdDir = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
            // The directory part of the label is the value's ToString text, not its integer.
            string amptdDirName = amptdDir.Value.ToString();

            IEnumParameter selectedCorr = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SCHImportSelectedAmptdCorr);
            int selectedCorrNumber = (int)selectedCorr.Value;

            // For instance, a directory value that prints as User with correction 2 yields the
            // label "[User,2]".
            m_amptdCorr.SupplementalText = "[" + amptdDirName + "," + selectedCorrNumber.ToString() + "]";
        }

        /// <summary>
        /// Event handler for open click
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">Event information</param>
        private void OnClickOpen(object sender, EventArgs e)
        {
            // When AppHelpProvider.State is true, the press neither imports nor navigates.
            if (!AppHelpProvider.State)
            {
                if (m_saveRecallService != null)
                {
                    IEnumParameter selectedDataType = _dataDictionary["SCHImportDataType"] as IEnumParameter;
                    IEnumParameter selectedTrace = _dataDictionary[NameStrings.SCHImportSelectedTrace] as IEnumParameter;
                    IEnumParameter selectedCorr = _dataDictionary[NameStrings.SCHImportSelectedAmptdCorr] as IEnumParameter;
                        
                    // Any data type other than the two handled cases imports nothing, but
                    // navigation still happens.
                    StripChartImportExportDataType datatype = (StripChartImportExportDataType)selectedDataType.Value;

                    switch (datatype)
                    {
                        case StripChartImportExportDataType.AmplitudeCorrection:
                            // The stored value is cast to SCHAmptdCorr and then to int, so the
                            // slot passed is the enum's underlying number.
                            m_saveRecallService.ImportDataFromFile(StripChartMeasurement.AmptdCorrDataContainerType, (int)(SCHAmptdCorr)selectedCorr.Value);
                            break;
                        case StripChartImportExportDataType.Trace:
                            // The trace selection is passed as an integer slot together with the
                            // trace container type.
                            m_saveRecallService.ImportDataFromFile(StripChartMeasurement.TraceDataContainerType, (int)(SCHTraceWAll)selectedTrace.Value);
                            break;
                    }
                }
                
                // The panel only goes back if it sits inside a SoftPanelContainer; otherwise it
                // stays open after the import.
                SoftPanelContainer softPanel = ParentControl as SoftPanelContainer;
                if (softPanel != null)
                {
                    softPanel.Previous();
                }
            }
        }
        #endregion
    }
}
