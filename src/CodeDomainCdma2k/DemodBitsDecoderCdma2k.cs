/*
 * Turns a demodulated bit trace for one cdma2000 code channel into the text shown in two rich text
 * boxes: a channel-name header and a table of bits. DecodeTitleAndBitsStreamC2k picks the channel
 * name from the detected downlink or uplink channel type and hands everything to
 * DecodeChannelBasePch. DecodeChannelBasePch writes and colors the header and asks
 * GenerateDemodBitsC2k for the bit table. The table holds one section per measurement interval,
 * with each bit printed as 0, 1 or X in blocks of ten and at most fifty per row. All members are
 * static, so no state is kept between calls.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.MAC;
using MAC_CdpCdma2k = Agilent.SA.MAC.CalcResultsCdpCdma2k;
using MAC_Cdma2kDemodCommon = Agilent.SA.MAC.Cdma2kDemodCommon;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    public class DemodBitsDecoderCdma2k
    {
        /// <summary>
        /// Number of ten-bit blocks per printed row; GenerateDemodBitsC2k breaks a row after
        /// NUM_OF_BLOCKS_PER_LINE * NUM_OF_BIT_IN_BLOCK = 50 bits.
        /// </summary>
        public const int NUM_OF_BLOCKS_PER_LINE = 5;
        public const int NUM_OF_BITS_PER_BLOCK = 20;
        /// <summary>
        /// Bits between the spaces inside a row; a space follows every tenth bit of a branch.
        /// </summary>
        public const int NUM_OF_BIT_IN_BLOCK = 10;
        private const string tableHeaderData = " Demod Bits Data";
        private const string tableHeader = " Demod Bits Data";
        /// <summary>
        /// Prefix for the absolute interval offset written into each section header.
        /// </summary>
        private const string measOffsetString = " Meas Offset: ";
        /// <summary>
        /// Dashed separator, framed by newlines, that ends each section header so the bit rows
        /// start on a line of their own.
        /// </summary>
        private const string lineString = "\n-------------------------------------------------------\n";

        public DemodBitsDecoderCdma2k()
        {
        }

        /// <summary>
        /// Maps one demodulated value to its display character: 0 gives "0", 1 gives "1", -1 gives
        /// "X", and any other value, such as 2 or 0.5, falls back to "0". Callers pass an int
        /// truncated from the float trace, so 0.9 arrives here as 0.
        /// </summary>
        private static string BitToDigitString(double bit)
        {
            string bitInChar ;
            if (bit == 0)
                bitInChar =  "0";
            else if (bit == 1)
                bitInChar = "1";
            else if (bit == -1)
                bitInChar = "X";
            else
                bitInChar = "0";

            return bitInChar;
        }


        /// <summary>
        /// Turns the branch value into the text name that the uplink channel detector takes;
        /// IQ_PART and I_PART get their own names, and every other value, not just Q_PART, yields
        /// "Q_PART".
        /// </summary>
        private static string ChannelIqBranchText(DemodIqBranchType iqPart)
        {
            if (iqPart == DemodIqBranchType.IQ_PART)
                return "IQ_PART";
            else if (iqPart == DemodIqBranchType.I_PART)
                return "I_PART";

            return "Q_PART";
        }

        /// <summary>
        /// Picks a header label for the channel at codeLevel and codeIndex and draws the header and
        /// bit table into the two boxes. Downlink detection (isBase) uses only level and index,
        /// while uplink detection also needs the IQ branch name. Every detected type, including
        /// unknown and unmatched ones, ends in the same DecodeChannelBasePch call, so only the
        /// label differs.
        /// </summary>
        public static void DecodeTitleAndBitsStreamC2k(bool isBase, int iqBranch, int codeLevel, int codeIndex, int measInterval, int measOffset, SpannedArray<float> bitsTrace, FlickerFreeRichTextBox headerTextBox, FlickerFreeRichTextBox bitsTextBox)
        {
            // A null or empty trace returns before either box is touched, so both boxes keep
            // whatever they showed last.
            if (bitsTrace == null || bitsTrace.Length == 0)
                return;

            if (isBase == true)
            {
                // Every label starts with a space; DecodeChannelBasePch relies on that when it
                // colors the header from index 1 onward.
                switch (MAC_CdpCdma2k.ProcCommon.DoDetectChannelTypeDownlink(codeLevel, codeIndex))
                {
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_PILOT_CHAN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Pilot Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_TD_PILOT_CHAN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Transmit Diversity Pilot Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_SYNC_CHAN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Sync Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_PAGE_CHAN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Paging Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_QPCH_1):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Quick Paging Channel 1", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_QPCH_2):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Quick Paging Channel 2", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_QPCH_3):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Forward Quick Paging Channel 3", headerTextBox, bitsTextBox);
                        break;
                    // An unknown forward channel gets a single-space label, which leaves nothing
                    // to color in the header.
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_FWD_UNKNOWN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " ", headerTextBox, bitsTextBox);
                        break;
                    // Types the detector returns that this switch does not list are shown as
                    // UNDECODED rather than blank.
                    default:
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " UNDECODED", headerTextBox, bitsTextBox);
                        break;
                }
            }
            else
            {
                switch (MAC_CdpCdma2k.ProcCommon.DoDetectChannelTypeUplink(codeLevel, codeIndex, ChannelIqBranchText((DemodIqBranchType)iqBranch)))
                {
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_RACH_CHAN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Common Control Channel or Reverse Enhanced Access Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_USCH_CHAN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Dedicated Control Channel", headerTextBox, bitsTextBox);
                        break;
                    // Gets the same label as CDMA2K_RACH_CHAN.
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_RACH_CHAN_I):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Common Control Channel or Reverse Enhanced Access Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_USCH_CHAN_Q):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Fundamental Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_PILOT_CHAN_Q):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Pilot Channel", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_SUP1_CHAN_I):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Supplemental Channel 1", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_SUP2_CHAN_Q):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " Reverse Supplemental Channel 2", headerTextBox, bitsTextBox);
                        break;
                    case (MAC_Cdma2kDemodCommon.Cdma2kChannelType.CDMA2K_UNKNOWN):
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " ", headerTextBox, bitsTextBox);
                        break;
                    default:
                        DecodeChannelBasePch(isBase, iqBranch, codeLevel, measInterval, measOffset,
                                        bitsTrace, " UNDECODED", headerTextBox, bitsTextBox);
                        break;
                }
            }
             
        }


        /// <summary>
        /// Writes the label into the header box and colors everything after the leading space
        /// yellow. It then fills the data box with the bit table, built for a row-prefix width of 4
        /// characters.
        /// </summary>
        private static void DecodeChannelBasePch(bool isBase, int iqBranch, int codelevel, int measInterval, int measOffset,
                             SpannedArray<float> bitsData, string phChannelText,
                                FlickerFreeRichTextBox headerTextBox, FlickerFreeRichTextBox bitsTextBox)
        {
            string headString = phChannelText;

            headerTextBox.Text = headString;
            // Painting is paused while the selection and color change and then resumed, so the box
            // is redrawn once with the final coloring.
            headerTextBox.SuspendPaint();

            // The selection starts at 1 to skip the leading space; for " Forward Sync Channel" (21
            // characters) it covers characters 1 to 20. For the one-space label the length is 0
            // and nothing is colored.
            headerTextBox.Select(1, phChannelText.Length-1);
            headerTextBox.SelectionColor = Color.Yellow;

            headerTextBox.ResumePaint();

            string bitsString = GenerateDemodBitsC2k(isBase, iqBranch, codelevel, measInterval, 
                                                                 measOffset, 4, bitsData);
            bitsTextBox.Text = bitsString;
        }

        private static string GenerateDemodBitsC2k(bool isBase, int iqBranch, int codeLevel, int measInterval, int measOffset,
                                               int headLength, SpannedArray<float> bitsData)
        {
            string tableHeader = tableHeaderData;

            // Downlink traces are always laid out as interleaved I/Q pairs, whatever branch the
            // caller passed.
            if (isBase == true)
                iqBranch = (int) DemodIqBranchType.IQ_PART;

            StringBuilder bitsTextBox = new StringBuilder();
            StringBuilder iBitsTextBox = new StringBuilder();
            StringBuilder qBitsTextBox = new StringBuilder();

            StringBuilder resultTextBox = new StringBuilder();

            string iBranchHead = " I: ";
            string qBranchHead = " Q: ";
            // The builder stays empty until a section is added, so the early return below yields
            // an empty string.
            resultTextBox.Append("");

            // Bits per interval halve with each code level: 2^(7 - codeLevel) * 24, so level 7
            // gives 24, level 5 gives 96 and level 4 gives 192.
            int codeChipRate = (int)Math.Pow(2, 7 - codeLevel) * 24;
            // Trace entries needed for all intervals; level 5 over two intervals needs 96 * 2 =
            // 192.
            int trSize = codeChipRate * measInterval;

            // A single-branch trace carries half as many values per interval, so both counts are
            // halved: level 5 over two intervals becomes 48 per interval and 96 in all.
            if (iqBranch == (int) DemodIqBranchType.I_PART || (int) DemodIqBranchType.Q_PART == iqBranch)
            { 
                trSize = trSize / 2;
                codeChipRate = codeChipRate / 2;
            }

            // A trace shorter than the required size yields an empty table rather than reading
            // past its end; a longer trace is accepted and its extra entries are not read.
            if (bitsData == null || bitsData.Length < trSize)
                return resultTextBox.ToString();
   
            int i = 0;
            int j = 0;
            
            // Row prefixes are padded to headLength; " I: " and " Q: " are already 4 characters,
            // so with the width of 4 they stay unchanged, while a larger width would right-align
            // them.
            string realBitsHead = iBranchHead.PadLeft(headLength);
            string imageBitsHead = qBranchHead.PadLeft(headLength);


            if ((int)DemodIqBranchType.I_PART == iqBranch)
            {
                // One section per interval, headed by the absolute offset i + measOffset; with
                // measOffset 3 and two intervals the headers read 3 and 4.
                for (i = 0; i < measInterval; i++)
                {
                    int iMeasOffset = i + measOffset;
                    tableHeader = tableHeaderData + measOffsetString + iMeasOffset.ToString() + lineString;
                             
                    resultTextBox.Append(tableHeader);

                    // The row buffer is cleared and re-seeded with the prefix at the start of each
                    // interval, so no row carries bits across a section boundary.
                    bitsTextBox.Remove(0, bitsTextBox.Length);
                    bitsTextBox.Append(realBitsHead);

                    // j counts from 1 so that the block and row tests below fire after the 10th,
                    // 20th and later bits.
                    for (j = 1; j <= codeChipRate; j++)
                    {
                        // Interval i occupies codeChipRate consecutive entries; with 48 bits per
                        // interval, j = 1 in interval 1 reads entry 48.
                        int realBit = (int)bitsData[j - 1 + i * codeChipRate];

                        string realbitString = BitToDigitString(realBit);

                        bitsTextBox.Append(realbitString);

                        if (j % NUM_OF_BIT_IN_BLOCK == 0)
                            bitsTextBox.Append(" ");

                        // After 50 bits the row is closed, flushed into the result and restarted
                        // with a fresh prefix.
                        if (j % (NUM_OF_BLOCKS_PER_LINE*NUM_OF_BIT_IN_BLOCK) == 0)
                        {
                            bitsTextBox.Append("\n");

                            resultTextBox.Append(bitsTextBox.ToString());

                            realBitsHead = iBranchHead.PadLeft(headLength);
                            bitsTextBox.Remove(0, bitsTextBox.Length);
                            bitsTextBox.Append(realBitsHead);
                        }
                        else if (j == codeChipRate)
                        {
                            // The last bit of an interval closes a partial row; with 48 bits the
                            // row holds blocks of 10, 10, 10, 10 and 8. When the count is a
                            // multiple of 50, the row test above has already flushed it, and the
                            // fresh prefix left in the buffer is dropped when the next interval
                            // clears it.
                            bitsTextBox.Append("\n");

                            resultTextBox.Append(bitsTextBox.ToString());
                        }

                    }
                }

            }
            else if (1 == iqBranch)
            {
                // Same layout and indexing as the I-only case, used when the branch value is 1,
                // with rows prefixed by Q: instead.
                for (i = 0; i < measInterval; i++)
                {
                    int iMeasOffset = i + measOffset;


                    tableHeader = tableHeaderData + measOffsetString + iMeasOffset.ToString() + lineString;

                    resultTextBox.Append(tableHeader);

                    qBitsTextBox.Remove(0, qBitsTextBox.Length);
                    qBitsTextBox.Append(imageBitsHead);

                    for (j = 1; j <= codeChipRate; j++)
                    {
                        int imageBit = (int)bitsData[j - 1 + i * codeChipRate];
                        string imageBitString = BitToDigitString(imageBit);

                        qBitsTextBox.Append(imageBitString);

                        if (j % NUM_OF_BIT_IN_BLOCK == 0)
                            qBitsTextBox.Append(" ");

                        if (j % (NUM_OF_BLOCKS_PER_LINE * NUM_OF_BIT_IN_BLOCK) == 0)
                        {
                            qBitsTextBox.Append("\n");

                            resultTextBox.Append(qBitsTextBox.ToString());
                            
                            imageBitsHead = qBranchHead.PadLeft(headLength);
                            qBitsTextBox.Remove(0, qBitsTextBox.Length);
                            qBitsTextBox.Append(imageBitsHead);
                        }
                        else if (j == codeChipRate)
                        {
                            qBitsTextBox.Append("\n");

                            resultTextBox.Append(qBitsTextBox.ToString());
                        }

                    }
                }
            }
            else
            {
                for (i = 0; i < measInterval; i++)
                {
                    int iMeasOffset = i + measOffset;

                    tableHeader = tableHeaderData + measOffsetString + iMeasOffset.ToString() + lineString;

                    resultTextBox.Append(tableHeader);

                    iBitsTextBox.Remove(0, iBitsTextBox.Length);
                    qBitsTextBox.Remove(0, qBitsTextBox.Length);

                    iBitsTextBox.Append(realBitsHead);
                    qBitsTextBox.Append(imageBitsHead);

                    for (j = 1; j <= codeChipRate/2; j++)
                    {
                        int realBit = (int)bitsData[2 * j - 2 + i * codeChipRate];
                        int imageBit = (int)bitsData[2 * j - 1 + i * codeChipRate];

                        string realbitString = BitToDigitString(realBit);
                        string imageBitString = BitToDigitString(imageBit);

                        iBitsTextBox.Append(realbitString);
                        qBitsTextBox.Append(imageBitString);

                        if (j % NUM_OF_BIT_IN_BLOCK == 0)
                        {
                            iBitsTextBox.Append(" ");
                            qBitsTextBox.Append(" ");
                        }

                        if (j % (NUM_OF_BLOCKS_PER_LINE * NUM_OF_BIT_IN_BLOCK) == 0)
                        {
                            iBitsTextBox.Append("\n");
                            qBitsTextBox.Append("\n");

                            resultTextBox.Append(iBitsTextBox.ToString()).Append(qBitsTextBox.ToString());

                            realBitsHead = iBranchHead.PadLeft(headLength);
                            imageBitsHead = qBranchHead.PadLeft(headLength);
                            iBitsTextBox.Remove(0, iBitsTextBox.Length);
                            qBitsTextBox.Remove(0, qBitsTextBox.Length);
                            iBitsTextBox.Append(realBitsHead);
                            qBitsTextBox.Append(imageBitsHead);
                        }
                        else if(j == codeChipRate/2)
                        {
                            // Closes the last partial pair of rows; at level 4, 96 pairs give one
                            // full row of 50 and a closing row of 46.
                            iBitsTextBox.Append("\n");
                            qBitsTextBox.Append("\n");
                            
                            resultTextBox.Append(iBitsTextBox.ToString()).Append(qBitsTextBox.ToString());
                        }

                    }
                }
            }

            return resultTextBox.ToString();
        }

    }
}
