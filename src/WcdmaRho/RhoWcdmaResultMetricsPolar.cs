/*
 * Shows WCDMA rho metrics in a black panel: the constructor creates fixed labels, then value and
 * fail-indicator TextDisplays that are placed by coordinates and drawn by hand in OnPaint. Callers
 * push numbers through the properties. Numeric setters go through SafeBeginInvoke helpers that
 * show "---" for any value at or below -999. The code-info setters rebuild their strings from
 * cached level, index and IQ fields, formatted by IsBase. Initialize must run after construction,
 * because it reads the BTS sync-type parameter and switches between the Time Offset and Diversity
 * Time Err labels, which share one position.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Platform.Database;
using Agilent.SA.Measurements.WcdmaEnums;
using Keysight.SA.Data;

using Agilent.SA.Framework;
using Agilent.SA.Framework.Core;
using Agilent.SA.Framework.Database.ObjectModel;
using Agilent.SA.Framework.Database.ObjectModel.Client;
using Agilent.SA.Framework.Database.PropertyEditor;
using Agilent.SA.Framework.Database.PropertyEditor.Client;
using Agilent.SA.Framework.DevTools;
using Agilent.SA.Framework.InstCommon;
using Agilent.SA.Framework.InstCommon.Client;
using Agilent.SA.Framework.Services;
using Agilent.SA.Framework.Services.Client;
using Agilent.SA.Framework.Services.PropertyEditor;
using Agilent.SA.Framework.Services.PropertyEditor.Client;
using Agilent.SA.Framework.UI;
using Agilent.SA.Framework.UI.Client;



namespace Agilent.SA.Measurements.WcdmaRho

{
	/// <summary>
	/// Shows metrics data for wcdma rho display.  Metrics data consists of
	/// error vector magnitude (EVM) and RHO.
	/// </summary>
	/// <since>J.01.00</since>
	[DesignerCategory("")]
	public class RhoWcdmaResultMetricsPolar : MetricsDisplayBase
	{	
		/// <summary>
		/// X location offset of the fail indicators.
		/// </summary>
		public const int X_LOC_OFFSET_FAIL_IND = 110;
		/// <summary>
		/// Sentinel for integer results. SetTextDisplayIValue treats any value at or below it as
		/// invalid, while SetPeakCdeCodeInfo only matches it exactly.
		/// </summary>
		private const int INVALID_VALUE_INT = -999;
		/// <summary>
		/// Sentinel for double results. The test in SetTextDisplayValue is strictly greater, so
		/// exactly -999.0 and anything lower both show "---".
		/// </summary>
		private const double INVALID_VALUE_DOUBLE = -999;
		private Font m_BoldAnnotFont;
		private Font m_NormalAnnotFont;
		private TextDisplay m_Rho;
		private TextDisplay m_RmsEvm;
		private TextDisplay m_PeakEvm;
		private TextDisplay m_PeakCde;
		private TextDisplay m_PeakCdeCodeInfo;
		/// <summary>
		/// Cached so that a change to any one of level, index or IQ can rebuild the whole code-info
		/// string. It starts at 0 until a setter runs.
		/// </summary>
		private int m_PeakCdeCodeLevel;
		private int m_PeakCdeCodeIndex;
		/// <summary>
		/// Only the non-base format uses the IQ part.
		/// </summary>
		private string m_PeakCdeCodeIq = "";
		/// <summary>
		/// Base-mode text returned when the code level or index equals the integer sentinel.
		/// </summary>
		private const string INVALUE_C_INFO_BS = "C(-)";
		/// <summary>
		/// Non-base variant of the invalid text, with an extra placeholder for the IQ part.
		/// </summary>
		private const string INVALUE_C_INFO_MS = "C(-):-";
		private TextDisplay m_PeakActiveCde;
		private TextDisplay m_PeakActiveCdeCodeInfo;
		private int m_PeakActiveCdeCodeLevel;
		private int m_PeakActiveCdeCodeIndex;
		private string m_PeakActiveCdeCodeIq = "";
		private TextDisplay m_MagError;
		private TextDisplay m_PhaseError;
		private TextDisplay m_FreqError;
		private TextDisplay m_IqOffset;
		private TextDisplay m_TimeOffset;
		private TextDisplay m_PreambleSignature;
        private Label m_RhoLabel;
        private Label m_EvmLabel;
        private Label m_PkCdeLabel;
        private Label m_PkActiveCdeLabel;
        private Label m_MagErrorLabel;
        private Label m_PhaseErrorLabel;
        private Label m_FreqErrorLabel;
        private Label m_TimeOffsetLabel;
        private Label m_IqOffsetLabel;
        private Label m_PreambleSignatureLabel;
		private Label m_DiversityTimeErrLabel;
		private TextDisplay m_failIndRho;
		private TextDisplay m_failIndEvmRms;
		private TextDisplay m_failIndEvmPeak;
		private TextDisplay m_failIndPeakCde;
		private TextDisplay m_failIndPeakActiveCde;
		private TextDisplay m_failIndFreqError;
		
		/// <summary>
		/// Stays null until Initialize supplies the data dictionary.
		/// </summary>
		private IDataDictionary m_data;
		/// <summary>
		/// Read by SwitchTimeOffsetLabel and stays null until Initialize. Nothing should call the
		/// switch before that.
		/// </summary>
		private IEnumParameter m_SyncTypeBts;
		private System.ComponentModel.Container components;
		/// <summary>
		/// The default true matches the "µs" unit that InitializeTextDisplay gives the time-offset
		/// display.
		/// </summary>
		private bool m_IsTimeUnitSecond = true;
		/// <summary>
		/// The default true means code-info strings use the base format ("at C7(3)") until IsBase
		/// is set to false.
		/// </summary>
		private bool m_IsBase = true;

		/// <summary>
		/// The constructor
		/// </summary>
		public RhoWcdmaResultMetricsPolar()
		{
			// Labels are child controls built here. The value texts are not controls; they are
			// drawn in OnPaint from the TextDisplays built next.
			InitializeComponent();
			InitializeTextDisplay();

			// renders directly into a paint buffer, then it's blitted to the control
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			// Bold 14 pt is used for the upper metric values and normal 12 pt for the rest,
			// matching the label fonts in InitializeComponent.
			this.m_BoldAnnotFont = new Font("Arial", 14, FontStyle.Bold );
			this.m_NormalAnnotFont = new Font("Arial", 12, FontStyle.Regular );
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( Boolean disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initialize
		/// </summary>
		public void Initialize( IDataDictionary data,EventConnectionManager evcManager)
		{
			this.m_data = data;
			// The call that follows reads this parameter's Value at once, so the data must contain
			// "Sync Type for BTS".
			this.m_SyncTypeBts = m_data.SafeGet<IEnumParameter>("Sync Type for BTS");
			
			// Applies the current sync type once, so the label is correct before any change event
			// arrives.
			SwitchTimeOffsetLabel();
			evcManager.Add((IParameter)m_SyncTypeBts,new EventHandler(this.SyncSelectionModeBts_ValueChanged));
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_RhoLabel = new System.Windows.Forms.Label();
            this.m_EvmLabel = new System.Windows.Forms.Label();
            this.m_PkCdeLabel = new System.Windows.Forms.Label();
            this.m_PkActiveCdeLabel = new System.Windows.Forms.Label();
            this.m_MagErrorLabel = new System.Windows.Forms.Label();
            this.m_PhaseErrorLabel = new System.Windows.Forms.Label();
            this.m_FreqErrorLabel = new System.Windows.Forms.Label();
            this.m_TimeOffsetLabel = new System.Windows.Forms.Label();
            this.m_IqOffsetLabel = new System.Windows.Forms.Label();
            this.m_PreambleSignatureLabel = new System.Windows.Forms.Label();
            this.m_DiversityTimeErrLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // RhoLabel
            // 
            this.m_RhoLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RhoLabel.ForeColor = System.Drawing.Color.White;
            this.m_RhoLabel.Location = new System.Drawing.Point(10, 8);
            this.m_RhoLabel.Name = "m_RhoLabel";
            this.m_RhoLabel.Size = new System.Drawing.Size(55, 24);
            this.m_RhoLabel.TabIndex = 0;
            this.m_RhoLabel.Text = "Rho:";
            // 
            // EvmLabel
            // 
            this.m_EvmLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_EvmLabel.ForeColor = System.Drawing.Color.White;
            this.m_EvmLabel.Location = new System.Drawing.Point(10, 40);
            this.m_EvmLabel.Name = "m_EvmLabel";
            this.m_EvmLabel.Size = new System.Drawing.Size(62, 25);
            this.m_EvmLabel.TabIndex = 0;
            this.m_EvmLabel.Text = "EVM:";
            // 
            // PkCdeLabel
            // 
            this.m_PkCdeLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PkCdeLabel.ForeColor = System.Drawing.Color.White;
            this.m_PkCdeLabel.Location = new System.Drawing.Point(8, 120);
            this.m_PkCdeLabel.Name = "m_PkCdeLabel";
            this.m_PkCdeLabel.Size = new System.Drawing.Size(111, 23);
            this.m_PkCdeLabel.TabIndex = 0;
            this.m_PkCdeLabel.Text = "Pk CDE:";
            // 
            // PkActiveCdeLabel
            // 
            this.m_PkActiveCdeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PkActiveCdeLabel.ForeColor = System.Drawing.Color.White;
            this.m_PkActiveCdeLabel.Location = new System.Drawing.Point(8, 192);
            this.m_PkActiveCdeLabel.Name = "m_PkActiveCdeLabel";
            this.m_PkActiveCdeLabel.Size = new System.Drawing.Size(126, 22);
            this.m_PkActiveCdeLabel.TabIndex = 1;
            this.m_PkActiveCdeLabel.Text = "Pk Active CDE:";
            // 
            // MagErrorLabel
            // 
            this.m_MagErrorLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_MagErrorLabel.ForeColor = System.Drawing.Color.White;
            this.m_MagErrorLabel.Location = new System.Drawing.Point(8, 264);
            this.m_MagErrorLabel.Name = "m_MagErrorLabel";
            this.m_MagErrorLabel.Size = new System.Drawing.Size(136, 22);
            this.m_MagErrorLabel.TabIndex = 1;
            this.m_MagErrorLabel.Text = "Magnitude Error:";
            // 
            // PhaseErrorLabel
            // 
            this.m_PhaseErrorLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PhaseErrorLabel.ForeColor = System.Drawing.Color.White;
            this.m_PhaseErrorLabel.Location = new System.Drawing.Point(8, 320);
            this.m_PhaseErrorLabel.Name = "m_PhaseErrorLabel";
            this.m_PhaseErrorLabel.Size = new System.Drawing.Size(136, 22);
            this.m_PhaseErrorLabel.TabIndex = 1;
            this.m_PhaseErrorLabel.Text = "Phase Error:";
            // 
            // FreqErrorLabel
            // 
            this.m_FreqErrorLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_FreqErrorLabel.ForeColor = System.Drawing.Color.White;
            this.m_FreqErrorLabel.Location = new System.Drawing.Point(8, 376);
            this.m_FreqErrorLabel.Name = "m_FreqErrorLabel";
            this.m_FreqErrorLabel.Size = new System.Drawing.Size(136, 22);
            this.m_FreqErrorLabel.TabIndex = 1;
            this.m_FreqErrorLabel.Text = "Frequency Error:";
            // 
            // TimeOffsetLabel
            // 
            this.m_TimeOffsetLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TimeOffsetLabel.ForeColor = System.Drawing.Color.White;
            this.m_TimeOffsetLabel.Location = new System.Drawing.Point(8, 488);
            this.m_TimeOffsetLabel.Name = "m_TimeOffsetLabel";
            this.m_TimeOffsetLabel.Size = new System.Drawing.Size(136, 22);
            this.m_TimeOffsetLabel.TabIndex = 1;
            this.m_TimeOffsetLabel.Text = "Time Offset:";
            // 
            // IqOffsetLabel
            // 
            this.m_IqOffsetLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IqOffsetLabel.ForeColor = System.Drawing.Color.White;
            this.m_IqOffsetLabel.Location = new System.Drawing.Point(8, 432);
            this.m_IqOffsetLabel.Name = "m_IqOffsetLabel";
            this.m_IqOffsetLabel.Size = new System.Drawing.Size(136, 22);
            this.m_IqOffsetLabel.TabIndex = 1;
            this.m_IqOffsetLabel.Text = "I/Q Origin Offset:";
            // 
            // PreambleSignatureLabel
            // 
            this.m_PreambleSignatureLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PreambleSignatureLabel.ForeColor = System.Drawing.Color.White;
            this.m_PreambleSignatureLabel.Location = new System.Drawing.Point(8, 544);
            this.m_PreambleSignatureLabel.Name = "m_PreambleSignatureLabel";
            this.m_PreambleSignatureLabel.Size = new System.Drawing.Size(160, 22);
            this.m_PreambleSignatureLabel.TabIndex = 2;
            this.m_PreambleSignatureLabel.Text = "Preamble Signature:";
            // 
            // DiversityTimeErrLabel
            // 
            this.m_DiversityTimeErrLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DiversityTimeErrLabel.ForeColor = System.Drawing.Color.White;
            this.m_DiversityTimeErrLabel.Location = new System.Drawing.Point(8, 488);
            this.m_DiversityTimeErrLabel.Name = "m_DiversityTimeErrLabel";
            this.m_DiversityTimeErrLabel.Size = new System.Drawing.Size(144, 22);
            this.m_DiversityTimeErrLabel.TabIndex = 3;
            this.m_DiversityTimeErrLabel.Text = "Diversity Time Err:";
            // 
            // RhoWcdmaResultMetricsPolar
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_DiversityTimeErrLabel);
            this.Controls.Add(this.m_PreambleSignatureLabel);
            this.Controls.Add(this.m_RhoLabel);
            this.Controls.Add(this.m_EvmLabel);
            this.Controls.Add(this.m_PkCdeLabel);
            this.Controls.Add(this.m_PkActiveCdeLabel);
            this.Controls.Add(this.m_MagErrorLabel);
            this.Controls.Add(this.m_PhaseErrorLabel);
            this.Controls.Add(this.m_FreqErrorLabel);
            this.Controls.Add(this.m_TimeOffsetLabel);
            this.Controls.Add(this.m_IqOffsetLabel);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "RhoWcdmaResultMetricsPolar";
            this.Size = new System.Drawing.Size(248, 568);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Each TextDisplay gets a prefix, a unit and an x/y position. Values sit at x=75 and fail
		/// indicators at x=185 (75 plus X_LOC_OFFSET_FAIL_IND of 110). Each y matches the row under
		/// its label, for example Rho at 8 next to the Rho label at 8.
		/// </summary>
		private void InitializeTextDisplay()
		{
            this.m_Rho = new TextDisplay("", "", 75, 8);
            // The format strings set decimal places: F5 for Rho, F3 for time offset, F2 elsewhere.
            this.m_Rho.FormatType = "F5";
            this.m_RmsEvm = new TextDisplay("", "% rms", 75, 40);
            this.m_RmsEvm.FormatType = "F2";
            this.m_PeakEvm = new TextDisplay("", "% Pk", 75, 80);
            this.m_PeakEvm.FormatType = "F2";
            this.m_PeakCde = new TextDisplay("", "dB", 75, 144);
            this.m_PeakCde.FormatType = "F2";
            this.m_PeakCdeCodeInfo = new TextDisplay("", "", 75, 168);
            // The code-info rows show FormatedString text from SetPeakCdeCodeInfo rather than a
            // number, so they use the external format from the start.
            this.m_PeakCdeCodeInfo.UseExternalFormat = true;
            this.m_PeakActiveCde = new TextDisplay("", "dB", 75, 216);
            this.m_PeakActiveCde.FormatType = "F2";
            this.m_PeakActiveCdeCodeInfo = new TextDisplay("at ", "", 75, 240);
            this.m_PeakActiveCdeCodeInfo.UseExternalFormat = true;
            this.m_MagError = new TextDisplay("", "% rms", 75, 288);
            this.m_MagError.FormatType = "F2";
            this.m_PhaseError = new TextDisplay("", "° rms", 75, 344);
            this.m_PhaseError.FormatType = "F2";
            this.m_FreqError = new TextDisplay("", "Hz", 75, 400);
            this.m_FreqError.FormatType = "F2";
            this.m_IqOffset = new TextDisplay("", "dB", 75, 456);
            this.m_IqOffset.FormatType = "F2";
            // The unit changes to "chips" when IsTimeUnitSecond is set to false.
            this.m_TimeOffset = new TextDisplay("", "µs", 75, 512);
            this.m_TimeOffset.FormatType = "F3";
            // It has no FormatType and is only fed whole numbers through SetTextDisplayIValue.
            this.m_PreambleSignature = new TextDisplay("", "", 75, 568);
			
            // Each fail indicator shows a fixed "F" through the external format. The FailInd
            // properties expose these displays so code outside the panel can drive them.
            this.m_failIndRho = new TextDisplay("", "", 185, 8);
            this.m_failIndRho.UseExternalFormat = true;
            this.m_failIndRho.FormatedString = "F";
            this.m_failIndEvmRms = new TextDisplay("", "", 185, 40);
            this.m_failIndEvmRms.UseExternalFormat = true;
            this.m_failIndEvmRms.FormatedString = "F";
            this.m_failIndEvmPeak = new TextDisplay("", "", 185, 80);
            this.m_failIndEvmPeak.UseExternalFormat = true;
            this.m_failIndEvmPeak.FormatedString = "F";
            this.m_failIndPeakCde = new TextDisplay("", "", 185, 146);
            this.m_failIndPeakCde.UseExternalFormat = true;
            this.m_failIndPeakCde.FormatedString = "F";
            this.m_failIndPeakActiveCde = new TextDisplay("", "", 185, 216);
            this.m_failIndPeakActiveCde.UseExternalFormat = true;
            this.m_failIndPeakActiveCde.FormatedString = "F";
            this.m_failIndFreqError = new TextDisplay("", "", 185, 400);
            this.m_failIndFreqError.UseExternalFormat = true;
            this.m_failIndFreqError.FormatedString = "F";
		}

		#endregion

		/// <summary>
		/// Dirty marker specific code
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paint runs first, so the text below is drawn on top of it.
			base.OnPaint(e);

			// Nothing is drawn before the control's handle exists.
			if(Created == false)
				return;

			// Draw all the metric texts with the right colors.
			// Inactive states for PkActiveCde will be drawn using NormalAnnotFont
			m_Rho.DrawString( e.Graphics, this.m_BoldAnnotFont, this.WhiteBrush, AnnotationOn );
			// Rho, EVM and Pk CDE with its code info use the bold font; every later row uses the
			// normal font.
			m_RmsEvm.DrawString( e.Graphics, this.m_BoldAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PeakEvm.DrawString( e.Graphics, this.m_BoldAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PeakCde.DrawString( e.Graphics, this.m_BoldAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PeakCdeCodeInfo.DrawString( e.Graphics, this.m_BoldAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PeakActiveCde.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PeakActiveCdeCodeInfo.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_MagError.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PhaseError.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_FreqError.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_IqOffset.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_TimeOffset.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );
			m_PreambleSignature.DrawString( e.Graphics, m_NormalAnnotFont, this.WhiteBrush, AnnotationOn );

			// Draw red error indicators at the end of Metric text.
			m_failIndRho.DrawString( e.Graphics, this.m_BoldAnnotFont, this.RedBrush, AnnotationOn );
			// The red indicators are drawn after the values, in the same order as the rows.
			m_failIndEvmRms.DrawString( e.Graphics, this.m_BoldAnnotFont, this.RedBrush, AnnotationOn );
			m_failIndEvmPeak.DrawString( e.Graphics, this.m_BoldAnnotFont, this.RedBrush, AnnotationOn );
			m_failIndPeakCde.DrawString( e.Graphics, this.m_BoldAnnotFont, this.RedBrush, AnnotationOn );
			m_failIndPeakActiveCde.DrawString( e.Graphics, this.m_BoldAnnotFont, this.RedBrush, AnnotationOn );
			m_failIndFreqError.DrawString( e.Graphics, this.m_BoldAnnotFont, this.RedBrush, AnnotationOn );

			// If the DirtyMarker should be displayed,
			// draw the string in the upper-right of the metrics.
			if ( m_dirtyMarker.Visible )
			{
				// Create dirty-marker font if needed
				if (m_dirtyMarkerFont == null)
					m_dirtyMarkerFont = new Font("Arial", 30);

				// Size dirty marker position
				m_dirtyMarker.X = (int)(this.Width * 0.85);	// 85% of width of metrics display
				// For the designed width of 248, the marker lands at X = (int)(248 * 0.85) = 210,
				// Y = 10.
				m_dirtyMarker.Y = 10;

				// Draw it!
				m_dirtyMarker.DrawString( e.Graphics, this.m_dirtyMarkerFont, true );
			}
		
		}
		
		
		/// <summary>
		/// Both labels sit at (8, 488), so exactly one is made visible. The enum parameter's Value
		/// is cast to DemodSyncTypeBs, and only DIVERSITY_SYNC selects the diversity label.
		/// </summary>
		private void SwitchTimeOffsetLabel()
		{
			if((DemodSyncTypeBs)(m_SyncTypeBts.Value) == DemodSyncTypeBs.DIVERSITY_SYNC)
			{
				m_TimeOffsetLabel.Visible = false;
				m_DiversityTimeErrLabel.Visible = true;
			}
			else
			{
				m_TimeOffsetLabel.Visible = true;
				m_DiversityTimeErrLabel.Visible = false;
			}

		}

		private void SyncSelectionModeBts_ValueChanged(object sender,EventArgs e)
		{
			// The label switch runs inside SafeBeginInvoke, as the value updates do, rather than
			// directly in the event handler.
			this.SafeBeginInvoke(new MethodInvoker(delegate
				{
					SwitchTimeOffsetLabel();
				}));
		}
		

		private delegate void DelegateSetTextDisplayValue(TextDisplay t,double d);

		/// <summary>
		/// A valid value clears the external format and shows the number. An invalid one shows
		/// "---" but leaves t.Value untouched, so the getter still returns the last valid number.
		/// NaN fails the comparison and also shows "---". For example, Rho = 0.99871 shows a number
		/// and Rho = -999 shows "---".
		/// </summary>
		private void SetTextDisplayValue(TextDisplay t,double d)
		{
			this.SafeBeginInvoke(new MethodInvoker(delegate
				{
					if(d > INVALID_VALUE_DOUBLE)
					{
						// This reset is needed because an earlier invalid value left the external
						// format on with "---".
						t.UseExternalFormat = false;
						t.Value = d;
					}
					else
					{
						t.UseExternalFormat = true;
						t.FormatedString = "---";
					}
				}));
		}

		
		private delegate void DelegateSetTextDisplayIValue(TextDisplay t,int intValue);

		/// <summary>
		/// Integer version of the same rule. For example, 5 is shown as a number, while -999 or
		/// -1200 shows "---".
		/// </summary>
		private void SetTextDisplayIValue(TextDisplay t,int intValue)
		{
			this.SafeBeginInvoke(new MethodInvoker(delegate
				{
					if(intValue > INVALID_VALUE_INT)
					{
						t.UseExternalFormat = false;
						t.Value = intValue;
					}
					else
					{
						t.UseExternalFormat = true;
						t.FormatedString = "---";
					}
				}));
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public bool IsBase
		{
			// The setter rebuilds both code-info strings from the cached fields, so the format
			// changes at once without new data. These writes go directly to FormatedString on the
			// calling thread, not through SafeBeginInvoke.
			set 
			{ 
				m_IsBase = value; 
				m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakCdeCodeLevel,this.m_PeakCdeCodeIndex,this.m_PeakCdeCodeIq);
				m_PeakActiveCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakActiveCdeCodeLevel,this.m_PeakActiveCdeCodeIndex,this.m_PeakActiveCdeCodeIq);
			}
			get
			{
				return m_IsBase;
			}

		}
		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double Rho
		{
			// The getter reads the display's Value, which an invalid set does not change.
			set { SetTextDisplayValue(m_Rho,value); }
			get { return m_Rho.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double RmsEvm
		{
			set { SetTextDisplayValue(m_RmsEvm,value); }
			get { return m_RmsEvm.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double PeakEvm
		{
			set { SetTextDisplayValue(m_PeakEvm,value); }
			get { return m_PeakEvm.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double PeakCde
		{
			set { SetTextDisplayValue(m_PeakCde,value); }
			get { return m_PeakCde.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public int PeakCdeCodeLevel
		{
			set 
			{ 
				this.m_PeakCdeCodeLevel = value; 
				// Each of the three code-info setters rebuilds the full string, so they can be
				// called in any order. Between calls, the string can mix the new value with older
				// cached ones.
				this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakCdeCodeLevel,this.m_PeakCdeCodeIndex,this.m_PeakCdeCodeIq);
			}
			get { return m_PeakCdeCodeLevel; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public int PeakCdeCodeIndex
		{
			set 
			{ 
				this.m_PeakCdeCodeIndex = value;
				this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakCdeCodeLevel,this.m_PeakCdeCodeIndex,this.m_PeakCdeCodeIq);
			}
			get { return m_PeakCdeCodeIndex; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public String PeakCdeCodeIq
		{
			set 
			{
				this.m_PeakCdeCodeIq = value;
				this.m_PeakCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakCdeCodeLevel,this.m_PeakCdeCodeIndex,this.m_PeakCdeCodeIq);
			}
			get { return m_PeakCdeCodeIq; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double PeakActiveCde
		{
			set { SetTextDisplayValue(m_PeakActiveCde,value); }
			get { return m_PeakActiveCde.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public int PeakActiveCdeCodeLevel
		{
			set 
			{ 
				this.m_PeakActiveCdeCodeLevel = value;
				this.m_PeakActiveCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakActiveCdeCodeLevel,this.m_PeakActiveCdeCodeIndex,this.m_PeakActiveCdeCodeIq);
			}
			get { return m_PeakActiveCdeCodeLevel; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public int PeakActiveCdeCodeIndex
		{
			set 
			{ 
				this.m_PeakActiveCdeCodeIndex = value;
				this.m_PeakActiveCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakActiveCdeCodeLevel,this.m_PeakActiveCdeCodeIndex,this.m_PeakActiveCdeCodeIq);
			}
			get { return m_PeakActiveCdeCodeIndex; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public String PeakActiveCdeCodeIq
		{
			set 
			{ 
				this.m_PeakActiveCdeCodeIq = value; 
				this.m_PeakActiveCdeCodeInfo.FormatedString = SetPeakCdeCodeInfo(this.m_PeakActiveCdeCodeLevel,this.m_PeakActiveCdeCodeIndex,this.m_PeakActiveCdeCodeIq);
			}
			get { return m_PeakActiveCdeCodeIq; }
		}

		/// <summary>
		/// Only exact equality with -999 counts as invalid here. For example, level 7 and index 3
		/// give "at C7(3)" in base mode and "at C7(3):I" with IQ "I" otherwise; level -999 gives
		/// "C(-)" or "C(-):-".
		/// </summary>
		private String SetPeakCdeCodeInfo(int codeLevel, int codeIndex, String codeIq)
		{
			String sString;

			if(codeLevel == INVALID_VALUE_INT || codeIndex == INVALID_VALUE_INT)
			{
				if(this.m_IsBase)
					return INVALUE_C_INFO_BS;
				return INVALUE_C_INFO_MS;
			}

			if(m_IsBase)
				sString = String.Format("at C{0:D}({1:D})",codeLevel,codeIndex);
			else
				sString = String.Format("at C{0:D}({1:D}):{2:S}",codeLevel,codeIndex,codeIq);

			return sString;
		}


		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double MagError
		{
			set { SetTextDisplayValue(m_MagError,value); }
			get { return m_MagError.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double PhaseError
		{
			set {  SetTextDisplayValue(m_PhaseError,value); }
			get { return m_PhaseError.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double FreqError
		{
			set { SetTextDisplayValue(m_FreqError,value); }
			get { return m_FreqError.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double IqOffset
		{
			set { SetTextDisplayValue(m_IqOffset,value); }
			get { return m_IqOffset.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public Double TimeOffset
		{
			// Only the unit text follows IsTimeUnitSecond; the caller must pass the value already
			// in µs or chips.
			set { SetTextDisplayValue(m_TimeOffset,value); }
			get { return m_TimeOffset.Value; }
		}

		/// <summary>
		/// Value.
		/// </summary>
		/// <since>J.01.00</since>
		public int PreambleSignature
		{
			set { SetTextDisplayIValue(m_PreambleSignature,value); }
			// The cast truncates the stored Value toward zero.
			get { return (int)m_PreambleSignature.Value; }
		}

		/// <summary>
		/// Returns the label control of "PreambleSignature"
		/// </summary>
		public Label PreambleSignatureLabel
		{
			// Exposed so callers can show, hide or move the label together with
			// PreambleSignatureText.
			get { return m_PreambleSignatureLabel; }
		}


		/// <summary>
		/// Returns the text display instance of "PreambleSignature"
		/// </summary>
		public TextDisplay PreambleSignatureText
		{
			get { return m_PreambleSignature; }
		}


		/// <summary>
		/// Returns the RedError flag for "RhoWcdma"
		/// </summary>
		public TextDisplay FailIndRho
		{
			// These getters hand out the indicator displays themselves, so callers change them in
			// place.
			get { return m_failIndRho; }
		}

		/// <summary>
		/// Returns the RedError flag for "EvmRms"
		/// </summary>
		public TextDisplay FailIndEvmRms
		{
			get { return m_failIndEvmRms; }
		}

		/// <summary>
		/// Returns the RedError flag for "EvmPeak"
		/// </summary>
		public TextDisplay FailIndEvmPeak
		{
			get { return m_failIndEvmPeak; }
		}

		/// <summary>
		/// Returns the RedError flag for "PeakCde"
		/// </summary>
		public TextDisplay FailIndPeakCde
		{
			get { return m_failIndPeakCde; }
		}

		/// <summary>
		/// Returns the RedError flag for "PeakActiveCde"
		/// </summary>
		public TextDisplay FailIndPeakActiveCde
		{
			get { return m_failIndPeakActiveCde; }
		}

		/// <summary>
		/// Returns the RedError flag for "Freq_Error"
		/// </summary>
		public TextDisplay FailIndFreqError
		{
			get { return m_failIndFreqError; }
		}

		/// <summary>
		/// Set this to true to display TimeOffset results in seconds (µs),
		/// or to false to display in chips.
		/// </summary>
		public bool IsTimeUnitSecond
		{
			get { return m_IsTimeUnitSecond; }
			// The setter only swaps the unit string. Existing values are not converted, and no
			// repaint is triggered here.
			set 
			{ 
				m_IsTimeUnitSecond = value;
				if (m_IsTimeUnitSecond)
					this.m_TimeOffset.Unit = "µs";
				else
					this.m_TimeOffset.Unit = "chips";
			}
		}
	}
}
