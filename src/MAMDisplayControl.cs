/*
 * Draws a fixed-layout readout panel: a frequency, three detector rows (name, value, limit label,
 * delta), and a phase and a PE value. Callers push data through write-only setters that only store
 * fields, and nothing appears until UpdateMAM runs. UpdateMAM hides the control when its window
 * flag is false; otherwise it moves the control, reapplies theme colors when DirtyBit is set, and
 * rewrites only the labels whose text differs. A numeric companion of -999 for a reading means
 * there is no reading, and its label shows "---". The frequency label is written last so that a
 * dirty-marker asterisk drawn onto it survives the whole-control refresh just before it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Theme;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Dsp.SaProcess;

namespace Agilent.SA.Measurements
{
    public class MAMDisplayControl : UserControl
    {
        /// <summary>
        /// Hosts all sixteen labels and is recolored together with them by SetTheme.
        /// </summary>
        private Panel pnlMAM;
        private Label lblDet2Value;
        private Label lblDet1Value;
        private Label lblFrequency;
        private Label lblLLine3;
        private Label lblLLine2;
        private Label lblLLine1;
        private Label lblFreqValue;
        private Label lblDet3Delta;
        private Label lblDet2Delta;
        private Label lblDet1Delta;
        private Label lblDet3Value;
        private Label lblDetector3;
        private Label lblDetector2;
        private Label lblDetector1;
        private Label lblPhase;
        private Label lblPE;



        // Class Constructor
        public MAMDisplayControl(Color color)
        {
            // The layout is built first. All six numeric companions then start at -999, so the
            // first visible UpdateMAM shows "---" for every value and delta until real readings
            // arrive. The string fields stay null until set.
            InitializeComponent();
            // The marker color is fixed at construction; no setter changes it.
            _dirtyMarkerColor = color;
            _mamDetectorVal0_ = -999;
            _mamDetectorVal1_ = -999;
            _mamDetectorVal2_ = -999;
            _mamDetectorDelta0_ = -999;
            _mamDetectorDelta1_ = -999;
            _mamDetectorDelta2_ = -999;
        }


        /// <summary>
        /// When blnWindow is false the control is hidden and the method returns before reading any
        /// field. Stored values then wait for the next call with true.
        /// </summary>
        public void UpdateMAM(bool blnWindow)
        {
            if(!blnWindow)
            {
                Visible = false;
                return;
            }

            // Position is applied only when it differs, which avoids a redundant move on every
            // update.
            if (Left != _mamXPosition)
                Left = _mamXPosition;
            if (Top != _mamYPosition)
                Top = _mamYPosition;

            // SetTheme clears the flag itself, so colors are reapplied once for each time DirtyBit
            // is set to true, not on every update.
            if (_dirtyBit == true)
                SetTheme();

            // Each detector label reads "<row> <name>". For example, Detector1 = NegPeak gives "2
            // Neg Peak" on the second row. The text is compared first so that Refresh runs only
            // when it changes.
            if (lblDetector1.Text != "1 " + MamDetectorName(_mamDetType0))
                {
                    lblDetector1.Text = "1 " + MamDetectorName(_mamDetType0);
                    lblDetector1.Refresh();
                }

            if(lblDetector2.Text != "2 " + MamDetectorName(_mamDetType1))
                {
                    lblDetector2.Text = "2 " + MamDetectorName(_mamDetType1);
                    lblDetector2.Refresh();
                }

            if(lblDetector3.Text != "3 " + MamDetectorName(_mamDetType2))
                {
                    lblDetector3.Text = "3 " + MamDetectorName(_mamDetType2);
                    lblDetector3.Refresh();
                }

            // Limit labels read "LL", then the number, then "Δ". LimitForDelta0 = 2 gives "LL2Δ",
            // and a limit never set shows "LL0Δ".
            if(lblLLine1.Text != "LL" + _mamDetLLine0.ToString() +"Δ")
                {
                    lblLLine1.Text = "LL" + _mamDetLLine0.ToString() + "Δ";
                    lblLLine1.Refresh();
                }

            if(lblLLine2.Text != "LL" + _mamDetLLine1.ToString() + "Δ")
                {
                    lblLLine2.Text = "LL" + _mamDetLLine1.ToString()+ "Δ";
                    lblLLine2.Refresh();
                }

            if(lblLLine3.Text != "LL" + _mamDetLLine2.ToString()+"Δ")
                {
                    lblLLine3.Text = "LL" + _mamDetLLine2.ToString()+"Δ";
                    lblLLine3.Refresh();
                }


            // The double companion decides what is shown. At -999 the label shows "---" whatever
            // the string holds. Any other value shows the string exactly as it was set, and the
            // double itself is never formatted.
            if (_mamDetectorVal0_ == -999)
                {
                    if (lblDet1Value.Text != "---")
                        {
                            lblDet1Value.Text = "---";
                            lblDet1Value.Refresh();
                        }
                }
            else
                {
                    if (lblDet1Value.Text != _mamDetectorVal0)
                        {
                            lblDet1Value.Text = _mamDetectorVal0;
                            lblDet1Value.Refresh();
                        }
                }

            if (_mamDetectorVal1_ == -999)
                {
                    if (lblDet2Value.Text != "---")
                        {
                            lblDet2Value.Text = "---";
                            lblDet2Value.Refresh();
                        }
                }
            else
                {
                    if (lblDet2Value.Text != _mamDetectorVal1)
                        {
                            lblDet2Value.Text = _mamDetectorVal1;
                            lblDet2Value.Refresh();
                        }
                }

            if (_mamDetectorVal2_ == -999)
                {
                    if (lblDet3Value.Text != "---")
                        {
                            lblDet3Value.Text = "---";
                            lblDet3Value.Refresh();
                        }
                }
            else
                {
                    if (lblDet3Value.Text != _mamDetectorVal2)
                        {
                            lblDet3Value.Text = _mamDetectorVal2;
                            lblDet3Value.Refresh();
                        }
                }

            // Deltas follow the same rule, each with its own companion.
            if (_mamDetectorDelta0_ == -999)
                {
                    if (lblDet1Delta.Text != "---")
                        {
                            lblDet1Delta.Text = "---";
                            lblDet1Delta.Refresh();
                        }
                }
            else
                {
                    if(lblDet1Delta.Text != _mamDetectorDelta0)
                        {
                            lblDet1Delta.Text = _mamDetectorDelta0;
                            lblDet1Delta.Refresh();
                        }
                }

            if (_mamDetectorDelta1_ == -999)
                {
                    if (lblDet2Delta.Text != "---")
                        {
                            lblDet2Delta.Text = "---";
                            lblDet2Delta.Refresh();
                        }
                }
            else
                {
                    if(lblDet2Delta.Text != _mamDetectorDelta1)
                        {
                            lblDet2Delta.Text = _mamDetectorDelta1;
                            lblDet2Delta.Refresh();
                        }
                }

            if (_mamDetectorDelta2_ == -999)
                {
                    if (lblDet3Delta.Text != "---")
                        {
                            lblDet3Delta.Text = "---";
                            lblDet3Delta.Refresh();
                        }
                }
            else
                {
                    if(lblDet3Delta.Text != _mamDetectorDelta2)
                        {
                            lblDet3Delta.Text = _mamDetectorDelta2;
                            lblDet3Delta.Refresh();
                        }
                }

            // Phase and PE have no companions of their own; both follow the first detector's value
            // sentinel. Unlike the other labels, they are rewritten and refreshed on every call,
            // not only on change.
            if (_mamDetectorVal0_ == -999)
                {
                    lblPhase.Text = "---";
                    lblPE.Text = "---";

                    lblPhase.Refresh();
                    lblPE.Refresh();

                }
            else
                {
                    lblPhase.Text = _mamPhase;
                    lblPhase.Refresh();

                    lblPE.Text = _mamPE;
                    lblPE.Refresh();
                }

            // The control becomes visible only after all labels are current, and is then repainted
            // as a whole.
            Visible = true;
            Refresh();

            // MUST BE LAST! color changes if frequency updated
            if (lblFreqValue.Text != _mamFrequency)
                {
                    // UpdateMAMDirtyMarker runs only when the frequency text changes, and after
                    // the label's own Refresh, so the marker is painted on top of the new text.
                    lblFreqValue.Text = _mamFrequency;
                    lblFreqValue.Refresh();
                    UpdateMAMDirtyMarker();
                }
        }

        /// <summary>
        /// When DirtyMarker is set and MamPosition2 is RightMarker, this paints a 30-point "*" in
        /// the constructor's color at (125, 0) straight onto the frequency label's surface via
        /// CreateGraphics. The mark is not part of the label's text, so a later repaint of the
        /// label removes it. With DirtyMarker false, the method rewrites and refreshes the
        /// frequency label instead, which clears a mark drawn earlier.
        /// </summary>
        public void UpdateMAMDirtyMarker()
        {
            if (_dirtyMarker == true)
                {
                    // If the marker is set but the position is anything else, nothing is drawn and
                    // an existing mark is left alone.
                    if (_mamPosition2 == MAMWindowPosition.RightMarker)
                        {
                            SolidBrush brush = new SolidBrush(_dirtyMarkerColor);
                            Graphics g = lblFreqValue.CreateGraphics();
                            g.DrawString("*", new Font("Arial", 30), brush, 125, 0);
                        }
                }
            else
                {
                    lblFreqValue.Text = _mamFrequency;
                    lblFreqValue.Refresh();;
                }
        }

        /// <summary>
        /// These fields are filled only by the write-only setters below, and are read only by
        /// UpdateMAM, SetTheme and UpdateMAMDirtyMarker.
        /// </summary>
        int _mamXPosition;
        int _mamYPosition;
        MAMWindowPosition _mamPosition2;
        string _mamFrequency;
        /// <summary>
        /// Each reading has a display string plus a double companion. The double is used only for
        /// the -999 "no reading" test.
        /// </summary>
        string _mamDetectorVal0, _mamDetectorVal1, _mamDetectorVal2;
        double _mamDetectorVal0_, _mamDetectorVal1_, _mamDetectorVal2_;
        string _mamDetectorDelta0, _mamDetectorDelta1, _mamDetectorDelta2;
        double _mamDetectorDelta0_, _mamDetectorDelta1_, _mamDetectorDelta2_;
        string _mamPhase;
        string _mamPE;

        /// <summary>
        /// Detector types, turned into row names by MamDetectorName.
        /// </summary>
        DetectorMAM _mamDetType0;
        DetectorMAM _mamDetType1;
        DetectorMAM _mamDetType2;

        /// <summary>
        /// Numbers shown in the three limit labels.
        /// </summary>
        int _mamDetLLine0;
        int _mamDetLLine1;
        int _mamDetLLine2;

        Color _mamBackColor;
        Color _mamForeColor;

        /// <summary>
        /// Set through DirtyBit to ask for SetTheme on the next visible update.
        /// </summary>
        bool _dirtyBit;
        bool _dirtyMarker;
        Color _dirtyMarkerColor;

        public bool DirtyBit
        {
            set {_dirtyBit = value;}
        }

        public bool DirtyMarker
        {
            set {_dirtyMarker = value;}
        }

        public Color MamBackColor
        {
            set { _mamBackColor = value; }
        }
        public Color MamForeColor
        {
            set { _mamForeColor = value; }
        }
        public int MamXPosition
        {
            set { _mamXPosition = value; }
        }
        public int MamYPosition
        {
            set { _mamYPosition = value; }
        }
        public MAMWindowPosition MamPosition2
        {
            set { _mamPosition2 = value; }
        }
        public string MamFrequency
        {
            set {_mamFrequency = value;}
        }

        public string DetectorVal0
        {
            set {_mamDetectorVal0 = value;}
        }
        public string DetectorVal1
        {
            set {_mamDetectorVal1 = value;}
        }
        public string DetectorVal2
        {
            set {_mamDetectorVal2 = value;}
        }
        /// <summary>
        /// A value other than -999 here is what lets the matching DetectorVal string appear;
        /// setting the string alone does not replace "---".
        /// </summary>
        public double DetectorVal0_
        {
            set { _mamDetectorVal0_ = value; }
        }
        public double DetectorVal1_
        {
            set { _mamDetectorVal1_ = value; }
        }
        public double DetectorVal2_
        {
            set { _mamDetectorVal2_ = value; }
        }
        public string DetectorDelta0
        {
            set {_mamDetectorDelta0 = value;}
        }
        public string DetectorDelta1
        {
            set {_mamDetectorDelta1 = value;}
        }
        public string DetectorDelta2
        {
            set {_mamDetectorDelta2 = value;}
        }
        public double DetectorDelta0_
        {
            set { _mamDetectorDelta0_ = value; }
        }
        public double DetectorDelta1_
        {
            set { _mamDetectorDelta1_ = value; }
        }
        public double DetectorDelta2_
        {
            set { _mamDetectorDelta2_ = value; }
        }

        public DetectorMAM Detector0
        {
            set { _mamDetType0 = value; }
        }
        public DetectorMAM Detector1
        {
            set { _mamDetType1 = value; }
        }
        public DetectorMAM Detector2
        {
            set { _mamDetType2 = value; }
        }

        public int LimitForDelta0
        {
            set {_mamDetLLine0 = value;}
        }
        public int LimitForDelta1
        {
            set { _mamDetLLine1 = value; }
        }
        public int LimitForDelta2
        {
            set { _mamDetLLine2 = value; }
        }

        public string MamPhase
        {
            set { _mamPhase = value; }
        }
        public string MamPE
        {
            set { _mamPE = value; }
        }

        /// <summary>
        /// Copies the stored back and fore colors onto the panel and every label. The flag is
        /// cleared first, so the theme is not reapplied until DirtyBit is set again.
        /// </summary>
        private void SetTheme()
        {
            _dirtyBit = false;

            lblDetector1.BackColor = _mamBackColor;
            lblDetector1.ForeColor = _mamForeColor;
            lblDetector2.BackColor = _mamBackColor;
            lblDetector2.ForeColor = _mamForeColor;
            lblDetector3.BackColor = _mamBackColor;
            lblDetector3.ForeColor = _mamForeColor;

            lblDet1Value.ForeColor = _mamForeColor;
            lblDet1Value.BackColor = _mamBackColor;
            lblDet2Value.ForeColor = _mamForeColor;
            lblDet2Value.BackColor = _mamBackColor;
            lblDet3Value.ForeColor = _mamForeColor;
            lblDet3Value.BackColor = _mamBackColor;

            lblLLine1.ForeColor = _mamForeColor;
            lblLLine1.BackColor = _mamBackColor;
            lblLLine2.ForeColor = _mamForeColor;
            lblLLine2.BackColor = _mamBackColor;
            lblLLine3.ForeColor = _mamForeColor;
            lblLLine3.BackColor = _mamBackColor;

            lblDet1Delta.ForeColor = _mamForeColor;
            lblDet1Delta.BackColor = _mamBackColor;
            lblDet2Delta.ForeColor = _mamForeColor;
            lblDet2Delta.BackColor = _mamBackColor;
            lblDet3Delta.ForeColor = _mamForeColor;
            lblDet3Delta.BackColor = _mamBackColor;

            lblFrequency.BackColor = _mamBackColor;
            lblFrequency.ForeColor = _mamForeColor;
            lblFreqValue.BackColor = _mamBackColor;
            lblFreqValue.ForeColor = _mamForeColor;

            pnlMAM.BackColor = _mamBackColor;
            pnlMAM.ForeColor = _mamForeColor;

            lblPhase.BackColor = _mamBackColor;
            lblPhase.ForeColor = _mamForeColor;
            lblPE.BackColor = _mamBackColor;
            lblPE.ForeColor = _mamForeColor;
        }

        /// <summary>
        /// Maps a detector type to its display text. Any value not listed returns an empty string,
        /// which leaves the row label as just the number and a space, e.g. "3 ".
        /// </summary>
        private string MamDetectorName(DetectorMAM mamDetector)
        {
            string str = "";
            switch (mamDetector)
            {
                case DetectorMAM.Off:
                    str = "Off";
                    break;

                case DetectorMAM.Peak:
                    str = "Peak";
                    break;

                case DetectorMAM.Sample:
                    str = "Sample";
                    break;

                case DetectorMAM.Average:
                    str = "Average";
                    break;

                case DetectorMAM.NegPeak:
                    str = "Neg Peak";
                    break;

                case DetectorMAM.QuasiPeak:
                    str = "Quasi Peak";
                    break;

                case DetectorMAM.AverageEMI:
                    str = "EMI Avg";
                    break;

                case DetectorMAM.AveragePower:
                    str = "RMS Avg";
                    break;

                default:
                    break;
            }

            return str;
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, then lets the base
            // class release the control.
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Builds the layout: a 500×100 panel at (3, 3) inside a 506×106 bordered control. The top
        /// row (y 6) holds frequency, phase and PE. Detector rows 1 to 3 sit at y 30, 52 and 74,
        /// with columns for name (x 3), value (x 140), limit label (x 315) and delta (x 375).
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMAM = new System.Windows.Forms.Panel();
            this.lblDet2Value = new System.Windows.Forms.Label();
            this.lblDet1Value = new System.Windows.Forms.Label();
            this.lblFrequency = new System.Windows.Forms.Label();
            this.lblLLine3 = new System.Windows.Forms.Label();
            this.lblLLine2 = new System.Windows.Forms.Label();
            this.lblLLine1 = new System.Windows.Forms.Label();
            this.lblFreqValue = new System.Windows.Forms.Label();
            this.lblDet3Delta = new System.Windows.Forms.Label();
            this.lblDet2Delta = new System.Windows.Forms.Label();
            this.lblDet1Delta = new System.Windows.Forms.Label();
            this.lblDet3Value = new System.Windows.Forms.Label();
            this.lblDetector3 = new System.Windows.Forms.Label();
            this.lblDetector2 = new System.Windows.Forms.Label();
            this.lblDetector1 = new System.Windows.Forms.Label();
            this.lblPhase = new System.Windows.Forms.Label();
            this.lblPE = new System.Windows.Forms.Label();
            this.pnlMAM.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMAM
            // 
            this.pnlMAM.BackColor = System.Drawing.Color.Black;
            this.pnlMAM.Controls.Add(this.lblDet2Value);
            this.pnlMAM.Controls.Add(this.lblDet1Value);
            this.pnlMAM.Controls.Add(this.lblFrequency);
            this.pnlMAM.Controls.Add(this.lblLLine3);
            this.pnlMAM.Controls.Add(this.lblLLine2);
            this.pnlMAM.Controls.Add(this.lblLLine1);
            this.pnlMAM.Controls.Add(this.lblFreqValue);
            this.pnlMAM.Controls.Add(this.lblDet3Delta);
            this.pnlMAM.Controls.Add(this.lblDet2Delta);
            this.pnlMAM.Controls.Add(this.lblDet1Delta);
            this.pnlMAM.Controls.Add(this.lblDet3Value);
            this.pnlMAM.Controls.Add(this.lblDetector3);
            this.pnlMAM.Controls.Add(this.lblDetector2);
            this.pnlMAM.Controls.Add(this.lblDetector1);
            this.pnlMAM.Controls.Add(this.lblPhase);
            this.pnlMAM.Controls.Add(this.lblPE);
            this.pnlMAM.Location = new System.Drawing.Point(3, 3);
            this.pnlMAM.Name = "pnlMAM";
            this.pnlMAM.Size = new System.Drawing.Size(500, 100);
            this.pnlMAM.TabIndex = 8;
            // 
            // lblDet2Value
            // 
            this.lblDet2Value.BackColor = System.Drawing.Color.Black;
            this.lblDet2Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDet2Value.Location = new System.Drawing.Point(140, 52);
            this.lblDet2Value.Name = "lblDet2Value";
            this.lblDet2Value.Size = new System.Drawing.Size(170, 22);
            this.lblDet2Value.TabIndex = 13;
            this.lblDet2Value.Text = "-65.01 dBuV";
            this.lblDet2Value.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDet2Value.UseCompatibleTextRendering = true;
            // 
            // lblDet1Value
            // 
            this.lblDet1Value.BackColor = System.Drawing.Color.Black;
            this.lblDet1Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDet1Value.Location = new System.Drawing.Point(140, 30);
            this.lblDet1Value.Name = "lblDet1Value";
            this.lblDet1Value.Size = new System.Drawing.Size(170, 22);
            this.lblDet1Value.TabIndex = 12;
            this.lblDet1Value.Text = "-63.2 dBuV";
            this.lblDet1Value.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDet1Value.UseCompatibleTextRendering = true;
            // 
            // lblFrequency
            // 
            this.lblFrequency.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequency.Location = new System.Drawing.Point(3, 6);
            this.lblFrequency.Name = "lblFrequency";
            this.lblFrequency.Size = new System.Drawing.Size(96, 22);
            this.lblFrequency.TabIndex = 8;
            this.lblFrequency.Text = "Freq";
            this.lblFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFrequency.UseCompatibleTextRendering = true;
            // 
            // lblLLine3
            // 
            this.lblLLine3.BackColor = System.Drawing.Color.Black;
            this.lblLLine3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLLine3.Location = new System.Drawing.Point(315, 74);
            this.lblLLine3.Name = "lblLLine3";
            this.lblLLine3.Size = new System.Drawing.Size(55, 22);
            this.lblLLine3.TabIndex = 18;
            this.lblLLine3.Text = "LL3";
            this.lblLLine3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLLine3.UseCompatibleTextRendering = true;
            // 
            // lblLLine2
            // 
            this.lblLLine2.BackColor = System.Drawing.Color.Black;
            this.lblLLine2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblLLine2.Location = new System.Drawing.Point(315, 52);
            this.lblLLine2.Name = "lblLLine2";
            this.lblLLine2.Size = new System.Drawing.Size(55, 22);
            this.lblLLine2.TabIndex = 17;
            this.lblLLine2.Text = "LL2";
            this.lblLLine2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLLine2.UseCompatibleTextRendering = true;
            // 
            // lblLLine1
            // 
            this.lblLLine1.BackColor = System.Drawing.Color.Black;
            this.lblLLine1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblLLine1.Location = new System.Drawing.Point(315, 30);
            this.lblLLine1.Name = "lblLLine1";
            this.lblLLine1.Size = new System.Drawing.Size(55, 22);
            this.lblLLine1.TabIndex = 16;
            this.lblLLine1.Text = "LL1";
            this.lblLLine1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLLine1.UseCompatibleTextRendering = true;
            // 
            // lblFreqValue
            // 
            this.lblFreqValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFreqValue.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFreqValue.Location = new System.Drawing.Point(168, 6);
            this.lblFreqValue.Name = "lblFreqValue";
            this.lblFreqValue.Size = new System.Drawing.Size(160, 22);
            this.lblFreqValue.TabIndex = 15;
            this.lblFreqValue.Text = "100.000 MHz";
            this.lblFreqValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFreqValue.UseCompatibleTextRendering = true;
            // 
            // lblDet3Delta
            // 
            this.lblDet3Delta.BackColor = System.Drawing.Color.Black;
            this.lblDet3Delta.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDet3Delta.Location = new System.Drawing.Point(375, 74);
            this.lblDet3Delta.Name = "lblDet3Delta";
            this.lblDet3Delta.Size = new System.Drawing.Size(111, 22);
            this.lblDet3Delta.TabIndex = 14;
            this.lblDet3Delta.Text = "-3.15 dB";
            this.lblDet3Delta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDet3Delta.UseCompatibleTextRendering = true;
            // 
            // lblDet2Delta
            // 
            this.lblDet2Delta.BackColor = System.Drawing.Color.Black;
            this.lblDet2Delta.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDet2Delta.Location = new System.Drawing.Point(375, 52);
            this.lblDet2Delta.Name = "lblDet2Delta";
            this.lblDet2Delta.Size = new System.Drawing.Size(111, 22);
            this.lblDet2Delta.TabIndex = 14;
            this.lblDet2Delta.Text = "-2.75 dB";
            this.lblDet2Delta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDet2Delta.UseCompatibleTextRendering = true;
            // 
            // lblDet1Delta
            // 
            this.lblDet1Delta.BackColor = System.Drawing.Color.Black;
            this.lblDet1Delta.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDet1Delta.Location = new System.Drawing.Point(375, 30);
            this.lblDet1Delta.Name = "lblDet1Delta";
            this.lblDet1Delta.Size = new System.Drawing.Size(111, 22);
            this.lblDet1Delta.TabIndex = 14;
            this.lblDet1Delta.Text = "0.5 dB";
            this.lblDet1Delta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDet1Delta.UseCompatibleTextRendering = true;
            // 
            // lblDet3Value
            // 
            this.lblDet3Value.BackColor = System.Drawing.Color.Black;
            this.lblDet3Value.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDet3Value.Location = new System.Drawing.Point(140, 74);
            this.lblDet3Value.Name = "lblDet3Value";
            this.lblDet3Value.Size = new System.Drawing.Size(170, 22);
            this.lblDet3Value.TabIndex = 14;
            this.lblDet3Value.Text = "-60.12 dBuV";
            this.lblDet3Value.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDet3Value.UseCompatibleTextRendering = true;
            // 
            // lblDetector3
            // 
            this.lblDetector3.BackColor = System.Drawing.Color.Black;
            this.lblDetector3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetector3.Location = new System.Drawing.Point(3, 74);
            this.lblDetector3.Name = "lblDetector3";
            this.lblDetector3.Size = new System.Drawing.Size(135, 22);
            this.lblDetector3.TabIndex = 11;
            this.lblDetector3.Text = "3 Peak";
            this.lblDetector3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDetector3.UseCompatibleTextRendering = true;
            // 
            // lblDetector2
            // 
            this.lblDetector2.BackColor = System.Drawing.Color.Black;
            this.lblDetector2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetector2.Location = new System.Drawing.Point(3, 52);
            this.lblDetector2.Name = "lblDetector2";
            this.lblDetector2.Size = new System.Drawing.Size(135, 22);
            this.lblDetector2.TabIndex = 10;
            this.lblDetector2.Text = "2 Average";
            this.lblDetector2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDetector2.UseCompatibleTextRendering = true;
            // 
            // lblDetector1
            // 
            this.lblDetector1.BackColor = System.Drawing.Color.Black;
            this.lblDetector1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetector1.Location = new System.Drawing.Point(3, 30);
            this.lblDetector1.Name = "lblDetector1";
            this.lblDetector1.Size = new System.Drawing.Size(135, 22);
            this.lblDetector1.TabIndex = 9;
            this.lblDetector1.Text = "1 Voltage Avg";
            this.lblDetector1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDetector1.UseCompatibleTextRendering = true;
            // 
            // lblPhase
            // 
            this.lblPhase.BackColor = System.Drawing.Color.Black;
            this.lblPhase.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhase.Location = new System.Drawing.Point(275, 6);
            this.lblPhase.Name = "lblPhase";
            this.lblPhase.Size = new System.Drawing.Size(125, 22);
            this.lblPhase.TabIndex = 19;
            this.lblPhase.Text = "Phase";
            this.lblPhase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblPhase.UseCompatibleTextRendering = true;
            // 
            // lblPE
            // 
            this.lblPE.BackColor = System.Drawing.Color.Black;
            this.lblPE.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPE.Location = new System.Drawing.Point(325, 6);
            this.lblPE.Name = "lblPE";
            this.lblPE.Size = new System.Drawing.Size(125, 22);
            this.lblPE.TabIndex = 20;
            this.lblPE.Text = "PE";
            this.lblPE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblPE.UseCompatibleTextRendering = true;
            // 
            // MAMDisplayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlMAM);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Name = "MAMDisplayControl";
            this.Size = new System.Drawing.Size(506, 106);
            this.pnlMAM.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
