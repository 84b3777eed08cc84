/*
 * Converts values for the rho result display: a raw time offset by unit, a 64-bit long code mask
 * into a 42-entry bit array, and that array into an 11-digit hexadecimal string. It also finds the
 * draw-engine child of a result control. GetHexLongCodeMask expects the layout GetBinLongCodeMask
 * produces, with the least significant bit at index 41, and builds its digits with IntToHex.
 */
using System;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    public class DisplayUtilities
    {
        public static double UnitControlTimeOffset(double rawTime, TimeOffsetUnit unit)
        {
            // For the chips unit the raw value is divided by 15360; any other unit passes through
            // unchanged.
            if (unit == TimeOffsetUnit.STATUnit_Chips)
            {
                return (rawTime / 15360);
            }
            else
            {
                return rawTime;
            }
        }

        // Get the GT Graph object.
        public static object GetGraph(ResultControl parent)
        {
            // Only direct children are searched, and the first draw engine found is returned; if
            // none is present the result is null.
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                if (parent.Controls[i] is Xsa.Presentation.DrawEngineBase.GTCDrawEngineWinform)
                {
                    return parent.Controls[i];
                }
            }
            return null;
        }

        public static int[] GetBinLongCodeMask(System.Int64 longCodeMask)
        {
            int[] mask = new int[42];
            System.Int64 tmpMask = longCodeMask;

            // Repeated division by two writes bits from index 41 toward index 0. When the quotient
            // drops to 0 or 1 it is stored one slot higher and the loop stops, so 5 gives 1 at 41,
            // 0 at 40 and 1 at 39, with every other entry left 0.
            for (int i = 0; i < 42; ++i)
            {
                System.Int64 rem = 0;
                System.Int64 div = Math.DivRem(tmpMask, 2, out rem);
                if (div <= 1)
                {
                    mask[41 - (i)] = (int)rem;
                    mask[41 - (i + 1)] = (int)div;
                    break;
                }
                else
                {
                    mask[41 - (i)] = (int)rem;
                    tmpMask = div;
                }
            }

            return mask;
        }

        public static string GetHexLongCodeMask(int[] binLongCodeMask)
        {
            string hexMask;
            int[] maskArray = new int[11];
            int[] maskBin = binLongCodeMask;
            // Bits are packed four at a time from index 41 upward into eleven digits, and the last
            // digit takes only indexes 1 and 0, so it is at most 3; for 5, digit 0 is 1 + 0·2 +
            // 1·4 = 5.
            for(int j = 0;j<11;j++)
            {
                int count;
                if (j == 10)
                {
                    count = 2;
                }
                else
                {
                    count = 4;
                }
                for (int i = 0; i < count; i++)
                {
                    maskArray[j] = maskArray[j] + maskBin[41 - (4 * j + i)] * ((int)Math.Pow(2, i));
                }
            }

            hexMask = IntToHex(maskArray[10]);

            // Digits are appended most significant first, so 5 becomes 00000000005.
            for (int i = 1; i <11; i++)
            {
                hexMask = hexMask + IntToHex(maskArray[10-i]);
            }
            return hexMask;
        }

        /// <summary>
        /// Meant for nibble values 0–15; anything above 14 that is not below 10 yields F.
        /// </summary>
        public static string IntToHex(int intNum)
		   {
            if (intNum < 10)
            {
                return intNum.ToString();
            }
            else if (intNum == 10)
            {
                return "A";
            }
            else if (intNum == 11)
            {
                return "B";
            }
            else if (intNum == 12)
            {
                return "C";
            }
            else if (intNum == 13)
            {
                return "D";
            }
            else if (intNum == 14)
            {
                return "E";
            }
            else 
                return "F";
        }

    }
}
