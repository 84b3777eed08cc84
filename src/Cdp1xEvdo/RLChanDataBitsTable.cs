/*
 * Renders per-slot demodulated bits as a scrollable text table on a custom-painted WinForms
 * control. A caller sets the per-slot descriptors (ChanType, Modutype, FirstSlot, BurstType,
 * IQBranch) and then calls SetDemodBits with one flat bit array that holds all slots back to back.
 * SetDemodBits places a title row and a separator for each slot and hands each slot to SetQ2Bits,
 * which cuts the slot's bits into rows of at most 70 bits held as DemodBitsLine objects. Every
 * table Y position subtracts the shared scroll offset m_offset, and OnPaint draws only table items
 * whose Y has not moved above the 24-pixel top band. PagingUpdate and OnResize adjust m_offset and
 * page_scroll, and UpdataTotalLineNum derives the total row count after each SetDemodBits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	/// <summary>
	/// This is display is used for Display ChannelBits results.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class RLChanDataBitsTable : MetricsDisplayBase
	{
		/// <summary>
		/// Regular 12-point Arial, used for bit rows, row labels and the separator underscores;
		/// m_BigFont is the bold variant used for the slot title texts.
		/// </summary>
		private Font m_SmallFont;
		private Font m_BigFont;
		private SolidBrush m_LineNoBrush;
	    /// <summary>
	    /// Per-slot title pieces, one TextDisplay per slot: burst text at X 160, slot number at X
	    /// 0, modulation at X 350 and channel type at X 450. SetDemodBits sizes them to slotnum,
	    /// and all four share their slot's title Y.
	    /// </summary>
	    private TextDisplay[] m_BurstType;
		private TextDisplay[] m_TimeSlot;
		private TextDisplay[] m_ModuType;
		private TextDisplay[] m_ChanType;
        /// <summary>
        /// Rows per slot as m_demodBitsResult[slot][row], where row = block * rowsPerBlock +
        /// rowInBlock as laid out by SetQ2Bits; entries can stay null and are then skipped when
        /// drawing.
        /// </summary>
        private DemodBitsLine[][] m_demodBitsResult;
        /// <summary>
        /// One separator per slot, drawn as underscores at the same Y as the slot's title so that
        /// it underlines it.
        /// </summary>
        private TextDisplay[] m_SlotLine;
        /// <summary>
        /// Pixels moved per unit of m_offset; equal to the row height, so one offset step scrolls
        /// exactly one row.
        /// </summary>
        private static readonly int SCROLL_HEIGHT = 24;
        /// <summary>
        /// Number of rows scrolled off the top; every Y computed in SetDemodBits and SetQ2Bits
        /// subtracts m_offset * SCROLL_HEIGHT. PagingUpdate and UpdataTotalLineNum keep it between
        /// 0 and m_total_line_num - page_scroll + 1.
        /// </summary>
        private int m_offset;
        /// <summary>
        /// Total table rows including two extra per slot, as counted by UpdataTotalLineNum.
        /// </summary>
        private int m_total_line_num;
        /// <summary>
        /// Rows that fit below the 24-pixel top band: (Height - 24) / 24, e.g. 9 for the default
        /// height of 256.
        /// </summary>
        private int page_scroll;
	    /// <summary>
	    /// Height of one slot title row; OnPaint skips title pieces whose Y is less than this
	    /// value, which clips titles scrolled past the top.
	    /// </summary>
	    private int SLOT_TITLE_HEIGHT = 24;

	    /// <summary>
	    /// Slot number of the first slot; OnPaint adds 0.5 for each following slot and wraps at 16.
	    /// </summary>
	    private float m_FirstSlotVal;
        private string m_BurstTypeVal;
        /// <summary>
        /// Passed unchanged to every DrawString call in OnPaint and DemodBitsLine.Draw.
        /// </summary>
        private bool m_AnnotOn = true;
	    /// <summary>
	    /// Selects the fallback channel label in GetDataChanType: 1 gives I), 2 gives Q), and any
	    /// other value gives I/Q).
	    /// </summary>
	    private int m_IQBranch = 0;
        
        /// <summary>
        /// Per-slot modulation codes, indexed by slot number and read by OnPaint to build the
        /// modulation text.
        /// </summary>
        private int[] m_ModutypeVal;
        /// <summary>
        /// Per-slot channel type codes that decide the row layout in SetDemodBits: 1 to 4 select
        /// fixed blocks of interleaved rows, and any other value lays the slot out as plain rows of
        /// 70 bits.
        /// </summary>
        private int[] m_ChanTypeVal;
        private IDataDictionary _data;

        /// <summary>
        /// One displayed row: a right-aligned label at X 56 and left-aligned bit text at X 80, both
        /// at Y = start Y + 24 * line number. The table sets the start Y per block and the line
        /// number per row, and either setter moves both texts together.
        /// </summary>
        private class DemodBitsLine
		{
		    public static readonly int LINE_HEIGHT = 24;
            /// <summary>
            /// Bits shown per row; SetQ2Bits cuts every slot into rows of at most this many bits.
            /// </summary>
            public static readonly int BITS_PER_LINE = 70;
			/// <summary>
			/// Top edge of the table area; rows whose Y falls above it are not drawn.
			/// </summary>
			public static readonly int BASIC_START_Y = 24;
			private static readonly int LINE_NUM_X = 56;
			private static readonly int BITS_X = 80;
            private static readonly int SPACE_POS = 10;
            private static readonly int HEX_BITS = 4;
            /// <summary>
            /// In hex mode a space is inserted every 40 input bits, which is after every 10 hex
            /// digits.
            /// </summary>
            private static readonly int HEX_SPACE_POS = RLChanDataBitsTable.DemodBitsLine.SPACE_POS * HEX_BITS;
            /// <summary>
            /// Maps a 4-bit value from 0 to 15 to its hex digit.
            /// </summary>
            private static string [] HEX_CHAR_MAP = {"0","1","2","3","4","5","6","7","8","9","A","B","C","D","E","F"};
			TextDisplay m_LineNo;
			TextDisplay m_Bits;
			int m_line_no;
			int m_starty;
		    bool m_IsIPh;
			bool m_IsData;
			/// <summary>
			/// Creates both texts at Y = starty + 24 * index. The label text stays empty here and
			/// is only filled in by the Index setter, so callers assign Index after construction.
			/// </summary>
			public DemodBitsLine(int index, int starty, bool isData, bool isIPh)
			{
				m_line_no = index;
				m_starty = starty;
			    m_IsIPh = isIPh;

				m_IsData = isData;
                m_Bits = new TextDisplay("", "", BITS_X, m_starty + LINE_HEIGHT * m_line_no, 0, 0);
			    m_Bits.TextAlign = StringAlignment.Near;
			    m_Bits.UseExternalFormat = true;
			    m_Bits.FormatedString = "";

                m_LineNo = new TextDisplay("", "", LINE_NUM_X, m_starty + LINE_HEIGHT * m_line_no, 0, 0);
			    m_LineNo.TextAlign = StringAlignment.Far;
			    m_LineNo.FormatType = "F0";
			}

			/// <summary>
			/// Skips either text while its Y is above BASIC_START_Y, which hides rows scrolled
			/// under the top band. The m_AnnotOn parameter shadows the outer field and is passed on
			/// unchanged.
			/// </summary>
			public void Draw(Graphics g, Font font, Brush line_brush, Brush bits_brush, bool m_AnnotOn)
			{
                if (m_LineNo.Y >= RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y)
					m_LineNo.DrawString(g,font, line_brush, m_AnnotOn);
                if (m_Bits.Y >= RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y)
					m_Bits.DrawString(g,font, bits_brush, m_AnnotOn);
			}

			/// <summary>
			/// Formats bits[start_pos] to bits[start_pos + length - 1] into the row text. In binary
			/// mode each bit becomes 1 or 0, with a space after every 10 bits, so 12 bits give
			/// 1010110010 11. In hex mode bits are packed most significant first into 4-bit digits,
			/// with a space after every 10 digits. When isActive is false, each bit (binary) or
			/// each digit (hex) is shown as X, so the text keeps the same width.
			/// </summary>
			public void SetBits(bool[] bits, int start_pos, int length,bool isBit,bool isActive)
			{
				string demod_string = "";
                if (isBit)
				{
				    for (int i = 0; i < length; i++)
                    {
                        if (i % RLChanDataBitsTable.DemodBitsLine.SPACE_POS == 0 && i != 0)
                        {
                            demod_string += " ";
                        }
						if (bits[start_pos+i])
						{
						    if(isActive)
								demod_string += "1";
						    else
						        demod_string += "X";
						}
						else
						{
						    if(isActive)
						        demod_string += "0";
							else
							    demod_string += "X";
						}
				    }
				}
                else
				{
					// Accumulates the current nibble, shifting left once per bit.
					int number_count = 0;
					int i=0;
					for (; i < length; i++)
					{
						// A digit is emitted at each 4-bit boundary before the current bit is
						// added, so the last nibble is still pending when the loop ends. Because
						// the digit is appended before the space check, a space at a 40-bit
						// boundary lands after the tenth digit.
						if (i % RLChanDataBitsTable.DemodBitsLine.HEX_BITS == 0 && i != 0)
						{
						    if (isActive)
						        demod_string += HEX_CHAR_MAP[number_count];
						    else
						        demod_string += "X";
						    number_count = 0;
						}
                        if (i % RLChanDataBitsTable.DemodBitsLine.HEX_SPACE_POS == 0 && i != 0)
						{
							demod_string += " ";
						}
						if (bits[start_pos+i])
						    number_count = (number_count << 1) + 1;
                        else
							number_count = (number_count << 1);
                    }

					// Flushes the pending final nibble and pads a partial one with zeros on the
					// right. For the six bits 101101, B is emitted in the loop, and the trailing
					// 01 is shifted left by 4 - 6 % 4 = 2 to 0100, giving B4. A zero length skips
					// this and leaves an empty string.
					if (i !=0)
					{
						int temp = i % RLChanDataBitsTable.DemodBitsLine.HEX_BITS;
                        if (temp != 0)
                            temp = RLChanDataBitsTable.DemodBitsLine.HEX_BITS - temp;
						number_count = number_count << temp;
                        if (isActive)
                            demod_string += HEX_CHAR_MAP[number_count];
                        else
                            demod_string += "X";
					}
				}
				m_Bits.FormatedString = demod_string;
			}
			
			
			public int Index
			{
				set 
				{
					m_line_no = value;
                    m_LineNo.Y = m_starty + LINE_HEIGHT*m_line_no ;

				    if (m_IsData)
				    {
				        m_LineNo.UseExternalFormat = true;
				        m_LineNo.FormatedString = "x(" + m_line_no.ToString() + ")";
				    }
				    else
				    {
                        m_LineNo.UseExternalFormat = true;
                        if (m_IsIPh)
                            m_LineNo.FormatedString = "I";
                        else
                            m_LineNo.FormatedString = "Q";
				    }

                    m_Bits.Y = m_starty + LINE_HEIGHT * m_line_no;
				}
			}
			/// <summary>
			/// Moves the row's block origin; both texts are placed again at the new start plus 24
			/// per line number, and the label text is kept.
			/// </summary>
			public int StartY
			{
				set
				{
					m_starty = value;
                    m_LineNo.Y = m_starty + LINE_HEIGHT * m_line_no;
                    m_Bits.Y = m_starty + LINE_HEIGHT * m_line_no;
                }
			}
			public bool IsData
			{
				set
				{
					m_IsData = value;
				}
			}

		    public bool IsIPh
		    {
                set
                {
                    m_IsIPh = value;
                }
		    }
		}

		/// <summary>
		/// Turns on user painting with double buffering, so OnPaint draws each frame off-screen.
		/// page_scroll is computed after InitializeComponent has set the 840x256 size, giving (256
		/// - 24) / 24 = 9 rows.
		/// </summary>
		public RLChanDataBitsTable(IDataDictionary data)
		{
		    _data = data;
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            m_SmallFont = new Font("Arial",12, FontStyle.Regular);

			m_BigFont = new Font("Arial",12, FontStyle.Bold);        
		    m_LineNoBrush = new SolidBrush(Color.Goldenrod);
          
		    m_offset = 0;
            m_total_line_num = 0;
            page_scroll = (this.Height - RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
		}

		/// <summary>
		/// Sets the black background, the dirty marker font and the default 840x256 size between
		/// SuspendLayout and ResumeLayout.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MultiDataBitsTable
			// 
			this.BackColor = Color.Black;
			this.CausesValidation = false;
			this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.Name = "MultiDataBitsTable";
			this.Size = new System.Drawing.Size(840, 256);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Draws, in order, slot numbers, burst texts, modulation texts, channel texts, separators,
		/// bit rows and finally the dirty marker, so later items paint over earlier ones. Each
		/// title piece is drawn only when its Y is at least SLOT_TITLE_HEIGHT. Nothing is drawn
		/// before the control has been created.
		/// </summary>
		protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint(e);
			if(!this.Created)			
				return;

		    if (m_TimeSlot != null)
		    {
		        for (int i = 0; i < m_TimeSlot.Length; i++)
		        {
		            if (m_TimeSlot[i].Y >= SLOT_TITLE_HEIGHT)
		            {
                        // Slots advance by half a unit and wrap at 16: with FirstSlot set to 15.5,
                        // the second slot (i = 1) shows 0.0.
                        double temp = (i * 0.5 + m_FirstSlotVal) % 16.0;
                        m_TimeSlot[i].FormatedString = "Demod Bits  Slot:   " + temp.ToString("F1");

                        m_TimeSlot[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, m_AnnotOn);
		            }
                }
		    }

		    if (m_BurstType != null)
		    {
		        for (int i = 0; i < m_BurstType.Length; i++)
		        {
		            if (m_BurstType[i].Y >= SLOT_TITLE_HEIGHT)
		            {
		                // Every slot shows the same burst text; its opening parenthesis is closed
		                // by the channel label from GetDataChanType, which is placed further
		                // right.
		                m_BurstType[i].FormatedString = "   (" + m_BurstTypeVal;
		                m_BurstType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, m_AnnotOn);
		            }
		        }
		    }

            if (m_ModuType != null)
			{
                for (int i = 0; i < m_ModuType.Length; i++)
                {
                    if (m_ModuType[i].Y >= SLOT_TITLE_HEIGHT)
                    {
                        // The text is rebuilt from the slot's code on every paint, so
                        // m_ModutypeVal must hold at least as many entries as there are slot
                        // titles.
                        GetModeType(m_ModutypeVal[i], m_ModuType[i]);
                        m_ModuType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, m_AnnotOn);
                    }
                }
			}

            if (m_ChanType != null)
            {
                for (int i = 0; i < m_ChanType.Length; i++)
                {
                    if (m_ChanType[i].Y >= SLOT_TITLE_HEIGHT)
                    {
                        GetDataChanType(m_ChanTypeVal[i], m_ChanType[i]);
                        m_ChanType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, m_AnnotOn);
                    }
                }
            }

            if (m_SlotLine != null)
            {
                for (int i = 0; i < m_SlotLine.Length; i++)
                {
                    if (m_SlotLine[i].Y >= SLOT_TITLE_HEIGHT)
                    {
                        m_SlotLine[i].FormatedString =
                            "___________________________________________________________________________________________________";
                        m_SlotLine[i].DrawString(e.Graphics, m_SmallFont, WhiteBrush, m_AnnotOn);
                    }
                }
            }

            // Rows are held per slot and can include null entries for rows that SetQ2Bits did not
            // create; those are skipped.
            if (m_demodBitsResult != null)
			{
                for (int j = 0; j < m_demodBitsResult.Length; j++)
			    {
                    for (int i = 0; i < m_demodBitsResult[j].Length; i++)
                    {
                        if (m_demodBitsResult[j][i] != null)
                        {
                            m_demodBitsResult[j][i].Draw(e.Graphics, m_SmallFont, m_LineNoBrush, WhiteBrush, m_AnnotOn);
                        }
                    }
			    }               
			}
			// The dirty marker is placed at 85% of the width and 10 pixels down, over the table;
			// its font is created on first use if none has been set.
			if (m_dirtyMarker.Visible)
			{
				if (m_dirtyMarkerFont == null)
				{
					m_dirtyMarkerFont = new Font("Arial",30.0f);
				}
				m_dirtyMarker.X = (int) (this.Width * 0.85);
				m_dirtyMarker.Y = 10;
				m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
			}
		}

        /// <summary>
        /// A size change resets scrolling to the top and recomputes how many rows fit, e.g. a
        /// height of 120 gives (120 - 24) / 24 = 4.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_offset = 0;
            page_scroll = (this.Height - RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
            if (this.Created)
                UpdateY();
        }

        /// <summary>
        /// Moves m_offset by a page (page_scroll rows) or by a single row and keeps it between 0
        /// and m_total_line_num - page_scroll + 1. Row and title positions subtract m_offset *
        /// SCROLL_HEIGHT wherever SetDemodBits and SetQ2Bits compute them.
        /// </summary>
        public void PagingUpdate(PagingType pagingType)
        {
            switch (pagingType)
            {
                case PagingType.PageTop:
                    m_offset = 0;
                    UpdateY();
                    break;
                // The bottom offset is total - page + 1; with 30 rows and 9 rows per page it is
                // 22.
                case PagingType.PageBottom:
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else
                        m_offset = m_total_line_num - page_scroll + 1;
                    UpdateY();
                    break;
                // Steps a full page, but jumps to the bottom when less than two pages remain from
                // the current offset. With 30 rows and 9 rows per page, the offset goes 0, 9, 18,
                // then 22 because 30 <= 18 + 18.
                case PagingType.PageDown:
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_total_line_num <= m_offset + page_scroll * 2)
                    {
                        m_offset = m_total_line_num - page_scroll + 1;
                    }
                    else
                    {
                        m_offset += page_scroll;
                    }
                    UpdateY();
                    break;
                // Steps back a page and snaps to 0 when the offset is within one page of the top;
                // a table that fits on one page stays at 0.
                case PagingType.PageUp:
                    if (m_total_line_num <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_offset <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset -= page_scroll;
                    }
                    UpdateY();
                    break;
                // Advances one row until the next step would reach the last page, then clamps to
                // the bottom. With 30 rows and 9 rows per page, offset 20 goes to 22 because 30 <=
                // 20 + 1 + 9.
                case PagingType.RowDown:
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_total_line_num <= m_offset + 1 + page_scroll)
                    {
                        m_offset = m_total_line_num - page_scroll + 1;
                    }
                    else
                    {
                        m_offset++;
                    }
                    UpdateY();
                    break;
                // Moves up one row; an offset of 1 or less becomes 0.
                case PagingType.RowUp:
                    if (m_total_line_num <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else if (m_offset <= 1)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        m_offset--;
                    }
                    UpdateY();
                    break;
            }
        }

        /// <summary>
        /// Assigns the text through ControlsHelper.SafeBeginInvoke on this control instead of
        /// directly; GetModeType and GetDataChanType set the title texts this way.
        /// </summary>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
                                                {
                                                    t.FormatedString = d;
                                                }));
        }

        private void UpdateY()
        {
            int cur_line = 0;
            int temp = 0;
            if (m_demodBitsResult != null)
            {
                for (int j = 0; j < m_demodBitsResult.Length; j++)
                {
                    cur_line = m_demodBitsResult[j].Length;
                    if (j != 0)
                    {
                        temp += cur_line;                        
                    }
                }
            }
        }

        /// <summary>
        /// Counts every slot's rows plus two into m_total_line_num, then pulls m_offset back inside
        /// the new range. With two slots of 4 rows the total is 12, and at 9 rows per page any
        /// offset above 4 becomes 4; a total under one page resets the offset to 0.
        /// </summary>
        private void UpdataTotalLineNum()
        {
            m_total_line_num = 0;
            if (m_demodBitsResult != null)
            {
                for(int i = 0; i < m_demodBitsResult.Length; i++)
                {
                    m_total_line_num += m_demodBitsResult[i].Length + 2; 
            // top and bottom line, here we add each slot title line and the top and bottom line in each table.
                }
            }
            if (m_total_line_num < page_scroll)
            {
                m_offset = 0;
            }
            else if (m_offset > (m_total_line_num - page_scroll + 1))
            {
                m_offset = m_total_line_num - page_scroll + 1;
            }
        }

        /// <summary>
        /// Maps modulation codes 0 to 4 to BPSK, QPSK, 8PSK, 16QAM and 64QAM; any other code gives
        /// the Unknown text.
        /// </summary>
        private void GetModeType(int value, TextDisplay modutype)
        {
            if (value == 1) 
            {
                SetTextDisplayString(modutype, "QPSK");                
            }
            else if (value == 0) 
            {
                SetTextDisplayString(modutype, "BPSK");
            }
            else if (value == 2)
            {
                SetTextDisplayString(modutype, "8PSK");
            }
            else if(value == 3)
            {
                SetTextDisplayString(modutype, "16QAM");
            }
            else if(value == 4)
            {
                SetTextDisplayString(modutype, "64QAM");
            }
            else
            {
                SetTextDisplayString(modutype, " Unknown Modu Type");
            }
        }

        /// <summary>
        /// Codes 1 to 6 give fixed labels, and any other code falls back to m_IQBranch. Every label
        /// ends in a closing parenthesis that pairs with the one the burst text opens.
        /// </summary>
        private void GetDataChanType(int value, TextDisplay chantype)
        {
            if (value == 1) 
            {
                SetTextDisplayString(chantype, "Q4)");
            }
            else if (value == 2) 
            {
                SetTextDisplayString(chantype, "Q2)");
            }
            else if (value == 3)
            {
                SetTextDisplayString(chantype, "E4)");
            }
            else if(value == 4)
            {
                SetTextDisplayString(chantype, "E2)");
            }
            else if(value == 5)
            {
                SetTextDisplayString(chantype, "B2)");
            }
            else if(value == 6)
            {
                SetTextDisplayString(chantype, "B4)");
            }
            else
            {
                if(m_IQBranch == 1)
                {
                    SetTextDisplayString(chantype, "I)");
                }
                else if(m_IQBranch == 2)
                {
                    SetTextDisplayString(chantype, "Q)");
                }
                else
                {
                    SetTextDisplayString(chantype, "I/Q)");
                }
            }
        }

		/// <summary>
		/// Set the bits and demod each bits in 1x mode
		/// </summary>
		public void SetDemodBits(bool[] bits, int[] slotbitlength, int slotnum, bool isBit, bool[] isActive, int IQPhase)
		{
            // Per-slot work arrays: layout rows including the gap rows between blocks, bits
            // covered by one block, rows per block, and whether the slot uses fixed interleaved
            // blocks. Slots are packed back to back in bits in slot order, so slot i starts at the
            // sum of the earlier slotbitlength values.
            int[] slotlinenum = new int[slotnum];
            int[] each_slot_line_demod_bits = new int[slotnum];
            int[] line_data_bits = new int[slotnum];
            bool[] block_flag = new bool[slotnum];

		    // Start of the current slot in bits, passed to SetQ2Bits as its bit offset.
		    int j=0;

            // The outer row array is rebuilt only when the slot count changes, so existing
            // DemodBitsLine objects can be reused, moved and refilled.
            if (m_demodBitsResult == null || (m_demodBitsResult.Length != slotnum))
            {
                m_demodBitsResult = new DemodBitsLine[slotnum][];
            }

            for (int a = 0; a < slotnum; a++)
            {

                // m_ChanTypeVal is read here before it is checked or allocated further down, so
                // ChanType must already hold at least slotnum codes when this runs.
                switch (m_ChanTypeVal[a])
                {
                    // Codes 1 to 4 use fixed blocks of 70 symbols with 2, 4, 3 or 6 bits each.
                    // Each block is split into one row per bit position, giving 140, 280, 210 or
                    // 420 bits per block.
                    case 1:
                        // modu Q4, 2bits for one symbol_num
                        each_slot_line_demod_bits[a] = RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE * 2;
                        line_data_bits[a] = 2;
                        block_flag[a] = true;
                        break;
                    case 2:
                        each_slot_line_demod_bits[a] = RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE * 4;
                        line_data_bits[a] = 4;
                        block_flag[a] = true;
                        break;
                    case 3:
                        // modu E4 3bits for one symbol_num
                        each_slot_line_demod_bits[a] = RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE * 3;
                        line_data_bits[a] = 3;
                        block_flag[a] = true;
                        break;
                    case 4:
                        each_slot_line_demod_bits[a] = RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE * 6;
                        line_data_bits[a] = 6;
                        block_flag[a] = true;
                        break;

                    default:
                        if (IQPhase == (int)IQPhaseType.IQPHASE_TYPE_IQ)
                        {
                            line_data_bits[a] = ((slotbitlength[a] / 2 + RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE - 1) / RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE) * 2;
// 1 line either for I or Q
                        }
                        else
                        {
                            line_data_bits[a] = ((slotbitlength[a] + RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE - 1) / RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE);
// 1 line either for I or Q
                        }

                        each_slot_line_demod_bits[a] = slotbitlength[a];
                        block_flag[a] = false;
                        break;
                }
                // A zero-length slot would make the block length 0; forcing it to 1 keeps the
                // division below defined, and the slot then gets no rows.
                if(each_slot_line_demod_bits[a]==0)
                {
                    each_slot_line_demod_bits[a] = 1;
                }
                // Number of blocks, rounded up: a 300-bit slot with code 1 gives 300 / 140 = 2
                // with remainder 20, so 3 blocks.
                int each_slot_line_num = slotbitlength[a] / each_slot_line_demod_bits[a];
                if (slotbitlength[a] % each_slot_line_demod_bits[a] > 0)
                    each_slot_line_num ++;

                // Interleaved slots reserve one extra layout row per block. Code 1 with 3 blocks
                // spans 3 * (2 + 1) = 9 layout rows, while the row array itself holds 3 * 2 = 6
                // DemodBitsLine entries.
                if (block_flag[a] == false)
                    slotlinenum[a] = each_slot_line_num * line_data_bits[a];
                else
                    slotlinenum[a] = each_slot_line_num * (line_data_bits[a] + 1);// one more for title line
// first make total line demod cell                
                if (m_demodBitsResult[a] == null || m_demodBitsResult[a].Length != slotlinenum[a])
                {
                    m_demodBitsResult[a] = new DemodBitsLine[each_slot_line_num * line_data_bits[a]];
                }
            }

		    // Slot number, burst, modulation, channel and separator texts are kept one per slot
		    // and reallocated only when the slot count changes.
		    if (m_TimeSlot == null || (m_TimeSlot.Length != slotnum))
		    {
		        m_TimeSlot = new TextDisplay[slotnum];
		    }

            if (m_BurstType == null || (m_BurstType.Length != slotnum))
            {
                m_BurstType = new TextDisplay[slotnum];
            }

            if (m_ModuType == null || (m_ModuType.Length != slotnum))
            {
                m_ModuType = new TextDisplay[slotnum];
            }

            if (m_ChanType == null || (m_ChanType.Length != slotnum))
            {
                m_ChanType = new TextDisplay[slotnum];
            }

            if (m_SlotLine == null || (m_SlotLine.Length != slotnum))
            {
                m_SlotLine = new TextDisplay[slotnum];
            }

            // The code arrays are replaced only when they are shorter than slotnum; a new array
            // holds zeros, which OnPaint shows as BPSK and as the IQBranch fallback label.
            if (m_ModutypeVal == null || (m_ModutypeVal.Length < slotnum))
            {
                m_ModutypeVal = new int[slotnum];
            }

            if (m_ChanTypeVal == null || (m_ChanTypeVal.Length < slotnum))
            {
                m_ChanTypeVal = new int[slotnum];
            }

            int lines = 0; // to record current total lines.
            int bit_count = 0;
            // Each slot's title Y is 24 + 24 * (layout rows of earlier slots) + 24 * (earlier
            // title rows) - 24 * m_offset. With no scrolling and a first slot of 9 layout rows,
            // the second title sits at 24 + 216 + 24 = 264.
            for (int i = 0; i < slotnum; i++)
            {
                if (i != 0)
                {
                    lines += slotlinenum[i - 1];
                }

                if (i != 0)
                {
                    bit_count += slotbitlength[i - 1];
                }

                // Existing texts are moved instead of recreated, so their format settings are
                // kept.
                if (m_TimeSlot[i] == null)
                {
                    m_TimeSlot[i] = new TextDisplay("", "", 0, RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i, 0, 0);
                    m_TimeSlot[i].UseExternalFormat = true;
                }
                else
                {
                    m_TimeSlot[i].X = 0;
                    m_TimeSlot[i].Y = RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }

                if (m_BurstType[i] == null)
                {
                    m_BurstType[i] = new TextDisplay("", "", 160, RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i, 0, 0);
                    m_BurstType[i].UseExternalFormat = true;
                }
                else
                {
                    m_BurstType[i].X = 160;
                    m_BurstType[i].Y = RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }

                SLOT_TITLE_HEIGHT = 24;

                if (m_SlotLine[i] == null)
                {
                    m_SlotLine[i] = new TextDisplay("", "", 0, RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i, 0, 0);
                    m_SlotLine[i].UseExternalFormat = true;
                }
                else
                {
                    m_SlotLine[i].X = 0;
                    m_SlotLine[i].Y = RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }

                if (m_ModuType[i] == null)
                {
                    m_ModuType[i] = new TextDisplay("", "", 350, RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i, 0, 0);
                    m_ModuType[i].UseExternalFormat = true;
                }
                else
                {
                    m_ModuType[i].X = 350;
                    m_ModuType[i].Y = RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }

                if (m_ChanType[i] == null)
                {
                    m_ChanType[i] = new TextDisplay("", "", 450, RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i, 0, 0);
                    m_ChanType[i].UseExternalFormat = true;
                }
                else
                {
                    m_ChanType[i].X = 450;
                    m_ChanType[i].Y = RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }

                // Here we update each slot one by one.
                SetQ2Bits(bits, slotbitlength[i], lines, i, each_slot_line_demod_bits[i], line_data_bits[i], block_flag[i], IQPhase, isActive[i], j);
                // Advances the bit offset past this slot.
                j = j + slotbitlength[i];
            }

            // The row total and the scroll clamp depend on the arrays just filled, so they run
            // last.
            UpdataTotalLineNum();
            UpdateY();
		}

        /// <summary>
        /// Lays out one slot. For each block it cuts the slot's bits into block_line_num rows, then
        /// creates or updates the DemodBitsLine at index block * block_line_num + row. totallineNum
        /// is the layout row count of the earlier slots, and bit_offset is where this slot starts
        /// in bits. Rows are always formatted in binary.
        /// </summary>
        private void SetQ2Bits(bool[] bits, int bitLength, int totallineNum, int slotindex, int block_lenght, int block_line_num, bool block_flag, int iq_phas, bool isActive, int bit_offset)
        {
            // One bit array per row of the current block, reused for each block.
            bool[][] number_bits = new bool[block_line_num][];
            int each_slot_line = 1;
             // Runs once per block, ceil(bitLength / block_lenght) times; a zero-length slot runs
             // no iterations.
             for(each_slot_line = 1; each_slot_line <= (bitLength + block_lenght - 1) / block_lenght; each_slot_line ++)
             {
                 // Blocks strictly inside the slot are full, and row i takes bit i of each symbol,
                 // j * block_line_num + i. For code 1, row 0 gets block bits 0, 2, ..., 138 and
                 // row 1 gets bits 1, 3, ..., 139. The final block goes through the else branch
                 // even when it is exactly full.
                 if (bitLength > block_lenght * each_slot_line)
                 {
                     for (int i = 0; i < block_line_num; i++)
                     {
                         number_bits[i] = new bool[RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE];
                         for (int j = 0; j < RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE; j++)
                         {
                             number_bits[i][j] = bits[j * block_line_num + i + block_lenght * (each_slot_line - 1) + bit_offset];
                         }
                     }
                 }
                 else
                 {
                     // Bits left for the final block; in the plain layout block_lenght equals the
                     // slot length, so this is the whole slot.
                     int left_block_length = bitLength - (each_slot_line - 1) * block_lenght;
                     if (block_flag == false)
                     {
                         // Without I/Q alternation, rows are filled with consecutive bits, 70 at a
                         // time, and the last row takes the remainder: 150 bits give rows of 70,
                         // 70 and 10.
                         if (iq_phas != 3)
                         {
                             for (int i = 0; i < block_line_num; i++)
                             {
                                 if (left_block_length > RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE)
                                 {
                                     number_bits[i] = new bool[RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE];
                                     for (int j = 0; j < RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE; j++)
                                     {
                                         number_bits[i][j] =
                                             bits[j + i*RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE + bit_offset];
                                     }
                                     left_block_length -= RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE;
                                 }
                                 else
                                 {
                                     number_bits[i] = new bool[left_block_length];
                                     for (int j = 0; j < left_block_length; j++)
                                     {
                                         number_bits[i][j] =
                                             bits[j + i*RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE + bit_offset];
                                     }
                                 }
                             }
                         }
                         else
                         {
                             // With iq_phas 3, even rows take even bits and odd rows take odd
                             // bits, and each pair of rows covers 140 bits. The remainder is
                             // halved between the last pair, so 150 bits give 70, 70, 5 and 5
                             // bits, and an odd remainder leaves its final bit out.
                             for (int i = 0; i < block_line_num; i++)
                             {
                                 if (left_block_length > RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE*2)
                                 {
                                     number_bits[i] = new bool[RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE];
                                     for (int j = 0; j < RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE; j++)
                                     {
                                         number_bits[i][j] =
                                             bits[j*2 + (i%2) + (i/2)*RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE*2 +
                                                  bit_offset];
                                     }
                                     if (i % 2 == 1)
                                         left_block_length -= RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE*2;
                                 }
                                 else
                                 {
                                     number_bits[i] = new bool[left_block_length/2];
                                     for (int j = 0; j < left_block_length/2; j++)
                                     {
                                         number_bits[i][j] = bits[j*2 + (i%2) + (i/2)*RLChanDataBitsTable.DemodBitsLine.BITS_PER_LINE*2 + bit_offset];
                                     }
                                 }
                             }
                         }
                     }
                     else
                     {
                         // A partial final block shares its bits equally across its rows with the
                         // same interleave: code 1 with 20 bits left gives 10 bits per row. Bits
                         // beyond a whole multiple of block_line_num are not shown.
                         for (int i = 0; i < block_line_num; i++)
                         {
                             number_bits[i] = new bool[left_block_length/block_line_num];
                             for (int j = 0; j < left_block_length/block_line_num; j++)
                             {
                                 number_bits[i][j] =
                                     bits[j*block_line_num + i + block_lenght*(each_slot_line - 1) + bit_offset];
                             }
                         }
                     }
                 }

                 // Row start Y is 24 - 24 * m_offset, plus 24 per earlier layout row, plus 24 per
                 // title row up to and including this slot's, plus 24 per earlier block row; Index
                 // then adds 24 * i. Interleaved blocks count block_line_num + 1 rows each, which
                 // leaves one empty row between blocks.
                 for (int i = 0; i < block_line_num; i++)
                 {
                     if (m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i] == null)
                     {
                         if (block_flag == false)
                         {
                             if (iq_phas == 3)
                             {
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i] = new DemodBitsLine
                                     (i, RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset*SCROLL_HEIGHT + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*((each_slot_line - 1)*block_line_num), false, ((i % 2) == 0));
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                             }
                             else
                             {
                                 if (iq_phas == (int) IQPhaseType.IQPHASE_TYPE_QPHASE)
                                 {
                                     m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i] = new
                                         DemodBitsLine(i,
                                                       RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset*SCROLL_HEIGHT +
                                                       RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) +
                                                       RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*((each_slot_line - 1)*block_line_num), false, false);
                                     m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                                     m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                                 }

                                 if (iq_phas == (int) IQPhaseType.IQPHASE_TYPE_IPHASE)
                                 {
                                     m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i] = new
                                         DemodBitsLine(i,
                                                       RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset*SCROLL_HEIGHT +
                                                       RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) +
                                                       RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*((each_slot_line - 1)*block_line_num), false, true);
                                     m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                                     m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                                 }
                             }
                         }
                         else
                         {
                             // Interleaved rows are data rows labelled x(i), where i is the row
                             // within the block.
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i] = new DemodBitsLine(i,
                                 RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset*SCROLL_HEIGHT + 
                                     RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) +
                                    RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * ((each_slot_line - 1) * (block_line_num + 1)), block_flag, true);
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                         }
                     }
                     else
                     {
                         // Existing rows are moved with StartY and refilled with the new bits
                         // instead of being recreated.
                         if (block_flag == false)
                         {
                             if (iq_phas == 3)
                             {
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].Index = i;
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].StartY =
                                     RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset*SCROLL_HEIGHT + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*totallineNum +
                                     SLOT_TITLE_HEIGHT * (slotindex + 1) + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT*((each_slot_line - 1)*block_line_num);
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].IsData = block_flag;
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].IsIPh = ((i%2) == 0);
                                 m_demodBitsResult[slotindex][block_line_num*(each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                             }
                             else if (iq_phas == (int) IQPhaseType.IQPHASE_TYPE_QPHASE)
                             {
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].StartY =
                                     RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) +
                                     RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * ((each_slot_line - 1) * block_line_num);
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].IsData = block_flag;
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].IsIPh = false;
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                             }
                             else if (iq_phas == (int) IQPhaseType.IQPHASE_TYPE_IPHASE)
                             {
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].StartY =
                                     RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) +
                                     RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * ((each_slot_line - 1) * block_line_num);
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].IsData = block_flag;
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].IsIPh = true;
                                 m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                             }
                         }
                         else
                         {
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].Index = i;
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].StartY =
                                 RLChanDataBitsTable.DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT + RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * totallineNum + SLOT_TITLE_HEIGHT * (slotindex + 1) +
                                 RLChanDataBitsTable.DemodBitsLine.LINE_HEIGHT * ((each_slot_line - 1) * (block_line_num + 1));
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].IsData = true;
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].IsIPh = true;
                             m_demodBitsResult[slotindex][block_line_num * (each_slot_line - 1) + i].SetBits(number_bits[i], 0, number_bits[i].Length, true, isActive);
                         }
                     }
                 }
             }
        }

        /// <summary>
        /// Slot number shown for the first slot; it is read on every paint.
        /// </summary>
        public float FirstSlot
        {
            set { m_FirstSlotVal = value; }
        }

        /// <summary>
        /// Replaces the per-slot modulation codes; the array is stored by reference, not copied.
        /// </summary>
        public int[] Modutype
        {
            set { m_ModutypeVal = value; }
        }

        /// <summary>
        /// Per-slot channel type codes; they must be set before SetDemodBits, which reads one per
        /// slot to choose the layout.
        /// </summary>
        public int[] ChanType
        {
            set { m_ChanTypeVal = value; }
        }

        /// <summary>
        /// Text shown after the opening parenthesis in every slot title.
        /// </summary>
        public string BurstType
        {
            set { m_BurstTypeVal = value; }
        }

        /// <summary>
        /// Branch code for the channel label fallback, read when the title is painted.
        /// </summary>
        public int IQBranch
        {
            set { m_IQBranch = value; }
        }
        
	}
}
