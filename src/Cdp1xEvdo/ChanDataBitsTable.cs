/*
 * Draws demodulated bits as a scrollable text table, one block per slot. Each block has a header
 * of one or two rows, followed by rows of bits in binary or hex. The host first stores header
 * values through write-only properties (burst type, subtype, modulation and channel codes,
 * preamble length, MAC index, frame offset, first slot). It then calls SetDemodBits, which sizes
 * or reuses the TextDisplay arrays, computes every Y position from the scroll offset and fills
 * each bit row through DemodBitsLine.SetBits. OnPaint turns the stored codes into text and draws
 * only items at or below the 24-pixel top band. PagingUpdate and OnResize change the row offset
 * and the page size that SetDemodBits uses for positions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Every item is placed at an absolute pixel position. Scrolling subtracts a whole number of
    /// 24-pixel rows from each Y; nothing is moved by the control itself.
    /// </summary>
    [DesignerCategory("")]
    public class ChanDataBitsTable : MetricsDisplayBase
    {
        /// <summary>
        /// One row of the table: a right-aligned label ending at x = 56 and the bit text starting
        /// at x = 80, both at starty + 24 × index. The owner can reposition a row through Index and
        /// StartY without recreating it.
        /// </summary>
        private class DemodBitsLine
        {
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="index"></param>
            /// <param name="starty"></param>
            public DemodBitsLine(int index, int starty, bool isData, bool isIPh)
            {
                m_line_no = index;
                m_starty = starty;
                m_IsIPh = isIPh;
                m_IsData = isData;

                // The bit text is always supplied pre-built through FormatedString, never
                // formatted from a numeric value.
                m_Bits = new TextDisplay("",
                                               "",
                                               BITS_X,
                                               m_starty + LINE_HEIGHT * m_line_no,
                                               0,
                                               0);
                m_Bits.TextAlign = StringAlignment.Near;
                m_Bits.UseExternalFormat = true;
                m_Bits.FormatedString = "";

                // The label starts out numeric ("F0", right-aligned). The Index setter then
                // decides whether it shows a bit offset or an "I"/"Q" tag.
                m_LineNo = new TextDisplay("",
                                             "",
                                             LINE_NUM_X,
                                             m_starty + LINE_HEIGHT * m_line_no,
                                             0,
                                             0);
                m_LineNo.TextAlign = StringAlignment.Far;
                m_LineNo.FormatType = "F0";
                // This goes through the Index setter rather than only the field so the label text
                // is chosen from m_IsData and m_IsIPh. Those were assigned just above; placing
                // this call before them would label the row from default false flags.
                Index = index;
            }

            /// <summary>
            /// Draws each line item for the data bits table
            /// </summary>
            /// <param name="g">Graphics</param>
            /// <param name="font"></param>
            /// <param name="line_brush"></param>
            /// <param name="bits_brush"></param>
            /// <param name="m_AnnotOn"></param>
            public void Draw(Graphics g, Font font, Brush line_brush, Brush bits_brush, bool m_AnnotOn)
            {
                // Only a lower bound is checked. Rows pushed above the top band by scrolling are
                // skipped, while rows below the bottom edge are still passed to DrawString.
                if (m_LineNo.Y >= BASIC_START_Y)
                {
                    m_LineNo.DrawString(g, font, line_brush, m_AnnotOn);
                }
                if (m_Bits.Y >= BASIC_START_Y)
                {
                    m_Bits.DrawString(g, font, bits_brush, m_AnnotOn);
                }
            }

            /// <summary>
            /// Sets the bits for this line item
            /// </summary>
            /// <param name="bits">input demod bits</param>
            /// <param name="start_pos">starting position</param>
            /// <param name="length">number of bits</param>
            /// <param name="isBit">is the bit binary or hex? </param>
            /// <param name="isActive">Is the slot active?</param>
            public void SetBits(bool[] bits, int start_pos, int length, bool isBit, bool isActive)
            {
                // The result is built in full and assigned once at the end. It reads
                // bits[start_pos] to bits[start_pos + length - 1], so the caller must keep that
                // range inside the array. A length of 0 leaves an empty string.
                string tmp_str = "";

                // Binary mode writes one character per bit in groups of eight: 20 bits give
                // "10110010 01100001 1010". An inactive slot keeps the same shape, but every
                // character is X.
                if (isBit)
                {
                    for (int i = 0; i < length; i++)
                    {
                        // The separator goes before bits 8, 16, 24 and so on, never before bit 0,
                        // so a line never starts with a space.
                        if (i % SPACE_POS == 0 && i != 0)
                        {
                            tmp_str += " ";
                        }
                        if (bits[start_pos + i])
                        {
                            if (isActive)
                            {
                                tmp_str += "1";
                            }
                            else
                            {
                                tmp_str += "X";
                            }
                        }
                        else
                        {
                            if (isActive)
                            {
                                tmp_str += "0";
                            }
                            else
                            {
                                tmp_str += "X";
                            }
                        }
                    }
                }
                else
                {
                    // Hex mode shifts bits into curnum, most significant first. A digit is written
                    // only when the next nibble begins, so the loop writes every full nibble
                    // except the last one. The block after the loop writes that last digit.
                    int curnum = 0;
                    int i = 0;
                    for (; i < length; i++)
                    {
                        if (i % HEX_BITS == 0 && i != 0)
                        {
                            if (isActive)
                            {
                                tmp_str += HEX_CHAR_MAP[curnum];
                            }
                            else
                            {
                                tmp_str += "X";
                            }
                            curnum = 0;
                        }
                        // The space check runs after the digit is written, so at i = 32, 64 and
                        // so on the space follows the digit for the nibble that ended at bit i - 1.
                        if (i % HEX_SPACE_POS == 0 && i != 0)
                        {
                            tmp_str += " ";
                        }
                        if (bits[start_pos + i])
                        {
                            // Shifting left and OR-ing the new bit appends it as the lowest bit.
                            // Bits 1, 0, 1, 1 give 0b1011 = 11, which maps to B.
                            curnum = (curnum << 1) | 1;
                        }
                        else
                        {
                            curnum = curnum << 1;
                        }
                    }
                    // Here i equals length. With length 0 the loop never ran and no trailing digit
                    // is written.
                    if ( i != 0)
                    {
                        // A partial last nibble is padded with zeros on the right. For length 6,
                        // bits 4 and 5 (say 1, 1) leave curnum = 3; shift = 4 - 2 = 2 makes it 12,
                        // written as C. For length 8, shift stays 0 and the full nibble is written
                        // unchanged.
                        int shift = i % HEX_BITS;
                        if (shift != 0)
                        {
                            shift = HEX_BITS - shift;
                        }
                        curnum = curnum << shift;
                        if (isActive)
                        {
                            tmp_str += HEX_CHAR_MAP[curnum];
                        }
                        else
                        {
                            tmp_str += "X";
                        }
                    }
                }
                // Both modes replace the whole text, so no bits from an earlier call remain.
                m_Bits.FormatedString = tmp_str;
            }

            /// <summary>
            /// Sets the line number
            /// </summary>
            public int Index
            {
                set
                {
                    m_line_no = value;
                    m_LineNo.Y = m_starty + LINE_HEIGHT * m_line_no;
                    if (m_IsData)
                    {
                        m_LineNo.UseExternalFormat = false;
                        m_LineNo.Value = BITS_PER_LINE * m_line_no;
                    }
                    else
                    {
                        m_LineNo.UseExternalFormat = true;
                        if (m_IsIPh)
                        {
                            m_LineNo.FormatedString = "I";
                        }
                        else
                        {
                            m_LineNo.FormatedString = "Q";
                        }
                    }
                    m_Bits.Y = m_starty + LINE_HEIGHT * m_line_no;
                }
            }
            /// <summary>
            /// Shifts both displays to the new slot origin but leaves the label text as it is.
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
            /// <summary>
            /// Only stores the flag; the label text is chosen in the Index setter.
            /// </summary>
            public bool IsData
            {
                set
                {
                    m_IsData = value;
                }
            }

            /// <summary>
            /// Only stores the flag; the Index setter reads it for non-data rows.
            /// </summary>
            public bool IsIPh
            {
                set
                {
                    m_IsIPh = value;
                }
            }

            //variables
            public static readonly int LINE_HEIGHT = 24;
            /// <summary>
            /// Number of bits per row in binary mode. It is also the step of the data-row offset
            /// labels.
            /// </summary>
            public static readonly int BITS_PER_LINE = 72;
            /// <summary>
            /// The top band in pixels. Items with a smaller Y count as scrolled out and are not
            /// drawn. It is also the Y of the first slot header when the offset is zero.
            /// </summary>
            public static readonly int BASIC_START_Y = 24;
            /// <summary>
            /// The right edge of the label, placed just left of the bit text at x = 80.
            /// </summary>
            static readonly int LINE_NUM_X = 56;
            static readonly int BITS_X = 80;
            /// <summary>
            /// Binary rows get a space every 8 bits.
            /// </summary>
            static readonly int SPACE_POS = 8;
            static readonly int HEX_BITS = 4;
            /// <summary>
            /// 8 × 4 = 32 bits, so hex rows get a space after every 8 digits.
            /// </summary>
            static readonly int HEX_SPACE_POS = SPACE_POS * HEX_BITS;
            /// <summary>
            /// 72 × 4 = 288 bits per hex row, which is 72 hex digits, the same character count as a
            /// binary row.
            /// </summary>
            public static readonly int HEX_BITS_PER_LINE = BITS_PER_LINE * HEX_BITS;
            /// <summary>
            /// Indexed by a nibble value from 0 to 15. curnum never exceeds 15 because it is reset
            /// after each digit and padded to exactly four bits at the end.
            /// </summary>
            static string[] HEX_CHAR_MAP = new string[]{
                                                          "0",
                                                          "1",
                                                          "2",
                                                          "3",
                                                          "4",
                                                          "5",
                                                          "6",
                                                          "7",
                                                          "8",
                                                          "9",
                                                          "A",
                                                          "B",
                                                          "C",
                                                          "D",
                                                          "E",
                                                          "F"
                                                      };

            //Text Displays
            private TextDisplay m_LineNo;
            private TextDisplay m_Bits;
            /// <summary>
            /// The row's index within its slot; it sets the vertical step from m_starty and the
            /// offset label.
            /// </summary>
            private int m_line_no;
            /// <summary>
            /// The Y of the slot's first bit row. It already includes the scroll offset and the
            /// slot headers above it.
            /// </summary>
            private int m_starty;
            private bool m_IsIPh;
            private bool m_IsData;
        }

        /// <summary>
        /// Equal to the row height, so one scroll step moves the table by exactly one row.
        /// </summary>
        static readonly int SCROLL_HEIGHT = DemodBitsLine.LINE_HEIGHT;
        private Font m_SmallFont;
        private Font m_BigFont;
        SolidBrush m_LineNoBrush;
        private TextDisplay[] m_BurstType;
        private TextDisplay[] m_TimeSlot;
        private TextDisplay[] m_ModuType;
        private TextDisplay[] m_ChanType;
        private TextDisplay[] m_PreambleLength;
        private TextDisplay[] m_MACIndex;
        private TextDisplay[] m_FrameOffset;
        /// <summary>
        /// Indexed as [slot][row]. Each slot's inner length is the number of rows its bits need.
        /// </summary>
        private DemodBitsLine[][] m_demodBitsResult;
        private TextDisplay[] m_SlotLine;
        /// <summary>
        /// The height of one slot header: 24 for a single row, 48 for two. SetDemodBits reassigns
        /// it from the burst type and subtype. OnPaint also uses it as the visibility threshold for
        /// second-row items.
        /// </summary>
        private int SLOT_TITLE_HEIGHT = (int)DemodBitsLine.LINE_HEIGHT;
        /// <summary>
        /// The number of rows scrolled. Every Y computed in SetDemodBits subtracts m_offset × 24.
        /// </summary>
        private int m_offset;
        /// <summary>
        /// The total row count, counting each slot's bit rows plus two per slot. It is used only to
        /// bound m_offset.
        /// </summary>
        private int m_total_line_num;

        /// <summary>
        /// The number of full rows that fit below the top band. One page step moves m_offset by
        /// this amount.
        /// </summary>
        private int page_scroll;

        /// <summary>
        /// The slot number of the first block; the header numbers count up from it modulo 16.
        /// </summary>
        private int m_FirstSlotVal;
        /// <summary>
        /// Compared against the exact strings "Data", "MAC", "Preamble)" and "Pilot)". Any other
        /// value gets only the slot headers and bit rows.
        /// </summary>
        private string m_BurstTypeVal;
        /// <summary>
        /// These are per-slot codes, indexed by the same slot number as the header arrays.
        /// </summary>
        private int[] m_ModutypeVal;
        private int[] m_ChanTypeVal;
        private int[] m_PreambleLengthVal;
        private int[] m_MACIndexVal;
        /// <summary>
        /// A value of -1 is drawn as "Unknown".
        /// </summary>
        private int m_FrameOffsetVal;
        /// <summary>
        /// Values above 1 add a second header row for MAC bursts, holding the frame offset.
        /// </summary>
        private int m_SubTypeVal;

        private IDataDictionary _data;

        public ChanDataBitsTable(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.DoubleBuffer, true);
            // The two fonts differ only in weight. Headers use the bold one; bit rows and slot
            // lines use the regular one.
            m_SmallFont = new Font("Arial",
                                     12,
                                     FontStyle.Regular);
            m_BigFont = new Font("Arial",
                              12,
                              FontStyle.Bold);
            // The colour of the row labels, so offsets and I/Q tags stand apart from the white bit
            // text.
            m_LineNoBrush = new SolidBrush(Color.Goldenrod);
            m_offset = 0;
            m_total_line_num = 0;
            // With the default height of 256 this is (256 - 24) / 24 = 9 rows. Integer division
            // drops the partial row that remains.
            page_scroll = (this.Height - DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;
        }

        /// <summary>
        /// Sets the black background and the default 840 × 256 size that the constructor's
        /// page_scroll depends on.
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
        /// The header text is rebuilt from the stored codes on every paint. A new value from a
        /// setter therefore appears at the next repaint, using positions from the last SetDemodBits
        /// call. The value arrays are indexed by the header array index, so they need at least that
        /// many entries.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Skips drawing until the window handle exists.
            if(Created)
            {
                if (m_TimeSlot != null)
                {
                    for (int i = 0; i < m_TimeSlot.Length; i++)
                    {
                        // Header items whose Y is above BASIC_START_Y have scrolled off and
                        // are skipped.
                        if (m_TimeSlot[i].Y >= DemodBitsLine.BASIC_START_Y)
                        {
                            // The slot number wraps at 16: with FirstSlot = 14, block 3 shows slot
                            // 1.
                            int slotnum = (i + m_FirstSlotVal) % 16;
                            m_TimeSlot[i].FormatedString = "Demod Bits  Slot:   " + slotnum;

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
                            // This opens a parenthesis after the slot number. For Data and MAC
                            // bursts it is closed by the channel-type text, which ends in ")"; the
                            // "Preamble)" and "Pilot)" values carry their own.
                            m_BurstType[i].FormatedString = " (" + m_BurstTypeVal;
                            m_BurstType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                        }
                    }
                }


                // Data bursts add the modulation and the data channel type to the first header
                // row.
                if (m_BurstTypeVal == "Data")
                {
                    if (m_ModuType != null)
                    {
                        for (int i = 0; i < m_ModuType.Length; i++)
                        {
                            if (m_ModuType[i].Y >= DemodBitsLine.BASIC_START_Y)
                            {
                                // Paint runs on the UI thread, so the text is set at once and the
                                // DrawString call that follows uses the new text.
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
                                // The data channel code is converted to text here, on every paint.
                                getDataChanType(m_ChanTypeVal[i], m_ChanType[i]);
                                m_ChanType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                            }
                        }
                    }
                }
                // MAC bursts show only a channel type on the first row, with a different code
                // table from data bursts.
                if (m_BurstTypeVal == "MAC")
                {
                    if (m_ChanType != null)
                    {
                        for (int i = 0; i < m_ChanType.Length; i++)
                        {
                            if (m_ChanType[i].Y >= DemodBitsLine.BASIC_START_Y)
                            {
                                getMACChanType(m_ChanTypeVal[i], m_ChanType[i]);
                                m_ChanType[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                            }

                        }
                    }
                }

                // This block covers the second-row details and the MAC index. A "Pilot)" burst
                // skips it entirely.
                if (m_BurstTypeVal == "Data" || m_BurstTypeVal == "MAC" || m_BurstTypeVal == "Preamble)")
                {
                    // Data and Preamble) bursts show the preamble length. MAC bursts show a frame
                    // offset instead, and only when subtype is above 1, the case in which
                    // SetDemodBits creates m_FrameOffset.
                    if (m_BurstTypeVal != "MAC")
                    {
                        if (m_PreambleLength != null)
                        {
                            for (int i = 0; i < m_PreambleLength.Length; i++)
                            {
                                // The threshold here is SLOT_TITLE_HEIGHT, not BASIC_START_Y. It
                                // holds 48 after a Data or Preamble) layout.
                                if (m_PreambleLength[i].Y >= SLOT_TITLE_HEIGHT)
                                {
                                    m_PreambleLength[i].FormatedString = "Preamble Length :  " + m_PreambleLengthVal[i] + " chips";
                                    m_PreambleLength[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                                }

                            }
                        }
                    }
                    else if (m_SubTypeVal > 1 && m_FrameOffset != null)
                    {
                        for (int i = 0; i < m_FrameOffset.Length; i++)
                        {
                            if (m_FrameOffset[i].Y >= SLOT_TITLE_HEIGHT)
                            {
                                // -1 marks an unknown offset.
                                if (m_FrameOffsetVal == -1)
                                {
                                    m_FrameOffset[i].FormatedString = "Frame Offset : Unknown";
                                }
                                else
                                {
                                    m_FrameOffset[i].FormatedString = "Frame Offset : " + m_FrameOffsetVal;
                                }
                                m_FrameOffset[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                            }

                        }
                    }
                    // The MAC index appears for all three burst types. Data and Preamble) place it
                    // on the second row; MAC places it on the first row at x = 450.
                    if (m_MACIndex != null)
                    {
                        for (int i = 0; i < m_MACIndex.Length; i++)
                        {
                            if (m_MACIndex[i].Y >= DemodBitsLine.BASIC_START_Y)
                            {
                                // -1 marks a missing index and is drawn as dashes. The label
                                // prefix depends only on the burst type.
                                if (m_MACIndexVal[i] != -1)
                                {

                                    if (m_BurstTypeVal == "Data" || m_BurstTypeVal == "Preamble)")
                                    {
                                        m_MACIndex[i].FormatedString = "   (Preamble Mac Index : " + m_MACIndexVal[i] + ")";
                                    }
                                    else
                                    {
                                        m_MACIndex[i].FormatedString = "(ReverseLink Mac Index : " + m_MACIndexVal[i] + ")";
                                    }
                                }
                                else
                                {
                                    if (m_BurstTypeVal == "Data" || m_BurstTypeVal == "Preamble)")
                                    {
                                        m_MACIndex[i].FormatedString = "   (Preamble Mac Index : ---)";
                                    }
                                    else
                                    {
                                        m_MACIndex[i].FormatedString = "(ReverseLink Mac Index : ---)";
                                    }

                                }
                                m_MACIndex[i].DrawString(e.Graphics, m_BigFont, WhiteBrush, AnnotationOn);
                            }
                        }
                    }
                }
                // Each entry is checked for null because SetDemodBits creates slot lines only
                // inside its burst-type branches. Any other burst type leaves them unset.
                if (m_SlotLine != null)
                {
                    for (int i = 0; i < m_SlotLine.Length; i++)
                    {
                        if (m_SlotLine[i] != null && m_SlotLine[i].Y >= SLOT_TITLE_HEIGHT)
                        {

                            // A row of underscores in the small font draws a rule under the slot
                            // header.
                            m_SlotLine[i].FormatedString = "___________________________________________________________________________________________________";
                            m_SlotLine[i].DrawString(e.Graphics, m_SmallFont, WhiteBrush, AnnotationOn);

                        }
                    }
                }

                // Each bit row does its own visibility test in DemodBitsLine.Draw. Labels use the
                // goldenrod brush and bits use white.
                if (m_demodBitsResult != null)
                {
                    for (int i = 0; i < m_demodBitsResult.Length; i++)
                    {
                        for (int j = 0; j < m_demodBitsResult[i].Length; j++)
                        {
                            m_demodBitsResult[i][j].Draw(e.Graphics, m_SmallFont, m_LineNoBrush, WhiteBrush, AnnotationOn);
                        }
                    }
                }

                if (m_dirtyMarker.Visible)
                {
                    // The marker font is created on first use if none was set.
                    if (m_dirtyMarkerFont == null)
                    {
                        m_dirtyMarkerFont = new Font("Arial", 30F);
                    }
                    // The marker is pinned near the top right: at the default width of 840, X =
                    // 714.
                    m_dirtyMarker.X = (int) (Width*0.85);
                    m_dirtyMarker.Y = 10;
                    m_dirtyMarker.DrawString(e.Graphics, m_dirtyMarkerFont, true);
                }
            }
        }

        /// <summary>
        /// Overridden to update the height of the viewable table text and scrolling steps.
        /// </summary>
        /// <param name="e">Passed to the base.</param>
        protected override void OnResize(System.EventArgs e)
        {
            // Any resize resets the view to the top and recomputes the page size. At a height of
            // 480, page_scroll becomes (480 - 24) / 24 = 19.
            base.OnResize(e);

            // position info may not set correctly yet, it could have
            //been created but not yet shown
            m_offset = 0;
            page_scroll = (this.Height - DemodBitsLine.BASIC_START_Y) / SCROLL_HEIGHT;

            if (Created)
            {
                UpdateY();
            }
        }


        /// <summary>
        /// Will "scroll" the Y-variables so that the text is displayed such that it "pages" when using SCROLL commands.
        /// The PagingType sets a given property with any "text" based marker commands that use a Y-pixel variable.
        /// </summary>
        /// <param name="pagingType">This value is used in a "switch" statemnet to determine how to scroll/page a marker.</param>
        public void PagingUpdate(PagingType pagingType)
        {
            // Only m_offset changes here. It is kept between 0 and total - page + 1 in every case.
            // The Y positions that depend on it are computed in SetDemodBits.
            switch (pagingType)
            {
                case PagingType.TOP:
                    m_offset = 0;
                    UpdateY();
                    break;
                case PagingType.BOTTOM:

                    // A table shorter than one page never scrolls.
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        // The last offset keeps the final rows on screen: 30 rows with a 9-row
                        // page gives 30 - 9 + 1 = 22.
                        m_offset = m_total_line_num - page_scroll + 1;
                    }
                    UpdateY();
                    break;
                case PagingType.PAGE_UP:
                    // PAGE_UP moves forward through the table by raising the offset.
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        // If another page would pass the end, the offset is clamped. With 30 rows
                        // and a 9-row page, offset 15 gives 30 ≤ 33, so it clamps to 22; offset 0
                        // gives 30 ≤ 18 false, so it becomes 9.
                        if (m_total_line_num <= (m_offset + 2 * page_scroll))
                        {
                            m_offset = m_total_line_num - page_scroll + 1;
                        }
                        else
                        {
                            m_offset += page_scroll;
                        }
                    }

                    UpdateY();
                    break;
                case PagingType.PAGE_DN:
                    // This test uses ≤ where the upward cases use <, so a table of exactly one
                    // page resets to 0 here.
                    if (m_total_line_num <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        // PAGE_DN never goes below zero: offset 15 with page 9 becomes 6, and
                        // offset 6 becomes 0.
                        if (m_offset <= page_scroll)
                        {
                            m_offset = 0;
                        }
                        else
                        {
                            m_offset -= page_scroll;
                        }
                    }
                    UpdateY();
                    break;
                case PagingType.LINE_UP:
                    if (m_total_line_num < page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        // With 30 rows and page 9, offset 21 gives 30 ≤ 31, so it clamps to 22;
                        // offset 10 gives 30 ≤ 20 false, so it becomes 11.
                        if (m_total_line_num <= (m_offset + 1 + page_scroll))
                        {
                            m_offset = m_total_line_num - page_scroll + 1;
                        }
                        else
                        {
                            m_offset++;
                        }
                    }

                    UpdateY();
                    break;
                case PagingType.LINE_DN:
                    if (m_total_line_num <= page_scroll)
                    {
                        m_offset = 0;
                    }
                    else
                    {
                        // An offset of 0 or 1 both go to 0, so LINE_DN cannot make it negative.
                        if (m_offset <= 1)
                        {
                            m_offset = 0;
                        }
                        else
                        {
                            m_offset--;
                        }
                    }
                    UpdateY();
                    break;
            }
        }




        // This method is here because it is handy to be outside of the UI call paths.  It allows the DPs to be already updated, then we
        // need only call this to update them in an safe GUI places
        /// <summary>
        /// Sets the string of a text display
        /// </summary>
        /// <param name="t">text display</param>
        /// <param name="d">string</param>
        private void SetTextDisplayString(TextDisplay t, string d)
        {
            // From another thread the change is posted to the UI thread and takes effect when the
            // posted delegate runs. On the UI thread the text is set at once.
            if (!this.InvokeRequired)
            {
                t.FormatedString = d;
                return;
            }
            this.SafeBeginInvoke((MethodInvoker)(delegate
            {
                    t.FormatedString = d;
            }));
        }

        void UpdateY()
        {
            int len = 0;
            int tmp = 0;
            if (m_demodBitsResult != null)
            {
                for (int i = 0; i < m_demodBitsResult.Length; i++)
                {
                    len = m_demodBitsResult[i].Length;
                    if (i != 0)
                    {
                        tmp += len;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the total number of lines used in the table
        /// </summary>
        void UpdataTotalLineNum()
        {
            // Each slot counts its bit rows plus two for its header. Three slots of 23 rows give 3
            // × 25 = 75.
            m_total_line_num = 0;
            if (m_demodBitsResult != null)
            {
                for (int i = 0; i < m_demodBitsResult.Length; i++)
                {
                    m_total_line_num += m_demodBitsResult[i].Length + 2;
                }
            }
            if (m_total_line_num < page_scroll)
            {
                m_offset = 0;
            }
            else
            {
                // An offset left past the end by a shorter new table is pulled back: 80 with 75
                // rows and page 9 becomes 67.
                if (m_offset > (m_total_line_num - page_scroll + 1))
                {
                    m_offset = m_total_line_num - page_scroll + 1;
                }
            }
        }


        /// <summary>
        /// Maps modulation codes 0 to 4 to BPSK, QPSK, 8PSK, 16QAM and 64QAM. Any other value,
        /// including negatives, shows the unknown text.
        /// </summary>
        private void getModeType(int value,TextDisplay modutype)
        {
            if (value == 1)
            {
                SetTextDisplayString(modutype,"QPSK");
            }
            else if (value == 0)
            {
                SetTextDisplayString(modutype, "BPSK");
            }
            else if (value == 2)
            {
                SetTextDisplayString(modutype, "8PSK");
            }
            else if (value == 3)
            {
                SetTextDisplayString(modutype, "16QAM");
            }
            else if (value == 4)
            {
                SetTextDisplayString(modutype, "64QAM");
            }
            else
            {
                SetTextDisplayString(modutype, "Unknown Modu Type");
            }
        }

        /// <summary>
        /// Maps data channel codes 1 to 6. Every result ends with ")" to close the parenthesis
        /// opened by the burst-type text.
        /// </summary>
        private void getDataChanType(int value, TextDisplay chantype)
        {
            if (value == 1)
            {
                SetTextDisplayString(chantype, "19.2 kbps)");
            }
            else if (value == 2)
            {
                SetTextDisplayString(chantype, "38.4 kbps)");
            }
            else if (value == 3)
            {
                SetTextDisplayString(chantype, "76.8 kbps)");
            }
            else if (value == 4)
            {
                SetTextDisplayString(chantype, "Multi-User Packet)");
            }
            else if (value == 5)
            {
                SetTextDisplayString(chantype, "Broadcast)");
            }
            else if (value == 6)
            {
                SetTextDisplayString(chantype, "Forward Traffic)");
            }
            else
            {
                SetTextDisplayString(chantype, "Unknown Channel)");
            }
        }
        /// <summary>
        /// Maps MAC channel codes 1 to 10. As with data channels, each text ends with ")" to close
        /// the burst-type parenthesis.
        /// </summary>
        private void getMACChanType(int value, TextDisplay chantype)
        {
            if (value == 1)
            {
                SetTextDisplayString(chantype, "RA Channnel)");
            }
            else if (value == 2)
            {
                SetTextDisplayString(chantype, "RPC or DRCLock Channel)");
            }
            else if (value == 3)
            {
                SetTextDisplayString(chantype, "RPC Channel)");
            }
            else if (value == 4)
            {
                SetTextDisplayString(chantype, "DRCLock Channel)");
            }
            else if (value == 5)
            {
                SetTextDisplayString(chantype, "P-ARQ)");
            }
            else if (value == 6)
            {
                SetTextDisplayString(chantype, "H-ARQ)");
            }
            else if (value == 7)
            {
                SetTextDisplayString(chantype, "L-ARQ)");
            }
            else if (value == 8)
            {
                SetTextDisplayString(chantype, "H or L-ARQ)");
            }
            else if (value == 9)
            {
                SetTextDisplayString(chantype, "RA or RPC)");
            }
            else if (value == 10)
            {
                SetTextDisplayString(chantype, "RA or DRCLock)");
            }
            else
            {
                SetTextDisplayString(chantype, "Unknown Channel)");
            }
        }

        /// <summary>
        /// Sets the I or Q demod bits and OS bit lengths of each slot
        /// </summary>
        /// <param name="bits">input bits</param>
        /// <param name="startpoint">starting point of the bits</param>
        /// <param name="slotbitlength">the number of bits in each slot</param>
        /// <param name="slotnum">number of slots</param>
        public void SetDemodBits(bool[] bits, int[] startpoint, int[] slotbitlength, int slotnum, bool isBit, bool[] isActive, bool isIPh)
        {
            // bits holds all slots back to back: slot i starts after the sum of
            // slotbitlength[0..i-1]. slotbitlength and isActive need at least slotnum entries.
            // BurstType and Subtype must already be set, because they choose the header layout
            // used below.
            int[] slotLineCount = new int[slotnum];
            int line_count;
            bool isData = false;

            // A binary row holds 72 bits; a hex row holds 288 bits, shown as 72 digits.
            if (isBit)
            {
                line_count = DemodBitsLine.BITS_PER_LINE;
            }
            else
            {
                line_count = DemodBitsLine.HEX_BITS_PER_LINE;
            }
            // Arrays are replaced only when the slot count changes. Existing TextDisplay and row
            // objects are otherwise reused and only repositioned.
            if (m_demodBitsResult == null || m_demodBitsResult.Length != slotnum)
            {
                m_demodBitsResult = new DemodBitsLine[slotnum][];
            }

            for (int i = 0; i < slotnum; i++)
            {
                // The row count is the ceiling of bits / line_count. 1600 bits gives 22 rows with
                // 16 left over, so 23 rows in binary mode. In hex mode it is 5 remainder 160, so 6
                // rows.
                slotLineCount[i] = slotbitlength[i] / line_count;
                if (slotbitlength[i] % line_count > 0)
                {
                    slotLineCount[i]++;
                }

                // A freshly allocated row array holds nulls. The rows are created in the inner
                // loop below.
                if (m_demodBitsResult[i] == null || m_demodBitsResult[i].Length !=
                    slotLineCount[i])
                {
                    m_demodBitsResult[i] = new DemodBitsLine[slotLineCount[i]];
                }
            }

            if (m_TimeSlot == null || m_TimeSlot.Length != slotnum)
            {
                m_TimeSlot = new TextDisplay[slotnum];
            }
            if (m_BurstType == null || m_BurstType.Length != slotnum)
            {
                m_BurstType = new TextDisplay[slotnum];
            }
            if (m_ModuType == null || m_ModuType.Length != slotnum)
            {
                m_ModuType = new TextDisplay[slotnum];
            }
            if (m_ChanType == null || m_ChanType.Length != slotnum)
            {
                m_ChanType = new TextDisplay[slotnum];
            }
            if (m_PreambleLength == null || m_PreambleLength.Length != slotnum)
            {
                m_PreambleLength = new TextDisplay[slotnum];
            }
            if (m_MACIndex == null || m_MACIndex.Length != slotnum)
            {
                m_MACIndex = new TextDisplay[slotnum];
            }
            // The frame-offset array exists only for subtypes above 1. OnPaint checks it for null
            // before use.
            if (m_SubTypeVal > 1)
            {
                if (m_FrameOffset == null || m_FrameOffset.Length != slotnum)
                {
                    m_FrameOffset = new TextDisplay[slotnum];
                }
            }

            if (m_SlotLine == null || m_SlotLine.Length != slotnum)
            {
                m_SlotLine = new TextDisplay[slotnum];
            }
            // A value array whose length differs from slotnum is replaced by a zero-filled one,
            // discarding what the setter supplied. Values assigned after this call are used again.
            if (m_PreambleLengthVal == null || m_PreambleLengthVal.Length != slotnum)
            {
                m_PreambleLengthVal = new int[slotnum];
            }
            if (m_MACIndexVal == null || m_MACIndexVal.Length != slotnum)
            {
                m_MACIndexVal = new int[slotnum];
            }
            if (m_ModutypeVal == null || m_ModutypeVal.Length != slotnum)
            {
                m_ModutypeVal = new int[slotnum];
            }
            if (m_ChanTypeVal == null || m_ChanTypeVal.Length != slotnum)
            {
                m_ChanTypeVal = new int[slotnum];
            }
            // These are running sums over earlier slots: tmp_lines places each header below the
            // previous slots' rows, and tmp_bits finds the slot's first bit.
            int tmp_lines = 0;
            int tmp_bits = 0;
            for (int i = 0; i < slotnum; i++)
            {
                if (i != 0)
                {
                    tmp_lines += slotLineCount[i - 1];
                }
                if (i != 0)
                {
                    tmp_bits += slotbitlength[i - 1];
                }
                if (m_TimeSlot[i] == null)
                {
                    // Header Y = 24 + 24 × earlier rows − 24 × offset + title height × slot. For
                    // slot 2 after two slots of 23 rows, a 48-pixel title and offset 0, that is 24
                    // + 1104 + 96 = 1224. SLOT_TITLE_HEIGHT still holds its earlier value for slot
                    // 0, where it is multiplied by zero.
                    m_TimeSlot[i] = new TextDisplay("",
                                                          "",
                                                          0,
                                                          DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                          0,
                                                          0);

                    m_TimeSlot[i].UseExternalFormat = true;
                }
                else
                {
                    m_TimeSlot[i].X =  0;
                    m_TimeSlot[i].Y =  DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }
                if (m_BurstType[i] == null)
                {
                    // The burst type starts at x = 160, after the "Demod Bits  Slot:" text drawn
                    // at x = 0.
                    m_BurstType[i] = new TextDisplay("",
                                                          "",
                                                          160,
                                                          DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                          0,
                                                          0);

                    m_BurstType[i].UseExternalFormat = true;
                }
                else
                {
                    m_BurstType[i].X = 160;
                    m_BurstType[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                }
                // Pilot bursts use a single-row header, and the slot line is placed on that same
                // row.
                if (m_BurstTypeVal == "Pilot)")
                {
                    SLOT_TITLE_HEIGHT = (int) DemodBitsLine.LINE_HEIGHT;

                    if (m_SlotLine[i] == null)
                    {
                        m_SlotLine[i] = new TextDisplay("",
                                                           "",
                                                           0,
                                                           DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                           0,
                                                           0);

                        m_SlotLine[i].UseExternalFormat = true;
                    }
                    else
                    {
                        m_SlotLine[i].X = 0;
                        m_SlotLine[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                    }

                }
                // MAC bursts put the channel type at x = 240 and the MAC index at x = 450 on the
                // first row. Subtypes above 1 add a second row holding the frame offset and the
                // slot line.
                if (m_BurstTypeVal == "MAC")
                {
                    if (m_SubTypeVal > 1)
                    {
                        SLOT_TITLE_HEIGHT = (int)DemodBitsLine.LINE_HEIGHT * 2;
                    }
                    else
                    {
                        SLOT_TITLE_HEIGHT = (int)DemodBitsLine.LINE_HEIGHT;
                    }

                    if (m_ChanType[i] == null)
                    {
                        m_ChanType[i] = new TextDisplay("",
                                                           "",
                                                           240,
                                                           DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                           0,
                                                           0);

                        m_ChanType[i].UseExternalFormat = true;
                    }
                    else
                    {
                        m_ChanType[i].X = 240;
                        m_ChanType[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                    }
                    if (m_MACIndex[i] == null)
                    {
                         m_MACIndex[i] = new TextDisplay("",
                                                           "",
                                                           450,
                                                           DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                           0,
                                                           0);

                         m_MACIndex[i].UseExternalFormat = true;
                    }
                    else
                    {
                         m_MACIndex[i].X = 450;
                         m_MACIndex[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                    }

                    if (m_SubTypeVal > 1)
                    {
                        if (m_FrameOffset[i] == null)
                        {
                            m_FrameOffset[i] = new TextDisplay("",
                                                               "",
                                                               0,
                                                               DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT,
                                                               0,
                                                               0);

                            m_FrameOffset[i].UseExternalFormat = true;
                        }
                        else
                        {
                            m_FrameOffset[i].X = 0;
                            m_FrameOffset[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT;
                        }
                    }
                    if (m_SubTypeVal > 1)
                    {
                        if (m_SlotLine[i] == null)
                        {
                            m_SlotLine[i] = new TextDisplay("",
                                                               "",
                                                               0,
                                                               DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT,
                                                               0,
                                                               0);

                            m_SlotLine[i].UseExternalFormat = true;
                        }
                        else
                        {
                            m_SlotLine[i].X = 0;
                            m_SlotLine[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT;
                        }
                    }
                    else
                    {
                        if (m_SlotLine[i] == null)
                        {
                            m_SlotLine[i] = new TextDisplay("",
                                                               "",
                                                               0,
                                                               DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                               0,
                                                               0);

                            m_SlotLine[i].UseExternalFormat = true;
                        }
                        else
                        {
                            m_SlotLine[i].X = 0;
                            m_SlotLine[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                        }
                    }
                }
                // Data and Preamble) bursts use a two-row header. The first row holds the
                // modulation at x = 220. The second row holds the preamble length, the MAC index
                // at x = 220 and the slot line.
                if (m_BurstTypeVal == "Data" || m_BurstTypeVal == "Preamble)")
                {
                    SLOT_TITLE_HEIGHT = (int)DemodBitsLine.LINE_HEIGHT * 2;
                    if (m_ModuType[i] == null)
                    {
                        m_ModuType[i] = new TextDisplay("",
                                                            "",
                                                            220,
                                                            DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                            0,
                                                            0);

                        m_ModuType[i].UseExternalFormat = true;
                    }
                    else
                    {
                        m_ModuType[i].X = 220;
                        m_ModuType[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                    }
                    if (m_BurstTypeVal == "Data")
                    {
                        isData = true;
                        if (m_ChanType[i] == null)
                        {
                            m_ChanType[i] = new TextDisplay("",
                                                                "",
                                                                290,
                                                                DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i,
                                                                0,
                                                                0);

                            m_ChanType[i].UseExternalFormat = true;
                        }
                        else
                        {
                            m_ChanType[i].X = 290;
                            m_ChanType[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i;
                        }
                    }
                    if (m_PreambleLength[i] == null)
                    {
                        m_PreambleLength[i] = new TextDisplay("",
                                                          "",
                                                          0,
                                                          DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT,
                                                          0,
                                                          0);

                        m_PreambleLength[i].UseExternalFormat = true;
                    }
                    else
                    {
                        m_PreambleLength[i].X = 0;
                        m_PreambleLength[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT;
                    }
                    if (m_MACIndex[i] == null)
                    {
                         m_MACIndex[i] = new TextDisplay("",
                                                          "",
                                                          220,
                                                          DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT,
                                                          0,
                                                          0);

                         m_MACIndex[i].UseExternalFormat = true;
                    }
                    else
                    {
                         m_MACIndex[i].X = 220;
                         m_MACIndex[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT;
                    }
                    if (m_SlotLine[i] == null)
                    {
                        m_SlotLine[i] = new TextDisplay("",
                                                           "",
                                                           0,
                                                           DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT,
                                                           0,
                                                           0);

                        m_SlotLine[i].UseExternalFormat = true;
                    }
                    else
                    {
                        m_SlotLine[i].X = 0;
                        m_SlotLine[i].Y = DemodBitsLine.BASIC_START_Y + DemodBitsLine.LINE_HEIGHT * tmp_lines - m_offset * SCROLL_HEIGHT + SLOT_TITLE_HEIGHT * i + DemodBitsLine.LINE_HEIGHT;
                    }

                }
                // Slot i's rows are filled here; each row takes line_count bits from the shared
                // array.
                for (int j = 0; j < slotLineCount[i]; j++)
                {
                    if (m_demodBitsResult[i][j] == null)
                    {
                        m_demodBitsResult[i][j] = new DemodBitsLine(j,
                                                                    DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT + DemodBitsLine.LINE_HEIGHT * tmp_lines + SLOT_TITLE_HEIGHT * (i + 1),
                                                                    isData,
                                                                    isIPh);
                    }
                    else
                    {
                        // The Index setter runs before IsData and IsIPh here, so a reused row's
                        // label comes from the flags it already held.
                        m_demodBitsResult[i][j].Index = j;
                        m_demodBitsResult[i][j].StartY = DemodBitsLine.BASIC_START_Y - m_offset * SCROLL_HEIGHT + DemodBitsLine.LINE_HEIGHT * tmp_lines + SLOT_TITLE_HEIGHT * (i + 1);
                        m_demodBitsResult[i][j].IsData = isData;
                        m_demodBitsResult[i][j].IsIPh = isIPh;
                    }
                    // For slot 1 after a 1600-bit slot 0, row 2 starts at 2 × 72 + 1600 = 1744 in
                    // binary mode.
                    int pos = j * line_count + tmp_bits;
                    int length;
                    // Every row is full except possibly the last: for 1600 bits, row 22 gets 1600
                    // % 72 = 16 bits. When the length is an exact multiple, the last row is also
                    // full.
                    if ((j + 1) * line_count
                        <= slotbitlength[i])
                    {
                        length = line_count;
                    }
                    else
                    {
                        length = slotbitlength[i] % line_count;
                    }
                    m_demodBitsResult[i][j].SetBits(bits,
                                                    pos,
                                                    length,
                                                    isBit,
                                                    isActive[i]);
                }
            }

            // Recounts rows and bounds m_offset so that paging works from the new table size.
            UpdataTotalLineNum();
            UpdateY();
        }

        /// <summary>
        /// Only stored; OnPaint adds the block index and wraps modulo 16.
        /// </summary>
        public int FirstSlot
        {
            set
            {
                m_FirstSlotVal = value;
            }
        }
        /// <summary>
        /// The array is stored as given. OnPaint reads it by slot index; SetDemodBits replaces it
        /// with zeros if its length differs from the slot count.
        /// </summary>
        public int[] PreambleLength
        {
            set
            {
                m_PreambleLengthVal = value;
            }
        }
        /// <summary>
        /// Entries of -1 are drawn as dashes. Like the other value arrays, it is replaced with
        /// zeros if its length differs from the slot count.
        /// </summary>
        public int[] MACIndex
        {
            set
            {
                m_MACIndexVal = value;
            }
        }
        /// <summary>
        /// -1 is drawn as "Unknown". It is shown only for MAC bursts with a subtype above 1.
        /// </summary>
        public int FrameOffset
        {
            set
            {
                m_FrameOffsetVal = value;
            }
        }
        /// <summary>
        /// Must be set before SetDemodBits: above 1 it adds the second MAC header row and creates
        /// the frame-offset displays.
        /// </summary>
        public int Subtype
        {
            set
            {
                m_SubTypeVal = value;
            }
        }
        /// <summary>
        /// Codes 0 to 4 are drawn as modulation names, for Data bursts only.
        /// </summary>
        public int[] Modutype
        {
            set
            {
                m_ModutypeVal = value;
            }
        }
        /// <summary>
        /// Interpreted with the data table for Data bursts and the MAC table for MAC bursts.
        /// </summary>
        public int[] ChanType
        {
            set
            {
                m_ChanTypeVal = value;
            }
        }

        /// <summary>
        /// Must be set before SetDemodBits, which picks the header layout and row labels from it.
        /// OnPaint compares it against the same exact strings.
        /// </summary>
        public string BurstType
        {
            set
            {
                m_BurstTypeVal = value;
            }
        }


        public bool IQBranch
        {
            set
            {
            }
        }
    }

}
