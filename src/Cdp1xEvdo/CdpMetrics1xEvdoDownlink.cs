/*
 * Lays out a black panel of white bold caption labels in two columns and paints a value beside
 * each one. The constructor builds the labels in InitializeComponent, then creates one TextDisplay
 * per value, placed on its label's row at a column x worked out from the label sizes. Callers
 * reach these displays and labels through the public properties and fill in values. OnPaint draws
 * every value display with fonts it creates on first use. Before drawing the modulation entry, it
 * turns the integer stored through Modutype into a scheme name. Those paint fonts are released in
 * Dispose.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Captions are real Label child controls, but the values are not controls: they are
    /// TextDisplay objects drawn by hand in OnPaint, so a changed value reaches the screen only
    /// through a repaint of this panel.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetrics1xEvdoDownlink : MetricsDisplayBase
    {
        private Label m_labelTotalPower;
        private Label m_labelTotalActiveCh;
        private Label m_labelIAvgActiveCh;
        private Label m_labelQMaxInActiveCh;
        private Label m_labelQAvgActiveCh;
        private Label m_labelActiveChannels;
        private Label m_labelMaxActiveCh;
        private Label m_labelAvgActiveCh;
        private Label m_labelMaxInactiveCh;
        private Label m_labelAvgInactiveCh;
        private Label m_labelPreambleLength;
        private Label m_labelMacIndex;
        private Label m_labelDataModScheme;
        /// <summary>
        /// Both paint fonts stay null until the first OnPaint creates them, and Dispose releases
        /// them only if that happened.
        /// </summary>
        private Font m_MediumFontBold;
        private Font m_SmallFontBold;
        private TextDisplay m_valueTotalPower;
        private TextDisplay m_valueTotalActiveCh;
        private TextDisplay m_valueIMaxInActiveCh;
        private TextDisplay m_valueIAvgActiveCh;
        private TextDisplay m_valueQMaxInActiveCh;
        private TextDisplay m_valueQAvgActiveCh;
        private TextDisplay m_valueActiveChannels;
        private TextDisplay m_valueMaxInactiveCh;
        private TextDisplay m_valueAvgactiveCh;
        private TextDisplay m_valueMaxactiveCh;
        private TextDisplay m_valueAvgInactiveCh;
        private TextDisplay m_valuePreambleLength;
        private TextDisplay m_valueMacIndex;
        private TextDisplay m_valueDataModScheme;
        private TextDisplay m_valueIMaxActive;
        private TextDisplay m_valueQMaxActive;
        private TextDisplay m_valueIMinActive;
        private TextDisplay m_valueQMinActive;
        private TextDisplay m_valueMinActive;
        /// <summary>
        /// Integer modulation code written through Modutype and translated to text by getModeType
        /// on every paint; it starts at 0, which maps to "BPSK".
        /// </summary>
        private int m_ModutypeVal;
        private Label m_lableIMaxInActive;
        private Label m_lableIMinActive;
        private Label m_lableIMaxActive;
        private Label m_lableQMaxActive;
        private Label m_lableMinActive;
        private Label m_lableQMinActive;
        private IDataDictionary _data;

        public CdpMetrics1xEvdoDownlink(IDataDictionary data)
        {
            this._data = data;
            this.InitializeComponent();
            // Double buffering together with user and WM_PAINT-only painting keeps the hand-drawn
            // values from flickering on repaint.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            // Left value column starts where the widest left label, the MAC index caption, ends:
            // 32 + 195 + 0 = 227; labelValueGap adds extra spacing if raised.
            int labelValueGap = 0;
            int x = this.m_labelTotalPower.Location.X + this.m_labelMacIndex.Size.Width + labelValueGap;
            this.m_valueTotalPower = new TextDisplay("", "dBm", x, this.m_labelTotalPower.Location.Y, 0, 0);
            this.m_valueTotalActiveCh = new TextDisplay("", "dBm", x, this.m_labelTotalActiveCh.Location.Y, 0, 0);
            this.m_valuePreambleLength = new TextDisplay("", "chips", x, this.m_labelPreambleLength.Location.Y, 0, 0);
            this.m_valueMacIndex = new TextDisplay("", "", x, this.m_labelMacIndex.Location.Y, 0, 0);
            this.m_valueDataModScheme = new TextDisplay("", "", x, this.m_labelDataModScheme.Location.Y, 0, 0);
            this.m_valueActiveChannels = new TextDisplay("", "", x, this.m_labelActiveChannels.Location.Y, 0, 0);
            // Right value column uses the right labels' x plus the width of the Q max inactive
            // caption: 402 + 154 + 0 = 556. Every right-side value shares this x, so widening a
            // right label can make it overlap its value.
            x = this.m_labelIAvgActiveCh.Location.X + this.m_labelQMaxInActiveCh.Size.Width + labelValueGap;
            this.m_valueMaxInactiveCh = new TextDisplay("", "dBm", x, this.m_labelMaxInactiveCh.Location.Y, 0, 0);
            this.m_valueAvgInactiveCh = new TextDisplay("", "dBm", x, this.m_labelAvgInactiveCh.Location.Y, 0, 0);
            this.m_valueMaxactiveCh = new TextDisplay("", "dBm", x, this.m_labelMaxActiveCh.Location.Y, 0, 0);
            this.m_valueAvgactiveCh = new TextDisplay("", "dBm", x, this.m_labelAvgActiveCh.Location.Y, 0, 0);
            this.m_valueIMaxInActiveCh = new TextDisplay("", "dBm", x, this.m_lableIMaxInActive.Location.Y, 0, 0);
            this.m_valueIAvgActiveCh = new TextDisplay("", "dBm", x, this.m_labelIAvgActiveCh.Location.Y, 0, 0);
            this.m_valueQMaxInActiveCh = new TextDisplay("", "dBm", x, this.m_labelQMaxInActiveCh.Location.Y, 0, 0);
            this.m_valueQAvgActiveCh = new TextDisplay("", "dBm", x, this.m_labelQAvgActiveCh.Location.Y, 0, 0);
            this.m_valueIMaxActive = new TextDisplay("", "dBm", x, this.m_lableIMaxActive.Location.Y, 0, 0);
            this.m_valueQMaxActive = new TextDisplay("", "dBm", x, this.m_lableQMaxActive.Location.Y, 0, 0);
            this.m_valueIMinActive = new TextDisplay("", "dBm", x, this.m_lableIMinActive.Location.Y, 0, 0);
            this.m_valueQMinActive = new TextDisplay("", "dBm", x, this.m_lableQMinActive.Location.Y, 0, 0);
            this.m_valueMinActive = new TextDisplay("", "dBm", x, this.m_lableMinActive.Location.Y, 0, 0);
            // Total power is given two decimals; the other dBm readings get three. The preamble
            // length, MAC index, active-channel and modulation displays get no FormatType here.
            this.m_valueTotalPower.FormatType = "F2";
            this.m_valueTotalActiveCh.FormatType = "F3";
            this.m_valueIMaxInActiveCh.FormatType = "F3";
            this.m_valueIAvgActiveCh.FormatType = "F3";
            this.m_valueQMaxInActiveCh.FormatType = "F3";
            this.m_valueQAvgActiveCh.FormatType = "F3";
            this.m_valueMaxInactiveCh.FormatType = "F3";
            this.m_valueAvgactiveCh.FormatType = "F3";
            this.m_valueMaxactiveCh.FormatType = "F3";
            this.m_valueAvgInactiveCh.FormatType = "F3";
            this.m_valueIMaxActive.FormatType = "F3";
            this.m_valueQMaxActive.FormatType = "F3";
            this.m_valueIMinActive.FormatType = "F3";
            this.m_valueQMinActive.FormatType = "F3";
            this.m_valueMinActive.FormatType = "F3";
            // Only the modulation display is switched to external formatting, because its text is
            // the string that getModeType stores in FormatedString rather than a number.
            this.m_valueDataModScheme.UseExternalFormat = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The fonts are touched only when disposing is true, i.e. on an explicit Dispose, not
            // from finalization.
            if (disposing)
            {
                if (this.m_MediumFontBold != null)
                {
                    this.m_MediumFontBold.Dispose();
                }
                if (this.m_SmallFontBold != null)
                {
                    this.m_SmallFontBold.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps the stored modulation code to a display name: 0 gives "BPSK", 1 "QPSK", 2 "8PSK", 3
        /// "16QAM", 4 "64QAM". For example, Modutype = 3 shows "16QAM" on the next paint.
        /// </summary>
        private void getModeType(int value, TextDisplay modutype)
        {
            if (value == 1)
            {
                this.SetTextDisplayString(modutype, "QPSK");
            }
            else if (value == 0)
            {
                this.SetTextDisplayString(modutype, "BPSK");
            }
            else if (value == 2)
            {
                this.SetTextDisplayString(modutype, "8PSK");
            }
            else if (value == 3)
            {
                this.SetTextDisplayString(modutype, "16QAM");
            }
            else if (value == 4)
            {
                this.SetTextDisplayString(modutype, "64QAM");
            }
            else
            {
                // Any other code, such as 5 or -1, shows " ---" with its leading space.
                this.SetTextDisplayString(modutype, " ---");
            }
        }

        /// <summary>
        /// Designer-style layout. It must run before the constructor reads label locations and
        /// sizes, because the value columns are computed from them. Left captions sit at x 32 or 33
        /// and right captions at x 402; all are 12 pt Arial bold white except Total Power at 16 pt.
        /// Four captions start hidden: Max Active, Avg Active, Max Inactive and Min Active. The
        /// panel is 736 × 214 on black. Layout is suspended while the labels are added and resumed
        /// without an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelTotalPower = new Label();
            this.m_labelTotalActiveCh = new Label();
            this.m_labelIAvgActiveCh = new Label();
            this.m_labelQMaxInActiveCh = new Label();
            this.m_labelQAvgActiveCh = new Label();
            this.m_labelMaxActiveCh = new Label();
            this.m_labelActiveChannels = new Label();
            this.m_labelAvgActiveCh = new Label();
            this.m_labelMaxInactiveCh = new Label();
            this.m_labelAvgInactiveCh = new Label();
            this.m_labelPreambleLength = new Label();
            this.m_labelMacIndex = new Label();
            this.m_labelDataModScheme = new Label();
            this.m_lableIMaxInActive = new Label();
            this.m_lableIMinActive = new Label();
            this.m_lableIMaxActive = new Label();
            this.m_lableQMaxActive = new Label();
            this.m_lableMinActive = new Label();
            this.m_lableQMinActive = new Label();
            base.SuspendLayout();
            this.m_labelTotalPower.Font = new Font("Arial", 16f, FontStyle.Bold);
            this.m_labelTotalPower.ForeColor = Color.White;
            this.m_labelTotalPower.Location = new Point(0x20, 6);
            this.m_labelTotalPower.Name = "m_labelTotalPower";
            this.m_labelTotalPower.Size = new Size(0x90, 0x1c);
            this.m_labelTotalPower.TabIndex = 4;
            this.m_labelTotalPower.Text = "Total Power:";
            this.m_labelTotalActiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelTotalActiveCh.ForeColor = Color.White;
            this.m_labelTotalActiveCh.Location = new Point(0x20, 0x2f);
            this.m_labelTotalActiveCh.Name = "m_labelTotalActiveCh";
            this.m_labelTotalActiveCh.Size = new Size(0x85, 0x12);
            this.m_labelTotalActiveCh.TabIndex = 5;
            this.m_labelTotalActiveCh.Text = "Total Active Ch:";
            this.m_labelIAvgActiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelIAvgActiveCh.ForeColor = Color.White;
            this.m_labelIAvgActiveCh.Location = new Point(0x192, 11);
            this.m_labelIAvgActiveCh.Name = "m_labelIAvgActiveCh";
            this.m_labelIAvgActiveCh.Size = new Size(0x8b, 0x12);
            this.m_labelIAvgActiveCh.TabIndex = 7;
            this.m_labelIAvgActiveCh.Text = "I Avg Active Ch:";
            this.m_labelQMaxInActiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelQMaxInActiveCh.ForeColor = Color.White;
            this.m_labelQMaxInActiveCh.Location = new Point(0x192, 0xac);
            this.m_labelQMaxInActiveCh.Name = "m_labelQMaxInActiveCh";
            this.m_labelQMaxInActiveCh.Size = new Size(0x9a, 0x12);
            this.m_labelQMaxInActiveCh.TabIndex = 8;
            this.m_labelQMaxInActiveCh.Text = "Q Max Inactive Ch:";
            this.m_labelQAvgActiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelQAvgActiveCh.ForeColor = Color.White;
            this.m_labelQAvgActiveCh.Location = new Point(0x192, 0x67);
            this.m_labelQAvgActiveCh.Name = "m_labelQAvgActiveCh";
            this.m_labelQAvgActiveCh.Size = new Size(0x9a, 0x12);
            this.m_labelQAvgActiveCh.TabIndex = 9;
            this.m_labelQAvgActiveCh.Text = "Q Avg Active Ch:";
            this.m_labelMaxActiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelMaxActiveCh.ForeColor = Color.White;
            this.m_labelMaxActiveCh.Location = new Point(0x192, 0x4d);
            this.m_labelMaxActiveCh.Name = "m_labelMaxActiveCh";
            this.m_labelMaxActiveCh.Size = new Size(0x7c, 0x12);
            this.m_labelMaxActiveCh.TabIndex = 10;
            this.m_labelMaxActiveCh.Text = "Max Active Ch:";
            this.m_labelMaxActiveCh.Visible = false;
            this.m_labelActiveChannels.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelActiveChannels.ForeColor = Color.White;
            this.m_labelActiveChannels.Location = new Point(0x20, 80);
            this.m_labelActiveChannels.Name = "m_labelActiveChannels";
            this.m_labelActiveChannels.Size = new Size(0x9b, 0x12);
            this.m_labelActiveChannels.TabIndex = 11;
            this.m_labelActiveChannels.Text = "Active Channels:";
            this.m_labelAvgActiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelAvgActiveCh.ForeColor = Color.White;
            this.m_labelAvgActiveCh.Location = new Point(0x192, 0x2e);
            this.m_labelAvgActiveCh.Name = "m_labelAvgActiveCh";
            this.m_labelAvgActiveCh.Size = new Size(0x7c, 0x12);
            this.m_labelAvgActiveCh.TabIndex = 12;
            this.m_labelAvgActiveCh.Text = "Avg Active Ch:";
            this.m_labelAvgActiveCh.Visible = false;
            this.m_labelMaxInactiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelMaxInactiveCh.ForeColor = Color.White;
            this.m_labelMaxInactiveCh.Location = new Point(0x192, 170);
            this.m_labelMaxInactiveCh.Name = "m_labelMaxInactiveCh";
            this.m_labelMaxInactiveCh.Size = new Size(0x8b, 0x12);
            this.m_labelMaxInactiveCh.TabIndex = 13;
            this.m_labelMaxInactiveCh.Text = "Max Inactive Ch:";
            this.m_labelMaxInactiveCh.Visible = false;
            this.m_labelAvgInactiveCh.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelAvgInactiveCh.ForeColor = Color.White;
            this.m_labelAvgInactiveCh.Location = new Point(0x192, 139);
            this.m_labelAvgInactiveCh.Name = "m_labelAvgInactiveCh";
            this.m_labelAvgInactiveCh.Size = new Size(0x8b, 0x12);
            this.m_labelAvgInactiveCh.TabIndex = 14;
            this.m_labelAvgInactiveCh.Text = "Avg Inactive Ch:";
            this.m_labelPreambleLength.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelPreambleLength.ForeColor = Color.White;
            this.m_labelPreambleLength.Location = new Point(0x21, 0x72);
            this.m_labelPreambleLength.Name = "m_labelPreambleLength";
            this.m_labelPreambleLength.Size = new Size(0x9a, 0x12);
            this.m_labelPreambleLength.TabIndex = 15;
            this.m_labelPreambleLength.Text = "Preamble Length:";
            this.m_labelMacIndex.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelMacIndex.ForeColor = Color.White;
            this.m_labelMacIndex.Location = new Point(0x20, 0x91);
            this.m_labelMacIndex.Name = "m_labelMacIndex";
            this.m_labelMacIndex.Size = new Size(0xc3, 0x12);
            this.m_labelMacIndex.TabIndex = 0x10;
            this.m_labelMacIndex.Text = "Preamble Mac Index:";
            this.m_labelDataModScheme.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_labelDataModScheme.ForeColor = Color.White;
            this.m_labelDataModScheme.Location = new Point(0x21, 0xb0);
            this.m_labelDataModScheme.Name = "m_labelDataModScheme";
            this.m_labelDataModScheme.Size = new Size(0x9a, 0x12);
            this.m_labelDataModScheme.TabIndex = 0x11;
            this.m_labelDataModScheme.Text = "Data Mod Scheme:";
            this.m_lableIMaxInActive.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_lableIMaxInActive.ForeColor = Color.White;
            this.m_lableIMaxInActive.Location = new Point(0x192, 80);
            this.m_lableIMaxInActive.Name = "m_lableIMaxInActive";
            this.m_lableIMaxInActive.Size = new Size(0x9a, 0x12);
            this.m_lableIMaxInActive.TabIndex = 0x12;
            this.m_lableIMaxInActive.Text = "I Max Inactive Ch:";
            this.m_lableIMinActive.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_lableIMinActive.ForeColor = Color.White;
            this.m_lableIMinActive.Location = new Point(0x192, 0x39);
            this.m_lableIMinActive.Name = "m_lableIMinActive";
            this.m_lableIMinActive.Size = new Size(0x9a, 0x12);
            this.m_lableIMinActive.TabIndex = 0x13;
            this.m_lableIMinActive.Text = "I Min Active Ch:";
            this.m_lableIMaxActive.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_lableIMaxActive.ForeColor = Color.White;
            this.m_lableIMaxActive.Location = new Point(0x192, 0x22);
            this.m_lableIMaxActive.Name = "m_lableIMaxActive";
            this.m_lableIMaxActive.Size = new Size(0x9a, 0x12);
            this.m_lableIMaxActive.TabIndex = 20;
            this.m_lableIMaxActive.Text = "I Max Active Ch:";
            this.m_lableQMaxActive.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_lableQMaxActive.ForeColor = Color.White;
            this.m_lableQMaxActive.Location = new Point(0x192, 0x7e);
            this.m_lableQMaxActive.Name = "m_lableQMaxActive";
            this.m_lableQMaxActive.Size = new Size(0x9a, 0x12);
            this.m_lableQMaxActive.TabIndex = 0x15;
            this.m_lableQMaxActive.Text = "Q Max Active Ch:";
            this.m_lableMinActive.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_lableMinActive.ForeColor = Color.White;
            this.m_lableMinActive.Location = new Point(0x192, 0x6c);
            this.m_lableMinActive.Name = "m_lableMinActive";
            this.m_lableMinActive.Size = new Size(0x7c, 0x12);
            this.m_lableMinActive.TabIndex = 0x17;
            this.m_lableMinActive.Text = "Min Active Ch:";
            this.m_lableMinActive.Visible = false;
            this.m_lableQMinActive.Font = new Font("Arial", 12f, FontStyle.Bold);
            this.m_lableQMinActive.ForeColor = Color.White;
            this.m_lableQMinActive.Location = new Point(0x192, 0x95);
            this.m_lableQMinActive.Name = "m_lableQMinActive";
            this.m_lableQMinActive.Size = new Size(0x9a, 0x12);
            this.m_lableQMinActive.TabIndex = 0x16;
            this.m_lableQMinActive.Text = "Q Min Active Ch:";
            this.BackColor = Color.Black;
            base.Controls.Add(this.m_lableMinActive);
            base.Controls.Add(this.m_labelDataModScheme);
            base.Controls.Add(this.m_labelMacIndex);
            base.Controls.Add(this.m_labelPreambleLength);
            base.Controls.Add(this.m_labelTotalActiveCh);
            base.Controls.Add(this.m_labelTotalPower);
            base.Controls.Add(this.m_labelActiveChannels);
            base.Controls.Add(this.m_lableQMinActive);
            base.Controls.Add(this.m_lableQMaxActive);
            base.Controls.Add(this.m_labelQMaxInActiveCh);
            base.Controls.Add(this.m_labelQAvgActiveCh);
            base.Controls.Add(this.m_labelMaxInactiveCh);
            base.Controls.Add(this.m_labelAvgInactiveCh);
            base.Controls.Add(this.m_labelMaxActiveCh);
            base.Controls.Add(this.m_labelAvgActiveCh);
            base.Controls.Add(this.m_lableIMaxInActive);
            base.Controls.Add(this.m_labelIAvgActiveCh);
            base.Controls.Add(this.m_lableIMaxActive);
            base.Controls.Add(this.m_lableIMinActive);
            base.DirtyMarkerFont = new Font("Arial", 30f);
            base.Name = "CdpMetrics1xEvdoDownlink";
            base.Size = new Size(0x2e0, 0xd6);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The base paints first, and the values are drawn on top of it. Nothing is drawn until the
        /// control's handle exists, as reported by Created.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (base.Created)
            {
                if (this.m_MediumFontBold == null)
                {
                    this.m_MediumFontBold = new Font("Arial", 16f, FontStyle.Bold);
                }
                if (this.m_SmallFontBold == null)
                {
                    this.m_SmallFontBold = new Font("Arial", 12f, FontStyle.Bold);
                }
                // Total power is drawn with the 16 pt font to match its larger caption; every
                // other value uses 12 pt. Each draw passes the base brush and the AnnotationOn
                // flag through to TextDisplay.
                this.m_valueTotalPower.DrawString(e.Graphics, this.m_MediumFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueTotalActiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueIMaxInActiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueIAvgActiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueQMaxInActiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueQAvgActiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueActiveChannels.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                // Values are drawn whatever their caption's Visible flag, so hiding a label does
                // not hide its value.
                this.m_valueMaxInactiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueAvgactiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueMaxactiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueAvgInactiveCh.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valuePreambleLength.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueIMaxActive.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueQMaxActive.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueIMinActive.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueQMinActive.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueMinActive.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                this.m_valueMacIndex.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
                // The modulation text is rebuilt from m_ModutypeVal on every paint, just before it
                // is drawn. This is the only place a Modutype change reaches the display.
                this.getModeType(this.m_ModutypeVal, this.m_valueDataModScheme);
                this.m_valueDataModScheme.DrawString(e.Graphics, this.m_SmallFontBold, base.WhiteBrush, this.AnnotationOn);
            }
        }

        /// <summary>
        /// Assigns the display string through ControlsHelper.SafeBeginInvoke on this control
        /// instead of setting it directly. The lambda captures the given display and string.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                t.FormatedString = d;
            }));
        }

        /// <summary>
        /// Read-only accessors hand out the caption labels so outside code can change their text or
        /// visibility. Each returns the same instance created in InitializeComponent.
        /// </summary>
        public Label LableIMinActive
        {
            get
            {
                return this.m_lableIMinActive;
            }
        }

        public Label LableIMaxActive
        {
            get
            {
                return this.m_lableIMaxActive;
            }
        }

        public Label LableQMaxActive
        {
            get
            {
                return this.m_lableQMaxActive;
            }
        }

        public Label LableQMinActive
        {
            get
            {
                return this.m_lableQMinActive;
            }
        }

        public Label LableMinActive
        {
            get
            {
                return this.m_lableMinActive;
            }
        }

        public Label LabelTotalPower
        {
            get
            {
                return this.m_labelTotalPower;
            }
        }

        public Label LabelTotalActiveCh
        {
            get
            {
                return this.m_labelTotalActiveCh;
            }
        }

        /// <summary>
        /// Returns m_lableIMaxInActive, the caption whose row positions m_valueIMaxInActiveCh, not
        /// m_labelMaxInactiveCh.
        /// </summary>
        public Label LabelIMaxInActiveCh
        {
            get
            {
                return this.m_lableIMaxInActive;
            }
        }

        public Label LabelIAvgActiveCh
        {
            get
            {
                return this.m_labelIAvgActiveCh;
            }
        }

        public Label LabelQMaxInActiveCh
        {
            get
            {
                return this.m_labelQMaxInActiveCh;
            }
        }

        public Label LabelQAvgActiveCh
        {
            get
            {
                return this.m_labelQAvgActiveCh;
            }
        }

        public Label LabelMaxActiveCh
        {
            get
            {
                return this.m_labelMaxActiveCh;
            }
        }

        public Label LabelActiveChannels
        {
            get
            {
                return this.m_labelActiveChannels;
            }
        }

        public Label LabelAvgActiveCh
        {
            get
            {
                return this.m_labelAvgActiveCh;
            }
        }

        public Label LabelMaxInactiveCh
        {
            get
            {
                return this.m_labelMaxInactiveCh;
            }
        }

        public Label LabelAvgInactiveCh
        {
            get
            {
                return this.m_labelAvgInactiveCh;
            }
        }

        public Label LabelPreambleLength
        {
            get
            {
                return this.m_labelPreambleLength;
            }
        }

        public Label LabelMacIndex
        {
            get
            {
                return this.m_labelMacIndex;
            }
        }

        public Label LabelDataModScheme
        {
            get
            {
                return this.m_labelDataModScheme;
            }
        }

        /// <summary>
        /// Value accessors return the TextDisplay objects that outside code fills in. What they
        /// show appears only when OnPaint next draws them.
        /// </summary>
        public TextDisplay ValueTotalPower
        {
            get
            {
                return this.m_valueTotalPower;
            }
        }

        public TextDisplay ValueTotalActiveCh
        {
            get
            {
                return this.m_valueTotalActiveCh;
            }
        }

        public TextDisplay ValueIMaxInActiveCh
        {
            get
            {
                return this.m_valueIMaxInActiveCh;
            }
        }

        public TextDisplay ValueIAvgActiveCh
        {
            get
            {
                return this.m_valueIAvgActiveCh;
            }
        }

        public TextDisplay ValueQMaxInActiveCh
        {
            get
            {
                return this.m_valueQMaxInActiveCh;
            }
        }

        public TextDisplay ValueQAvgActiveCh
        {
            get
            {
                return this.m_valueQAvgActiveCh;
            }
        }

        public TextDisplay ValueActiveChannels
        {
            get
            {
                return this.m_valueActiveChannels;
            }
        }

        public TextDisplay ValueMaxInactiveCh
        {
            get
            {
                return this.m_valueMaxInactiveCh;
            }
        }

        public TextDisplay ValueAvgactiveCh
        {
            get
            {
                return this.m_valueAvgactiveCh;
            }
        }

        public TextDisplay ValueMaxactiveCh
        {
            get
            {
                return this.m_valueMaxactiveCh;
            }
        }

        public TextDisplay ValueAvgInactiveCh
        {
            get
            {
                return this.m_valueAvgInactiveCh;
            }
        }

        public TextDisplay ValuePreambleLength
        {
            get
            {
                return this.m_valuePreambleLength;
            }
        }

        public TextDisplay ValueMacIndex
        {
            get
            {
                return this.m_valueMacIndex;
            }
        }

        /// <summary>
        /// Its text is overwritten from the Modutype code on every paint, so a string set directly
        /// through this display does not survive a repaint.
        /// </summary>
        public TextDisplay ValueDataModScheme
        {
            get
            {
                return this.m_valueDataModScheme;
            }
        }

        /// <summary>
        /// Write-only; it only stores the code and does not invalidate the panel, so the new scheme
        /// name appears on whatever paint comes next.
        /// </summary>
        public int Modutype
        {
            set
            {
                this.m_ModutypeVal = value;
            }
        }

        public TextDisplay ValueIMaxActive
        {
            get
            {
                return this.m_valueIMaxActive;
            }
        }

        public TextDisplay ValueQMaxActive
        {
            get
            {
                return this.m_valueQMaxActive;
            }
        }

        public TextDisplay ValueIMinActive
        {
            get
            {
                return this.m_valueIMinActive;
            }
        }

        public TextDisplay ValueQMinActive
        {
            get
            {
                return this.m_valueQMinActive;
            }
        }

        public TextDisplay ValueMinActive
        {
            get
            {
                return this.m_valueMinActive;
            }
        }
    }
}
