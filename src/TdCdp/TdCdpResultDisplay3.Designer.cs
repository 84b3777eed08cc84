using Agilent.SA.Graph;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Agilent.SA.Measurements.TdCdp
{
    [DesignerCategory("")]
    public class TdCdpResultDisplay3 : Agilent.SA.Graph.MetricsDisplayBase
	{
		private readonly Font m_smallFont;

		private Agilent.SA.Graph.TextDisplay m_codeNo;
		private Agilent.SA.Graph.TextDisplay m_timeSlot;
		private Agilent.SA.Graph.TextDisplay m_mode;
		private Agilent.SA.Graph.TextDisplay m_status;
		
		private TdCdpResultDisplay3.DemodBitsLine[] m_demodBitsResult;

		private int m_offset;
		private int m_totalLineNum;

		private int m_pageScroll;
		private static readonly int SCROLL_HEIGHT = TdCdpResultDisplay3.DemodBitsLine.LINE_HEIGHT;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.Label m_label5;
		private System.Windows.Forms.Label m_label2;
		private System.Windows.Forms.Label m_label3;
		private System.Windows.Forms.Label m_modelabel;

		public TdCdpResultDisplay3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			InitializeTextDisplay();

			// Optimize painting.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// override the default font, use small font
			this.m_smallFont = new Font("Arial", 12);
			
			this.m_offset = 0;
			this.m_totalLineNum = 0;
			this.m_pageScroll = (this.Height - TdCdpResultDisplay3.DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
		}

		/// <summary> Clean up any resources being used.
		/// 
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Font object may not release resource properly, must dispose explicitly
			if (disposing)
			{
				m_smallFont.Dispose();

				if (components != null) components.Dispose();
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
            this.m_modelabel = new System.Windows.Forms.Label();
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_label5 = new System.Windows.Forms.Label();
            this.m_label2 = new System.Windows.Forms.Label();
            this.m_label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_modelabel
            // 
            this.m_modelabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_modelabel.ForeColor = System.Drawing.Color.Green;
            this.m_modelabel.Location = new System.Drawing.Point(567, 31);
            this.m_modelabel.Name = "m_modelabel";
            this.m_modelabel.Size = new System.Drawing.Size(104, 23);
            this.m_modelabel.TabIndex = 1;
            this.m_modelabel.Text = "Modulation:";
            // 
            // m_label1
            // 
            this.m_label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label1.ForeColor = System.Drawing.Color.Green;
            this.m_label1.Location = new System.Drawing.Point(197, 31);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(88, 23);
            this.m_label1.TabIndex = 2;
            this.m_label1.Text = "Code No:";
            // 
            // m_label5
            // 
            this.m_label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label5.ForeColor = System.Drawing.Color.Green;
            this.m_label5.Location = new System.Drawing.Point(8, 30);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(58, 24);
            this.m_label5.TabIndex = 5;
            this.m_label5.Text = "Slot#";
            // 
            // m_label2
            // 
            this.m_label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label2.ForeColor = System.Drawing.Color.Green;
            this.m_label2.Location = new System.Drawing.Point(403, 30);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(70, 24);
            this.m_label2.TabIndex = 6;
            this.m_label2.Text = "Status:";
            // 
            // m_label3
            // 
            this.m_label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label3.ForeColor = System.Drawing.Color.Yellow;
            this.m_label3.Location = new System.Drawing.Point(8, 8);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(168, 23);
            this.m_label3.TabIndex = 7;
            this.m_label3.Text = "Demod Bits Result";
            // 
            // TdCdpResultDisplay3
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_label3);
            this.Controls.Add(this.m_label2);
            this.Controls.Add(this.m_label5);
            this.Controls.Add(this.m_label1);
            this.Controls.Add(this.m_modelabel);
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "TdCdpResultDisplay3";
            this.Size = new System.Drawing.Size(840, 256);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		#region initialize textdisplay
		private void InitializeTextDisplay()
		{
            m_codeNo = new Agilent.SA.Graph.TextDisplay("", "", 285, 32);
            m_timeSlot = new Agilent.SA.Graph.TextDisplay("", "", 66, 32);
            m_mode = new Agilent.SA.Graph.TextDisplay("", "", 671, 32);
            m_status = new Agilent.SA.Graph.TextDisplay("", "", 473, 32);

			m_codeNo.TextAlign = StringAlignment.Near;
			m_timeSlot.TextAlign = StringAlignment.Near;
			m_mode.TextAlign = StringAlignment.Near;
			m_status.TextAlign = StringAlignment.Near;

			m_codeNo.UseExternalFormat = true;
			m_timeSlot.UseExternalFormat = true;
			m_mode.UseExternalFormat = true;
			m_status.UseExternalFormat = true;
			}
		#endregion

		// This is the drawing we are currently doing
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// make sure control and handle initialized
            if (Created)
            {
                m_codeNo.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
                m_timeSlot.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
                m_mode.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
                if (m_status.FormatedString.Equals("Active"))
                {
                    m_status.DrawString(e.Graphics, m_smallFont, WhiteBrush, AnnotationOn);
                }
                else
                {
                    m_status.DrawString(e.Graphics, m_smallFont, RedBrush, AnnotationOn);
                }
                if (m_demodBitsResult != null)
                {
                    for (int i = 0; i < m_demodBitsResult.Length; i++)
                    {
                        m_demodBitsResult[i].Draw(e.Graphics, m_smallFont, WhiteBrush, WhiteBrush, AnnotationOn);
                    }
                }
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30);
                    }
                    m_dirtyMarker.X = (int)(Width * 0.85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// there are two cases, offset=0, and it is not 0.
			m_offset = 0;
			this.m_pageScroll = (this.Height - TdCdpResultDisplay3.DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
			if (Created)
			{
				this.UpdateY();
			}
		}

		public void PagingUpdate(TdscdmaPagingEventArgs.PagingType pagingType)
		{
			switch (pagingType)
			{
				case TdscdmaPagingEventArgs.PagingType.Home:
					{
						m_offset = 0;
						this.UpdateY();
						break;
					}
				case TdscdmaPagingEventArgs.PagingType.End:
					{
						if (this.m_totalLineNum < this.m_pageScroll)
						{
							m_offset = 0;
						}
						else
						{
							m_offset = this.m_totalLineNum - m_pageScroll + 1;
						}
						this.UpdateY();
						break;
					}
				case TdscdmaPagingEventArgs.PagingType.PageUp:
					{
						if (this.m_totalLineNum < this.m_pageScroll)
						{
							m_offset = 0;
						}
						else if (this.m_totalLineNum <= m_offset + 2 * this.m_pageScroll)
						{
							m_offset = this.m_totalLineNum - m_pageScroll + 1;
						}
						else
						{
							m_offset += this.m_pageScroll;
						}
						this.UpdateY();
						break;
					}
				case TdscdmaPagingEventArgs.PagingType.PageDown:
					{
						if (this.m_totalLineNum <= this.m_pageScroll)
						{
							m_offset = 0;
						}
						else if (this.m_offset <= this.m_pageScroll)
						{
							m_offset = 0;
						}
						else
						{
							m_offset -= this.m_pageScroll;
						}
						this.UpdateY();
						break;
					}
				case TdscdmaPagingEventArgs.PagingType.ScrollDown:
					{
						if (this.m_totalLineNum < this.m_pageScroll)
						{
							m_offset = 0;
						}
						else if (this.m_totalLineNum <= m_offset + 1 + m_pageScroll)
						{
							m_offset = this.m_totalLineNum - m_pageScroll + 1;
						}
						else
						{
							// go one step down
							m_offset += 1;
						}
						this.UpdateY();
						break;
					}
				case TdscdmaPagingEventArgs.PagingType.ScrollUp:
					{
						if (this.m_totalLineNum <= this.m_pageScroll)
						{
							// total line number is low, we don't need to do any offset
							m_offset = 0;
						}
						else if (this.m_offset <= 1)
						{
							m_offset = 0;
						}
						else
						{
							m_offset -= 1;
						}
						this.UpdateY();
						break;
					}
			}
		}

		private void SetTextDisplayValue(TextDisplay t, double d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    t.Value = d;
                }));
        }
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    t.FormatedString = d;
                }));
        }

		private void UpdateY()
		{
			if (m_demodBitsResult != null)
			{
				for (int i = 0; i < m_demodBitsResult.Length; i++)
				{
					m_demodBitsResult[i].StartY = TdCdpResultDisplay3.DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT;
				}
			}
		}

		private void UpdataTotalLineNum()
		{
			// get the total number of valid demodbits
			this.m_totalLineNum = 0;
			
			if (m_demodBitsResult != null)
			{
				m_totalLineNum += m_demodBitsResult.Length;
			}

			if (this.m_totalLineNum < this.m_pageScroll )
			{
				m_offset = 0;
				return;
			}

			if (m_offset > (m_totalLineNum - m_pageScroll + 1))
			{
				m_offset = (m_totalLineNum - m_pageScroll + 1);
			}
		}

		// public functions to set values to the main TD-CDP result display
		public void SetChannelNo(int spreadCodeLen, int codeNo)
		{
			string channelStr = "S" + spreadCodeLen + "(" + codeNo + ")";
			SetTextDisplayString(m_codeNo, channelStr);
		}

		public void SetDemodBits(bool[] bits, bool isBit)
		{
			// divide the bits into DemodBitsLines
			int numOfBits = bits.Length;
			int lineNum = 0;
			int bitsPerLine;
			if (isBit)
			{
				bitsPerLine = TdCdpResultDisplay3.DemodBitsLine.BITS_PER_LINE;
			}
			else
			{
				bitsPerLine = TdCdpResultDisplay3.DemodBitsLine.HEX_BITS_PER_LINE;
			}
			lineNum = numOfBits / bitsPerLine;
			if (numOfBits % bitsPerLine > 0) lineNum++;

			if (m_demodBitsResult == null || m_demodBitsResult.Length != lineNum)
			{
				m_demodBitsResult = new TdCdpResultDisplay3.DemodBitsLine[lineNum];
			}

			for (int i = 0; i < lineNum; i++)
			{
				if (m_demodBitsResult[i] == null)
				{
					m_demodBitsResult[i] = new DemodBitsLine(i, TdCdpResultDisplay3.DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT);
				}
				else
				{
					m_demodBitsResult[i].Index = i;
					m_demodBitsResult[i].StartY = TdCdpResultDisplay3.DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT;
				}
				int startPos = i * bitsPerLine;
				int length;
				if ((i + 1) * bitsPerLine <= numOfBits)
				{
					length = bitsPerLine;
				}
				else
				{
					length = numOfBits - startPos;
				}
				m_demodBitsResult[i].SetBits(bits, startPos, length, isBit);
			}
			this.UpdataTotalLineNum();
			this.UpdateY();
		}

		public bool Status { set { if (value) this.SetTextDisplayString(m_status, "Active"); else this.SetTextDisplayString(m_status, "Inactive"); } }
		//mode: QPSK:0,8PSK:1,16QAM:2,64QAM:3
		public int Mode { set { if (value == 0) this.SetTextDisplayString(m_mode, "QPSK"); else if (value == 1) this.SetTextDisplayString(m_mode, "8PSK"); else if (value == 2) this.SetTextDisplayString(m_mode, "16QAM"); else if (value == 3) this.SetTextDisplayString(m_mode, " 64QAM"); else this.SetTextDisplayString(m_mode, "---"); } }
		public string TimeSlot { set { this.SetTextDisplayString(m_timeSlot, value); } }


		/// <summary>
		/// Used to display the formatted demod bits inside a text format
		/// </summary>
		#region private class
		private class DemodBitsLine
		{
			public static readonly int LINE_HEIGHT = 24;
			public static readonly int BITS_PER_LINE = 48;
			public static readonly int BASIC_START_Y = 80;

			private readonly Agilent.SA.Graph.TextDisplay m_lineNo;
			private readonly Agilent.SA.Graph.TextDisplay m_bits;

			private static readonly int LINE_NUM_X = 56;
			private static readonly int BITS_X = 80;

			private int m_line_no;
			private int m_starty;

			private static readonly int SPACE_POS = 8;

			private static readonly int HEX_BITS = 4;
			private static readonly int HEX_SPACE_POS = DemodBitsLine.SPACE_POS * HEX_BITS;
			public static readonly int HEX_BITS_PER_LINE = DemodBitsLine.BITS_PER_LINE * HEX_BITS;

			private static string[] HEX_CHAR_MAP = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };

			public DemodBitsLine(int index, int starty)
			{
				m_line_no = index;
				m_starty = starty;
				m_bits = new TextDisplay("", "", BITS_X, m_starty + LINE_HEIGHT * m_line_no);
				m_bits.TextAlign = StringAlignment.Near;
				m_bits.UseExternalFormat = true;
				m_bits.FormatedString = "";

				m_lineNo = new TextDisplay("", "", LINE_NUM_X, m_starty + LINE_HEIGHT * m_line_no);
				m_lineNo.TextAlign = StringAlignment.Far;
				m_lineNo.FormatType = "F0";
				m_lineNo.Value = BITS_PER_LINE * m_line_no;
			}

			public void Draw(Graphics g, Font font, Brush line_brush, Brush bits_brush, bool m_AnnotOn)
			{
				if (m_lineNo.Y >= DemodBitsLine.BASIC_START_Y) m_lineNo.DrawString(g, font, line_brush, m_AnnotOn);
				if (m_bits.Y >= DemodBitsLine.BASIC_START_Y) m_bits.DrawString(g, font, bits_brush, m_AnnotOn);
			}


			public void SetBits(bool[] bits, int start_pos, int length, bool isBit)
			{
				string str = "";
				if (isBit)
					for (int i = 0; i < length; i++)
					{
						//every 8 bits 
						if (i % SPACE_POS == 0 && i != 0)
							str += " ";

						if (bits[start_pos + i])
							str += "1";
						else
							str += "0";
					}
				else
				{
					int hexvalue = 0;
					int i=0;
					for (; i < length; i++)
					{
						//every hex value
						if (i % HEX_BITS == 0 && i != 0)
						{
							str += HEX_CHAR_MAP[hexvalue];
							
							hexvalue = 0;
						}

						//every 32 bits
						if (i % HEX_SPACE_POS == 0 && i != 0)
							str += " ";

						if (bits[start_pos + i])
							hexvalue = (hexvalue << 1) | 1;
						else
							hexvalue <<= 1;
					}

					// append the last hex value
					if (i!=0)
					{
						int remains=i%HEX_BITS;
						if (remains != 0)
							remains = HEX_BITS - remains;
						hexvalue <<= remains;
						
						str += HEX_CHAR_MAP[hexvalue];
					
					}
				}
				m_bits.FormatedString = str;
			}

			public int Index { set { m_line_no = value; m_lineNo.Y = m_starty + LINE_HEIGHT * m_line_no; m_lineNo.Value = BITS_PER_LINE * m_line_no; m_bits.Y = m_starty + LINE_HEIGHT * m_line_no; } }
			public int StartY { set { m_starty = value; m_lineNo.Y = m_starty + LINE_HEIGHT * m_line_no; m_bits.Y = m_starty + LINE_HEIGHT * m_line_no; } }
		}
		#endregion

	}
}
