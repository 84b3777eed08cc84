/*
 * A black panel that shows two fixed labels, "Active Channels:" and "Slot #", and draws the two
 * matching values itself in OnPaint instead of hosting them as child controls. On each paint, the
 * label, background and brush colours are taken from the MetricsDisplayBase that was assigned.
 * That property must be set before the first paint after the panel is created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Agilent.SA.Application.Controls ;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WcdmaRho
{
	public class TextPanelUnderPolar : System.Windows.Forms.Panel
	{	
		#region Private Members

		// controls
		private System.Windows.Forms.Label m_ActiveChannelLabel;
		private System.Windows.Forms.Label m_SlotNumberLabel;
		/// <summary>
		/// This is not a child control; OnPaint draws it at fixed coordinates by casting it to
		/// SimpleTextDisplay.
		/// </summary>
		private Agilent.SA.Graph.TextDisplay m_SlotNumber;
		private Agilent.SA.Graph.TextDisplay m_ActiveChannelsValue;

		//font
		private Font m_ResultFont = new Font("Arial", 12);
		/// <summary>
		/// Despite its name, UpdateColors sets this brush to the metrics text colour on every
		/// paint.
		/// </summary>
		private SolidBrush m_WhiteBrush = new SolidBrush(Color.White);

		//Metrics display
		Agilent.SA.Graph.MetricsDisplayBase m_metricsDisplayBase;

		//Display variables
		private bool m_AnnotOn = true;

		#endregion

		#region Properties
		public TextDisplay SlotNumber
		{
			get {return m_SlotNumber;}
		}
		public TextDisplay ActiveChannelsValue
		{
			get {return m_ActiveChannelsValue;}
		}
		/// <summary>
		/// Set-only, and not checked for null: UpdateColors dereferences it on every paint once the
		/// panel has been created.
		/// </summary>
		internal Agilent.SA.Graph.MetricsDisplayBase MetricsDisplayBase
		{
			set {m_metricsDisplayBase = value;}
		}
		#endregion

		private void InitializeComponent()
		{
			this.m_ActiveChannelLabel = new System.Windows.Forms.Label();
			this.m_SlotNumberLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_ActiveChannelLabel
			// 
			this.m_ActiveChannelLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ActiveChannelLabel.ForeColor = System.Drawing.Color.White;
			this.m_ActiveChannelLabel.Location = new System.Drawing.Point(110, 8);
			this.m_ActiveChannelLabel.Name = "m_ActiveChannelLabel";
			this.m_ActiveChannelLabel.Size = new System.Drawing.Size(150, 23);
			this.m_ActiveChannelLabel.TabIndex = 0;
			this.m_ActiveChannelLabel.Text = "Active Channels:";
			// 
			// m_SlotNumberLabel
			// 
			this.m_SlotNumberLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_SlotNumberLabel.ForeColor = System.Drawing.Color.White;
			this.m_SlotNumberLabel.Location = new System.Drawing.Point(310, 8);
			this.m_SlotNumberLabel.Name = "m_SlotNumberLabel";
			this.m_SlotNumberLabel.Size = new System.Drawing.Size(56, 23);
			this.m_SlotNumberLabel.TabIndex = 0;
			this.m_SlotNumberLabel.Text = "Slot #";
			// 
			// TextPanelUnderPolar
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_ActiveChannelLabel);
			this.Controls.Add(this.m_SlotNumberLabel);
			this.ForeColor = System.Drawing.Color.White;
			this.Size = new System.Drawing.Size(840, 56);
			this.TabIndex = 4;
			this.ResumeLayout(false);

		}

		/// <summary>
		/// constructor
		/// </summary>
		public TextPanelUnderPolar() : base()
		{	
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeTextDisplay();
		}
		
		/// <summary>
		/// Initializes the positions of the strings that grab text from the databuffer
		/// will work correcltly if font is relative to size.
		/// </summary>
		private void InitializeTextDisplay()
		{
			// Each value sits just right of its label. "Slot #" spans x 310 to 366, so its value
			// starts at 370; "Active Channels:" spans 110 to 260, so its value starts at 265.
			m_SlotNumber = new TextDisplay("", "", 370, 8, 75, 15);
			m_ActiveChannelsValue = new TextDisplay("", "", 265, 8, 75, 15);
		}

		#region Windows Forms Dispay Events Handling
		/// <summary>
		/// Handles the WM_PAINT message
		/// </summary>
		/// <param name="e">paint event args</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		
			// Before the control is created, only the base painting runs.
			if (this.Created)
			{
				UpdateColors();

				((SimpleTextDisplay)m_SlotNumber).DrawString(e.Graphics, m_ResultFont, m_WhiteBrush, m_AnnotOn);
				((SimpleTextDisplay)m_ActiveChannelsValue).DrawString(e.Graphics, m_ResultFont, m_WhiteBrush, m_AnnotOn);
			}
		}
		#endregion

		#region Display Elements
		private void UpdateColors()
		{
			//display's color controls
			m_ActiveChannelLabel.ForeColor = m_metricsDisplayBase.MetricsTextColor;
			m_SlotNumberLabel.ForeColor = m_metricsDisplayBase.MetricsTextColor;
			this.BackColor = m_metricsDisplayBase.MetricsBackColor;

			//Graphing background's color controls
			m_WhiteBrush.Color = m_metricsDisplayBase.MetricsTextColor;
		}
		#endregion

		public delegate void ResultsUpdated(int activeChannels, int slotNumber);
	}
}
