/*
 * Lets the user pick which data the Save As key exports: measurement results, the IQ capture
 * buffer or, when allowed, an Ampcor branch. The constructors build the one-of-N key list, hide
 * the capture-buffer key unless the application supports IQ capture, and start with Meas Results
 * selected. The click handlers set m_dataFileType and the selected key, and OnClickSaveAs reads
 * m_dataFileType to pick an export container or hand off to the base file dialog. Becoming the
 * active context enables the capture key for IQ capture measurements, subscribes to
 * buffer-validity changes and sets the Meas Results help context; leaving it unsubscribes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.SaveRecall;

namespace Agilent.SA.Measurements
{
	[DesignerCategory("")]
	public class SoappExportPanel : ExportDataBasePanel
	{
		#region Member Variables
		/// <summary>
		/// Selection Button to save Meas results
		/// </summary>
		protected OneOfNSelectionButton m_measResultBtn;

		/// <summary>
		/// Selection Button to export capture buffer
		/// </summary>
		protected OneOfNSelectionButton m_captureBufferBtn;


		/// <summary>
		/// May be null when the one-argument constructor is used; OnActiveContext checks for that
		/// before reading the current measurement.
		/// </summary>
		private IApplication m_application;


		/// <summary>
		/// Looked up by name in the data dictionary; while it is null, SubscribeEvents and
		/// UnsubscribeEvents do nothing.
		/// </summary>
		private IBooleanParameter m_isCaptureBufferValid;
		/// <summary>
		/// Kept in a field so that the same delegate instance is added on activation and removed on
		/// deactivation.
		/// </summary>
		private EventHandler m_isCaptureBufferValidValueChangedEvent;

		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Passes a null application, so the panel is built without Ampcor support and with the
		/// capture-buffer key hidden.
		/// </summary>
		public SoappExportPanel(IDataDictionary data)
			: this(data, null)
		{
		}
		public SoappExportPanel(IDataDictionary data, IApplication application, bool AmpcorSupport)
			: base(data)
		{
			Initialize(application, AmpcorSupport);
		}

		public SoappExportPanel(IDataDictionary data, IApplication application)
			: base(data)
		{
			Initialize(application, false);
		}
		private void Initialize(IApplication application, bool AmpcorSupport)
		{
			m_application = application;

			// The as-cast gives null for applications without IQ capture, and that null later
			// decides whether the capture-buffer key is listed and wired.
			IIQCaptureApplication iqCaptureApp = m_application as IIQCaptureApplication;

			// Must run before any key is touched, because it creates m_measResultBtn and
			// m_captureBufferBtn.
			InitializeComponent();

			// Without Ampcor support the shared list is emptied and reassigned to
			// OneOfNButtonList, so both names refer to one collection that holds only this panel's
			// keys.
			if (!AmpcorSupport)
			{
				m_oneOfNList.Clear();
				this.m_ampcorSelectBranchBtn.Visible = false;
				this.OneOfNButtonList.Clear();
				this.OneOfNButtonList = m_oneOfNList;
			}
			else
			{
				// The AmpcorLLAllowed entry decides whether the Ampcor key is shown, and the
				// Contains check keeps it from being listed twice.
				bool showsAmpcor = (bool)m_application.DataDictionary["AmpcorLLAllowed"];

				if (showsAmpcor)
				{
					this.m_ampcorSelectBranchBtn.Visible = true;
					if ( ! m_oneOfNList.Contains(m_ampcorSelectBranchBtn) )
					{
						m_oneOfNList.Add(m_ampcorSelectBranchBtn);
					}
				}
			}

			// Keys are listed in this order: the Ampcor key if shown, then Meas Results, then
			// Capture Buffer.
			m_oneOfNList.Add(m_measResultBtn);

			if (iqCaptureApp != null)
			{
				m_oneOfNList.Add(m_captureBufferBtn);
			}

			m_measResultBtn.Click += new EventHandler(MeasResultBtn_Click);

			if (iqCaptureApp != null)
			{
				m_captureBufferBtn.Click += new EventHandler(CaputreBufferBtn_Click);
			}
			else
			{
				m_captureBufferBtn.Visible = false;
			}

			// Set original selection
			m_dataFileType = Types.DataFileType.StateAmplitudeCorrections;
			m_selectedButton = m_measResultBtn;
			SelectedButtonText = "Meas Results";
			// Every listed key is set Inactive before Meas Results gets focus, so only one key
			// shows as selected.
			for (int i = 0; i < m_oneOfNList.Count; i++)
			{
				SoftKey button = (SoftKey)m_oneOfNList[i];
				button.KeyState = SoftKeyStates.Inactive;
			}
			m_measResultBtn.KeyState = SoftKeyStates.ActiveWithFocus;
			UpdateDataFileTypeSelectKey();

			ActiveContext += new EventHandler(OnActiveContext);
			InActiveContext += new EventHandler(OnInactiveContext);
		}

		private void BindParameterAndCreateEvents()
		{
			// Reads IsCaptureBufferValid from the panel's own data dictionary; if the entry is
			// missing or not boolean, no handler is created.
			m_isCaptureBufferValid = m_data["IsCaptureBufferValid"] as IBooleanParameter;

			if (m_isCaptureBufferValid != null)
			{
				m_isCaptureBufferValidValueChangedEvent = new EventHandler(OnIsCaptureBufferValid_ValueChanged);
			}

			// Note that before we come here, we don't have the data dictionary object. So we cannot list this parameter in AppBindings.
			this.m_ampcorSelectBranchBtn.Visible = false;
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_measResultBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.m_captureBufferBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.SuspendLayout();
			// 
			// m_saveAs
			// 
			this.m_saveAs.Location = new System.Drawing.Point(1, 610);
			this.m_saveAs.Position = Agilent.SA.AppCommon.SoftKeyPosition.BottomLeft;
			// 
			// m_selectedButton
			// 
			this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.ActiveWithFocus;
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
			this.m_measResultBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Inactive;
			this.m_measResultBtn.LabelText1 = "Meas Results";
			this.m_measResultBtn.Location = new System.Drawing.Point(1, 325);
			this.m_measResultBtn.Name = "m_measResultBtn";
			this.m_measResultBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.BottomLeftInner;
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
			// m_captureBufferBtn
			// 
			this.m_captureBufferBtn.BoolEnabled = false;
			this.m_captureBufferBtn.BoolValue = false;
			this.m_captureBufferBtn.BranchContextInfo = null;
			this.m_captureBufferBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoLineLabel;
			this.m_captureBufferBtn.DataEnabled = false;
			this.m_captureBufferBtn.DataText = "DataText";
			this.m_captureBufferBtn.EnumEnabled = false;
			this.m_captureBufferBtn.EnumValue = null;
			this.m_captureBufferBtn.HelpContext = -1;
			this.m_captureBufferBtn.Hint = "";
			this.m_captureBufferBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Inactive;
			this.m_captureBufferBtn.LabelText1 = "Capture";
			this.m_captureBufferBtn.LabelText2 = "Buffer";
			this.m_captureBufferBtn.Location = new System.Drawing.Point(1, 420);
			this.m_captureBufferBtn.Name = "m_captureBufferBtn";
			this.m_captureBufferBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Inner;
			this.m_captureBufferBtn.SelectedBooleanParameter = null;
			this.m_captureBufferBtn.SelectedDataParameter = null;
			this.m_captureBufferBtn.SelectedEnumParameter = null;
			this.m_captureBufferBtn.SelectedKeyState = false;
			this.m_captureBufferBtn.SelectedStringParameter = null;
			this.m_captureBufferBtn.Size = new System.Drawing.Size(153, 81);
			this.m_captureBufferBtn.SupplementalText = "(Supplemental)";
			this.m_captureBufferBtn.SupplementalText2 = "(Supplemental2)";
			this.m_captureBufferBtn.TabIndex = 2;
			this.m_captureBufferBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_captureBufferBtn.UserEnabled = false;
			// 
			// SoappExportPanel
			// 
			this.Controls.Add(this.m_captureBufferBtn);
			this.Controls.Add(this.m_measResultBtn);
			this.Name = "SoappExportPanel";
			this.Size = new System.Drawing.Size(156, 695);
			this.Controls.SetChildIndex(this.m_selectedButton, 0);
			this.Controls.SetChildIndex(this.m_saveAs, 0);
			this.Controls.SetChildIndex(this.m_measResultBtn, 0);
			this.Controls.SetChildIndex(this.m_captureBufferBtn, 0);
			this.ResumeLayout(false);

		}

		#endregion

		#region Event Handlers
		private void MeasResultBtn_Click(object sender, EventArgs e)
		{
			m_dataFileType = Types.DataFileType.StateAmplitudeCorrections;
			m_selectedButton = m_measResultBtn;
			// The click handler also serves as the fallback when the capture buffer becomes
			// invalid.
			m_selectedButtonText = m_measResultBtn.LabelText1;
			UpdateSelection(m_selectedButton);
		}


		private void CaputreBufferBtn_Click(object sender, EventArgs e)
		{
			m_dataFileType = Types.DataFileType.IQCaptureBufferCorrections;
			m_selectedButton = m_captureBufferBtn;
			// Joins both label lines with a space, giving "Capture Buffer".
			m_selectedButtonText = m_captureBufferBtn.LabelText1 + " " + m_captureBufferBtn.LabelText2;
			UpdateSelection(m_selectedButton);
		}

		protected virtual void UpdateDataFileTypeSelectKey()
		{
			UpdateButtonState();
		}

		protected override void OnClickSaveAs(object sender, EventArgs e)
		{
			if (m_saveRecallService != null)
			{
				// Meas Results exports StateAmplitudeCorrections and Capture Buffer exports
				// IQCaptureBufferCorrections, both with a second argument of 0.
				if (m_dataFileType == Types.DataFileType.StateAmplitudeCorrections)
				{
					m_saveRecallService.ExportAsDataToFile(Agilent.SA.Serialize.DataContainerType.StateAmplitudeCorrections, 0);
				}
				else if (m_dataFileType == Types.DataFileType.IQCaptureBufferCorrections)
				{
					m_saveRecallService.ExportAsDataToFile(Agilent.SA.Serialize.DataContainerType.IQCaptureBufferCorrections, 0);
				}
				else if (m_dataFileType == Types.DataFileType.SxM_MultiBand ||
					m_dataFileType == Types.DataFileType.SxM ||
					m_dataFileType == Types.DataFileType.SoappCalTable)
				{
					// The SxM, SxM_MultiBand and SoappCalTable types are handled by the base class
					// file dialog instead of a direct export.
					base.OnClickSaveAs(sender, e);

					// DO NOT EXECUTE BELOW. IT WILL TAKE OUT THE USER AWAY FROM FILE DIALOG.
					return;
				}
			}

			// Go to previous softpanel after export
			SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
			// Reached after a direct export, when there is no save-recall service, or for any
			// unlisted file type; the panel returns to the previous soft panel.
			if (spc != null)
			{
				spc.Previous();
			}
		}

		protected virtual void OnActiveContext(object sender, EventArgs e)
		{
			IIQCaptureMeasurement iqCaptureMeas = null;

			if (m_application != null)
			{
				iqCaptureMeas = m_application.CurrentMeasurement as IIQCaptureMeasurement;
			}

			// The capture key is enabled only when the current measurement supports IQ capture,
			// whatever the buffer-validity parameter says.
			if (iqCaptureMeas != null)
			{
				m_captureBufferBtn.Enabled = true;
			}
			else
			{
				m_captureBufferBtn.Enabled = false;
			}

            UpdateDataFileTypeSelectKey();

			SubscribeEvents();

            // The help context defaults to m_measResHelpContext and is replaced when the
            // measurement's SCPI name has its own entry in the dictionary.
            int helpContext = m_measResHelpContext;

            if (m_application != null && m_application.CurrentMeasurement != null)
            {
                string measName = m_application.CurrentMeasurement.ScpiName;

                if (_measResultKeyHelpContextDic.ContainsKey(measName))
                {
                    helpContext = _measResultKeyHelpContextDic[measName];
                }
            }

            m_measResultBtn.HelpContext = helpContext;
        }

		private void OnInactiveContext(object sender, System.EventArgs e)
		{
			UnsubscribeEvents();
		}

		private void OnIsCaptureBufferValid_ValueChanged(object sender, EventArgs e)
		{
			// The value is read on the thread that raised the change, and the key update is then
			// posted to the control's thread through SafeBeginInvoke.
			bool isCaptureBuffValid = m_isCaptureBufferValid.Value;

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { UpdateDataSourceSelection(isCaptureBuffValid); }));
		}

		private delegate void CaptureBufferValidDelegate(bool isCaptureBuffValid);

		/// <summary>
		/// When the buffer becomes invalid a capture buffer selection falls back to measurement results,
		/// so Save As cannot export a capture that does not exist.
		/// </summary>
		protected virtual void UpdateDataSourceSelection(bool isCaptureBuffValid)
		{
			// A valid buffer only re-enables the key and leaves the current selection unchanged.
			if (isCaptureBuffValid)
			{
				m_captureBufferBtn.Enabled = true;
				UpdateDataFileTypeSelectKey();
			}
			else
			{
				m_captureBufferBtn.Enabled = false;

				// Capture Buffer may be already selected but captured is not available. Revert to Measurement Result selection.
				if (m_dataFileType == Types.DataFileType.IQCaptureBufferCorrections)
				{
					MeasResultBtn_Click(m_measResultBtn, EventArgs.Empty);
				}
				UpdateDataFileTypeSelectKey();
			}
		}

		/// <summary>
		/// Each call adds the handler once more, so every activation needs a matching deactivation.
		/// </summary>
		protected void SubscribeEvents()
		{
			if (m_isCaptureBufferValid != null)
			{
				m_isCaptureBufferValid.AfterValueChanged += m_isCaptureBufferValidValueChangedEvent;
			}
		}

		private void UnsubscribeEvents()
		{
			if (m_isCaptureBufferValid != null)
			{
				m_isCaptureBufferValid.AfterValueChanged -= m_isCaptureBufferValidValueChangedEvent;
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			// Button states are refreshed on every repaint as well as on selection changes.
			UpdateDataFileTypeSelectKey();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the MeasResultBtn
		/// </summary>
		public OneOfNSelectionButton MeasResultBtn
		{
			get
			{
				return m_measResultBtn;
			}
		}

		/// <summary>
		/// Gets the CaptureBufferBtn
		/// </summary>
		public OneOfNSelectionButton CaptureBufferBtn
		{
			get
			{
				return m_captureBufferBtn;
			}
		}

		/// <summary>
		/// Gets the OneOfNButtonCollection.
		/// It is currently used by BaseApplication to verify that buttonCollection count is > 0 in Import tab before calling ExportData.
		/// </summary>
		public OneOfNButtonCollection ButtonCollection
		{
			get
			{
				return m_oneOfNList;
			}
		}

		#endregion
	}
}
