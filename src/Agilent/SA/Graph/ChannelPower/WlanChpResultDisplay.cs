/*
 * Extends the base channel power result display with a second segment row: a power value, an
 * integration bandwidth, a PSD value with its unit, plus labels for the segment names and red "F"
 * fail markers. InitializeTextDisplay creates the four text displays, InitializeComponent adds the
 * labels to Controls before calling the base, and OnPaint draws the text displays on each repaint.
 * SecondCarrierResultVisible shows or hides the whole second row together.
 */
using System.Windows.Forms;
using Agilent.SA.VSA.ChannelPower;
using System.Drawing;

namespace Agilent.SA.Graph.ChannelPower
{
    public class WlanChpResultDisplay : ChpResultDisplay
    {
        /// <summary>
        /// Drawn by OnPaint rather than hosted as a control; its Value and Unit back SecondIntegBw
        /// and SecondIntegBwUnit.
        /// </summary>
        private TextDisplay m_secondIntegBw;
        private SimpleTextDisplay m_secondPsdUnit;

        //disp labels
        private Label m_carrierSeg1, m_carrierSeg2, m_powerFailSeg2, m_psdFailSeg2;

        public TextDisplay SecondChannelPower
        {
            get;
            set;
        }

        public double SecondIntegBw
        {
            get
            {
                return m_secondIntegBw.Value;
            }
            set
            {
                SetTextDisplayValue(m_secondIntegBw, value);
            }
        }

        public string SecondIntegBwUnit
        {
            get
            {
                return m_secondIntegBw.Unit;
            }
            set
            {
                m_secondIntegBw.Unit = value;
            }
        }

        public TextDisplay SecondPsd
        {
            get;
            set;
        }

        public string SecondPsdUnit
        {
            get
            {
                return m_secondPsdUnit.Name;
            }
            set
            {
                m_secondPsdUnit.Name = value;
            }
        }

        /// <summary>
        /// The getter reads only SecondChannelPower.Visible. The setter dereferences every text
        /// display and label, so InitializeTextDisplay and InitializeComponent must run before it
        /// is set.
        /// </summary>
        public override bool SecondCarrierResultVisible
        {
            get
            {
                return SecondChannelPower.Visible;
            }
            set
            {
                base.SecondCarrierResultVisible = value;
                SecondChannelPower.Visible = value;
                m_secondIntegBw.Visible = value;
                SecondPsd.Visible = value;
                m_secondPsdUnit.Visible = value;
                m_carrierSeg1.Visible = value;
                m_carrierSeg2.Visible = value;
                m_powerFailSeg2.Visible = value;
                m_psdFailSeg2.Visible = value;
            }
        }

        protected override void InitializeTextDisplay()
        {
            base.InitializeTextDisplay();

            // Each value is right aligned just left of its unit, which is left aligned: power ends
            // near x 245 and its bandwidth starts at 250, and PSD ends near 690 and its unit
            // starts at 695. The units sit 7 pixels lower, at y 110 against 103.
            SecondChannelPower = new TextDisplay("", "", 245, 103, 0, 0) { TextAlign = StringAlignment.Far, UseExternalFormat = true };
            m_secondIntegBw = new TextDisplay("/", "Hz", 250, 110, 0, 0) { TextAlign = StringAlignment.Near };
            SecondPsd = new TextDisplay("", "", 690, 103, 0, 0) { TextAlign = StringAlignment.Far, UseExternalFormat = true };
            m_secondPsdUnit = new SimpleTextDisplay("/Hz", 695, 110, 0, 0) { TextAlign = StringAlignment.Near };
        }

