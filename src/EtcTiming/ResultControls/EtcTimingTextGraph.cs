/*
 * Shows eight measurement results as labelled numbers in a fixed layout. Eight bold labels in two
 * columns are child controls, while each value lives in a TextDisplay that OnPaint draws beside
 * its label. The public double properties hand values to their TextDisplay through
 * SetTextDisplayValue, which does not repaint by itself; TimingTextResult calls Invalidate after
 * its updates. Label and background colours come from the base class's MetricsTextColor and
 * MetricsBackColor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.EtcTiming.ResultControls
{
	[DesignerCategory("")]
	public class EtcTimingTextGraph : Agilent.SA.Graph.MetricsDisplayBase
	{
		// =====================================================================
		#region Vars

		private System.ComponentModel.Container components = null;
		private Label lblAmplitudeRatio;
		private Label lblModulationIndexOuter;
		private Label lblOnOffRatioOuter;
		private Label lblOnOffRatioInner;
		private Label lblModulationIndexInner;
		private Label lblThreshold;
		private Label lblTimeRatio;

		/// <summary>
		/// These are value holders, not child controls: each is placed at construction and drawn by
		/// OnPaint, so a new value appears only after the control repaints.
		/// </summary>
		private TextDisplay _AmplitudeRatio;
		private TextDisplay _TimeRatio;
		private TextDisplay _Threshold;
		private TextDisplay _ModulationIndexOuter;
		private TextDisplay _ModulationIndexInner;
		private TextDisplay _OnOffRatioOuter;
		private TextDisplay _OnOffRatioInner;
		private Label lblPeakPower_dBm;
		private TextDisplay _PeakPower_dBm;
		
		#endregion // Vars

		// =====================================================================
		#region Delegates

		private delegate void DelegateSetTextDisplayValue(TextDisplay t, double d);
		
		#endregion // Delegates

		// =====================================================================
		#region Construction

		public EtcTimingTextGraph()
		{
			InitializeComponent();

			// Creates the value displays after the labels; OnPaint uses all eight without null
			// checks, so this call must complete during construction.
			this.InitializeTextDisplay();

			// Double-buffered painting done entirely by the control reduces flicker when it is
			// invalidated after each update.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Disposes the container only on an explicit Dispose, not from a finalizer, and then lets
		/// the base class release the child labels.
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
		
		#region Winform Generated

		/// <summary>
		/// Lays out two label columns, at x 40 (width 180) and x 306 (width 260), in rows 30 pixels
		/// apart at y 27, 57, 87 and 117. InitializeTextDisplay places each value on the same row,
		/// just right of its label.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAmplitudeRatio = new Label();
			this.lblTimeRatio = new Label();
			this.lblThreshold = new Label();
			this.lblOnOffRatioOuter = new Label();
			this.lblOnOffRatioInner = new Label();
			this.lblModulationIndexInner = new Label();
			this.lblModulationIndexOuter = new Label();
			this.lblPeakPower_dBm = new Label();
			this.SuspendLayout();
			// 
			// lblAmplitudeRatio
			// 
			this.lblAmplitudeRatio.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAmplitudeRatio.ForeColor = this.MetricsTextColor;
			this.lblAmplitudeRatio.Location = new System.Drawing.Point(40, 27);
			this.lblAmplitudeRatio.Name = "lblAmplitudeRatio";
			this.lblAmplitudeRatio.Size = new System.Drawing.Size(180, 24);
			this.lblAmplitudeRatio.TabIndex = 0;
			this.lblAmplitudeRatio.Text = "Amplitude Ratio";
			// 
			// lblTimeRatio
			// 
			this.lblTimeRatio.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTimeRatio.ForeColor = this.MetricsTextColor;
			this.lblTimeRatio.Location = new System.Drawing.Point(40, 57);
			this.lblTimeRatio.Name = "lblTimeRatio";
			this.lblTimeRatio.Size = new System.Drawing.Size(180, 24);
			this.lblTimeRatio.TabIndex = 5;
			this.lblTimeRatio.Text = "Time Ratio";
			// 
			// lblThreshold
			// 
			this.lblThreshold.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblThreshold.ForeColor = this.MetricsTextColor;
			this.lblThreshold.Location = new System.Drawing.Point(40, 87);
			this.lblThreshold.Name = "lblThreshold";
			this.lblThreshold.Size = new System.Drawing.Size(180, 24);
			this.lblThreshold.TabIndex = 6;
			this.lblThreshold.Text = "Threshold";
			// 
			// lblOnOffRatioOuter
			// 
			this.lblOnOffRatioOuter.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOnOffRatioOuter.ForeColor = this.MetricsTextColor;
			this.lblOnOffRatioOuter.Location = new System.Drawing.Point(306, 117);
			this.lblOnOffRatioOuter.Name = "lblOnOffRatioOuter";
			this.lblOnOffRatioOuter.Size = new System.Drawing.Size(260, 24);
			this.lblOnOffRatioOuter.TabIndex = 9;
			this.lblOnOffRatioOuter.Text = "On-Off ratio (outer)";
			// 
			// lblOnOffRatioInner
			// 
			this.lblOnOffRatioInner.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOnOffRatioInner.ForeColor = this.MetricsTextColor;
			this.lblOnOffRatioInner.Location = new System.Drawing.Point(306, 87);
			this.lblOnOffRatioInner.Name = "lblOnOffRatioInner";
			this.lblOnOffRatioInner.Size = new System.Drawing.Size(260, 24);
			this.lblOnOffRatioInner.TabIndex = 8;
			this.lblOnOffRatioInner.Text = "On-Off ratio (inner)";
			// 
			// lblModulationIndexInner
			// 
			this.lblModulationIndexInner.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblModulationIndexInner.ForeColor = this.MetricsTextColor;
			this.lblModulationIndexInner.Location = new System.Drawing.Point(306, 27);
			this.lblModulationIndexInner.Name = "lblModulationIndexInner";
			this.lblModulationIndexInner.Size = new System.Drawing.Size(260, 24);
			this.lblModulationIndexInner.TabIndex = 7;
			this.lblModulationIndexInner.Text = "Modulation Index (inner)";
			// 
			// lblModulationIndexOuter
			// 
			this.lblModulationIndexOuter.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblModulationIndexOuter.ForeColor = this.MetricsTextColor;
			this.lblModulationIndexOuter.Location = new System.Drawing.Point(306, 57);
			this.lblModulationIndexOuter.Name = "lblModulationIndexOuter";
			this.lblModulationIndexOuter.Size = new System.Drawing.Size(260, 24);
			this.lblModulationIndexOuter.TabIndex = 10;
			this.lblModulationIndexOuter.Text = "Modulation Index (outer)";
			// 
			// lblPeakPower_dBm
			// 
			this.lblPeakPower_dBm.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPeakPower_dBm.ForeColor = this.MetricsTextColor;
			this.lblPeakPower_dBm.Location = new System.Drawing.Point(40, 117);
			this.lblPeakPower_dBm.Name = "lblPeakPower_dBm";
			this.lblPeakPower_dBm.Size = new System.Drawing.Size(180, 24);
			this.lblPeakPower_dBm.TabIndex = 11;
			this.lblPeakPower_dBm.Text = "Peak Power (dBm)";
			// 
			// EtcTimingTextGraph
			// 
			this.BackColor = this.MetricsBackColor;
			this.Controls.Add(this.lblPeakPower_dBm);
			this.Controls.Add(this.lblModulationIndexOuter);
			this.Controls.Add(this.lblOnOffRatioOuter);
			this.Controls.Add(this.lblOnOffRatioInner);
			this.Controls.Add(this.lblModulationIndexInner);
			this.Controls.Add(this.lblThreshold);
			this.Controls.Add(this.lblTimeRatio);
			this.Controls.Add(this.lblAmplitudeRatio);
			this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.Name = "EtcTimingTextGraph";
			this.Size = new System.Drawing.Size(712, 176);
			this.ResumeLayout(false);
		}

		//----------------------------------------------------------------------
		private void InitializeTextDisplay()
		{
			// Left-column values start at x 224, four pixels past the label edge (40 + 180 = 220),
			// on the same rows as their labels.
			this._AmplitudeRatio = new TextDisplay("", "", 224, 27, 0, 0);
			this._TimeRatio = new TextDisplay("", "", 224, 57, 0, 0);
			this._Threshold = new TextDisplay("", "", 224, 87, 0, 0);
			this._PeakPower_dBm = new TextDisplay("", "", 224, 117, 0, 0);
			
			// Right-column values start at x 570, four pixels past 306 + 260 = 566. Inner values
			// sit above outer values, in the same order as the labels.
			this._ModulationIndexInner = new TextDisplay("", "", 570, 27, 0, 0);
			this._ModulationIndexOuter = new TextDisplay("", "", 570, 57, 0, 0);
			this._OnOffRatioInner = new TextDisplay("", "", 570, 87, 0, 0);
			this._OnOffRatioOuter = new TextDisplay("", "", 570, 117, 0, 0);
		}
		
		#endregion // Winform Generated
		#endregion // Construction
		
		// =====================================================================
		#region Events

		//----------------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Skips value drawing until the window handle exists, so a paint before creation
			// leaves only the base drawing.
			if (this.Created)
			{
				// One font and brush serve all eight values, and the base class's AnnotationOn
				// flag is passed to every TextDisplay.
				var charFont = PenBrushFontFactory.GetFont("Arial", 12.0f, FontStyle.Regular);
				
				this._AmplitudeRatio.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._TimeRatio.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._Threshold.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._ModulationIndexInner.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._ModulationIndexOuter.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._OnOffRatioInner.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._OnOffRatioOuter.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
				this._PeakPower_dBm.DrawString(e.Graphics, charFont, this.WhiteBrush, this.AnnotationOn);
			}
		}
		
		#endregion // Events
		private void SetTextDisplayValue(TextDisplay t, double d)
		{
			// When called from a thread other than the one that created the control, BeginInvoke
			// queues this same method with the same arguments on the UI thread.
			if (InvokeRequired)
				BeginInvoke(new DelegateSetTextDisplayValue(SetTextDisplayValue), new object[] { t, d } );

			t.Value = d;
		}
		
		// =====================================================================
		#region Properties
        public double AmplitudeRatio
        {
            // Each getter returns the value last stored in its TextDisplay; each setter goes
            // through SetTextDisplayValue and leaves repainting to the caller.
            get { return this._AmplitudeRatio.Value; }
            set { SetTextDisplayValue(this._AmplitudeRatio, value); }
        }
        public double TimeRatio
        {
            get { return this._TimeRatio.Value; }
            set { SetTextDisplayValue(this._TimeRatio, value); }
        }
        public double Threshold
        {
            get { return this._Threshold.Value; }
            set { SetTextDisplayValue(this._Threshold, value); }
        }
        public double ModulationIndexOuter
        {
            get { return this._ModulationIndexOuter.Value; }
            set { SetTextDisplayValue(this._ModulationIndexOuter, value); }
        }
        public double ModulationIndexInner
        {
            get { return this._ModulationIndexInner.Value; }
            set { SetTextDisplayValue(this._ModulationIndexInner, value); }
        }
        public double OnOffRatioOuter
        {
            get { return this._OnOffRatioOuter.Value; }
            set { SetTextDisplayValue(this._OnOffRatioOuter, value); }
        }
        public double OnOffRatioInner
        {
            get { return this._OnOffRatioInner.Value; }
            set { SetTextDisplayValue(this._OnOffRatioInner, value); }
        }
		public double PeakPower_dBm
        {
            get { return this._PeakPower_dBm.Value; }
            set { SetTextDisplayValue(this._PeakPower_dBm, value); }
        }
        
		#endregion // Properties
	}
}
