/*
 * Export-data soft panel for LTE-Advanced. It offers a choice between trace data and measurement
 * results, on top of the export panel it derives from. The constructor puts both buttons in the
 * one-of-N group, hides the amplitude-correction branch button and gives its key slot to the trace
 * button. It also subscribes to the export-trace-number and include-header parameters, whose
 * handlers keep the trace button's supplemental text current. Each time the panel becomes active,
 * it enables buttons and picks defaults according to whether the current measurement is a VSA
 * measurement and which application is running. Save As writes the export through the save/recall
 * service and then steps back out of the panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdv;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Serialize;
using Agilent.SA.SystemUI;
using Agilent.SA.Types;
using Agilent.SA.UI.VSA.SoftPanels;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.LteAdvCommon
{
	[DesignerCategory("")]
	public class LteAdvExportDataPanelInfo : ExportDataBasePanel
	{
		/// <summary>
		/// Designer container; disposed in Dispose if it was ever created.
		/// </summary>
		private System.ComponentModel.Container components;
		private OneOfNSelectionBranchButton btnTrcData;
		private OneOfNSelectionButton m_measResultBtn;

		/// <summary>
		/// Source of the application and measurement data dictionaries, and of the current
		/// measurement, for every handler below.
		/// </summary>
		private ApplicationView _appDisp;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">IDataDictionary</param>
		/// <param name="appDisp">ApplicationView</param>
		public LteAdvExportDataPanelInfo(IDataDictionary data,  ApplicationView appDisp):base(data)
		{
			InitializeComponent();

			_appDisp = appDisp;

			// add btnData(trc/meas result) to one of n group.
			m_oneOfNList.Add(btnTrcData);
			m_oneOfNList.Add(m_measResultBtn);

			// Removing the button from the one-of-N group keeps the hidden key out of the radio
			// selection. The position swap puts the trace button in the hidden key's slot.
			m_oneOfNList.Remove(m_ampcorSelectBranchBtn);
			m_ampcorSelectBranchBtn.Visible = false;
			SoftKeyPosition tmpPos = btnTrcData.Position;
			btnTrcData.Position = m_ampcorSelectBranchBtn.Position;
			m_ampcorSelectBranchBtn.Position = tmpPos;

			// branch to the export trace panel
			btnTrcData.BranchContext = new Agilent.SA.UI.VSA.SoftPanels.ExportTracePanel(_appDisp);
			btnTrcData.Click += new EventHandler(btnTrcData_Click);
			m_measResultBtn.Click += new EventHandler(this.MeasResultBtn_Click);
			m_measResultBtn.HelpContext = m_measResHelpContext;

			// Must run after _appDisp is set, since BindData reads parameters through it.
			BindData();

			// Trace data is the initial selection, and binary all-traces is the initial file type.
			m_selectedButton = btnTrcData;
			m_selectedButtonText = btnTrcData.LabelText1;
			btnTrcData.KeyState = SoftKeyStates.Selected;
			btnTrcData.SelectedKeyState = true;

			m_dataFileType = DataFileType.AllTracesBinary;

			base.ActiveContext += new EventHandler(OnActiveContext);
		}

		/// <summary>
		/// Bind property for data dictionary.
		/// </summary>
		private void BindData()
		{
			// Export trace number
			IIntParameter exptrc0 = (IIntParameter)_appDisp.DataDictionary[NameStringApp.ExportTraceNum];
			exptrc0.AfterValueChanged += new System.EventHandler(this.expTrc_ValueChanged);
			// Calling the handler once fills the supplemental text immediately, instead of waiting
			// for the first value change.
			this.expTrc_ValueChanged(exptrc0, null);

			// IIncTraceHeader
			IBooleanParameter incTraceHdr = (IBooleanParameter)_appDisp.DataDictionary[NameStringApp.IncludeTraceHdr];
			incTraceHdr.AfterValueChanged += new System.EventHandler(this.incHdr_ValueChanged);
			this.incHdr_ValueChanged(incTraceHdr, null);
		}

		/// <summary>
		/// Removing event handler to clean up the resource.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribing is needed because the parameters would otherwise keep this panel alive
			// and keep invoking its handlers.
			if (disposing)
			{
				// Export trace number
				IIntParameter exptrc0 = (IIntParameter)_appDisp.DataDictionary[NameStringApp.ExportTraceNum];
				exptrc0.AfterValueChanged -= new System.EventHandler(this.expTrc_ValueChanged);

				// IIncTraceHeader
				IBooleanParameter incTraceHdr = (IBooleanParameter)_appDisp.DataDictionary[NameStringApp.IncludeTraceHdr];
				incTraceHdr.AfterValueChanged -= new System.EventHandler(this.incHdr_ValueChanged);

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDataPanel));
            this.btnTrcData = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
			this.m_measResultBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.SuspendLayout();
			// 
			// m_selectedButton
			// 
			this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Selected;
			// 
			// btnTrcData
			// 
			this.btnTrcData.BoolEnabled = false;
			this.btnTrcData.BoolValue = false;
			this.btnTrcData.BranchContextInfo = null;
			this.btnTrcData.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.RadioButton;
			this.btnTrcData.DataEnabled = false;
			this.btnTrcData.DataText = "DataText";
			this.btnTrcData.EnumEnabled = false;
			this.btnTrcData.EnumValue = null;
            this.btnTrcData.HelpContext = 2472;
			this.btnTrcData.Hint = "";
			resources.ApplyResources(this.btnTrcData, "btnTrcData");
			this.btnTrcData.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this.btnTrcData.Name = "btnTrcData";
			this.btnTrcData.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key2;
			this.btnTrcData.SelectedBooleanParameter = null;
			this.btnTrcData.SelectedDataParameter = null;
			this.btnTrcData.SelectedEnumParameter = null;
			this.btnTrcData.SelectedKeyState = false;
			this.btnTrcData.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnTrcData.UserEnabled = false;
			// 
			// m_measResultBtn
			// 
			this.m_measResultBtn.BoolEnabled = false;
			this.m_measResultBtn.BoolValue = false;
			this.m_measResultBtn.BranchContextInfo = null;
			this.m_measResultBtn.DataEnabled = false;
			this.m_measResultBtn.DataText = "DataText";
			this.m_measResultBtn.EnumEnabled = false;
			this.m_measResultBtn.EnumValue = null;
            this.m_measResultBtn.HelpContext = -1;
			this.m_measResultBtn.Hint = "";
			this.m_measResultBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_measResultBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this.m_measResultBtn.LabelText1 = "Meas Results";
			this.m_measResultBtn.Location = new System.Drawing.Point(1, 325);
			this.m_measResultBtn.Name = "m_measResultBtn";
			this.m_measResultBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key4;
			this.m_measResultBtn.SelectedBooleanParameter = null;
			this.m_measResultBtn.SelectedDataParameter = null;
			this.m_measResultBtn.SelectedEnumParameter = null;
			this.m_measResultBtn.SelectedKeyState = false;
			this.m_measResultBtn.SelectedStringParameter = null;
			this.m_measResultBtn.Size = new System.Drawing.Size(153, 81);
			this.m_measResultBtn.SupplementalText = "(Supplemental)";
            this.m_measResultBtn.SupplementalText2 = "(Supplemental2)";
			this.m_measResultBtn.TabIndex = 5;
			this.m_measResultBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_measResultBtn.UserEnabled = false;
			// 
			// LteAdvExportDataPanelInfo
			// 
			this.Controls.Add(this.btnTrcData);
			this.Controls.Add(this.m_measResultBtn);
			this.Name = "ExportDataPanel";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.btnTrcData, 0);
			this.Controls.SetChildIndex(this.m_measResultBtn, 0);
			this.Controls.SetChildIndex(this.m_selectedButton, 0);
			this.Controls.SetChildIndex(this.m_saveAs, 0);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Change selected button to btnTrcData.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnTrcData_Click(object sender, System.EventArgs e)
		{
			// Keeps the label in sync with the selection so the base panel can show which data is
			// being exported.
			m_selectedButton = btnTrcData;
			m_selectedButtonText = btnTrcData.LabelText1;
		}

		/// <summary>
		/// Change selected button to m_measResultBtn.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MeasResultBtn_Click(object sender, System.EventArgs e)
		{
			m_selectedButton = m_measResultBtn;
		}

		/// <summary>
		/// event handler on saveas button. Export data to file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnClickSaveAs(object sender, System.EventArgs e)
		{
			// While help mode is on, pressing Save As must not export anything.
			if (AppHelpProvider.State)  // Return when help is on
				return;

			IVsaMeasurementBase vsa = _appDisp.Application.CurrentMeasurement as IVsaMeasurementBase;

			bool isVsa = (vsa!= null);

			// The file type is reset here, so the switch always takes the AllTracesBinary case.
			m_dataFileType = DataFileType.AllTracesBinary;

			// LTE still uses shared SaveRecall, not allowing SaveRecall of the SpecificData
			if (m_saveRecallService != null)
			{
				switch (m_dataFileType)
				{
					case DataFileType.AllTracesBinary:
						// For a VSA measurement, the trace chosen by the export trace number is
						// exported through trace math; otherwise the LTE/NR container is exported
						// with index 0.
						if (isVsa)
						{
							IIntParameter exptrace = (IIntParameter)_appDisp.DataDictionary[NameStringApp.ExportTraceNum];
							int exptracenum = exptrace.Value;
							m_saveRecallService.ExportAsDataToFile(DataContainerType.TraceMath, exptracenum);
						}

						else
						{
							m_saveRecallService.ExportAsDataToFile(DataContainerType.LteNr, 0);
						}
						break;

				}
			}

			SoftPanelContainer panelCont = this.ParentControl as SoftPanelContainer;
			if (panelCont != null)
			{
				// If the file name entry panel is still showing, one extra Previous is needed so
				// that both it and this panel are left.
				if (panelCont.CurrentContext is FileDirectoryNameEntryPanel)
				{
					panelCont.Previous();
				}
				panelCont.Previous();
			}
		}

		/// <summary>
		/// Value change handler for export trace number.
		/// Update supplemental text for trace number.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void expTrc_ValueChanged(object sender, System.EventArgs e)
		{
			IIntParameter expTrace = sender as IIntParameter;
			int val = expTrace.Value;
			// For example, a value of 3 shows "Trace 3".
			btnTrcData.SupplementalText = string.Format("Trace {0}", val);
		}

		/// <summary>
		/// event handler on context switch to enable/disable saveas button
		/// and meas results button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveContext(object sender, System.EventArgs e)
		{
			// For a VSA measurement, trace data and Save As are enabled and measurement results
			// are disabled. For any other measurement, measurement results are selected and
			// enabled and trace data is disabled.
			IVsaMeasurementBase vsa = _appDisp.Application.CurrentMeasurement as IVsaMeasurementBase;

			bool isVsa = (vsa != null);

			btnTrcData.Enabled = isVsa;

			m_saveAs.Enabled = isVsa;

			IIntParameter exptrace = (IIntParameter)_appDisp.DataDictionary[NameStringApp.ExportTraceNum];
			IIntParameter active = (IIntParameter)_appDisp.Application.CurrentMeasurement.DataDictionary[NameStringTraces.ActiveTrace];

			if (isVsa)
			{
				// Returns before the visibility and help-context setup below when either trace
				// parameter is missing.
				if (active == null || exptrace == null)
					return;
				// Exports default to whichever trace is currently active.
				exptrace.Value = active.Value;
			}
			else
			{
				m_selectedButton = m_measResultBtn;
			}

			m_measResultBtn.Enabled = !isVsa;
			// For these two application names only, measurement results are shown and Save As is
			// forced on, even for VSA measurements.
			if (this._appDisp.Application.Name == "LTEADVTDD" || this._appDisp.Application.Name == "LTEADVFDD")
			{
				m_measResultBtn.Visible = true;
				m_saveAs.Enabled = true; // allow save for TDD and FDD modes
									  // Get measurement specific help key for the measurement results. 
				int helpkey = -1;
				string scpiName = this._appDisp.Application.CurrentMeasurement.ScpiName;
				// Uses the measurement's own help key when its SCPI name is in the table, and the
				// general measurement-results help context otherwise.
				if (_measResultKeyHelpContextDic.ContainsKey(scpiName))
				{
					helpkey = _measResultKeyHelpContextDic[scpiName];
				}
				else
				{
					helpkey = m_measResHelpContext;
				}
                m_measResultBtn.HelpContext = helpkey;
			}
			else
			{
				m_measResultBtn.Visible = false;
			}
		}

		/// <summary>
		/// Value change handler for export trace header
		/// Update supplemental text for trace header.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void incHdr_ValueChanged(object sender, System.EventArgs e)
		{
			IBooleanParameter incHdr = sender as IBooleanParameter;
			bool enabled = incHdr.Value;
			// A true value shows "with headers"; false shows "without headers".
			btnTrcData.SupplementalText2 = (enabled) ? "with headers" : "without headers";
		}
	}
}