        /// <summary>
        /// The four labels are added to Controls before base.InitializeComponent runs.
        /// </summary>
        protected override void InitializeComponent() 
        {
            //Label for carrier segment 1 and segment 2.
            this.m_carrierSeg1 = new System.Windows.Forms.Label();
            this.m_carrierSeg2 = new System.Windows.Forms.Label();
            this.m_powerFailSeg2 = new System.Windows.Forms.Label();
            this.m_psdFailSeg2 = new System.Windows.Forms.Label();

            this.SuspendLayout();

             this.m_carrierSeg1.Font
                = new System.Drawing.Font("Arial", 12F,
                   FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_carrierSeg1.ForeColor = System.Drawing.Color.White; 
            this.m_carrierSeg1.Location = new System.Drawing.Point(0, 80);
            this.m_carrierSeg1.Name = "m_carrierSeg1";
            this.m_carrierSeg1.Size = new System.Drawing.Size(70, 28);
            this.m_carrierSeg1.Text = "Seg #1";

            this.m_carrierSeg2.Font
                = new System.Drawing.Font("Arial", 12F,
                   FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_carrierSeg2.ForeColor = System.Drawing.Color.White;
            this.m_carrierSeg2.Location = new System.Drawing.Point(0, 110);
            this.m_carrierSeg2.Name = "m_carrierSeg1";
            this.m_carrierSeg2.Size = new System.Drawing.Size(70, 28);
            this.m_carrierSeg2.Text = "Seg #2";

            this.m_powerFailSeg2.BackColor = System.Drawing.Color.Transparent;
            this.m_powerFailSeg2.Font = new Font("Arial", 18F,
                  FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_powerFailSeg2.ForeColor = System.Drawing.Color.Red;
            this.m_powerFailSeg2.Location = new System.Drawing.Point(365, 110);
            this.m_powerFailSeg2.Name = "m_powerFailSeg2";
            this.m_powerFailSeg2.Size = new System.Drawing.Size(30, 30);
            this.m_powerFailSeg2.Text = "F";

            this.m_psdFailSeg2.BackColor = System.Drawing.Color.Transparent;             
            this.m_psdFailSeg2.Font = new Font("Arial", 18F,
                  FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_psdFailSeg2.ForeColor = System.Drawing.Color.Red;
            this.m_psdFailSeg2.Location = new System.Drawing.Point(755, 110);
            this.m_psdFailSeg2.Name = "m_psdFailSeg2";
            this.m_psdFailSeg2.Size = new System.Drawing.Size(30, 30); 
            this.m_psdFailSeg2.Text = "F";

            this.Controls.Add(this.m_carrierSeg1);
            this.Controls.Add(this.m_carrierSeg2);
            this.Controls.Add(this.m_psdFailSeg2);
            this.Controls.Add(this.m_powerFailSeg2);

            base.InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn until the control has been created.
            if (!this.Created)
                return;

            // Values are drawn in 24 pt and units in 18 pt.
            Font secFont = PenBrushFontFactory.GetFont("Arial", 24.0F, FontStyle.Bold);
            Font unitFont = PenBrushFontFactory.GetFont("Arial", 18.0F, FontStyle.Bold);

            SecondChannelPower.DrawString(e.Graphics, secFont, this.WhiteBrush, AnnotationOn);
            m_secondIntegBw.DrawString(e.Graphics, unitFont, this.WhiteBrush, AnnotationOn);

            SecondPsd.DrawString(e.Graphics, secFont, this.WhiteBrush, AnnotationOn);
            m_secondPsdUnit.DrawString(e.Graphics, unitFont, this.WhiteBrush, AnnotationOn);
        }

        /// <summary>
        /// Write-only. True shows a red "F". False clears the text and sets the color to black.
        /// SetPsdFailSeg2 below does the same for the PSD marker.
        /// </summary>
        public bool SetPowerFailSeg2 
        {
            set
            { 
                if (value == true)
                {
                    m_powerFailSeg2.Text = "F";
                    m_powerFailSeg2.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    m_powerFailSeg2.Text = "";
                    m_powerFailSeg2.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        public bool SetPsdFailSeg2
        {
            set
            {
                if (value == true)
                {
                    m_psdFailSeg2.Text = "F";
                    m_psdFailSeg2.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    m_psdFailSeg2.Text = "";
                    m_psdFailSeg2.ForeColor = System.Drawing.Color.Black;
                }
            }
        }
    }
}
