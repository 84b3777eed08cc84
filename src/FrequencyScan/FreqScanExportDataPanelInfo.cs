/*
 * Builds the Export Data soft panel for the Frequency Scan measurement: seven one-of-N keys choose
 * what kind of data to export, and a Save As key writes it to a file. The choice is held in the
 * FreqScanExportDataType enum parameter through the OneOfNInfoList binding. The trace, correction
 * and limit keys branch to sub-panels that set their own selected-item parameters.
 * UpdateSelectedParameter copies those selections into each key's supplemental text. OnClickSaveAs
 * reads them all back from the data dictionary to pick the container type and index passed to
 * ISaveRecallService.ExportAsDataToFile.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.FrameworkPresentation;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Export Data panel soft key info for Frequency Scan measurement.
	/// </summary>
	public class FreqScanExportDataPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The three branch keys open a sub-panel for choosing which item to export, and their
		/// SupplementalText shows the item chosen there.
		/// </summary>
		private IOneOfNSelectionBranchSoftKeyInfo m_trace;
		private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;
		private IOneOfNSelectionBranchSoftKeyInfo m_limitLines;
		/// <summary>
		/// Signal list, scan table and correction group keys have no sub-panel, because each is
		/// exported as a single item with index 1.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo m_signalList;
		private IOneOfNSelectionSoftKeyInfo m_scanTable;
		private IOneOfNSelectionSoftKeyInfo m_amptdCorrGroup;
		private IOneOfNSelectionBranchSoftKeyInfo m_measResults;
		private IImmediateActionSoftKeyInfo m_saveAs;
		/// <summary>
		/// Fetched once in InitializeParameters; if the lookup gives null, Save As skips the export
		/// but still steps back to the previous panel.
		/// </summary>
		private ISaveRecallService m_saveRecallService = null;

		/// <summary>
		/// Static, so every instance shares the container last passed in args[0], and the
		/// one-argument constructor leaves it unchanged. The trace and measurement-result
		/// sub-panels receive it through their activation info.
		/// </summary>
		private static FreqScanViewContainer m_vc;

		/// <summary>
		/// Early bound constructor.
		/// </summary>
		public FreqScanExportDataPanelInfo(IDataDictionary data, object[] args)
			: base(data)
		{
			// args[0] must be a FreqScanViewContainer or the cast throws. It is stored before
			// InitializeParameters so that the branch contexts built there carry it.
			m_vc = (FreqScanViewContainer)args[0];
			InitializeParameters();
		}

		/// <summary>
		/// Early bound constructor.
		/// </summary>
		public FreqScanExportDataPanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeParameters();
		}

		/// <summary>
		/// Initialize the menu key
		/// </summary>
		private void InitializeParameters()
		{
			this.Name = "ExportDataPanel";
			this.Title = SoftpanelResources.ExportDataTitle;
			this.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanel;

			m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

			// SoftKeys on Menu 1.
			// Amplitude Correction Set
			m_amptdCorr =
				AddOneOfNSelBranchKey(BranchStyle.Branch, SoftpanelResources.AmplitudeCorrection, null, null);
			// ButtonData is the FScanImportExportDataType value that this key stands for in the
			// one-of-N group bound to FreqScanExportDataType, and OnClickSaveAs switches on that
			// same value.
			m_amptdCorr.ButtonData = FScanImportExportDataType.Amptd_Corr;
			// This branch context passes no view container, unlike the trace and
			// measurement-result keys.
			m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanExportAmptdCorrPanelInfo));
			m_amptdCorr.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelAmptdCorr;
			m_amptdCorr.Position = 0;

			// Trace
			m_trace =
				AddOneOfNSelBranchKey(BranchStyle.Normal, SoftpanelResources.Trace, null, null);
			m_trace.ButtonData = FScanImportExportDataType.Trace;
			m_trace.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanExportTracePanelInfo), m_vc);
			m_trace.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelTrace;
			m_trace.Position = 1;

			// Limit Line Set
			m_limitLines =
				AddOneOfNSelBranchKey(BranchStyle.Normal, SoftpanelResources.Limit, null, null);
			m_limitLines.ButtonData = FScanImportExportDataType.LimitLines;
			m_limitLines.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanExportLimitLinesPanelInfo));
			m_limitLines.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelLimitLine;
			m_limitLines.Position = 2;

			// Signal List
			m_signalList =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.SignalList);
			m_signalList.ButtonData = FScanImportExportDataType.SignalList;
			m_signalList.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelSignalList;
			m_signalList.Position = 3;

			// Scan Table
			m_scanTable =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.ScanTable);
			m_scanTable.ButtonData = FScanImportExportDataType.ScanTable;
			m_scanTable.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelScanTable;
			m_scanTable.Position = 4;

			// Meas Results
			m_measResults =
				AddOneOfNSelBranchKey(BranchStyle.Immediate, SoftpanelResources.MeasResults, null, null);
			m_measResults.ButtonData = FScanImportExportDataType.MeasResults;
			m_measResults.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanExportMeasResultPanelInfo), m_vc);
			m_measResults.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelMeasResults;
			m_measResults.Position = 5;
			// Besides selecting measurement results, the click shows the result setup view, but
			// only when the key is left in the selected state.
			m_measResults.Click += new EventHandler(OnMeasResultClick);

			// Keys added after the page break sit on the second page, so Position counts from 0
			// again there.
			AddPageBreak();

			// Amptd Corr Grp
			m_amptdCorrGroup =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.CorrectionGroup);
			m_amptdCorrGroup.ButtonData = FScanImportExportDataType.Amptd_Corr_Group;
			m_amptdCorrGroup.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelCorrGroup;
			m_amptdCorrGroup.Position = 0;

			// OneOfN Info Collection
			OneOfNInfoList oneofn = new OneOfNInfoList(m_amptdCorr, m_trace, m_limitLines, m_signalList,
				m_scanTable, m_measResults, m_amptdCorrGroup);
			oneofn.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanExportDataType);
			OneOfNInfoListCollection.Add(oneofn);

			// Save As
			m_saveAs = AddImmediateActionKey(ImmediateActionStyle.Immediate, SoftpanelResources.SaveAs);
			// Save As takes the last slot of the second page and is an action key, not a member of
			// the one-of-N group.
			m_saveAs.Position = 5;
			m_saveAs.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelSaveAs;
			m_saveAs.Click += new EventHandler(OnClickSaveAs);

			// The supplemental labels are filled in when the panel is built and again each time it
			// becomes active, so they follow a choice made in a sub-panel.
			UpdateSelectedParameter();
			ActiveContext += (sender, e) => UpdateSelectedParameter();
		}

		/// <summary>
		/// Update the label for selected parameters on each button
		/// </summary>
		private void UpdateSelectedParameter()
		{
			// Trace
			IEnumParameter selTrace = _dataDictionary[NameStrings.FreqScanExportSelectedTrace] as IEnumParameter;
			// Each switch has no default, so a value outside the listed cases leaves the previous
			// label in place; for example, a selected trace of TraceWAll.Trace2 sets the label to
			// 2.
			switch ((TraceWAll)selTrace.Value)
			{
				case TraceWAll.Trace1:
					m_trace.SupplementalText = "1";
					break;
				case TraceWAll.Trace2:
					m_trace.SupplementalText = "2";
					break;
				case TraceWAll.Trace3:
					m_trace.SupplementalText = "3";
					break;
				case TraceWAll.All:
					m_trace.SupplementalText = "All";
					break;
			}

			// Amptd Corr
			IEnumParameter selAmptdCorr = _dataDictionary[NameStrings.FreqScanExportSelectedAmptdCorr] as IEnumParameter;
			// The eight correction sets map to labels 1 to 8.
			switch ((AmptdCorr)selAmptdCorr.Value)
			{
				case AmptdCorr.Corr1:
					m_amptdCorr.SupplementalText = "1";
					break;
				case AmptdCorr.Corr2:
					m_amptdCorr.SupplementalText = "2";
					break;
				case AmptdCorr.Corr3:
					m_amptdCorr.SupplementalText = "3";
					break;
				case AmptdCorr.Corr4:
					m_amptdCorr.SupplementalText = "4";
					break;
				case AmptdCorr.Corr5:
					m_amptdCorr.SupplementalText = "5";
					break;
				case AmptdCorr.Corr6:
					m_amptdCorr.SupplementalText = "6";
					break;
				case AmptdCorr.Corr7:
					m_amptdCorr.SupplementalText = "7";
					break;
				case AmptdCorr.Corr8:
					m_amptdCorr.SupplementalText = "8";
					break;
			}

			// Limit Line
			IEnumParameter selLimit = _dataDictionary[NameStrings.FreqScanExportSelectedLimit] as IEnumParameter;
			// The six limit lines map to labels 1 to 6, matching the six keys of
			// FreqScanExportLimitLinesPanelInfo.
			switch ((LimitLines)selLimit.Value)
			{
				case LimitLines.Line1:
					m_limitLines.SupplementalText = "1";
					break;
				case LimitLines.Line2:
					m_limitLines.SupplementalText = "2";
					break;
				case LimitLines.Line3:
					m_limitLines.SupplementalText = "3";
					break;
				case LimitLines.Line4:
					m_limitLines.SupplementalText = "4";
					break;
				case LimitLines.Line5:
					m_limitLines.SupplementalText = "5";
					break;
				case LimitLines.Line6:
					m_limitLines.SupplementalText = "6";
					break;
			}
		}

		/// <summary>
		/// Shows the measurement result setup when the key is selected.
		/// </summary>
		/// <param name="sender">The instance of this type of key</param>
		/// <param name="e">Cooresponding Event Arguments</param>
		private void OnMeasResultClick(object sender, EventArgs e)
		{
			if (m_measResults.SelectedKeyState)
				m_vc.ShowMeasResultSetup();
		}

		/// <summary>
		/// Posts a SETTINGS_CONFLICT SCPI error with the RunScreenCapture resource text through the
		/// message service.
		/// </summary>
		private void OnMeasResultDisabledClick(object sender, EventArgs e)
		{
			IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
			msgSvc.PostErrorMsg
				((Keysight.Ccl.Api.ScpiStatusNumber.SETTINGS_CONFLICT),
				(Application.ResourceCatalog.files.Common.CommonResources.RunScreenCapture));
		}

		/// <summary>
		/// Save As dataset with send file name.
		/// </summary>
		/// <param name="sender">The instance of this type of key</param>
		/// <param name="e">Cooresponding Event Arguments</param>
		private void OnClickSaveAs(object sender, EventArgs e)
		{
			// When AppHelpProvider.State is true the handler returns at once, with no export and
			// no return to the previous panel.
			if (AppHelpProvider.State)
				return;

			if (null != m_saveRecallService)
			{
				// All five parameters are read up front, though each case uses at most one of the
				// selection parameters.
				IEnumParameter exportDataType = _dataDictionary.SafeGet<IEnumParameter>(
					NameStrings.FreqScanExportDataType);
				IEnumParameter outputFormat = _dataDictionary.SafeGet<IEnumParameter>(
					NameStrings.MeasResultOutputFormat);
				IEnumParameter selTraces = _dataDictionary.SafeGet<IEnumParameter>(
					NameStrings.FreqScanExportSelectedTrace);
				IEnumParameter selAmptdCorr = _dataDictionary.SafeGet<IEnumParameter>(
					NameStrings.FreqScanExportSelectedAmptdCorr);
				IEnumParameter selLimit = _dataDictionary.SafeGet<IEnumParameter>(
					NameStrings.FreqScanExportSelectedLimit);

				// Save As
				switch ((FScanImportExportDataType)exportDataType.Value)
				{
					// The trace, correction and limit cases pass the chosen enum value cast to int
					// as the item index, so the export follows what the sub-panel last set; the
					// single-item types pass 1.
					case FScanImportExportDataType.Trace:
						m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.TraceDataContainerType,
							(int)(TraceWAll)selTraces.Value);
						break;
					case FScanImportExportDataType.Amptd_Corr:
						m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.AmptdCorrDataContainerType,
							(int)(AmptdCorr)selAmptdCorr.Value);
						break;
					case FScanImportExportDataType.LimitLines:
						m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.LimitsDataContainerType,
							(int)(LimitLines)selLimit.Value);
						break;
					case FScanImportExportDataType.ScanTable:
						m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.ScanTableDataContainerType,
							1);
						break;
					case FScanImportExportDataType.SignalList:
						m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.SignalListDataContainerType,
							1);
						break;
					case FScanImportExportDataType.MeasResults:
						// Measurement results go to the HTML container only when the output format
						// is Html; any other format value uses the PDF container.
						if ((MeasResultOutputFormat)outputFormat.Value == MeasResultOutputFormat.Html)
							m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.MeasResultHtmlDataContainerType,
								1);
						else
							m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.MeasResultPdfDataContainerType,
								1);
						break;
					case FScanImportExportDataType.Amptd_Corr_Group:
						m_saveRecallService.ExportAsDataToFile(FreqScanMeasurement.AmptdCorrGroupDataContainerType,
							1);
						break;
				}
			}

			// After Save As, whether or not anything was exported, the panel steps back in its
			// parent container; if the parent is not a SoftPanelContainer, nothing happens.
			SoftPanelContainer parentContainer = ParentControl as SoftPanelContainer;
			if (null != parentContainer)
				parentContainer.Previous();
		}
	}
}
