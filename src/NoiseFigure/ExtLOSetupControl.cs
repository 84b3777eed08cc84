/*
 * Lists the known external LO sources in a list view and shows the current DUT LO and system
 * downconverter LO with their connection status. Each row's manufacturer, model, serial number and
 * VISA address come from parallel string-parameter arrays taken from the data dictionary, and the
 * row index is used directly as the array index. Choosing a row sets the pool's current device
 * index and remembers that row's serial number. Pool updates rebuild the list, while connect
 * completion and connection-valid changes refresh the two current-source rows. Each handler runs
 * its work on the UI thread through SafeBeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
	[System.ComponentModel.DesignerCategory("")]
	public class ExtLOSetupControl : ResultControl
	{
		/// <summary>
		/// Placeholder label text when no LO is assigned; ConnectValidChanged compares a label
		/// against it to choose between an empty status and "Disconnected".
		/// </summary>
		private static readonly string ExtLOLabelTextNone = "None";
		private NoiseFigureExtLOPool m_ExtLOPool;
		private NoiseFigureMultiExtLOController m_Controller;

		private IStringParameterArray m_ManufactureList;
		private IStringParameterArray m_ModelList;
		private IStringParameterArray m_SerialNumberList;
		private IStringParameterArray m_VisaAddressList;
		private IBooleanParameter m_DUTLOConnectionValid;
		private IBooleanParameter m_SysLOConnectionValid;
		private IIntParameter m_SelectedExtLOIndex;
		/// <summary>
		/// Serial number of the last selected row, or of the selected LO after a connect; empty
		/// means none, and ConnectValidChanged checks whether it is still in the serial list.
		/// </summary>
		private string m_HighLightedExtLOSerialNumber;
		private System.ComponentModel.IContainer components = null;
		private Label SysLOStatus;
		private Label SysLOLabel;
		private Label label_2;
		private Label label_2Text;
		private Label label_4;
		private Label label_c;
		private Label label_b;
		private Label label_a;
		private Label label_3;
		private Label label_4Text;
		private Label label_cText;
		private Label label_bText;
		private Label label_aText;
		private Label label_3Text;
		private Label label_1Text;
		private Label label_1;

		public ExtLOSetupControl(IDataDictionary data)
		{
			InitializeComponent();

			m_ExtLOPool = NoiseFigureExtLOPool.Instance;
			m_Controller = NoiseFigureMultiExtLOController.Instance;

			InitParameters(data);

			// Starts empty rather than null because ConnectValidChanged calls Equals on it.
			m_HighLightedExtLOSerialNumber = string.Empty;
		}

		private void InitParameters(IDataDictionary data)
		{
			m_ManufactureList = data.SafeGet<IStringParameterArray>(NameStrings.NoiseFigureExtLOManufactorList);
			m_ModelList = data.SafeGet<IStringParameterArray>(NameStrings.NoiseFigureExtLOModelList);
			m_SerialNumberList = data.SafeGet<IStringParameterArray>(NameStrings.NoiseFigureExtLOSerialNumberList);
			m_VisaAddressList = data.SafeGet<IStringParameterArray>(NameStrings.NoiseFigureExtLOAddressList);
			m_DUTLOConnectionValid = data.SafeGet<IBooleanParameter>(NameStrings.SourceConnectionValid);
			m_SysLOConnectionValid = data.SafeGet<IBooleanParameter>(NameStrings.SysLOConnectionValid);
			m_SelectedExtLOIndex = data.SafeGet<IIntParameter>(NameStrings.SelectedExtLOIndex);
		}

		#region Public Methors

		public void SetListViewFocus()
		{
			SourceListView.Focus();
		}

		public void UpdateForm()
		{
			// The list is rebuilt from scratch on every call, so any previous selection is lost.
			SourceListView.Items.Clear();
			SourceListView.Enabled = true;
			ListViewItem newItem = new ListViewItem(string.Empty);

			// An empty pool gets one placeholder row reading "None" in the serial-number column,
			// and both current-source rows are reset.
			if (m_ExtLOPool.Count == 0)
			{
				newItem.SubItems.Add(string.Empty);
				newItem.SubItems.Add("None");
				newItem.SubItems.Add(string.Empty);
				SourceListView.Items.Add(newItem);
				ResetCurrentSource();
				SourceListView.Focus();
				return;
			}

			for (int i = 0; i < m_ExtLOPool.Count; i++)
			{
				// Rows stop at the first entry with an empty VISA address, so fewer rows than the
				// pool count can appear; with addresses [A, "", C] only the first row is shown.
				if (m_VisaAddressList[i].Value == String.Empty)
				{
					break;
				}

				newItem = new ListViewItem(m_ManufactureList[i].Value, 0);
				newItem.SubItems.Add(m_ModelList[i].Value);
				newItem.SubItems.Add(m_SerialNumberList[i].Value);
				newItem.SubItems.Add(m_VisaAddressList[i].Value);
				SourceListView.Items.Add(newItem);
			}
			// Selecting row 0 raises SelectedIndexChanged, which sets the pool's current device
			// index to 0.
			if (SourceListView.Items.Count > 0)
			{
				SourceListView.Items[0].Selected = true;
				SourceListView.Items[0].Focused = true;
			}
			SourceListView.Focus();

		}

		#endregion Public Methors

		#region Protected Methors

		protected override void InitializeEvents()
		{
			base.InitializeEvents();
			m_ExtLOPool.Updated += OnExtLOPoolUpdated;
			m_Controller.ConnectCompleted += OnExtLOConnectCompleted;
			m_DUTLOConnectionValid.AfterValueChanged += OnDUTLOConnectionValueChanged;
			m_SysLOConnectionValid.AfterValueChanged += OnSysLOConnectionValueChanged;
		}

		protected override void UnInitializeEvents()
		{
			base.UnInitializeEvents();
			m_ExtLOPool.Updated -= OnExtLOPoolUpdated;
			m_DUTLOConnectionValid.AfterValueChanged -= OnDUTLOConnectionValueChanged;
			m_SysLOConnectionValid.AfterValueChanged -= OnSysLOConnectionValueChanged;
		}

		#endregion Protected Methors

		#region EventHandlers

		private void SourceListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				ListView.SelectedIndexCollection indexes = SourceListView.SelectedIndices;
				if (indexes.Count > 0)
				{
					// MultiSelect is off, so only the first selected index matters; rows were
					// added in array order, so it also indexes the serial-number array.
					int index = indexes[0];
					m_ExtLOPool.CurrentDeviceIndex = index;
					m_HighLightedExtLOSerialNumber = index >= 0 ? m_SerialNumberList[index].Value : string.Empty;
				}
			});
		}

		private void OnExtLOPoolUpdated(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				UpdateForm();
			});
		}

		private void OnExtLOConnectCompleted(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				// The labels are refreshed before the status handlers run, because
				// ConnectValidChanged reads the label text to decide between an empty status and
				// "Disconnected".
				int index = m_SelectedExtLOIndex.Value;
				UpdateCurrentSource();
				m_HighLightedExtLOSerialNumber = index >= 0 ? m_SerialNumberList[index].Value : string.Empty;
				OnDUTLOConnectionValueChanged(sender, e);
				OnSysLOConnectionValueChanged(sender, e);
			});
		}
		private void OnDUTLOConnectionValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				ConnectValidChanged(m_Controller.DUTLO, DUTLOLabel, DUTLOStatus);
			});
		}
		private void OnSysLOConnectionValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				ConnectValidChanged(m_Controller.SysLO, SysLOLabel, SysLOStatus);
			});
		}
		/// <summary>
		/// A null LO clears the status and shows "None". A valid connection with an address shows
		/// green "Connected" and leaves the label unchanged. An invalid connection clears the label
		/// and the remembered serial if that serial is no longer in the list. Otherwise it shows
		/// red "Disconnected", unless the label already reads "None". A valid connection with an
		/// empty address changes nothing.
		/// </summary>
		private void ConnectValidChanged(IExtLO extLO, Label extLOLabel, Label statusLabel)
		{
			if (extLO == null)
			{
				statusLabel.Text = string.Empty;
				extLOLabel.Text = ExtLOLabelTextNone;
				return;
			}

			if (extLO.ParameterGroup.ConnectionValid && !string.IsNullOrEmpty(extLO.ParameterGroup.Address))
			{
				statusLabel.Text = "Connected";
				statusLabel.ForeColor = Color.Green;
				return;
			}

			if (!extLO.ParameterGroup.ConnectionValid)
			{
				bool isConnectionEnable = true;
				for (int i = 0; i < m_ExtLOPool.Count; i++)
				{
					if (m_HighLightedExtLOSerialNumber.Equals(m_SerialNumberList[i].Value))
					{
						isConnectionEnable = false;
						break;
					}
				}

				if (isConnectionEnable)
				{
					extLOLabel.Text = ExtLOLabelTextNone;
					m_HighLightedExtLOSerialNumber = string.Empty;
					statusLabel.Text = string.Empty;
				}
				else
				{
					if (extLOLabel.Text == ExtLOLabelTextNone)
					{
						statusLabel.Text = string.Empty;
					}
					else
					{
						statusLabel.Text = "Disconnected";
						statusLabel.ForeColor = Color.Red;
					}
				}
			}
		}

		#endregion EventHandlers
		/// <summary>
		/// Marking every key press handled suppresses the list view's default handling of typed
		/// characters.
		/// </summary>
		private void SourceListView_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Each label shows its LO's address, or "None" when that LO is absent or has an empty
		/// address.
		/// </summary>
		private void UpdateCurrentSource()
		{
			if ((m_Controller.DUTLO != null) && !string.IsNullOrEmpty(m_Controller.DUTLO.ParameterGroup.Address))
			{
				DUTLOLabel.Text = m_Controller.DUTLO.ParameterGroup.Address;
			}
			else
			{
				DUTLOLabel.Text = ExtLOLabelTextNone;
			}

			if ((m_Controller.SysLO != null) && !string.IsNullOrEmpty(m_Controller.SysLO.ParameterGroup.Address))
			{
				SysLOLabel.Text = m_Controller.SysLO.ParameterGroup.Address;
			}
			else
			{
				SysLOLabel.Text = ExtLOLabelTextNone;
			}
		}

		/// <summary>
		/// Used when the pool is empty, so both rows show no source and no status.
		/// </summary>
		private void ResetCurrentSource()
		{
			DUTLOLabel.Text = ExtLOLabelTextNone;
			SysLOLabel.Text = ExtLOLabelTextNone;
			DUTLOStatus.Text = string.Empty;
			SysLOStatus.Text = string.Empty;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtLOSetupControl));
			this.SourceGroupBox = new System.Windows.Forms.GroupBox();
			this.SourceListView = new System.Windows.Forms.ListView();
			this.Manufactor = new System.Windows.Forms.ColumnHeader();
			this.Model = new System.Windows.Forms.ColumnHeader();
			this.SerialNumber = new System.Windows.Forms.ColumnHeader();
			this.VisaAddress = new System.Windows.Forms.ColumnHeader();
			this.DUTLOGroupBox = new System.Windows.Forms.GroupBox();
			this.SysLOHeader = new System.Windows.Forms.Label();
			this.SysLOStatus = new System.Windows.Forms.Label();
			this.SysLOLabel = new System.Windows.Forms.Label();
			this.DUTLOHeader = new System.Windows.Forms.Label();
			this.DUTLOStatus = new System.Windows.Forms.Label();
			this.DUTLOLabel = new System.Windows.Forms.Label();
			this.label_1Text = new System.Windows.Forms.Label();
			this.label_1 = new System.Windows.Forms.Label();
			this.label_2 = new System.Windows.Forms.Label();
			this.label_2Text = new System.Windows.Forms.Label();
			this.label_4 = new System.Windows.Forms.Label();
			this.label_c = new System.Windows.Forms.Label();
			this.label_b = new System.Windows.Forms.Label();
			this.label_a = new System.Windows.Forms.Label();
			this.label_3 = new System.Windows.Forms.Label();
			this.label_4Text = new System.Windows.Forms.Label();
			this.label_cText = new System.Windows.Forms.Label();
			this.label_bText = new System.Windows.Forms.Label();
			this.label_aText = new System.Windows.Forms.Label();
			this.label_3Text = new System.Windows.Forms.Label();
			this.SourceGroupBox.SuspendLayout();
			this.DUTLOGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._border.Size = new System.Drawing.Size(840, 655);
			// 
			// SourceGroupBox
			// 
			this.SourceGroupBox.AutoSize = true;
			this.SourceGroupBox.Controls.Add(this.SourceListView);
			this.SourceGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SourceGroupBox.Location = new System.Drawing.Point(38, 330);
			this.SourceGroupBox.Name = "SourceGroupBox";
			this.SourceGroupBox.Size = new System.Drawing.Size(782, 198);
			this.SourceGroupBox.TabIndex = 1;
			this.SourceGroupBox.TabStop = false;
			this.SourceGroupBox.Text = "Available Source List";
			// 
			// SourceListView
			// 
			this.SourceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Manufactor,
            this.Model,
            this.SerialNumber,
            this.VisaAddress});
			this.SourceListView.FullRowSelect = true;
			this.SourceListView.GridLines = true;
			this.SourceListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.SourceListView.HideSelection = false;
			this.SourceListView.Location = new System.Drawing.Point(22, 26);
			this.SourceListView.MultiSelect = false;
			this.SourceListView.Name = "SourceListView";
			this.SourceListView.Size = new System.Drawing.Size(741, 152);
			this.SourceListView.TabIndex = 0;
			this.SourceListView.UseCompatibleStateImageBehavior = false;
			this.SourceListView.View = System.Windows.Forms.View.Details;
			this.SourceListView.SelectedIndexChanged += new System.EventHandler(this.SourceListViewSelectedIndexChanged);
			this.SourceListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SourceListView_KeyPress);
			// 
			// Manufactor
			// 
			this.Manufactor.Text = "Manufactor";
			this.Manufactor.Width = 131;
			// 
			// Model
			// 
			this.Model.Text = "Model";
			this.Model.Width = 126;
			// 
			// SerialNumber
			// 
			this.SerialNumber.Text = "Serial Number";
			this.SerialNumber.Width = 152;
			// 
			// VisaAddress
			// 
			this.VisaAddress.Text = "VISA Address";
			this.VisaAddress.Width = 307;
			// 
			// DUTLOGroupBox
			// 
			this.DUTLOGroupBox.Controls.Add(this.SysLOHeader);
			this.DUTLOGroupBox.Controls.Add(this.SysLOStatus);
			this.DUTLOGroupBox.Controls.Add(this.SysLOLabel);
			this.DUTLOGroupBox.Controls.Add(this.DUTLOHeader);
			this.DUTLOGroupBox.Controls.Add(this.DUTLOStatus);
			this.DUTLOGroupBox.Controls.Add(this.DUTLOLabel);
			this.DUTLOGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DUTLOGroupBox.Location = new System.Drawing.Point(38, 551);
			this.DUTLOGroupBox.Name = "DUTLOGroupBox";
			this.DUTLOGroupBox.Size = new System.Drawing.Size(782, 77);
			this.DUTLOGroupBox.TabIndex = 3;
			this.DUTLOGroupBox.TabStop = false;
			this.DUTLOGroupBox.Text = "Current Source";
			// 
			// SysLOHeader
			// 
			this.SysLOHeader.BackColor = System.Drawing.Color.White;
			this.SysLOHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SysLOHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SysLOHeader.ForeColor = System.Drawing.Color.Black;
			this.SysLOHeader.Location = new System.Drawing.Point(17, 41);
			this.SysLOHeader.Name = "SysLOHeader";
			this.SysLOHeader.Size = new System.Drawing.Size(123, 18);
			this.SysLOHeader.TabIndex = 12;
			this.SysLOHeader.Text = "Sys Downconv LO:";
			// 
			// SysLOStatus
			// 
			this.SysLOStatus.BackColor = System.Drawing.Color.White;
			this.SysLOStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SysLOStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SysLOStatus.ForeColor = System.Drawing.Color.Blue;
			this.SysLOStatus.Location = new System.Drawing.Point(685, 41);
			this.SysLOStatus.Name = "SysLOStatus";
			this.SysLOStatus.Size = new System.Drawing.Size(91, 18);
			this.SysLOStatus.TabIndex = 11;
			// 
			// SysLOLabel
			// 
			this.SysLOLabel.BackColor = System.Drawing.Color.White;
			this.SysLOLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SysLOLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SysLOLabel.ForeColor = System.Drawing.Color.Blue;
			this.SysLOLabel.Location = new System.Drawing.Point(146, 41);
			this.SysLOLabel.Name = "SysLOLabel";
			this.SysLOLabel.Size = new System.Drawing.Size(533, 18);
			this.SysLOLabel.TabIndex = 10;
			this.SysLOLabel.Text = "None";
			// 
			// DUTLOHeader
			// 
			this.DUTLOHeader.BackColor = System.Drawing.Color.White;
			this.DUTLOHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DUTLOHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DUTLOHeader.ForeColor = System.Drawing.Color.Black;
			this.DUTLOHeader.Location = new System.Drawing.Point(17, 24);
			this.DUTLOHeader.Name = "DUTLOHeader";
			this.DUTLOHeader.Size = new System.Drawing.Size(123, 18);
			this.DUTLOHeader.TabIndex = 9;
			this.DUTLOHeader.Text = "DUT LO:";
			// 
			// DUTLOStatus
			// 
			this.DUTLOStatus.BackColor = System.Drawing.Color.White;
			this.DUTLOStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DUTLOStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DUTLOStatus.ForeColor = System.Drawing.Color.Blue;
			this.DUTLOStatus.Location = new System.Drawing.Point(685, 24);
			this.DUTLOStatus.Name = "DUTLOStatus";
			this.DUTLOStatus.Size = new System.Drawing.Size(91, 18);
			this.DUTLOStatus.TabIndex = 8;
			// 
			// DUTLOLabel
			// 
			this.DUTLOLabel.BackColor = System.Drawing.Color.White;
			this.DUTLOLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DUTLOLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DUTLOLabel.ForeColor = System.Drawing.Color.Blue;
			this.DUTLOLabel.Location = new System.Drawing.Point(146, 24);
			this.DUTLOLabel.Name = "DUTLOLabel";
			this.DUTLOLabel.Size = new System.Drawing.Size(533, 18);
			this.DUTLOLabel.TabIndex = 7;
			this.DUTLOLabel.Text = "None";
			// 
			// label_1Text
			// 
			this.label_1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_1Text.Location = new System.Drawing.Point(52, 31);
			this.label_1Text.Name = "label_1Text";
			this.label_1Text.Size = new System.Drawing.Size(768, 42);
			this.label_1Text.TabIndex = 4;
			this.label_1Text.Text = resources.GetString("label_1Text.Text");
			// 
			// label_1
			// 
			this.label_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_1.Location = new System.Drawing.Point(35, 31);
			this.label_1.Name = "label_1";
			this.label_1.Size = new System.Drawing.Size(19, 15);
			this.label_1.TabIndex = 11;
			this.label_1.Text = "1.";
			// 
			// label_2
			// 
			this.label_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_2.Location = new System.Drawing.Point(35, 68);
			this.label_2.Name = "label_2";
			this.label_2.Size = new System.Drawing.Size(19, 15);
			this.label_2.TabIndex = 13;
			this.label_2.Text = "2.";
			// 
			// label_2Text
			// 
			this.label_2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_2Text.Location = new System.Drawing.Point(52, 68);
			this.label_2Text.Name = "label_2Text";
			this.label_2Text.Size = new System.Drawing.Size(771, 32);
			this.label_2Text.TabIndex = 12;
			this.label_2Text.Text = "The list of available sources includes any source that you have previously used (" +
	"unless you have deleted them) and any found while in the \"Add Source to List\" men" +
	"u.";
			// 
			// label_4
			// 
			this.label_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_4.Location = new System.Drawing.Point(35, 266);
			this.label_4.Name = "label_4";
			this.label_4.Size = new System.Drawing.Size(19, 21);
			this.label_4.TabIndex = 26;
			this.label_4.Text = "4.";
			// 
			// label_c
			// 
			this.label_c.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_c.Location = new System.Drawing.Point(52, 217);
			this.label_c.Name = "label_c";
			this.label_c.Size = new System.Drawing.Size(19, 21);
			this.label_c.TabIndex = 25;
			this.label_c.Text = "c)";
			// 
			// label_b
			// 
			this.label_b.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_b.Location = new System.Drawing.Point(52, 170);
			this.label_b.Name = "label_b";
			this.label_b.Size = new System.Drawing.Size(19, 21);
			this.label_b.TabIndex = 24;
			this.label_b.Text = "b)";
			// 
			// label_a
			// 
			this.label_a.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_a.Location = new System.Drawing.Point(52, 137);
			this.label_a.Name = "label_a";
			this.label_a.Size = new System.Drawing.Size(19, 21);
			this.label_a.TabIndex = 23;
			this.label_a.Text = "a)";
			// 
			// label_3
			// 
			this.label_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_3.Location = new System.Drawing.Point(35, 104);
			this.label_3.Name = "label_3";
			this.label_3.Size = new System.Drawing.Size(19, 21);
			this.label_3.TabIndex = 22;
			this.label_3.Text = "3.";
			// 
			// label_4Text
			// 
			this.label_4Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_4Text.Location = new System.Drawing.Point(52, 266);
			this.label_4Text.Name = "label_4Text";
			this.label_4Text.Size = new System.Drawing.Size(768, 36);
			this.label_4Text.TabIndex = 21;
			this.label_4Text.Text = resources.GetString("label_4Text.Text");
			// 
			// label_cText
			// 
			this.label_cText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_cText.Location = new System.Drawing.Point(76, 217);
			this.label_cText.Name = "label_cText";
			this.label_cText.Size = new System.Drawing.Size(748, 62);
			this.label_cText.TabIndex = 20;
			this.label_cText.Text = resources.GetString("label_cText.Text");
			// 
			// label_bText
			// 
			this.label_bText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_bText.Location = new System.Drawing.Point(76, 170);
			this.label_bText.Name = "label_bText";
			this.label_bText.Size = new System.Drawing.Size(747, 56);
			this.label_bText.TabIndex = 19;
			this.label_bText.Text = resources.GetString("label_bText.Text");
			// 
			// label_aText
			// 
			this.label_aText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_aText.Location = new System.Drawing.Point(76, 137);
			this.label_aText.Name = "label_aText";
			this.label_aText.Size = new System.Drawing.Size(744, 53);
			this.label_aText.TabIndex = 18;
			this.label_aText.Text = resources.GetString("label_aText.Text");
			// 
			// label_3Text
			// 
			this.label_3Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_3Text.Location = new System.Drawing.Point(52, 104);
			this.label_3Text.Name = "label_3Text";
			this.label_3Text.Size = new System.Drawing.Size(768, 35);
			this.label_3Text.TabIndex = 17;
			this.label_3Text.Text = "To add a Source (which you will need to do before you can use an external LO), pr" +
	"ess \"Add Source to List\" and choose the interface to which your source is connec" +
	"ted, then:";
			// 
			// ExtLOSetupControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label_4Text);
			this.Controls.Add(this.label_4);
			this.Controls.Add(this.label_cText);
			this.Controls.Add(this.label_c);
			this.Controls.Add(this.label_bText);
			this.Controls.Add(this.label_b);
			this.Controls.Add(this.label_aText);
			this.Controls.Add(this.label_a);
			this.Controls.Add(this.label_3Text);
			this.Controls.Add(this.label_3);
			this.Controls.Add(this.label_2Text);
			this.Controls.Add(this.label_2);
			this.Controls.Add(this.label_1Text);
			this.Controls.Add(this.label_1);
			this.Controls.Add(this.DUTLOGroupBox);
			this.Controls.Add(this.SourceGroupBox);
			this.Name = "ExtLOSetupControl";
			this.Size = new System.Drawing.Size(840, 655);
			this.Controls.SetChildIndex(this.SourceGroupBox, 0);
			this.Controls.SetChildIndex(this.DUTLOGroupBox, 0);
			this.Controls.SetChildIndex(this.label_1, 0);
			this.Controls.SetChildIndex(this.label_1Text, 0);
			this.Controls.SetChildIndex(this.label_2, 0);
			this.Controls.SetChildIndex(this.label_2Text, 0);
			this.Controls.SetChildIndex(this.label_3, 0);
			this.Controls.SetChildIndex(this.label_3Text, 0);
			this.Controls.SetChildIndex(this.label_a, 0);
			this.Controls.SetChildIndex(this.label_aText, 0);
			this.Controls.SetChildIndex(this.label_b, 0);
			this.Controls.SetChildIndex(this.label_bText, 0);
			this.Controls.SetChildIndex(this.label_c, 0);
			this.Controls.SetChildIndex(this.label_cText, 0);
			this.Controls.SetChildIndex(this.label_4, 0);
			this.Controls.SetChildIndex(this.label_4Text, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.SourceGroupBox.ResumeLayout(false);
			this.DUTLOGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.GroupBox SourceGroupBox;
		private System.Windows.Forms.ListView SourceListView;
		private System.Windows.Forms.ColumnHeader Manufactor;
		private System.Windows.Forms.ColumnHeader Model;
		private System.Windows.Forms.ColumnHeader SerialNumber;
		private System.Windows.Forms.ColumnHeader VisaAddress;
		private System.Windows.Forms.GroupBox DUTLOGroupBox;
		private Label DUTLOLabel;
		private Label DUTLOStatus;
		private Label SysLOHeader;
		private Label DUTLOHeader;
		#endregion
	}
}
