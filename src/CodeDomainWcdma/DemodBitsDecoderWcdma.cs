/*
 * Turns one code channel's demodulated WCDMA bit trace into two rich text boxes: a header that
 * names the channel, its code and a timing value, and a slot-by-slot bit table. The public entry
 * point returns at once on an empty trace, then picks a private decoder by link direction (isBase)
 * and channel type. Each decoder writes its header text, gets the bit rows from CdpDemodBitsUtils
 * with a channel-specific bits-per-slot and a header-bits value of 12, and places them under the
 * shared column header. When a colour array is given, decoders then select character ranges and
 * recolour them, so text must be written before any range is computed. The DPCH and DPCCH decoders
 * also colour the TPC, TFCI, FBI and pilot fields in every slot, using offsets built from bit
 * position tables.
 */
using System;
using System.Drawing;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.MAC.WcdmaCodeSearch;
using Agilent.SA.MAC.WcdmaDemodCommon;
using Agilent.SA.Measurements.WcdmaEnums;

namespace Agilent.SA.Measurements.CodeDomainWcdma
    {
    /// <summary>
    /// Holds no state: every member is static or const, so a call's output depends only on its
    /// arguments and on the two text boxes it rewrites.
    /// </summary>
    public class DemodBitsDecoderWcdma
        {
        private const string tableHeaderSlotNum = "  Slot   ";
        private const string tableHeaderData = "   Demod Bits Data";
        /// <summary>
        /// Every decoder writes this line, then an empty line, then the bit rows, so the rows start
        /// on the third text line. Its 27 visible characters plus the newline give Length 28. The
        /// DPCCH colouring adds tableHeader.Length + 1 to reach the first row, while the DPCH
        /// colouring measures Lines[0] and Lines[1] instead, so both offsets follow any change to
        /// this text.
        /// </summary>
        private const string tableHeader = "  Slot      Demod Bits Data\n";

        /// <summary>
        /// Writes a CPICH header and a QPSK bit table at a fixed 20 bits per slot; tDpch and
        /// pilotBits are accepted but not read here.
        /// </summary>
        private static void DecodeChannelBaseCpich(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            // The code label is "C" + level + "(" + index + ")", for example "C8(3)" for code
            // level 8, index 3; its length feeds the colour selection below.
            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Down Link CPICH ";

            headerTextBox.Text = channelInfo + codeInfo + "\n";

            // Only textColors[0] is read, so a single colour is enough; a null or empty array
            // leaves the header uncoloured.
            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                // Selection starts at 1 to skip the label's leading space. With " Down Link CPICH
                // " (17 characters) and "C8(3)" (5), it covers 16 + 5 = 21 characters, from index
                // 1 up to the end of the code label, and leaves the trailing newline uncoloured.
                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            // Uses 20 bits per slot, 12 header bits and a last argument of -1. The P-CCPCH decoder
            // differs only by passing +1 here.
            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringQpsk(
                slotNum,
                slotLength,
                20,
                12,
                bitsData,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Same layout as the CPICH decoder, except for the label and the +1 last argument to the
        /// QPSK formatter. The entry point calls it for WcdmaChannelType.ScCcpchQpsk.
        /// </summary>
        private static void DecodeChannelBasePCcpch(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Down Link P-CCPCH ";

            headerTextBox.Text = channelInfo + codeInfo + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringQpsk(
                slotNum,
                slotLength,
                20,
                12,
                bitsData,
                +1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Writes a DPCH header, with a second S-CCPCH line for some pilot lengths, and a QPSK bit
        /// table. Each slot's TPC, TFCI and pilot fields are coloured at offsets worked out from
        /// the per-code-level bit position table and the text layout.
        /// </summary>
        private static void DecodeChannelBaseDpch(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            // A tDpch of -999 is shown as "---"; any other value is printed as a number.
            string tDpchString = ( tDpch == -999 ) ? "---" : tDpch.ToString();

            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfoDpch = " Down Link DPCH ";
            // This label has the same 16-character length as " Down Link DPCH ", so the code
            // label, splitter and PILOT tag of the two header lines fall in the same columns.
            string channelInfoSccpch = "     or S-CCPCH ";
            
            string infoTpc = " TPC ";
            // Blanks of TPC's width keep the S-CCPCH line's PILOT tag under the DPCH line's PILOT
            // tag, since that line has no TPC tag.
            string infoTpcSpace = new string( ' ', infoTpc.Length );
            string infoSplitter = " : ";
            string infoPilot = " PILOT ";

            string textDpch = channelInfoDpch + codeInfo + infoSplitter + infoTpc + infoPilot + "tDPCH(" + tDpchString + ")\n";
            string textSccpch = channelInfoSccpch + codeInfo + infoSplitter + infoTpcSpace + infoPilot + "tS-CCPCH(" + tDpchString + ")\n";

            // The S-CCPCH line is added only for pilotBits of 8 or 16; for other pilot lengths the
            // header has one line.
            if ( ( pilotBits == 8 ) || ( pilotBits == 16 ) )
                {
                headerTextBox.Text = textDpch + textSccpch;
                }
            else
                {
                headerTextBox.Text = textDpch;
                }

            // Indexes 0, 1 and 3 are read, so at least four colours are needed; a shorter or null
            // array skips all header colouring.
            if ( textColors != null && textColors.Length > 3 )
                {
                headerTextBox.SuspendPaint();
                {
                // Tracks a running character offset. With a 5-character code label, the channel
                // and code run from 1 for 20 characters; adding 15 + 5 + 3 gives 24, where " TPC "
                // starts; adding 5 gives 29, where " PILOT " starts.
                int length = 1;

                headerTextBox.Select( length, ( channelInfoDpch.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];
                length = length + channelInfoDpch.Length - 1 + codeInfo.Length + infoSplitter.Length;

                headerTextBox.Select( length, ( infoTpc.Length ) );
                headerTextBox.SelectionColor = textColors[3];
                length = length + infoTpc.Length;

                headerTextBox.Select( length, ( infoPilot.Length ) );
                headerTextBox.SelectionColor = textColors[1];

                if ( ( pilotBits == 8 ) || ( pilotBits == 16 ) )
                    {
                    // The first line ends with its newline, so the second line starts at
                    // textDpch.Length; adding 1 skips that line's first character, as on the first
                    // line.
                    length = textDpch.Length + 1;

                    headerTextBox.Select( length, ( channelInfoSccpch.Length - 1 + codeInfo.Length ) );
                    headerTextBox.SelectionColor = textColors[0];
                    // Moves past the label, code, splitter and the blank TPC-width gap, landing on
                    // PILOT in the same column as the first line.
                    length = length + channelInfoSccpch.Length - 1 + codeInfo.Length + infoSplitter.Length + infoTpcSpace.Length;

                    headerTextBox.Select( length, ( infoPilot.Length ) );
                    headerTextBox.SelectionColor = textColors[1];
                    }
                }
                headerTextBox.ResumePaint();
                }

            int data1Bits;
            int tpcBits;
            int tfciBits;
            int data2Bits;
            int bitsPerSlot;
            // The 12 header bits are passed to the formatter and reused below as the character
            // offset from a row's start to its first bit.
            int headerBits = 12;

            // Field sizes come from a table keyed by code level and pilot length. The order data1,
            // TPC, TFCI, data2, pilot is shown by the offsets worked out below.
            CdpDemodBitsUtils.BitPositionTableDpch bitPositionTable = new CdpDemodBitsUtils.BitPositionTableDpch(
                codeLevel, pilotBits
                );

            data1Bits = bitPositionTable.data1Bits;
            tpcBits = bitPositionTable.tpcBits;
            tfciBits = bitPositionTable.tfciBits;
            data2Bits = bitPositionTable.data2Bits;
            bitsPerSlot = bitPositionTable.bitsPerSlot;

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringQpsk(
                slotNum,
                slotLength,
                bitsPerSlot,
                headerBits,
                bitsData,
                -1
                );

            // The character width of one slot's block, used to step the colour ranges slot by
            // slot. The slotLength check avoids a division by zero, and an empty string leaves it
            // 0, so every slot reuses the first slot's offsets.
            int bitsPerLine = 0;
            if ( bitsString.Length != 0 && slotLength != 0 )
                {
                bitsPerLine = ( bitsString.Length / slotLength );
                }

            // The table must be set before the position maths, because that maths reads
            // bitsTextBox.Lines to measure rows.
            bitsTextBox.Text = tableHeader + "\n" + bitsString;

            // Bit offsets inside a slot: TPC starts after data1 (preRoom), TFCI starts after TPC
            // (postRoom), and the pilot is the last field, starting at bitsPerSlot - pilotBits.
            int preRoom = data1Bits;
            int postRoom = preRoom + tpcBits;
            int remainder = bitsPerSlot - pilotBits;

            // Every bit offset is split into whole hundreds and a remainder below 100, and each
            // remainder is divided by 20. The hundreds pick a group of rows, and the division by
            // 20 adds one character for each full group of 20 in the remainder.
            int baseNr = 100;
            int hex = bitsPerSlot / baseNr;
            int mod = bitsPerSlot % baseNr;
            int newLineLen = 8;
            int linePerSection1hex = mod / 20;

            int idx = preRoom / baseNr;
            int rem = preRoom % baseNr;

            int cent = rem / 20;
            // A nonzero remainder gives one extra character per full 20-group before the field. A
            // remainder of exactly 0 gives -1, which moves the start one character back. For
            // example, preRoom 44 gives rem 44 and cent 2, so 2 extra characters.
            int linePreSection1hex = (rem != 0) ? ( cent ) : (cent - 1);

            int remStop = rem + tpcBits;
            int lineRemStopHex = remStop / 20;
            // Counts the 20-group characters that fall inside the TPC span, found as the groups at
            // its end minus the groups at its start; it widens the TPC selection by that many
            // characters.
            int linePostSection1hex = ((remStop != 0) ? (lineRemStopHex) : (lineRemStopHex - 1)) - linePreSection1hex;

            int remPost = postRoom / baseNr;
            int remPostMod = postRoom % baseNr;
            int centPostMod = remPostMod / 20;
            int linePostSection1remHex = (remPostMod != 0) ? (centPostMod) : (centPostMod - 1);

            int remPostStop = remPostMod + tfciBits;
            int centPostModStop = remPostStop / 20;
            int linePostSection1sectionHex = ((remPostStop != 0) ? (centPostModStop) : (centPostModStop - 1)) - linePostSection1remHex;

            int remRemain = remainder / baseNr;
            int remRemainMod = remainder % baseNr;
            int centRemainMod = remRemainMod / 20;
            int lineRemainSection1remHex = (remRemainMod != 0) ? (centRemainMod) : (centRemainMod - 1);

            int remRemainStop = remRemainMod + pilotBits;
            int centRemainModStop = remRemainStop / 20;
            int lineRemainSection1sectionHex = ((remRemainStop != 0) ? (centRemainModStop) : (centRemainModStop - 1)) - lineRemainSection1remHex;

            // The character offset of the third text line, where the bit rows begin. With the
            // header line of 27 characters and the empty second line, this is 27 + 1 + 0 + 1 = 29.
            int positionTab = bitsTextBox.Lines[0].Length + 1 + bitsTextBox.Lines[1].Length + 1;
            // The character stride of one group of rows covering 100 bits: 12 * 2 + 100 + 8 + 2 =
            // 134. Only the hundreds branch uses it.
            int newLength = (headerBits * 2) + baseNr + newLineLen + 2;
            int lengthRem = (headerBits * 2) + mod + linePerSection1hex + 2;

            int positionSpace;
            int positionSpace2;
            int positionSpace3;
            int positionSpace4;
            int positionSpace5;
            int positionSpace6;

            // A slot under 100 bits (hex 0) keeps every field in the first pair of rows, so no
            // row-group stride is added.
            if (hex < 1)
                {
                int spaceLength = bitsTextBox.Lines[2].Length;
                // Each field start is the row offset, plus the 12 header characters, plus half the
                // bit offset, plus the 20-group characters. For example, preRoom 4 gives 29 + 12 +
                // 2 + 0 = 43. The matching position one row down adds the row length plus its
                // newline, so each field is coloured in both rows of the slot.
                positionSpace = positionTab + headerBits + preRoom / 2 + linePreSection1hex;
                positionSpace2 = positionSpace + spaceLength + 1;
                positionSpace3 = positionTab + headerBits + postRoom / 2 + linePostSection1remHex;
                positionSpace4 = positionSpace3 + spaceLength + 1;
                positionSpace5 = positionTab + headerBits + remainder / 2 + lineRemainSection1remHex;
                positionSpace6 = positionSpace5 + spaceLength + 1;
                }
            else
                {
                // For slots of 100 bits or more, each field's hundreds value picks a row group:
                // idx * newLength moves to it, and Lines[idx * 2 + 2] measures the row that holds
                // the field, with the newline added to reach the row below.
                int spaceLength = bitsTextBox.Lines[(idx * 2) + 2].Length + 1;
                positionSpace = positionTab + (idx * newLength) + headerBits + rem / 2 + linePreSection1hex;
                positionSpace2 = positionSpace + spaceLength;
                int spaceLength3 = bitsTextBox.Lines[(remPost * 2) + 2].Length + 1;
                positionSpace3 = positionTab + (remPost * newLength) + headerBits + remPostMod / 2 +
                                 linePostSection1remHex;
                positionSpace4 = positionSpace3 + spaceLength3;
                int spaceLength5 = bitsTextBox.Lines[(remRemain * 2) + 2].Length + 1;
                positionSpace5 = positionTab + (remRemain * newLength) + headerBits + remRemainMod / 2 +
                                lineRemainSection1remHex;
                positionSpace6 = positionSpace5 + spaceLength5;
                }

            if ( textColors != null && textColors.Length > 3 )
                {
                bitsTextBox.SuspendPaint();
                int seg = 0;
                
                // Each slot's block is bitsPerLine characters wide, so adding bitsPerLine * l to
                // the first slot's offsets reaches the same fields in slot l.
                for (int l = 0; l < slotLength; l++)
                {
                seg = bitsPerLine * l;

                // Half the field's bits per row, plus its inner 20-group characters, gives the
                // selection width. For example, 2 TPC bits with no group boundary select 1
                // character in each row.
                bitsTextBox.Select( seg + positionSpace, ( tpcBits / 2 + linePostSection1hex ) );
                bitsTextBox.SelectionColor = textColors[3];

                bitsTextBox.Select( seg + positionSpace2, ( tpcBits / 2 + linePostSection1hex ) );
                bitsTextBox.SelectionColor = textColors[3];

                // TFCI is always painted gray, whatever the colour array holds.
                bitsTextBox.Select( seg + positionSpace3, ( tfciBits / 2 + linePostSection1sectionHex ) );
                bitsTextBox.SelectionColor = Color.Gray;

                bitsTextBox.Select( seg + positionSpace4, ( tfciBits / 2 + linePostSection1sectionHex ) );
                bitsTextBox.SelectionColor = Color.Gray;

                // The pilot is coloured with textColors[1], the same colour as the PILOT tag in
                // the header.
                bitsTextBox.Select( seg + positionSpace5, ( pilotBits / 2 + lineRemainSection1sectionHex ) );
                bitsTextBox.SelectionColor = textColors[1];

                bitsTextBox.Select( seg + positionSpace6, ( pilotBits / 2 + lineRemainSection1sectionHex ) );
                bitsTextBox.SelectionColor = textColors[1];
                }

                bitsTextBox.ResumePaint();
                }
            }

        /// <summary>
        /// Writes an HS-PDSCH 64QAM header and a 960-bits-per-slot table; pilotBits is not read.
        /// </summary>
        private static void DecodeChannelBaseHsPdsch64Qam(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            DemodBitsFormatType formatType,
            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";

            string channelInfo = " Down Link HS-PDSCH ";
            string modulationInfo = " (64QAM) or UNKNOWN ";
            string infoSplitter = " : ";

            string tDpchString = ( tDpch == -999 ) ? "---" : tDpch.ToString();
            headerTextBox.Text = channelInfo + codeInfo + modulationInfo + infoSplitter + "tHS-PDSCH(" + tDpchString + ")" + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                // Colours the channel, code and modulation text; the splitter and timing value
                // keep the default colour.
                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length + modulationInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            string bitsString;
            // DemodBitsFormatType.Binary picks the binary formatter; any other format value falls
            // through to the hex formatter.
            if ( formatType == DemodBitsFormatType.Binary )
                {
                bitsString = CdpDemodBitsUtils.GenerateDemodBitsString64Qam(
                    slotNum,
                    slotLength,
                    960,
                    12,
                    bitsData
                    );
                }
            else
                {
                bitsString = CdpDemodBitsUtils.GenerateDemodBitsString64QamHex(
                    slotNum,
                    slotLength,
                    960,
                    12,
                    bitsData
                    );
                }

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Same as the 64QAM decoder, with the 16QAM label, 640 bits per slot and the 16QAM binary
        /// and hex formatters.
        /// </summary>
        private static void DecodeChannelBaseHsPdsch16Qam(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            DemodBitsFormatType formatType,
            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";

            string channelInfo = " Down Link HS-PDSCH ";
            string modulationInfo = " (16QAM) or UNKNOWN ";
            string infoSplitter = " : ";

            string tDpchString = ( tDpch == -999 ) ? "---" : tDpch.ToString();
            headerTextBox.Text = channelInfo + codeInfo + modulationInfo + infoSplitter + "tHS-PDSCH(" + tDpchString + ")" + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length + modulationInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            string bitsString;
            if ( formatType == DemodBitsFormatType.Binary )
                {
                bitsString = CdpDemodBitsUtils.GenerateDemodBitsString16Qam(
                    slotNum,
                    slotLength,
                    640,
                    12,
                    bitsData
                    );
                }
            else
                {
                bitsString = CdpDemodBitsUtils.GenerateDemodBitsString16QamHex(
                    slotNum,
                    slotLength,
                    640,
                    12,
                    bitsData
                    );
                }

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// HS-PDSCH QPSK shows 320 bits per slot through the QPSK formatter with -1. It takes no
        /// formatType, so this channel has no hex view.
        /// </summary>
        private static void DecodeChannelBaseHsPdschQpsk(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";

            string channelInfo = " Down Link HS-PDSCH ";
            string modulationInfo = " (QPSK) or UNKNOWN  ";
            string infoSplitter = " : ";

            string tDpchString = ( tDpch == -999 ) ? "---" : tDpch.ToString();
            headerTextBox.Text = channelInfo + codeInfo + modulationInfo + infoSplitter + "tHS-PDSCH(" + tDpchString + ")" + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length + modulationInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringQpsk(
                slotNum,
                slotLength,
                320,
                12,
                bitsData,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Writes an HS-SCCH header and a QPSK table of 40 bits per slot; the header's timing label
        /// text is written as shown.
        /// </summary>
        private static void DecodeChannelBaseHsScch(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";

            string channelInfo = " Down Link HS-SCCH ";
            string modulationInfo = " or UNKNOWN ";
            string infoSplitter = " : ";

            string tDpchString = ( tDpch == -999 ) ? "---" : tDpch.ToString();
            headerTextBox.Text = channelInfo + codeInfo + modulationInfo + infoSplitter + "tHS-PDSCH(" + tDpchString + ")" + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length + modulationInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringQpsk(
                slotNum,
                slotLength,
                40,
                12,
                bitsData,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Handles downlink channel types that no case matches. It builds a DPCH-style header and
        /// sizes the table from the code level alone.
        /// </summary>
        private static void DecodeChannelBaseUnknown(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            int slotLength,
            int slotNum,

            int tDpch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";

            string channelInfo = " Down Link UNKNOWN ";
            string modulationInfo = "";
            string infoSplitter = " : ";

            string tDpchString = ( tDpch == -999 ) ? "---" : tDpch.ToString();
            // An empty modulationInfo keeps the same concatenation and selection arithmetic as the
            // HS decoders while adding nothing to the text.
            headerTextBox.Text = channelInfo + codeInfo + modulationInfo + infoSplitter + "tDPCH(" + tDpchString + ")" + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length + modulationInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            // A pilot length of 0 is passed so the table is used only for bitsPerSlot at this code
            // level; no field is coloured here.
            CdpDemodBitsUtils.BitPositionTableDpch bitPositionTable = new CdpDemodBitsUtils.BitPositionTableDpch(
                codeLevel, 0
                );
            int bitsPerSlot = bitPositionTable.bitsPerSlot;

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringQpsk(
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Writes an uplink DPCCH header that lists only the fields this slot format carries, and
        /// an HPSK bit table. Each slot's pilot, TFCI, FBI and TPC bits are coloured with one
        /// character per bit.
        /// </summary>
        private static void DecodeChannelMobileDpcch(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            DemodIqBranchType iqPart,
            DemodModSchemeType modScheme,

            int slotFormat,

            int slotLength,
            int slotNum,

            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            // The table is built first because the header text depends on whether the slot format
            // has TFCI and FBI bits.
            CdpDemodBitsUtils.BitPositionTableDpcch bitPositionTable = new CdpDemodBitsUtils.BitPositionTableDpcch(
                slotFormat, pilotBits
                );

            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Up Link DPCCH ";

            string infoSplitter = " : ";
            string infoPilot = " PILOT ";
            // A field with zero bits gets an empty tag, so it drops out of the header, and the
            // running offset below moves past it by 0.
            string infoTFci = ( bitPositionTable.tfciBits != 0 ) ? " TFCI " : "";
            string infoFbi = ( bitPositionTable.fbiBits != 0 ) ? " FBI " : "";
            string infoTpc = " TPC ";

            headerTextBox.Text = channelInfo + codeInfo + infoSplitter + infoPilot + infoTFci + infoFbi + infoTpc + "\n";

            // Indexes 0 to 3 are read, so four or more colours are needed; otherwise the header
            // stays uncoloured.
            if ( textColors != null && textColors.Length > 3 )
                {
                headerTextBox.SuspendPaint();
                {
                // The offset walks the header: for a 15-character label and a 5-character code it
                // reaches 1 + 14 + 5 + 3 = 23 for PILOT, then adds each tag's length in turn.
                int length = 1;

                headerTextBox.Select( length, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];
                length = length + channelInfo.Length - 1 + codeInfo.Length + infoSplitter.Length;

                headerTextBox.Select( length, ( infoPilot.Length ) );
                headerTextBox.SelectionColor = textColors[1];
                length = length + infoPilot.Length;

                if ( bitPositionTable.tfciBits != 0 )
                    {
                    headerTextBox.Select( length, ( infoTFci.Length ) );
                    headerTextBox.SelectionColor = textColors[0];
                    }
                // The offset moves on even when TFCI is absent; an empty tag adds 0, so TPC is
                // still found.
                length = length + infoTFci.Length;

                if ( bitPositionTable.fbiBits != 0 )
                    {
                    headerTextBox.Select( length, ( infoFbi.Length ) );
                    headerTextBox.SelectionColor = textColors[2];
                    }
                length = length + infoFbi.Length;

                headerTextBox.Select( length, ( infoTpc.Length ) );
                headerTextBox.SelectionColor = textColors[3];
                }
                headerTextBox.ResumePaint();
                }

            // Uplink bits per slot depend on code level, I/Q branch and modulation scheme rather
            // than on slot format.
            int bitsPerSlot = CdpDemodBitsUtils.GetBitsPerSlotMS(
                codeLevel, iqPart, modScheme
                );

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringHpsk(
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                iqPart,
                -1
                );

            // The width of one slot block, as in the DPCH decoder; a zero slotLength or an empty
            // string leaves it 0.
            int bitsPerLine = 0;
            if ( bitsString.Length != 0 && slotLength != 0 )
                {
                bitsPerLine = ( bitsString.Length / slotLength );
                }

            // Set before colouring so the offsets below index into this text.
            bitsTextBox.Text = tableHeader + "\n" + bitsString;

            int branchNr = iqPart == DemodIqBranchType.DemodIBranch ? 1 : 2;

            int tfciBits = bitPositionTable.tfciBits;
            int fbiBits = bitPositionTable.fbiBits;
            int tpcBits = bitPositionTable.tpcBits;

            int dataBits = 0;
            // Field starts inside a slot: pilot at 0, TFCI at pilotBits, FBI at pilotBits + TFCI
            // (tficPosition) and TPC at pilotBits + TFCI + FBI (fbiPosition). For example, 6
            // pilot, 2 TFCI, 0 FBI and 2 TPC bits put TFCI at 6–7 and TPC at 8–9.
            int pilotPosition = 0 + pilotBits;
            int tficPosition = pilotPosition + tfciBits;
            int fbiPosition = pilotPosition + tfciBits + fbiBits;

            if ( textColors != null && textColors.Length > 3)
                {
                bitsTextBox.SuspendPaint();
                int seg = 0;

                for (int l = 0; l < slotLength; l++)
                {
                // The slot's first bit sits after the header line and its newline, then the empty
                // line (tableHeader.Length + 1), then l slot blocks and 12 header characters. For
                // slot 0 this is 28 + 1 + 0 + 12 = 41.
                seg = tableHeader.Length + 1 + bitsPerLine * l + 12;

                // Each bit is one character here, so field widths are raw bit counts. This differs
                // from the DPCH decoder, which halves them across two rows.
                bitsTextBox.Select( ( seg + dataBits ), pilotBits );
                bitsTextBox.SelectionColor = textColors[1];

                if ( tfciBits != 0 )
                    {
                    bitsTextBox.Select( ( seg + pilotPosition ), tfciBits );
                    bitsTextBox.SelectionColor = textColors[0];
                    }

                if ( fbiBits != 0 )
                    {
                    bitsTextBox.Select( ( seg + tficPosition ), fbiBits );
                    bitsTextBox.SelectionColor = textColors[2];
                    }

                bitsTextBox.Select( ( seg + fbiPosition ), tpcBits );
                bitsTextBox.SelectionColor = textColors[3];
                }

                bitsTextBox.ResumePaint();
                }
            }

        /// <summary>
        /// Writes an uplink HS-DPCCH header with its timing value and a bit table built by the
        /// HARQ-aware HPSK formatter, which also receives the HARQ/CQI trace.
        /// </summary>
        private static void DecodeChannelMobileHsDpcch(
            SAListValue < float > bitsData,
            int[] hArqCqiTrace,

            int codeLevel,
            int codeIndex,

            DemodIqBranchType iqPart,
            DemodModSchemeType modScheme,

            int slotFormat,

            int slotLength,
            int slotNum,

            int tHsDpcch,
            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Up Link HS-DPCCH ";
            // tHsDpcch is printed as it is; unlike the downlink decoders, -999 is not turned into
            // "---".
            string modulationInfo = " tHS-DPCCH(" + tHsDpcch.ToString() + ")";

            headerTextBox.Text = channelInfo + codeInfo + modulationInfo + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            int bitsPerSlot = CdpDemodBitsUtils.GetBitsPerSlotMS(
                codeLevel, iqPart, modScheme
                );

            // hArqCqiTrace is passed straight through; this method neither checks nor reads it.
            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringHpskHArq(
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                iqPart,
                -1,
                hArqCqiTrace
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Writes an uplink E-DPCCH header and an HPSK table sized from code level, I/Q branch and
        /// modulation scheme; no fields are coloured.
        /// </summary>
        private static void DecodeChannelMobileEDpcch(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            DemodIqBranchType iqPart,
            DemodModSchemeType modScheme,

            int slotLength,
            int slotNum,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Up Link E-DPCCH ";

            headerTextBox.Text = channelInfo + codeInfo + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            int bitsPerSlot = CdpDemodBitsUtils.GetBitsPerSlotMS(
                codeLevel, iqPart, modScheme
                );

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringHpsk(
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                iqPart,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Called by the entry point for WcdmaChannelType.HHsDpcchUlHpsk. The header label is
        /// written exactly as shown, and the table comes from the IQ variant of the HPSK formatter,
        /// which also takes the modulation scheme.
        /// </summary>
        private static void DecodeChannelMobileDpdchOrEDpdchOrUnknown(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            DemodIqBranchType iqPart,
            DemodModSchemeType modScheme,

            int slotLength,
            int slotNum,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Up Link DPDCH or or E-DPDCH or UNKNOWN ";

            headerTextBox.Text = channelInfo + codeInfo + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            int bitsPerSlot = CdpDemodBitsUtils.GetBitsPerSlotMS(
                codeLevel, iqPart, modScheme
                );

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringHpskIQ(
                iqPart,
                modScheme,
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Handles E-DPDCH with the same IQ formatter as the method above; only the header label
        /// differs.
        /// </summary>
        private static void DecodeChannelMobileEDpdchOrUnknown(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            DemodIqBranchType iqPart,
            DemodModSchemeType modScheme,

            int slotLength,
            int slotNum,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Up Link E-DPDCH or UNKNOWN ";

            headerTextBox.Text = channelInfo + codeInfo + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            int bitsPerSlot = CdpDemodBitsUtils.GetBitsPerSlotMS(
                codeLevel, iqPart, modScheme
                );

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringHpskIQ(
                iqPart,
                modScheme,
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Serves WcdmaChannelType.DpdchUlHpsk and every uplink type with no case of its own, using
        /// the plain HPSK formatter with the I/Q branch.
        /// </summary>
        private static void DecodeChannelMobileDpdchOrUnknown(
            SAListValue < float > bitsData,

            int codeLevel,
            int codeIndex,

            DemodIqBranchType iqPart,
            DemodModSchemeType modScheme,

            int slotFormat,

            int slotLength,
            int slotNum,

            int pilotBits,

            FlickerFreeRichTextBox headerTextBox,
            FlickerFreeRichTextBox bitsTextBox,

            Color[] textColors
            )
            {
            string codeLevelStr = codeLevel.ToString();
            string codeIndexStr = codeIndex.ToString();

            string codeInfo = "C" + codeLevelStr + "(" + codeIndex + ")";
            string channelInfo = " Up Link DPDCH or UNKNOWN ";

            headerTextBox.Text = channelInfo + codeInfo + "\n";

            if ( textColors != null && textColors.Length > 0 )
                {
                headerTextBox.SuspendPaint();

                headerTextBox.Select( 1, ( channelInfo.Length - 1 + codeInfo.Length ) );
                headerTextBox.SelectionColor = textColors[0];

                headerTextBox.ResumePaint();
                }

            int bitsPerSlot = CdpDemodBitsUtils.GetBitsPerSlotMS(
                codeLevel, iqPart, modScheme
                );

            string bitsString = CdpDemodBitsUtils.GenerateDemodBitsStringHpsk(
                slotNum,
                slotLength,
                bitsPerSlot,
                12,
                bitsData,
                iqPart,
                -1
                );

            bitsTextBox.Text = tableHeader + "\n" + bitsString;
            }

        /// <summary>
        /// Decodes the title and the bits data
        /// </summary>
        /// <param name = "isBase" >The is base.</param>
        /// <param name = "codeLevel" >The code level.</param>
        /// <param name = "codeIndex" >Index of the code.</param>
        /// <param name = "iqPart" >The iq part.</param>
        /// <param name = "channelType" >Type of the channel.</param>
        /// <param name = "modScheme" >The mod scheme.</param>
        /// <param name = "slotNum" >The slot num.</param>
        /// <param name = "pilotLength" >Length of the pilot.</param>
        /// <param name = "tauValue" >The tau value.</param>
        /// <param name = "slotFormat" >The slot format.</param>
        /// <param name = "formatType" >Type of the format.</param>
        /// <param name = "headerTextBox" >The header text box.</param>
        /// <param name = "bitsTextBox" >The bits text box.</param>
        /// <param name = "slotLength" >Length of the slot.</param>
        /// <param name = "bitsTrace" >The bits trace.</param>
        /// <param name="hArqCqiTrace">hArq/cqi trace to decode</param>
        /// <param name="textColors">The textModel colors</param>
        public static void DecodeTitleAndBitsStream(
          bool isBase, int codeLevel, int codeIndex,
          DemodIqBranchType iqPart, WcdmaChannelType channelType, DemodModSchemeType modScheme,
          int slotNum, int pilotLength, int tauValue, int slotFormat, 
          DemodBitsFormatType formatType, FlickerFreeRichTextBox headerTextBox, FlickerFreeRichTextBox bitsTextBox, int slotLength, 
          SAListValue < float > bitsTrace, int[] hArqCqiTrace, Color[] textColors
          )
          {
            // A null or empty trace returns at once, leaving both text boxes with their previous
            // contents.
            if (( bitsTrace == null ) || ( bitsTrace.Length == 0 ))
            {
            return;
            }

          // Downlink: the switch covers seven channel types, sends any other type to the unknown
          // decoder, and passes tauValue and pilotLength in as tDpch and pilotBits.
          if ( isBase )
          {
          switch (channelType)
          {
          case WcdmaChannelType.CpichDlQpsk:
          {
          DecodeChannelBaseCpich(
          bitsTrace, 
          codeLevel, codeIndex, 
          slotLength, slotNum, 
          tauValue, pilotLength, 
          headerTextBox, bitsTextBox, 
          textColors
          );
          }
          break;
          // ScCcpchQpsk is sent to the P-CCPCH decoder.
          case WcdmaChannelType.ScCcpchQpsk:
          {
          DecodeChannelBasePCcpch(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          textColors
          );
          }
          break;
          case WcdmaChannelType.DpchDlQpsk:
          {
          DecodeChannelBaseDpch(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          textColors
          );
          }
          break;
          case WcdmaChannelType.HsPdsch64Qam:
          {
          DecodeChannelBaseHsPdsch64Qam(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          formatType,
          textColors
          );
          }
          break;
          case WcdmaChannelType.HsPdsch16Qam:
          {
          DecodeChannelBaseHsPdsch16Qam(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          formatType,
          textColors
          );
          }
          break;
          case WcdmaChannelType.HsPdschQpsk:
          {
          DecodeChannelBaseHsPdschQpsk(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          textColors
          );
          }
          break;
          case WcdmaChannelType.HsScchQpsk:
          {
          DecodeChannelBaseHsScch(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          textColors
          );
          }
          break;
          // Unmatched downlink types get the generic header and a table sized from the code level.
          default:
          {
          DecodeChannelBaseUnknown(
          bitsTrace,
          codeLevel, codeIndex,
          slotLength, slotNum,
          tauValue, pilotLength,
          headerTextBox, bitsTextBox,
          textColors
          );
          }
          break;
          }
          // Returning here keeps downlink input out of the uplink switch below.
          return;
          }

          // Uplink: slotFormat and pilotLength reach only the DPCCH and DPDCH decoders, and
          // hArqCqiTrace reaches only HS-DPCCH.
          switch (channelType)
            {
            case WcdmaChannelType.DpcchUlBpsk:
                {
                DecodeChannelMobileDpcch(
                bitsTrace,
                codeLevel, codeIndex,
                iqPart, modScheme,
                slotFormat,
                slotLength, slotNum,
                pilotLength,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            // tauValue is shown as the HS-DPCCH timing value in the header.
            case WcdmaChannelType.HsDpcchUlHpsk:
                {
                DecodeChannelMobileHsDpcch(
                bitsTrace, hArqCqiTrace,
                codeLevel, codeIndex,
                iqPart, modScheme,
                slotFormat,
                slotLength, slotNum, tauValue,
                pilotLength,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            case WcdmaChannelType.EDpcchUlBpsk:
                {
                DecodeChannelMobileEDpcch(
                bitsTrace,
                codeLevel, codeIndex,
                iqPart, modScheme,
                slotLength, slotNum,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            case WcdmaChannelType.DpdchUlHpsk:
                {
                DecodeChannelMobileDpdchOrUnknown(
                bitsTrace, 
                codeLevel, codeIndex,
                iqPart, modScheme, 
                slotFormat,
                slotLength, slotNum,
                pilotLength,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            case WcdmaChannelType.EDpdchUlHpsk:
                {
                DecodeChannelMobileEDpdchOrUnknown(
                bitsTrace, 
                codeLevel, codeIndex, 
                iqPart, modScheme,
                slotLength, slotNum,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            // This type is sent to the combined DPDCH/E-DPDCH decoder, which uses the IQ
            // formatter.
            case WcdmaChannelType.HHsDpcchUlHpsk:
                {
                DecodeChannelMobileDpdchOrEDpdchOrUnknown(
                bitsTrace, 
                codeLevel, codeIndex, 
                iqPart, modScheme, 
                slotLength, slotNum,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            // Any other uplink type falls back to the DPDCH decoder.
            default:
                {
                DecodeChannelMobileDpdchOrUnknown(
                bitsTrace, 
                codeLevel, codeIndex, 
                iqPart, modScheme, 
                slotFormat,
                slotLength, slotNum, 
                pilotLength,
                headerTextBox, bitsTextBox,
                textColors
                );
                }
            break;
            }
            }

        }
    }
