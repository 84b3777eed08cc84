/*
 * Draws the demodulated bits of several slots as a scrollable text table, with a two-row header
 * above each slot's bit rows. SetDemodBits splits one bit buffer into consecutive slots, sizes the
 * header and row arrays to the slot count, places every item at a Y that includes the scroll
 * offset, and fills each row's text. The header values (first slot, burst type, modulation,
 * channel, preamble length, MAC index) are set through properties and turned into strings during
 * OnPaint. PagingUpdate and OnResize change the line offset and page size that SetDemodBits then
 * uses for layout. Any item whose Y is above the top margin is not drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Scrollable table control that shows each slot's header and its demodulated bits in binary or
    /// hex, positioned in 24-pixel rows and scrolled by whole rows.
    /// </summary>
    [ System.ComponentModel.DesignerCategory("")]
    public class MultiDataBitsTable : MetricsDisplayBase	
    {
        private IDataDictionary _data;

        #region DemodBitsLine Class

		/// <summary>
		/// One printed row of a slot: a right-aligned running bit count followed by the row's bits.
		/// Its Y is the slot's start Y plus LINE_HEIGHT times the row index.
		/// </summary>
		private class DemodBitsLine
		{
            /// <summary>
            /// Row pitch in pixels; SetDemodBits also uses it to turn counts of earlier rows into Y
            /// offsets.
            /// </summary>
            public static readonly int LINE_HEIGHT = 24;
            /// <summary>
            /// Bits shown per row in binary mode; also the step of the row-number label in both
            /// modes.
            /// </summary>
            public static readonly int BITS_PER_LINE = 72;
            /// <summary>
            /// Top margin: rows and headers are laid out starting here, and any item whose Y is
            /// above it is not drawn, so scrolled-off rows stay hidden.
            /// </summary>
            public static readonly int BASIC_START_Y = 24;

            private static readonly int LINE_NUM_X = 56;
			private static readonly int BITS_X = 80;
			private static readonly int SPACE_POS = 8;

            private static readonly int HEX_BITS = 4;
            /// <summary>
            /// A space is inserted after every 32 bits in hex mode, which is every 8 hex digits.
            /// </summary>
            private static readonly int HEX_SPACE_POS = (SPACE_POS * HEX_BITS);
            /// <summary>
            /// Bits per row in hex mode: 72 × 4 = 288 bits, shown as 72 hex digits.
            /// </summary>
            public static readonly int HEX_BITS_PER_LINE = (BITS_PER_LINE * HEX_BITS);

            /// <summary>
            /// Maps a 4-bit value 0..15 to its hex digit; SetBits indexes it with the assembled
            /// nibble.
            /// </summary>
            private static string[] HEX_CHAR_MAP =  { "0", "1", "2", "3", "4", "5", "6", "7",
													  "8", "9", "A", "B", "C", "D", "E", "F" };
			private TextDisplay m_LineNo;
			private TextDisplay m_Bits;


            /// <summary>
            /// Row index within the slot; together with m_starty it fixes both labels' Y.
            /// </summary>
            private int m_line_no;
			/// <summary>
			/// Y of the slot's first bit row, which already includes the scroll offset and slot
			/// position applied by SetDemodBits.
			/// </summary>
			private int m_starty;


			/// <summary>
			/// Builds both labels at the same Y. The bits label takes its text through
			/// FormatedString; the line label formats a number.
			/// </summary>
			public DemodBitsLine(int index, int starty)
			{
				m_line_no = index;
				m_starty = starty;
				m_Bits = new TextDisplay("", "", BITS_X, m_starty + LINE_HEIGHT * m_line_no, 0, 0);
				m_Bits.TextAlign = StringAlignment.Near;
				m_Bits.UseExternalFormat = true;
				m_Bits.FormatedString = "";

				m_LineNo = new TextDisplay("", "", LINE_NUM_X, m_starty + LINE_HEIGHT * m_line_no, 0, 0);
				m_LineNo.FormatType = "F0";	
				// The label shows the running count of bits before this row, e.g. index 2 gives 72
				// × 2 = 144.
				m_LineNo.Value = BITS_PER_LINE * m_line_no;
				m_LineNo.TextAlign = StringAlignment.Far;		
			}

			/// <summary>
			/// Each label is drawn only if its Y is at or below the top margin, so rows scrolled
			/// above the table are skipped.
			/// </summary>
			public void Draw(Graphics g, Font font, Brush line_brush, Brush bits_brush, bool m_AnnotOn)
			{
				if(m_LineNo.Y >= BASIC_START_Y)
				    m_LineNo.DrawString(g, font, line_brush, m_AnnotOn);
				if(m_Bits.Y >= BASIC_START_Y)
                    m_Bits.DrawString(g, font, bits_brush, m_AnnotOn);
			}


			/// <summary>
			/// Formats length values read from bits, starting at start_pos, into the row text. A
			/// value equal to 1 counts as a one bit and any other value as zero. When isActive is
			/// false, each digit is printed as X but the spacing stays the same.
			/// </summary>
			public void SetBits(SpannedArray<float> bits, int start_pos, int length, bool isBit, bool isActive)
			{
                string str = "";

                // print bits
                if (isBit)
                {
                    for (int i = 0; i < length; i++)
                    {
                        // A space goes before every eighth bit after the first, e.g. 10 bits
                        // 1,0,1,1,0,0,1,0,1,1 give "10110010 11".
                        if (i % SPACE_POS == 0 && i != 0)
                            str += " ";
                        if (bits[start_pos + i] == 1)
                        {
                            if (isActive)
                                str += "1";
                            else
                                str += "X";
                        }
                        else
                        {
                            if (isActive)
                                str += "0";
                            else
                                str += "X";
                        }
                    }
                }
                // print hex number
                else
                {
                    // Bits are collected MSB first into _val. A digit is appended when the next
                    // group of four begins, so the last group is left for the tail step after the
                    // loop.
                    int _val = 0;
                    int i = 0;
                    for (; i < length; i++)
                    {
                        // Emits the finished nibble before the space check, so the space follows
                        // the eighth digit and not the seventh.
                        if (i % HEX_BITS == 0 && i != 0)
                        {
                            if (isActive)
                                str += HEX_CHAR_MAP[_val];
                            else
                                str += "X";
                            _val = 0;
                        }
                        if (i % HEX_SPACE_POS == 0 && i != 0)
                            str += " ";
                        if (bits[start_pos + i] == 1)
                            _val = (_val << 1) | 0x1;
                        else
                            _val = (_val << 1);
                    }
                    // With zero length the string stays empty. Otherwise the last nibble is
                    // emitted here, padded with zero bits on the right if it is partial.
                    if (i != 0)
                    {
                        // Example: 6 bits 1,0,1,1,1,1 give "B" inside the loop, then _val = 3 with
                        // 6 % 4 = 2 left. The shift is 4 − 2 = 2, so _val becomes 12 and "BC" is
                        // printed.
                        int remain = i % HEX_BITS;
                        if (remain != 0)
                            remain = HEX_BITS - remain;
                        _val <<= remain;
                        if (isActive)
                            str += HEX_CHAR_MAP[_val];
                        else
                            str += "X";
                    }    
                }

                m_Bits.FormatedString = str;
            }

            /// <summary>
            /// Moving a row to another index moves both labels and updates the running bit count
            /// shown.
            /// </summary>
            public int Index
			{
				set
				{
					m_line_no = value;
					m_LineNo.Y = m_starty + LINE_HEIGHT * m_line_no;
                    m_LineNo.Value = BITS_PER_LINE * m_line_no;
                    m_Bits.Y = m_starty + LINE_HEIGHT * m_line_no;
				}
			}

            /// <summary>
            /// Changes the slot's base Y, for scrolling or relayout, and keeps the row index.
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
		}



        #endregion

        #region Member Definitions

        /// <summary>
        /// Pixels per scroll step; m_offset lines times this value is subtracted from every Y.
        /// </summary>
        private static readonly int SCROLL_HEIGHT = 24;
        /// <summary>
        /// Height of a slot's two header rows; slot i is shifted down by 48 × i for the headers of
        /// the slots before it.
        /// </summary>
        private static readonly int SLOT_TITLE_HEIGHT = 48;

        private Font m_SmallFont;
        private Font m_BigFont;
        private SolidBrush m_LineNoBrush;

        /// <summary>
        /// The header arrays below are parallel and indexed by slot, and SetDemodBits sizes each
        /// one to slotnum.
        /// </summary>
        private TextDisplay[] m_BurstType;
        private TextDisplay[] m_TimeSlot;
        private TextDisplay[] m_ModuType;
        private TextDisplay[] m_ChanType;
        private TextDisplay[] m_PreambleLength;
        private TextDisplay[] m_MACIndex;

        /// <summary>
        /// Rows per slot: m_demodBitsResult[slot][row].
        /// </summary>
        private DemodBitsLine[][] m_demodBitsResult;
        private TextDisplay[] m_SlotLine;

        // The value of the scroll bar, i.e., offset value
        private int m_offset;

        // total line number for all the slots
        private int m_total_line_num;

        // line for single page
        private int page_scroll;

        // measurement present properties
        private int m_FirstSlotVal;
        private string m_BurstTypeVal;
        /// <summary>
        /// Value arrays read by slot index in OnPaint; each must hold at least as many entries as
        /// there are slots.
        /// </summary>
        private int[] m_ModutypeVal;
        private int[] m_ChanTypeVal;
        private int[] m_PreambleLengthVal;
        private int[] m_MACIndexVal;


        #endregion


        #region Contructor Functions

        /// <summary>
        /// The page size is worked out from the initial height: 256 from InitializeComponent gives
        /// (256 − 24) / 24 = 9 lines.
        /// </summary>
        public MultiDataBitsTable(IDataDictionary data)
        {
            _data = data;

	        InitializeComponent();
            // The control paints itself, double-buffered, since every item is drawn by hand in
            // OnPaint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            m_SmallFont = new Font("Arial", 11, FontStyle.Regular);
            m_BigFont = new Font("Arial", 11, FontStyle.Bold);
            m_LineNoBrush = new SolidBrush(Color.Goldenrod);

            m_offset = 0;
            m_total_line_num = 0;

            page_scroll = (Height - DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
        }


        private void InitializeComponent()
        {
	        this.SuspendLayout();
            // 
            // MultiDataBitsTable
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Name = "MultiDataBitsTable";
            this.Size = new System.Drawing.Size(840, 256);
            this.ResumeLayout(false);

        }

        #endregion


        #region Paint Overrides
        /// <summary>
        /// Draws, in order, each slot's header pieces, the separator, the bit rows and the dirty
        /// marker. Each header piece is skipped when its Y is above the top margin.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn until the window handle exists.
            if (Created)
			{
                if (m_TimeSlot != null)
                {
                    for (int i = 0; i < m_TimeSlot.Length; i++)
                    {
                        if (m_TimeSlot[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            // Slot numbers wrap at 16, e.g. FirstSlot 14 and i = 3 give (3 + 14) %
                            // 16 = 1.
                            int temp_val = (i + m_FirstSlotVal) % 16;
                            m_TimeSlot[i].FormatedString = "Demod Bits  Slot:   " + temp_val;
                            m_TimeSlot[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }
            
                if (m_BurstType != null)
                {
                    for (int i = 0; i < m_BurstType.Length; i++)
                    {
                        if (m_BurstType[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            // Opens a parenthesis that the channel-type text from getChanType
                            // closes.
                            m_BurstType[i].FormatedString = " ( " + m_BurstTypeVal;
                            m_BurstType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                if (m_ModuType != null)
                {
                    for (int i = 0; i < m_ModuType.Length; i++)
                    {
                        if (m_ModuType[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            // getModeType turns the stored code into text just before drawing; it
                            // is indexed by the same slot as m_ModuType.
                            getModeType(m_ModutypeVal[i], m_ModuType[i]);
                            m_ModuType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                if (m_ChanType != null)
                {
                    for (int i = 0; i < m_ChanType.Length; i++)
                    {
                        if (m_ChanType[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            getChanType(m_ChanTypeVal[i], m_ChanType[i]);
                            m_ChanType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                if (m_PreambleLength != null)
                {
                    for (int i = 0; i < m_PreambleLength.Length; i++)
                    {
                        if (m_PreambleLength[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            m_PreambleLength[i].FormatedString = "Preamble Length :  " + m_PreambleLengthVal[i] + " chips";
                            m_PreambleLength[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                if (m_MACIndex != null)
                {
                    for (int i = 0; i < m_MACIndex.Length; i++)
                    {
                        if (m_MACIndex[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            // An index of −1 is shown as dashes instead of a number.
                            if (m_MACIndexVal[i] == -1)
                            {
                                m_MACIndex[i].FormatedString = "   (Preamble Mac Index :  ---)";
                            }
                            else
                            {
                                m_MACIndex[i].FormatedString = "   (Preamble Mac Index : " + m_MACIndexVal[i] + ")"; 
                            }
                            m_MACIndex[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                if (m_SlotLine != null)
                {
                    for (int i = 0; i < m_SlotLine.Length; i++)
                    {
                        if (m_SlotLine[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            m_SlotLine[i].FormatedString = "_________________________________________________________________________________________________________________________";
                            m_SlotLine[i].DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                // Rows apply the top-margin test themselves in DemodBitsLine.Draw; the line
                // numbers use the goldenrod brush and the bits use white.
                if (m_demodBitsResult != null)
                {
                    for (int i = 0; i < m_demodBitsResult.Length; i++)
                    {
                        if (m_demodBitsResult[i] != null)
                        {
                            for (int j = 0; j < m_demodBitsResult[i].Length; j++)
                            {
                                m_demodBitsResult[i][j].Draw(e.Graphics, m_SmallFont, m_LineNoBrush, WhiteBrush, AnnotationOn);
                            }
                        }
                    }
                }

                // if visible, draw dirtymarker
                if (m_dirtyMarker.Visible)
                {
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30);
                    }

                    // The marker is pinned near the top right, at 85% of the width and 10 pixels
                    // down.
                    m_dirtyMarker.X = (int)(Width * 0.85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }

            }
        }

        #endregion


        #region EventHandling Overrides


        /// <summary>
        /// A new height changes how many lines fit, so the scroll resets to the top and the page
        /// size is recalculated.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            m_offset = 0;
            page_scroll = (Height - DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
            if (Created)
            {
                UpdateY();
            }
        }

        /// <summary>
        /// Moves m_offset, counted in lines, for each paging command. SetDemodBits subtracts
        /// m_offset × SCROLL_HEIGHT from every Y when it lays out the table. Content shorter than a
        /// page always snaps back to offset 0.
        /// </summary>
        public void PagingUpdate(PagingType pagingType)
        {
            switch (pagingType)
            {
                case PagingType.Top:  
                    m_offset = 0;
                    UpdateY();
                    break;
                // Example: 30 total lines and a 9-line page give offset 30 − 9 + 1 = 22.
                case PagingType.Bottom:
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else
                        m_offset = m_total_line_num - page_scroll + 1;
                    UpdateY();
                    break;
                // Advances a full page but stops at the bottom offset. With 30 lines and a page of
                // 9, offset goes 0 → 9 → 18, then 30 ≤ 18 + 18 so it becomes 22.
                case PagingType.Next: 
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else if (m_total_line_num <= m_offset + 2 * page_scroll)
                        m_offset = m_total_line_num - page_scroll + 1;
                    else
                        m_offset = m_offset + page_scroll;
                    UpdateY();
                    break;
                // Goes back a page and clamps at 0. From 22 with a page of 9 the offsets are 13,
                // 4, then 0.
                case PagingType.Previous: 
                    if (m_total_line_num <= page_scroll)
                        m_offset = 0;
                    else if (m_offset <= page_scroll)
                        m_offset = 0;
                    else
                        m_offset = m_offset - page_scroll;
                    UpdateY();
                    break;
                // Moves one line down, clamped to the same bottom offset total − page + 1 used by
                // Bottom and Next.
                case PagingType.StepDown:
                    if (m_total_line_num < page_scroll)
                        m_offset = 0;
                    else if (m_total_line_num <= m_offset + 1 + page_scroll)
                        m_offset = m_total_line_num - page_scroll + 1;
                    else
                        m_offset = m_offset + 1;
                    UpdateY();
                    break;
                // Moves one line up, stopping at 0.
                case PagingType.StepUp:
                    if (m_total_line_num <= page_scroll)
                        m_offset = 0;
                    else if (m_offset <= 1)
                        m_offset = 0;
                    else
                        m_offset = m_offset - 1;
                    UpdateY();
                    break;
            }
        }

        private void SetTextDisplayString(TextDisplay t, string d)
        {
            // On the UI thread the text is set at once, so the label drawn now is current.
            // From another thread it is applied on the UI thread through BeginInvoke.
            if (!InvokeRequired)
            {
                t.FormatedString = d;
                return;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                    {
                        t.FormatedString = d;
                    }));
        }
        
        private void UpdateY()
        {
            int bits_linenum = 0;
            int slot_linenum = 0;
            if (m_demodBitsResult != null)
            {
                for (int i = 0; i < m_demodBitsResult.Length; i++)
                {
                    bits_linenum = m_demodBitsResult[i].Length;
                    if (i != 0)
                    {
                        slot_linenum += bits_linenum;
                    }
                }
            }
        }

        /// <summary>
        /// Update total line number
        /// </summary>
        private void UpdataTotalLineNum()
        {
            // Each slot counts its bit rows plus 2 for its two header rows, so slots with 3 and 4
            // rows give 5 + 6 = 11 lines.
            m_total_line_num = 0;
            if (m_demodBitsResult != null)
            {
                for (int i = 0; i < m_demodBitsResult.Length; i++)
                {
                    // 2: space number between slots
                    m_total_line_num += (m_demodBitsResult[i].Length + 2);
                }
            }
            else
                m_total_line_num = 0;

            // Keeps the offset in range after the content changes, e.g. 11 lines with a 9-line
            // page clamp any larger offset to 11 − 9 + 1 = 3.
            if (m_total_line_num < page_scroll)
            {
                m_offset = 0;
            }
            else if (m_offset > m_total_line_num - page_scroll + 1)
                m_offset = m_total_line_num - page_scroll + 1;
        }

        /// <summary>
        /// Writes the modulation name for codes 0 to 4 into the label; any other code gives an
        /// "unknown" text.
        /// </summary>
        private void getModeType(int value, TextDisplay modutype)
        {
            if (value == 1)
            {
                SetTextDisplayString( modutype, "QPSK");
            }
            else if (value == 0)
            {
                SetTextDisplayString( modutype, "BPSK");
            }
            else if (value == 2)
            {
                SetTextDisplayString( modutype,"8PSK");
            }
            else if (value == 3)
            {
                SetTextDisplayString( modutype, "16QAM");
            }
            else if (value == 4)
            {
                SetTextDisplayString( modutype, "64QAM");
            }
            else
            {
                SetTextDisplayString( modutype,  " Unknown Modu Type");
            }
        }

        /// <summary>
        /// Writes the rate or channel name for codes 1 to 6. Every string ends with ")" to close
        /// the " ( " that the burst-type label opens.
        /// </summary>
        private void getChanType(int value, TextDisplay chantype)
        {
            if (value == 1)
            {
                SetTextDisplayString( chantype, "19.2 kbps)");
            }
            else if (value == 2)
            {
                SetTextDisplayString( chantype, "38.4 kbps)");
            }
            else if (value == 3)
            {
                SetTextDisplayString( chantype, "76.8 kbps)");
            }
            else if (value == 4)
            {
                SetTextDisplayString( chantype, "Multi-User Packet)");
            }
            else if (value == 5)
            {
                SetTextDisplayString( chantype, "Broadcast)");
            }
            else if (value == 6)
            {
                SetTextDisplayString( chantype, "Forward Traffic)");
            }
            else
            {
                SetTextDisplayString( chantype, "Unknown Channel)");
            }
        }

        /// <summary>
        /// Lays out all slots from one flat bit buffer, in which slot i's bits follow those of the
        /// slots before it. The per-slot lengths come from slotbitlength, and isActive chooses
        /// between real digits and X per slot. Arrays whose length already matches are reused, and
        /// their items are only moved.
        /// </summary>
        public void SetDemodBits(SpannedArray<float> bits, int[] startpoint, int[] slotbitlength, int slotnum, bool isBit, bool[] isActive)
        {
            int[] _lineNum = new int[slotnum];

            int _colNum;
            if (isBit)
                _colNum = DemodBitsLine.BITS_PER_LINE;
            else
                _colNum = DemodBitsLine.HEX_BITS_PER_LINE;

	        // The outer array is replaced only when the slot count changes; each slot's row array
	        // is replaced only when its row count changes.
	        if (m_demodBitsResult == null || m_demodBitsResult.Length != slotnum)
                m_demodBitsResult = new DemodBitsLine[slotnum][];

            for (int k = 0; k < slotnum; k++)
            {
                // Ceiling division: 200 bits in binary mode give 200 / 72 = 2 with 56 left over,
                // so 3 rows.
                _lineNum[k] = slotbitlength[k] / _colNum;
                if (slotbitlength[k] % _colNum > 0)
                    _lineNum[k]++;

                if (m_demodBitsResult[k] == null || m_demodBitsResult[k].Length != _lineNum[k])
                    m_demodBitsResult[k] = new DemodBitsLine[_lineNum[k]];
            }

            if (m_TimeSlot == null || m_TimeSlot.Length != slotnum)
                m_TimeSlot = new TextDisplay[slotnum];

            if (m_BurstType == null || m_BurstType.Length != slotnum)
                m_BurstType = new TextDisplay[slotnum];

            if (m_ModuType == null || m_ModuType.Length != slotnum)
                m_ModuType = new TextDisplay[slotnum];

            if (m_ChanType == null || m_ChanType.Length != slotnum)
                m_ChanType = new TextDisplay[slotnum];

            if (m_PreambleLength == null || m_PreambleLength.Length != slotnum)
                m_PreambleLength = new TextDisplay[slotnum];

            if (m_MACIndex == null || m_MACIndex.Length != slotnum)
                m_MACIndex = new TextDisplay[slotnum];

            if (m_SlotLine == null || m_SlotLine.Length != slotnum)
                m_SlotLine = new TextDisplay[slotnum];

            // A value array whose length is not slotnum is replaced with zeros, so values set
            // through the properties survive only if they already have one entry per slot.
            if (m_PreambleLengthVal == null || m_PreambleLengthVal.Length != slotnum)
                m_PreambleLengthVal = new int[slotnum];

            if (m_MACIndexVal == null || m_MACIndexVal.Length != slotnum)
                m_MACIndexVal = new int[slotnum];

            if (m_ModutypeVal == null || m_ModutypeVal.Length != slotnum)
                m_ModutypeVal = new int[slotnum];

            if (m_ChanTypeVal == null || m_ChanTypeVal.Length != slotnum)
                m_ChanTypeVal = new int[slotnum];

            // Running totals over earlier slots: _temp_line counts their bit rows for Y, and
            // _temp_pos counts their bits to find this slot's start in the buffer.
            int _temp_line = 0;
            int _temp_pos = 0;

            for (int i = 0; i < slotnum; i++)
            {
                if(i != 0)
                    _temp_line += _lineNum[i - 1];

                if (i != 0)
                    _temp_pos += slotbitlength[i - 1];

                if (m_TimeSlot[i] == null)
                {
                    // Header row Y = 24 + 24 × earlier bit rows − 24 × offset + 48 × i. With
                    // offset 0 and slot 0 holding 3 rows, slot 1's header lands at 24 + 72 + 48 =
                    // 144.
                    m_TimeSlot[i] = new TextDisplay("", "", 0, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT*_temp_line - m_offset*SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i), 0, 0);
                    m_TimeSlot[i].UseExternalFormat = true;
                }
                else
                {
                    m_TimeSlot[i].X = 0;
                    m_TimeSlot[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i);
                }

                if (m_BurstType[i] == null)
                {
                    m_BurstType[i] = new TextDisplay("", "", 160, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i), 0, 0);
                    m_BurstType[i].UseExternalFormat = true;
                }
                else
                {
                    m_BurstType[i].X = 160;
                    m_BurstType[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i);
                } 

                if (m_ModuType[i] == null)
                {
                    m_ModuType[i] = new TextDisplay("", "", 220, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i), 0, 0);
                    m_ModuType[i].UseExternalFormat = true;
                }
                else
                {
                    m_ModuType[i].X = 220;
                    m_ModuType[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i);
                }

                if (m_ChanType[i] == null)
                {
                    m_ChanType[i] = new TextDisplay("", "", 290, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i), 0, 0);
                    m_ChanType[i].UseExternalFormat = true;
                }
                else
                {
                    m_ChanType[i].X = 290;
                    m_ChanType[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i);
                }

                if (m_PreambleLength[i] == null)
                {
                    // Preamble length, MAC index and separator share the second header row, 24
                    // pixels below the first.
                    m_PreambleLength[i] = new TextDisplay("", "", 0, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i) + 24, 0, 0);
                    m_PreambleLength[i].UseExternalFormat = true;
                }
                else
                {
                    m_PreambleLength[i].X = 0;
                    m_PreambleLength[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i) + 24;
                }

                if (m_MACIndex[i] == null)
                {
                    m_MACIndex[i] = new TextDisplay("", "", 220, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i) + 24, 0, 0);
                    m_MACIndex[i].UseExternalFormat = true;
                }
                else
                {
                    m_MACIndex[i].X = 220; 
                    m_MACIndex[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i) + 24;
                }

                if (m_SlotLine[i] == null)
                {
                    m_SlotLine[i] = new TextDisplay("", "", 0, DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i) + 24, 0, 0);
                    m_SlotLine[i].UseExternalFormat = true;
                }
                else
                {
                    m_SlotLine[i].X = 0;
                    m_SlotLine[i].Y = DemodBitsLine.BASIC_START_Y
                        + DemodBitsLine.LINE_HEIGHT * _temp_line - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * (i) + 24;
                }
                
                for (int j = 0; j < _lineNum[i]; j++)
                {
                    // Row base Y adds the headers up to and including this slot, 48 × (i + 1).
                    // With offset 0, slot 0's rows sit at 72, 96 and 120, and slot 1's start at
                    // 192.
                    if (m_demodBitsResult[i][j] == null)
                        m_demodBitsResult[i][j] = new DemodBitsLine(j, DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT
                            + DemodBitsLine.LINE_HEIGHT * _temp_line + SLOT_TITLE_HEIGHT*(i+1));
                    else
                    {
                        m_demodBitsResult[i][j].Index = j;
                        m_demodBitsResult[i][j].StartY = DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT
                           + DemodBitsLine.LINE_HEIGHT*_temp_line + SLOT_TITLE_HEIGHT * (i + 1);
                    }


                    // The buffer position is this slot's start plus whole rows already printed,
                    // e.g. row 2 of slot 1 starts at 2 × 72 + slotbitlength[0].
                    int _start_pos = j * _colNum + _temp_pos;
                    int _length;

                    // Full rows take _colNum bits, and the last partial row takes the remainder,
                    // e.g. 56 bits for a 200-bit slot in binary mode.
                    if ((j + 1) * _colNum <= slotbitlength[i])
                    {
                        _length = _colNum;
                    }
                    else
                    {
                        _length = slotbitlength[i] % _colNum;
                    }

                    m_demodBitsResult[i][j].SetBits(bits, _start_pos, _length, isBit, isActive[i]);
                }
            }
            
            // Total lines and the offset clamp are recalculated for the new slot sizes.
            UpdataTotalLineNum();
            UpdateY();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set first slot index value
        /// </summary>
        public int FirstSlot
        {
            set
            {
                // Slot number shown for the first slot; later slots count up from it modulo 16 in
                // OnPaint.
                m_FirstSlotVal = value;
            }
        }

        /// <summary>
        /// slot's Preamble length
        /// </summary>
        public int[] PreambleLength
        {
            set
            {
                // One entry per slot, shown in chips on the second header row.
                m_PreambleLengthVal = value;
            }
        }

        /// <summary>
        /// slot's MAC index
        /// </summary>
        public int[] MACIndex
        {
            set
            {
                // One entry per slot; −1 shows dashes.
                m_MACIndexVal = value;
            }
        }


        /// <summary>
        /// Set slot's modulation type
        /// </summary>
        public int[]  Modutype
        {
            set
            {
                // One code per slot, converted to text by getModeType during painting.
                m_ModutypeVal = value;
            }
        }

        /// <summary>
        /// Set slot's channel type
        /// </summary>
        public int[] ChanType
        {
            set
            {
                // One code per slot, converted to text by getChanType during painting.
                m_ChanTypeVal = value;
            }
        }

        public string BurstType
        {
            set
            {
                // One string shared by every slot's header, shown after " ( ".
                m_BurstTypeVal = value;
            }
        }

        #endregion

    }
}
