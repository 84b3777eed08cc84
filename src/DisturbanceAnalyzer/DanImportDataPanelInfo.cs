/*
 * Builds the Import Data panel. Three one-of-N keys (amplitude correction, trace, disturbance
 * list) are bound to the import data type parameter, and an Open key performs the import.
 * OnClickOpen reads the selected type and the matching selection parameter, passes them to the
 * save/recall service, and then steps the soft panel container back one panel. The amplitude
 * correction key also branches to the correction sub-panel. Its supplemental text shows the
 * default directory and the selected correction, refreshed at construction and on each activation.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
	{
	/// ----------------------------------------------
	/// <summary>
	/// This Panel is the Import Data Soft Panel, which is a branch Soft Panel.
	/// </summary>
	public class DanImportDataPanelInfo : SoftPanelInfo
		{
		IOneOfNSelectionBranchSoftKeyInfo   m_amptdCorr;
        IOneOfNSelectionSoftKeyInfo         m_distList;
        IOneOfNSelectionSoftKeyInfo         m_trace;
		IImmediateActionSoftKeyInfo         m_open;

        ISaveRecallService					m_saveRecallService;
        /// ----------------------------------------------
		/// <summary>
		/// Constructor of DanImportDataPanelInfo
		/// </summary>
		/// <returns>none</returns>
        public DanImportDataPanelInfo(IDataDictionary data)
            : base(data)
			{
			ResourceManager rm = new ResourceManager(typeof(DanImportDataPanelInfo));
			Name = "DanImportDataPanel";
			Title = SoftpanelResources.ImportDataTitle;

			// Fetched once at construction; if it is null, Open skips the import but still
			// navigates back.
			m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

			m_amptdCorr = AddOneOfNSelBranchKey(BranchStyle.TransmittingMultiline, SoftpanelResources.AmplitudeCorrection);
            // Each ButtonData is a DisturbanceAnalyzerImportExportDataType value; OnClickOpen
            // switches on the same enum, so a key added to this group needs a matching case there.
            m_amptdCorr.ButtonData = DisturbanceAnalyzerImportExportDataType.Amptd;
			m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(DanImportAmptdCorrPanelInfo));
			m_amptdCorr.HelpContext=2649;
            m_amptdCorr.Position = 0;

			m_trace = AddOneOfnSelectionKey(ImmediateActionStyle.OneOfNMultiline, SoftpanelResources.Trace);
            m_trace.SupplementalText = SoftpanelResources.AllTracesInBracket;
            m_trace.ButtonData = DisturbanceAnalyzerImportExportDataType.Trace;
            m_trace.HelpContext = 47071;
            m_trace.Position = 1;

			m_distList = AddOneOfnSelectionKey(ImmediateActionStyle.OneOfN, SoftpanelResources.DisturbanceList);
            m_distList.ButtonData = DisturbanceAnalyzerImportExportDataType.DisturbanceList;
            m_distList.HelpContext = 47072;
            // Position 3 leaves position 2 without a key in this panel.
            m_distList.Position = 3;

			// The three keys form one exclusive group whose selection is stored in the import data
			// type parameter that OnClickOpen reads.
			OneOfNInfoList listInfo = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace, m_distList });
			listInfo.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANImportDataType);
			base.OneOfNInfoListCollection.Add(listInfo);

			m_open = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.Open );
			m_open.Position = 6;
            m_open.HelpContext = 2654;
			m_open.Click += new EventHandler(this.OnClickOpen);

            // Runs at construction and each time the panel becomes active, so the Amplitude
            // Correction text follows a directory or correction changed in its sub-panel.
            UpdateSelectedParameter();
            ActiveContext += (sender, e) => UpdateSelectedParameter();
			}

        /// ----------------------------------------------
        /// <summary>
        /// Updates supplemental text of the Amplitude Correction soft key.
        /// </summary>
        void UpdateSelectedParameter()
            {
            string defaultDirectory = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory").Value.ToString();
            int selectedFile = (int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANImportSelectedAmptdCorr).Value;
            // The directory comes from the enum's ToString and the file is cast to int; for
            // example, a directory value named User with correction 2 gives "[User,2]".
            m_amptdCorr.SupplementalText = "[" + defaultDirectory + "," + selectedFile + "]";
            }

  		/// ----------------------------------------------
		/// <summary>
		/// Import the selected data from file.
		/// </summary>
		void OnClickOpen(object sender, EventArgs e)
			{
			// While AppHelpProvider.State is true, pressing Open neither imports nor navigates
			// back.
			if (!AppHelpProvider.State)
				{
                if ( m_saveRecallService != null )
					{
                    // The selections are read when Open is pressed, so the import uses whatever
                    // the parameters hold at that moment.
                    IEnumParameter dataType = _dataDictionary[NameStrings.DANImportDataType] as IEnumParameter;
                    IEnumParameter dataTrace = _dataDictionary[NameStrings.DANImportSelectedTrace] as IEnumParameter;

                    IEnumParameter  dataAmptdCorr	=_dataDictionary[NameStrings.DANImportSelectedAmptdCorr] as IEnumParameter;

                    IIntParameter numDisturbances = _dataDictionary[NameStrings.NumberOfDists] as IIntParameter;
					string overwriteMessage=
						"This will delete all signals. Are you sure you want to do this?\n\n" +
						"Please press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
                    // A data type with no matching case imports nothing, but the panel still steps
                    // back afterwards.
                    switch ((DisturbanceAnalyzerImportExportDataType)dataType.Value)
                        {
                        case DisturbanceAnalyzerImportExportDataType.Trace:

                            m_saveRecallService.ImportDataFromFile(DanMeasurement.TraceDataContainerType, 
                                (int)(DANTraceWAll)dataTrace.Value);
                            break;
                        case DisturbanceAnalyzerImportExportDataType.Amptd:
                            m_saveRecallService.ImportDataFromFile(DanMeasurement.AmptdCorrDataContainerType,
                                (int)(DANAmptdCorr)dataAmptdCorr.Value);
                            break;
                        // Disturbance List
                        case DisturbanceAnalyzerImportExportDataType.DisturbanceList:
                            // Confirmation is asked only when disturbances already exist; with a
                            // count of 0 the list is imported directly, and Cancel skips the
                            // import.
                            if (numDisturbances.Value != 0)
                                {
                                if (MessageBox.Show(overwriteMessage, "Import Signal List",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                    {
                                    m_saveRecallService.ImportDataFromFile(DanMeasurement.DisturbanceListDataContainerType,
                                        1);   //always load first signal
                                    }
                                }
                            else
                                {
                                m_saveRecallService.ImportDataFromFile(DanMeasurement.DisturbanceListDataContainerType,
                                        1);   //always load first signal
                                }
                            break;
                        }
					}

                // The panel steps back after every Open press outside help mode, whether or not
                // anything was imported; without a SoftPanelContainer parent it stays put.
                SoftPanelContainer spc = ParentControl as SoftPanelContainer;
                if (spc != null)
                    spc.Previous();
				}
			}
		}
	}
