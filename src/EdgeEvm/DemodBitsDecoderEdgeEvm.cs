/*
 * Formats demodulated symbol values as hex text across up to six rich text box rows and colors a
 * marker range within them. CreateDemodStringsTable and CreateDemodStringsTableTwoOscs work out
 * the row count, call PrepareTable to set row labels and visibility, and fill each row from
 * GenerateDigitStringLine. They then call MarkingByColor, which turns the marker's symbol offset
 * and length into character selections on each row. The text generator and the marker code must
 * use the same layout: symbols per row, symbols per block, one space between blocks and one or two
 * characters per symbol. Row text must be written before marking, because marking reads each row's
 * text length.
 */
using System.Linq;
using System.Text;

using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Data;


namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// All members are static, and the constants below set the row layout that both text generation
    /// and marker coloring depend on.
    /// </summary>
    public class DemodBitsDecoderEdgeEvm
    {
        /// <summary>
        /// One-char symbols are shown 60 per row in blocks of 10 with one space between blocks, so
        /// a full row is 60 + 5 = 65 characters.
        /// </summary>
        public const int NUM_OF_SYMBOLS_PER_LINE = 60;
        public const int NUM_OF_SYMBOLS_PER_BLOCK = 10;
        public const int NUM_OF_SPACES_PER_BLOCK = 1;
        /// <summary>
        /// Two-char symbols are shown 30 per row in blocks of 5, which gives 60 hex characters plus
        /// 5 spaces, the same 65-character width as the one-char layout.
        /// </summary>
        public const int NUM_OF_2BYTE_SYMBOLS_PER_LINE = 30;
        public const int NUM_OF_2BYTE_SYMBOLS_PER_BLOCK = 5;

        /// <summary>
        /// Returned in place of a row when GenerateDigitStringLine cannot build one.
        /// </summary>
        public const string NullString = "";
        public const string BlockSpaceString = " ";

        public DemodBitsDecoderEdgeEvm()
        {
        }

        /// <summary>
        /// Maps a bit value to a display character: 0 and 1 become their digits, -1 becomes X, and
        /// any other value falls back to 0.
        /// </summary>
        private static string BitToDigitString(double bit)
        {
            string digitStr;
            if (bit == 0)
                digitStr = "0";
            else if (bit == 1)
                digitStr = "1";
            else if (bit == -1)
                digitStr = "X";
            else
                digitStr = "0";

            return digitStr;
        }

        /// <summary>
        /// Ceiling division: 142 symbols at 60 per row give 2 with remainder 22, so 3 rows; 0
        /// symbols give 0 rows.
        /// </summary>
        private static int GetNumOfLines(int totalSymbolLength, int numOfSymbolsPerLine)
        {
            int numOfLines = totalSymbolLength / numOfSymbolsPerLine;
            int remainder = totalSymbolLength % numOfSymbolsPerLine;
            if (remainder != 0)
            {
                ++numOfLines;
            }
            return numOfLines;
        }

        /// <summary>
        /// True for the last index of each block, such as 9, 19 and 29 with blocks of 10; the row
        /// builder appends the block space after that symbol.
        /// </summary>
        private static bool IsBlockEnd(int symbolIndex, int numOfSymbolsPerBlock)
        {
            int temp = symbolIndex % numOfSymbolsPerBlock;
            if (temp == numOfSymbolsPerBlock - 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for the last index of a row, such as 59 with 60 per row; it suppresses the block
        /// space at the end of a row.
        /// </summary>
        private static bool IsLineEnd(int symbolIndex, int numOfSymbolsPerLine)
        {
            int temp = symbolIndex % numOfSymbolsPerLine;
            if (temp == numOfSymbolsPerLine - 1)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Converts a character index counted without spaces into its position in a row that has
        /// one space after each full block, by adding one per completed block: index 23 with blocks
        /// of 10 becomes 23 + 2 = 25. Marking also uses it to turn a character count into a
        /// selection length that includes spaces.
        /// </summary>
        private static int GetDigitLineLocation(int symbolIndexOnLine, int numOfSymbolsPerBlock)
        {
            int numOfSpaces = symbolIndexOnLine / numOfSymbolsPerBlock;
            int remainder = symbolIndexOnLine % numOfSymbolsPerBlock;
            return symbolIndexOnLine + numOfSpaces;
        }

        private static string GenerateDigitStringLine(int symbolOffset, double[] bitsData, int numOfSymbolsPerLine, int numOfSymbolsPerBlock, int symbolExpress)
        {
            // A data array shorter than one full row yields an empty string, so a slot with fewer
            // symbols than one row shows nothing.
            if ((bitsData == null) || (bitsData.Length < numOfSymbolsPerLine))
            {
                return NullString;
            }

            StringBuilder strBuilder = new StringBuilder(); //Default Capacity = 16
            // Symbols are read from symbolOffset onward, and the loop stops early when the data
            // runs out, so the last row of a slot may be partial; if the data ends right after a
            // block end, that row keeps a trailing space.
            for (int i = 0; i < numOfSymbolsPerLine; i++)
            {
                if ((symbolOffset + i) >= bitsData.Length)
                {
                    break;
                }

                // The double is truncated to int before hex formatting.
                int data = (int)bitsData[symbolOffset + i];
                // Format X adds no padding, so only values 0 to 15 take a single character, which
                // is the one-char-per-symbol width that marking assumes.
                if (symbolExpress == 1)
                {
                    strBuilder.Append(data.ToString("X"));
                }
                else
                {
                    // X2 pads to two characters, so values up to 255 keep each symbol two
                    // characters wide.
                    strBuilder.Append(data.ToString("X2")); //Make sure first char is always 0 for 2byte symbols                    
                }

                // A space follows symbols 9, 19 through 49 but not 59, which keeps a full row at
                // 65 characters.
                if ((IsBlockEnd(i, numOfSymbolsPerBlock)) && !(IsLineEnd(i, numOfSymbolsPerLine)))
                {
                    strBuilder.Append(BlockSpaceString);
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Uses the default of recoloring every row to textColor before the marker is applied.
        /// </summary>
        public static void MarkingByColor(int markerOffset, int markerLength, FlickerFreeRichTextBox[] digitsTextBox, Color textColor, Color markerColor, int numOfSymbolsPerLine, int numOfSymbolsPerBlock, int symbolExpress)
        {
            bool skipInitialization = false;
            MarkingByColor(markerOffset, markerLength, digitsTextBox, textColor, markerColor, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress, skipInitialization);
        }

        //Two oscs need this
        public static void MarkingByColor(int markerOffset, int markerLength, FlickerFreeRichTextBox[] digitsTextBox, Color textColor, Color markerColor, int numOfSymbolsPerLine, int numOfSymbolsPerBlock, int symbolExpress,
                                            bool skipInitialization)
        {
            //Init. the whole text with bit string to the color
            int textLength = 0;
            // Unless skipped, every row is first recolored to textColor, which clears any earlier
            // marker. The two-oscillator caller skips this on its second call so that the first
            // marker survives.
            if (!skipInitialization)
            {
                for (int i = 0; i < digitsTextBox.Length; ++i)
                {
                    textLength = digitsTextBox[i].Text.Length;
                    digitsTextBox[i].Select(0, textLength); //Select all, Won't color the extra spaces after line end
                    digitsTextBox[i].SelectionColor = textColor;
                }
            }

            //Set marker color
            if (markerLength == 0)
            {
                // A zero-length marker only resets the color, or changes nothing when the reset
                // was skipped.
                return;
            }

            int startLine = 0; //Check Boundary before and after use this number
            int endLine = 0; //Check Boundary before and after use this number
            int numOfLinesToBeMarked = 1; //at least 1 line

            int numOfMarkedSymbolsBeforeStartLine = 0; //If offset = 0, still no need to search any char offset on that line
            int numOfSymbolsAfterEndLine = 0; //Search from char index. It is on the same line. It's the length to be marked.
            int numOfCharsAfterEndLine = 0; //No need to decide the length. All chars on the same lines are from 0, just need their length.
            int numOfCharsAfterStartLine = 0;
            int numOfMiddleLines = 0;

            // Marker offset and length are in symbols, and rows are indexed from 0. Example with
            // 60 per row: offset 25 and length 100 give startLine 0 and endLine 125 / 60 = 2, so
            // three rows are marked.
            startLine = (markerOffset) / numOfSymbolsPerLine; //starting from 0. markerOffset is from 0
            endLine = (markerOffset + markerLength) / numOfSymbolsPerLine; //If marker end is at the end of a line, it's the next line.
            numOfLinesToBeMarked = 1;
            // When the marker ends exactly at a row end, endLine is the following row; for offset
            // 0 and length 60, that row is visited and gets a zero-length selection.
            if (endLine > startLine)
            {
                numOfLinesToBeMarked = 1 + (endLine - startLine);
            }
            // Number of symbols in the first marked row that come before the marker.
            numOfMarkedSymbolsBeforeStartLine = markerOffset % numOfSymbolsPerLine;
            numOfSymbolsAfterEndLine = 0; //Start searching from line end
            numOfCharsAfterEndLine = 0;


            // Finds the first marked character. It multiplies the symbol count by characters per
            // symbol, steps to that symbol's last character, adds one space per full block of
            // perBlock * symbolExpress characters, then steps back. Example with two-char symbols,
            // offset 37 and 30 per row: startLine 1, 7 symbols before, 14 + 1 = 15, plus 15 / 10 =
            // 1 space gives 16, minus 1 gives character 15.
            int symbolIndexOnLine = numOfMarkedSymbolsBeforeStartLine * symbolExpress + (symbolExpress - 1);
            int numOfLineSpacesBeforeStart = GetDigitLineLocation(symbolIndexOnLine, numOfSymbolsPerBlock * symbolExpress);
            numOfLineSpacesBeforeStart = numOfLineSpacesBeforeStart - (symbolExpress - 1);


            //Loop all lines
            //Line number is determined from markerStart
            //For 1st line, use numOfSymbolsBeforeMarkerStart and line end
            //For last line, from line start and endLine count the length
            //For middle lines, select all chars
            for (int j = 0; j < numOfLinesToBeMarked; ++j)
            {
                // Every selection is bounded by the row's current text length, which
                // numOfCharsAfterEndLine holds at this point.
                numOfCharsAfterEndLine = digitsTextBox[startLine + j].Text.Length;
                if (j == 0)
                {
                    if (numOfLinesToBeMarked > 1)
                    {
                        // When the marker spans several rows, the first row is selected from the
                        // start character to the end of its text. The count, which includes block
                        // spaces, is kept for the last row: with offset 25 the start is character
                        // 27, so 65 - 27 = 38 characters.
                        numOfCharsAfterStartLine = numOfCharsAfterEndLine - numOfLineSpacesBeforeStart;
                        if (numOfCharsAfterStartLine < 0)
                        {
                            numOfCharsAfterStartLine = 0;
                        }

                        digitsTextBox[startLine + j].Select(numOfLineSpacesBeforeStart, numOfCharsAfterStartLine);
                    }
                    else
                    {
                        //Cannot determine numOfSymbolsAfterEndLine. Need to search from offset and count its length.
                        if (markerLength * symbolExpress - numOfCharsAfterStartLine > numOfCharsAfterEndLine)
                        {
                            // If the marker's characters exceed the row text, the whole text
                            // length is used as the count.
                            numOfSymbolsAfterEndLine = numOfCharsAfterEndLine;
                        }
                        else
                        {
                            // For a single row, numOfCharsAfterStartLine is still 0, so the count
                            // is the marker's characters plus one per full block within that
                            // length: 10 one-char symbols select 11 characters.
                            numOfSymbolsAfterEndLine = GetDigitLineLocation(markerLength * symbolExpress - numOfCharsAfterStartLine, numOfSymbolsPerBlock * symbolExpress);
                        }
                        // A negative count is clamped to 0.
                        if (numOfSymbolsAfterEndLine < 0) numOfSymbolsAfterEndLine = 0;
                        digitsTextBox[startLine + j].Select(numOfLineSpacesBeforeStart, numOfSymbolsAfterEndLine); //Select a line. Start is numOfMarkedSymbolsBeforeStartLine, Count is numOfSymbolsAfterEndLine if only one line                        
                    }
                }
                else if (j == numOfLinesToBeMarked - 1) //last line
                {
                    // Turns the first row's count back into symbol characters by removing its
                    // block spaces. With 38, 38 / 10 = 3 and 38 % 10 = 8 is not below 3, so 3
                    // spaces are removed, leaving 35. With 32, 32 % 10 = 2 is below 3, so only 2
                    // spaces are removed, leaving 30.
                    if (numOfCharsAfterStartLine > (numOfSymbolsPerBlock * symbolExpress))
                    {
                        int spaceLoc = numOfCharsAfterStartLine / (numOfSymbolsPerBlock * symbolExpress);
                        if ((numOfCharsAfterStartLine % (numOfSymbolsPerBlock * symbolExpress)) < spaceLoc)
                        {
                            spaceLoc--; //Back by 1 space
                        }
                        numOfCharsAfterStartLine -= spaceLoc; //Subtract the number of spaces
                    }
                    // Middle rows count as full rows of symbol characters without spaces, so the
                    // example reaches 35 + 1 * 60 = 95.
                    numOfCharsAfterStartLine += (numOfMiddleLines * numOfSymbolsPerLine * symbolExpress); //Middle lines are full chars.

                    // The rest of the marker, 100 - 95 = 5 characters in the example, is widened
                    // with its block spaces by GetDigitLineLocation and selected from column 0.
                    // The whole row is taken instead if the rest is longer than the row text.
                    if (markerLength * symbolExpress - numOfCharsAfterStartLine > numOfCharsAfterEndLine)
                    {
                        numOfSymbolsAfterEndLine = numOfCharsAfterEndLine; //Full Line
                    }
                    else
                    {
                        numOfSymbolsAfterEndLine = GetDigitLineLocation(markerLength * symbolExpress - numOfCharsAfterStartLine, numOfSymbolsPerBlock * symbolExpress);
                    }
                    if (numOfSymbolsAfterEndLine < 0) numOfSymbolsAfterEndLine = 0;
                    digitsTextBox[startLine + j].Select(0, numOfSymbolsAfterEndLine); //Start from line index 0.                    
                }
                else //Middle lines, all Full lines, Select ALL
                {
                    {
                        //All the middle lines are marked in this loop                        
                        numOfMiddleLines++;
                        // Middle rows are selected whole, and numOfMiddleLines counts them for the
                        // last-row arithmetic, which depends on them being visited before the last
                        // row.
                        numOfCharsAfterEndLine = digitsTextBox[startLine + j].Text.Length;
                        if (numOfCharsAfterEndLine < 0)
                        {
                            numOfCharsAfterEndLine = 0;
                        }
                        digitsTextBox[startLine + j].Select(0, numOfCharsAfterEndLine); //Start from line index 0.
                    }

                }
                // Each row's selection is colored right after it is made, before the next row's
                // Select replaces it.
                digitsTextBox[startLine + j].SelectionColor = markerColor;
            }
        }

        /// <summary>
        /// Builds the single-stream table. It picks the 60/10 or 30/5 layout from symbolExpress,
        /// sets labels and visibility, writes each row, then applies the marker.
        /// </summary>
        public static void CreateDemodStringsTable(int numOfSymbolsInASlot, double[] bitsData, MetricsAndDemodBitsEdgeEvoEvm metricsAndDemodBits, int markerOffset, int markerLength, int symbolExpress)
        {
            int numOfSymbolsPerLine = symbolExpress == 1 ? NUM_OF_SYMBOLS_PER_LINE : NUM_OF_2BYTE_SYMBOLS_PER_LINE;
            int numOfSymbolsPerBlock = symbolExpress == 1 ? NUM_OF_SYMBOLS_PER_BLOCK : NUM_OF_2BYTE_SYMBOLS_PER_BLOCK;
            // A 142-symbol slot with one-char symbols needs 3 rows.
            int numOfLines = GetNumOfLines(numOfSymbolsInASlot, numOfSymbolsPerLine);
            string digitStr;
            int symbolOffset = 0;
            // Any symbolExpress other than 1 becomes 2. The layout choice above tests the same
            // condition, so layout and marking agree.
            if (symbolExpress != 1)
                symbolExpress = 2;

            // Labels and visibility are set before any row text is written.
            PrepareTable(numOfLines, numOfSymbolsPerLine, metricsAndDemodBits, 1);

            for (int i = 0; i < numOfLines; ++i)
            {
                digitStr = GenerateDigitStringLine(symbolOffset, bitsData, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress);
                metricsAndDemodBits.DemodBitsRichTextBox[i].Text = digitStr;
                // Each symbol uses one data entry, so two-char rows advance 30 entries per row.
                symbolOffset += numOfSymbolsPerLine;
            }

            // Marking comes last because it reads the text lengths just written.
            MarkingByColor(markerOffset, markerLength, metricsAndDemodBits.DemodBitsRichTextBox, metricsAndDemodBits.MetricsTextColor, metricsAndDemodBits.MetricsAquaColor, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress);
        }

        /// <summary>
        /// Shows two oscillator streams in one table with one-char symbols. The first
        /// numOfLinesPerOsc rows hold osc0 and the next as many hold osc1, each starting from
        /// symbol 0.
        /// </summary>
        public static void CreateDemodStringsTableTwoOscs(int numOfSymbolsInASlot, double[] bitsDataOsc0, double[] bitsDataOsc1, MetricsAndDemodBitsEdgeEvoEvm metricsAndDemodBits, int markerOffset, int markerLength)
        {
            int symbolExpress = 1;
            int numOfSymbolsPerLine = symbolExpress == 1 ? NUM_OF_SYMBOLS_PER_LINE : NUM_OF_2BYTE_SYMBOLS_PER_LINE;
            int numOfSymbolsPerBlock = symbolExpress == 1 ? NUM_OF_SYMBOLS_PER_BLOCK : NUM_OF_2BYTE_SYMBOLS_PER_BLOCK;
            int numOfLinesPerOsc = GetNumOfLines(numOfSymbolsInASlot, numOfSymbolsPerLine);
            int numOfLinesTotal = numOfLinesPerOsc * 2;
            int symbolOffset = 0;
            string digitStr;

            PrepareTable(numOfLinesTotal, numOfSymbolsPerLine, metricsAndDemodBits, 2);

            for (int i = 0; i < numOfLinesPerOsc; ++i)
            {
                digitStr = GenerateDigitStringLine(symbolOffset, bitsDataOsc0, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress);
                metricsAndDemodBits.DemodBitsRichTextBox[i].Text = digitStr;
                symbolOffset += numOfSymbolsPerLine;
            }
            // calculatedLength is the osc0 block in symbols, rounded up to whole rows (3 rows give
            // 180, not 142). Adding it to the marker offset lands on the same position in the osc1
            // rows: offset 25 becomes 205, which is row 3, symbol 25.
            int calculatedLength = symbolOffset;
            symbolOffset = 0;
            for (int i = numOfLinesPerOsc; i < numOfLinesTotal; ++i)
            {
                digitStr = GenerateDigitStringLine(symbolOffset, bitsDataOsc1, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress);
                metricsAndDemodBits.DemodBitsRichTextBox[i].Text = digitStr;
                symbolOffset += numOfSymbolsPerLine;
            }

            // With a zero-length marker no coloring call is made at all, not even the reset.
            if (markerLength != 0)
            {
                int offsetOsc0 = markerOffset;
                int offsetOsc1 = markerOffset + calculatedLength;
                MarkingByColor(offsetOsc0, markerLength, metricsAndDemodBits.DemodBitsRichTextBox, metricsAndDemodBits.MetricsTextColor, metricsAndDemodBits.MetricsAquaColor, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress);
                // The second call skips the reset so the osc0 marker colored by the first call is
                // kept.
                MarkingByColor(offsetOsc1, markerLength, metricsAndDemodBits.DemodBitsRichTextBox, metricsAndDemodBits.MetricsTextColor, metricsAndDemodBits.MetricsAquaColor, numOfSymbolsPerLine, numOfSymbolsPerBlock, symbolExpress, true);
            }
        }

        /// <summary>
        /// Sets the row start labels, then shows the first numOfLines rows and labels and hides the
        /// rest; a count outside 1 to 6 leaves visibility unchanged.
        /// </summary>
        public static void PrepareTable(int numOfLines, int numOfSymbolsPerLine, MetricsAndDemodBitsEdgeEvoEvm metricsAndDemodBits, int numStreams)
        {
            //Prepare table's symbol to be visible        
            if (numStreams == 1)
            {
                // Single stream: each label holds the first symbol index of its row, 0, 60, 120
                // and so on with 60 per row.
                metricsAndDemodBits.ValueSymLoc1.Value = 0;
                metricsAndDemodBits.ValueSymLoc2.Value = numOfSymbolsPerLine;
                metricsAndDemodBits.ValueSymLoc3.Value = numOfSymbolsPerLine * 2;
                metricsAndDemodBits.ValueSymLoc4.Value = numOfSymbolsPerLine * 3;
                metricsAndDemodBits.ValueSymLoc5.Value = numOfSymbolsPerLine * 4;
                metricsAndDemodBits.ValueSymLoc6.Value = numOfSymbolsPerLine * 5;
            }
            else if (numStreams == 2)
            {
                // Two streams: labels 1 to 3 and labels 4 to 6 each run 0, perLine, 2 * perLine.
                metricsAndDemodBits.ValueSymLoc1.Value = 0;
                metricsAndDemodBits.ValueSymLoc2.Value = numOfSymbolsPerLine;
                metricsAndDemodBits.ValueSymLoc3.Value = numOfSymbolsPerLine * 2;
                metricsAndDemodBits.ValueSymLoc4.Value = 0;
                metricsAndDemodBits.ValueSymLoc5.Value = numOfSymbolsPerLine;
                metricsAndDemodBits.ValueSymLoc6.Value = numOfSymbolsPerLine * 2;
            }

            // numOfLines is the total row count, so two streams of 3 rows each show all 6 rows.
            switch (numOfLines)
            {
                case 1:
                    metricsAndDemodBits.DemodBitsRichTextBox1.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox2.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox3.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox4.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox5.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox6.Visible = false;
                    metricsAndDemodBits.ValueSymLoc1.Visible = true;
                    metricsAndDemodBits.ValueSymLoc2.Visible = false;
                    metricsAndDemodBits.ValueSymLoc3.Visible = false;
                    metricsAndDemodBits.ValueSymLoc4.Visible = false;
                    metricsAndDemodBits.ValueSymLoc5.Visible = false;
                    metricsAndDemodBits.ValueSymLoc6.Visible = false;
                    break;
                case 2:
                    metricsAndDemodBits.DemodBitsRichTextBox1.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox2.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox3.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox4.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox5.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox6.Visible = false;
                    metricsAndDemodBits.ValueSymLoc1.Visible = true;
                    metricsAndDemodBits.ValueSymLoc2.Visible = true;
                    metricsAndDemodBits.ValueSymLoc3.Visible = false;
                    metricsAndDemodBits.ValueSymLoc4.Visible = false;
                    metricsAndDemodBits.ValueSymLoc5.Visible = false;
                    metricsAndDemodBits.ValueSymLoc6.Visible = false;
                    break;
                case 3:
                    metricsAndDemodBits.DemodBitsRichTextBox1.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox2.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox3.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox4.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox5.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox6.Visible = false;
                    metricsAndDemodBits.ValueSymLoc1.Visible = true;
                    metricsAndDemodBits.ValueSymLoc2.Visible = true;
                    metricsAndDemodBits.ValueSymLoc3.Visible = true;
                    metricsAndDemodBits.ValueSymLoc4.Visible = false;
                    metricsAndDemodBits.ValueSymLoc5.Visible = false;
                    metricsAndDemodBits.ValueSymLoc6.Visible = false;
                    break;
                case 4:
                    metricsAndDemodBits.DemodBitsRichTextBox1.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox2.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox3.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox4.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox5.Visible = false;
                    metricsAndDemodBits.DemodBitsRichTextBox6.Visible = false;
                    metricsAndDemodBits.ValueSymLoc1.Visible = true;
                    metricsAndDemodBits.ValueSymLoc2.Visible = true;
                    metricsAndDemodBits.ValueSymLoc3.Visible = true;
                    metricsAndDemodBits.ValueSymLoc4.Visible = true;
                    metricsAndDemodBits.ValueSymLoc5.Visible = false;
                    metricsAndDemodBits.ValueSymLoc6.Visible = false;
                    break;
                case 5:
                    metricsAndDemodBits.DemodBitsRichTextBox1.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox2.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox3.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox4.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox5.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox6.Visible = false;
                    metricsAndDemodBits.ValueSymLoc1.Visible = true;
                    metricsAndDemodBits.ValueSymLoc2.Visible = true;
                    metricsAndDemodBits.ValueSymLoc3.Visible = true;
                    metricsAndDemodBits.ValueSymLoc4.Visible = true;
                    metricsAndDemodBits.ValueSymLoc5.Visible = true;
                    metricsAndDemodBits.ValueSymLoc6.Visible = false;
                    break;
                case 6:
                    metricsAndDemodBits.DemodBitsRichTextBox1.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox2.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox3.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox4.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox5.Visible = true;
                    metricsAndDemodBits.DemodBitsRichTextBox6.Visible = true;
                    metricsAndDemodBits.ValueSymLoc1.Visible = true;
                    metricsAndDemodBits.ValueSymLoc2.Visible = true;
                    metricsAndDemodBits.ValueSymLoc3.Visible = true;
                    metricsAndDemodBits.ValueSymLoc4.Visible = true;
                    metricsAndDemodBits.ValueSymLoc5.Visible = true;
                    metricsAndDemodBits.ValueSymLoc6.Visible = true;
                    break;
            }
        }
    }
}
