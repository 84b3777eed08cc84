using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	/// Formats demodulated bit arrays as text rows of NUM_OF_BITS_PER_BLOCK-digit blocks,
	/// NUM_OF_BLOCKS_PER_LINE blocks per row, each row prefixed by the index of its first bit.
	/// </summary>
	public class DemodBitUpdateHandler
	{
		public const int NUM_OF_BLOCKS_PER_LINE = 6;
		public const int NUM_OF_BITS_PER_BLOCK = 8;
		public const int NO_BURST_SYMBOLS = -1;
		/// <summary>
		/// Width the row prefix is left-padded to, so "0:  " and "480:  " both take 12 characters
		/// and the bit columns line up.
		/// </summary>
		private const int headLength = 12;

		/// <summary>
		/// Decode 802.11a and 11g ODFM packets
		/// </summary>
		/// <param name="carrierNumber">number of OFDM subcarrier</param>
		/// <param name="bitsData">Array of demodulated </param> 
		/// <param name="headerTextBox">Handle to the header control</param>
		/// <param name="bitsTextBox">Handle to the Body control</param>
		static public void DecodeBaseOFDM(
            int measOffset,
            int carrierNumber,
            float[] bitsData,
			WLANRadioStandard radio,
            SubCarrier subCarrierType,
			WLAN11agnModFormat OFDMModFormat,
			FlickerFreeRichTextBox headerTextBox,
			FlickerFreeRichTextBox bitsTextBox)
		{
			string headString = "OFDM Signal:";
			int headCarrierNumber = carrierNumber;
			string bitsString = "";
			// With measOffset below 1 the first carrierNumber bits go to the header pane and the
			// body starts after them; otherwise the header pane shows only its title and the body
			// starts at bit 0.
			if (measOffset < 1) {
                bitsString = GenerateDemodBitsString(headLength, bitsData, headCarrierNumber, true);
            }
            else {
                bitsString = "";
            }
			string headerString = headString + "\n" + bitsString;

			headerTextBox.Text = headerString;
            if (measOffset < 1) {
                bitsString = GenerateDemodBitsString(headLength, bitsData, carrierNumber, false);
                bitsTextBox.Text = bitsString;
            } else {
                bitsString = GenerateDemodBitsString(headLength, bitsData, 0, false);
                bitsTextBox.Text = bitsString;
            }

		} // end of DecodeBaseOFDM.

		/// <summary>
		/// Decode 802.11n ODFM packets
		/// </summary>
		/// <param name="carrierNumber">number of OFDM subcarrier</param>
		/// <param name="bitsData">Array of demodulated </param> 
		/// <param name="headerTextBox">Handle to the header control</param>
		/// <param name="bitsTextBox">Handle to the Body control</param>
		static public void DecodeBaseOFDM11n(
			int measOffset,
            int carrierNumber,
			float[] bitsData,
			WLANRadioStandard radio,
			SubCarrier subCarrierType,
			FlickerFreeRichTextBox headerTextBox,
			FlickerFreeRichTextBox bitsTextBox)
		{

			string bitsString = "";
			//  For 11n display all bits
			bitsString = Generate11nDemodBitsString(headLength, bitsData);
			bitsTextBox.Text = bitsString;
		} // end of DecodeBaseOFDM11n.

		// demodulated 1's and 0's to string
		static private string GenerateDemodBitsString(int headLength, float[] bitsData, int carrierNumber, bool ifHeader) 
		{
			StringBuilder WLanDemodBitString = new StringBuilder();
			StringBuilder WLanDemodBitLine= new StringBuilder();
			WLanDemodBitString.Append("");
			string lineHead = "0:  ";

			if((bitsData==null) || (bitsData.Length==0))
			{
				return (WLanDemodBitString.ToString());
			}

			// Append string.
			WLanDemodBitLine.Remove(0, WLanDemodBitLine.Length);
			WLanDemodBitLine.Append(lineHead.PadLeft(headLength));

			int charIndex = 0;
			int NoBlocks = 0;

			int lineCount = 0; // line No.
			int bitCount = 0;
			// Header mode shows bits [0, carrierNumber); body mode shows [carrierNumber, Length).
			// A negative carrierNumber makes the body loop index below zero and throw.
			int startPos = 0;
			if(ifHeader == false) {
                bitCount = bitsData.Length - carrierNumber;
                startPos = carrierNumber; // header length
            }
            else {
                bitCount = carrierNumber;
                // security check
                if(bitCount > bitsData.Length) {
                    return WLanDemodBitString.ToString();
                }
                startPos = 0; 
            }
			int endPos = startPos + bitCount;
			// this is my loop version................
			for(int hi=startPos; hi<endPos; hi++) 
			{
				float convertedBit = bitsData[hi];
				string newBitString = BitToDigitString(convertedBit);

				WLanDemodBitLine.Append(newBitString);
				charIndex++;

				// set a blank after 8 digit 
				if(charIndex>=NUM_OF_BITS_PER_BLOCK) 
				{
					// after 6 blocks, go to newline
					NoBlocks++;
					if( NoBlocks >= NUM_OF_BLOCKS_PER_LINE ) 
					{
						WLanDemodBitLine.Append("\n");
						// Append to the data box.
						WLanDemodBitString.Append(WLanDemodBitLine.ToString());

						lineCount++;
						// Each row holds 8*6 = 48 bits, so row 2 is labelled "96:  ".
						lineHead = "" + (lineCount*(NUM_OF_BITS_PER_BLOCK*NUM_OF_BLOCKS_PER_LINE)) + ":  ";

						// Append string.
						WLanDemodBitLine.Remove(0, WLanDemodBitLine.Length);
						WLanDemodBitLine.Append(lineHead.PadLeft(headLength));

						NoBlocks = 0;
					} else 
					{
						WLanDemodBitLine.Append(" ");
					}
					charIndex=0;
				} // end of "if" to go to next block
			}
			// for displaying remaining bits
			if (NoBlocks < NUM_OF_BLOCKS_PER_LINE)
			{
               WLanDemodBitLine.Append("\n");
				WLanDemodBitString.Append(WLanDemodBitLine.ToString());
			}
			return (WLanDemodBitString.ToString());
		}

		// demodulated 1's and 0's to string
		static private string Generate11nDemodBitsString(int headLength, float
			[] bitsData) 
		{
			StringBuilder WLanDemodBitString = new StringBuilder();
			StringBuilder WLanDemodBitLine= new StringBuilder();
			WLanDemodBitString.Append("");
			string lineHead = "0:  ";

			if((bitsData==null) || (bitsData.Length==0))
			{
				return (WLanDemodBitString.ToString());
			}

			// Append string.
			WLanDemodBitLine.Remove(0, WLanDemodBitLine.Length);
			WLanDemodBitLine.Append(lineHead.PadLeft(headLength));

			int charIndex = 0;
			int NoBlocks = 0;

			int lineCount = 0; // line No.
			int bitCount = bitsData.Length;
			int startPos = 0;
			int endPos = bitCount;
			// this is my loop version................
			for(int hi=startPos; hi<endPos; hi++) 
			{
				float convertedBit = bitsData[hi];
				string newBitString = BitToDigitString(convertedBit);

				WLanDemodBitLine.Append(newBitString);
				charIndex++;

				// set a blank after 8 digit 
				if(charIndex >= NUM_OF_BITS_PER_BLOCK) 
				{
					// after 6 blocks, go to newline
					NoBlocks++;
					if(NoBlocks >= NUM_OF_BLOCKS_PER_LINE) 
					{
						WLanDemodBitLine.Append("\n");
						// Append to the data box.
						WLanDemodBitString.Append(WLanDemodBitLine.ToString());

						lineCount++;
						lineHead = "" + (lineCount*(NUM_OF_BITS_PER_BLOCK*NUM_OF_BLOCKS_PER_LINE)) + ":  ";

						// Append string.
						WLanDemodBitLine.Remove(0, WLanDemodBitLine.Length);
						WLanDemodBitLine.Append(lineHead.PadLeft(headLength));

						NoBlocks = 0;
					} else 
					{
						WLanDemodBitLine.Append(" ");
					}
					charIndex = 0;
				} // end of "if" to go to next block
			}
			// for displaying remaining bits
			if (NoBlocks < NUM_OF_BLOCKS_PER_LINE)
			{
				WLanDemodBitLine.Append("\n");
				WLanDemodBitString.Append(WLanDemodBitLine.ToString());
			}
			return (WLanDemodBitString.ToString());
		}

		// demodulated 1's and 0's to string
		static private string GenerateDsssDemodBitsString(int headLength, float
			[] bitsData) 
		{
			StringBuilder WLanDemodBitString = new StringBuilder();
			StringBuilder WLanDemodBitLine= new StringBuilder();
			WLanDemodBitString.Append("");
			string lineHead = "0:  ";

			// Unlike the OFDM formatters, an empty array still yields a lone "0:" prefix line.
			if(bitsData == null) 
			{
				return (WLanDemodBitString.ToString());
			}

			// Append string.
			WLanDemodBitLine.Remove(0, WLanDemodBitLine.Length);
			WLanDemodBitLine.Append(lineHead.PadLeft(headLength));

			int charIndex = 0;
			int NoBlocks = 0;

			int lineCount = 0; // line No.
			int endPos = bitsData.Length;

			// this is my loop version................
			for(int hi=0; hi<endPos; hi++) 
			{
				// The value is truncated to int before the check, so 0.7 shows as "0" and NaN
				// shows as a blank.
				int convertedBit = (int)bitsData[hi];
				string newBitString = BitToDigitString(convertedBit);

				WLanDemodBitLine.Append(newBitString);
				charIndex++;

				// set a blank after 8 digit 
				if(charIndex>=NUM_OF_BITS_PER_BLOCK) 
				{
					// after 6 blocks, go to newline
					NoBlocks++;
					if(NoBlocks >= NUM_OF_BLOCKS_PER_LINE) 
					{
						WLanDemodBitLine.Append("\n");
						// Append to the data box.
						WLanDemodBitString.Append(WLanDemodBitLine.ToString());
						// Stops after the last bit of a full row so no empty prefix row is
						// started. The block after the loop still appends the current line, so
						// that row is emitted twice.
						if(hi == endPos-1) 
						{
							break;
						}
						lineCount++;
						lineHead = "" + (lineCount*(NUM_OF_BITS_PER_BLOCK*NUM_OF_BLOCKS_PER_LINE)) + ":  ";

						// Append string.
						WLanDemodBitLine.Remove(0, WLanDemodBitLine.Length);
						WLanDemodBitLine.Append(lineHead.PadLeft(headLength));

						NoBlocks = 0;
					} else 
					{
						WLanDemodBitLine.Append(" ");
					}
					charIndex=0;
				} // end of "if" to go to next block
			}
			// for displaying remaining bits
			if (NoBlocks < NUM_OF_BLOCKS_PER_LINE)
			{
				WLanDemodBitLine.Append("\n");
				WLanDemodBitString.Append(WLanDemodBitLine.ToString());
			}
			return (WLanDemodBitString.ToString());
		}

		/// <summary>
		/// Set color for pilot chips
		/// </summary>
		static private void AddColorForPilot(FlickerFreeRichTextBox bitsTextBox, WLAN11agnModFormat modFormat, bool byPass, int bitLength, int carrierNumber)
		{
			// Bits per symbol of the modulation: BPSK 1, QPSK 2, 16QAM 4, 64QAM 6. Other formats
			// leave the text uncoloured.
			int modBit = 1;
			int misaligned = modBit;
			switch (modFormat)
				{
				case WLAN11agnModFormat.PSK:
					modBit = 1;
					break;

				case WLAN11agnModFormat.QPSK:
					modBit = 2;
					break;

				case WLAN11agnModFormat.QAM16:
					modBit = 4;
					break;

				case WLAN11agnModFormat.QAM64:
					modBit = 6;
					break;
				default:
					return;
				}

			int NoBits_Line = 0;
		    int NoChips_Block = 0;

			int opLimit = 0;

			if(!byPass) 
			{
				// Symbol count. Without byPass the first carrierNumber bits are header, e.g.
				// (528-48)/48 = 10 symbols; a carrierNumber of zero throws.
				opLimit = (bitLength - carrierNumber)/carrierNumber; // symbol counts per packet
			}
			else 
			{
				opLimit = bitLength/carrierNumber; // symbol counts per packet
			}

			for(int ii = 0; ii < opLimit; ii++)
			{
				// Walks subcarriers -26..26 and highlights the positions -21, -7, 7 and 21.
				for(int iChip = -26; iChip <= 26; iChip++)
				{
					if(iChip==-21 || iChip==-07 || iChip==07 || iChip==21)
					{
						NoChips_Block++;

						// Tests whether a highlight starting at column ((n-1)*6 % 8) spills past
						// an 8-character block. If it does, the length grows by one to cover the
						// separating space.
						if(((NoChips_Block-1)*NUM_OF_BLOCKS_PER_LINE%NUM_OF_BITS_PER_BLOCK)+NUM_OF_BLOCKS_PER_LINE > NUM_OF_BITS_PER_BLOCK)
						{
							misaligned = modBit+1; // If split into two words, also color the space hence the plus 1
						}
						else
						{
							misaligned = modBit;
						}
						int space_count = ((NoChips_Block-1)*NUM_OF_BLOCKS_PER_LINE)/NUM_OF_BITS_PER_BLOCK;

						// Character offset of the chip: row * 66 + prefix + spaces already passed
						// + chip * 6. This only holds while rows keep the fixed 66-character
						// width.
						bitsTextBox.Select(NoBits_Line*66+headLength+space_count+(NoChips_Block-1)*NUM_OF_BLOCKS_PER_LINE,misaligned); // 66 is the number of characters in one line when init
						bitsTextBox.SelectionColor = Color.Yellow;
					}
					else
					{
						NoChips_Block++;
					}

					// After 8 chips the counter wraps and the row advances.
					if(NoChips_Block > NUM_OF_BITS_PER_BLOCK-1) // keep it stateless
					{
						NoChips_Block = 0;
						NoBits_Line++;
					}
				}
			}
		}



		/// <summary>
		/// Decodes Base (802.11b) signals
		/// </summary>
		/// <param name="bitsData"> The array containing the Bits to be converted</param>
		/// <param name="preambleTextBox">Handle to the Preamble control</param>
		/// <param name="headerTextBox">Handle to the header control</param>
		/// <param name="dataTextBox">Handle to the Body control</param>
		static public void DecodeBaseDsss(
			float[] preambleData, 
			float[] headerData, 
			float[] bitsData,
			FlickerFreeRichTextBox preambleTextBox,
			FlickerFreeRichTextBox headerTextBox,
			FlickerFreeRichTextBox dataTextBox )
		{
			string preambleString = "PLCP Preamble:";
			string headerString = "PLCP Header:";
			string demodBitsString = GenerateDsssDemodBitsString(headLength, preambleData);
			string preambledemodBits = preambleString + "\n" + demodBitsString;
			preambleTextBox.Text = preambledemodBits;

			demodBitsString = GenerateDsssDemodBitsString(headLength, headerData);
			string headerdemodBits = headerString + "\n" + demodBitsString;
			headerTextBox.Text = headerdemodBits;

			demodBitsString = GenerateDsssDemodBitsString(headLength, bitsData);

			dataTextBox.Text = demodBitsString;
		} // end of DecodeBaseDsss

		
		/// <summary>
		/// Only exact 0 and 1 print as digits. NaN and any other value become a space, keeping the
		/// column width.
		/// </summary>
		static private string BitToDigitString(float bit)
		{
			string returnString;
			if(bit == 0.0)
			{
				returnString = "0";
			}
			else if(bit == 1.0)
			{
				returnString = "1";
			}
			else if(float.IsNaN(bit))
			{
				returnString = " ";
			}
			else
			{
				returnString = " ";
			}
			return(returnString);
		}


		  /// <summary>
		  /// Reuses the caller's array when its length matches so it is not reallocated, and
		  /// replaces it otherwise.
		  /// </summary>
		  public static void CopyToArray(SAListValue<float> listValueTrace, ref float[] trace)
		  {
			int ArraySize = listValueTrace.Length;
			if (trace == null || trace.Length != ArraySize)
			{
			  trace = (float[])(object)listValueTrace.ToArray();
			  return;
			}
  
			for (int x = 0; x < ArraySize; ++x)
			  trace[x] = (float)listValueTrace[x];
		  }
	}
}
