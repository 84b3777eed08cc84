using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Ag = Agilent.SA.Types;
using IData = Agilent.SA.InstInterfaces;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using MeasConfig = Agilent.SA.Measurement.CMMBEvm.MeasurementConfiguration;
using Keysight.Ccl.Api.UI.Scpi;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	#region UtilClassDefinition
	//class Utilities-------------------
	public class Utilities
	{
		/// <summary>
		/// Returns an empty string, not null, when the key is absent or maps to null.
		/// </summary>
		public static string GetFormattedValue(IData.IDataDictionary dic, string datakey)
		{
			IParameter param = null;
			// Only the lookup is done under the dictionary lock; FormattedValue is read after the
			// lock is released.
			lock (dic.SyncRoot)
			{
				if (dic.Contains(datakey))
				{
					param = (IParameter) dic[datakey];
				}
			}
			if (param != null)
			{
				return param.FormattedValue;
			}
			else
			{
				return string.Empty;
			}
		}
		
        /// <summary>
        /// Carrier indices for continual pilots in the 8 MHz mode, in ascending order.
        /// </summary>
        public static int[] ContPilotLoc8M = new int[] { 0, 28, 128, 198, 210, 256, 260, 292, 322, 378, 410, 470, 524, 556, 586, 594, 604, 688, 690, 764, 796, 824, 848, 886, 928, 972, 1036, 1040, 1110, 1112, 1154, 1192, 1258, 1262, 1292, 1362, 1368, 1444, 1458, 1514, 1537, 1539, 1561, 1617, 1631, 1707, 1713, 1783, 1813, 1817, 1883, 1921, 1963, 1965, 2035, 2039, 2103, 2147, 2189, 2227, 2251, 2279, 2311, 2385, 2387, 2471, 2481, 2489, 2519, 2551, 2605, 2665, 2697, 2753, 2783, 2815, 2819, 2865, 2917, 2947, 3047, 3076 };
        /// <summary>
        /// Scattered pilots for even symbols step by 8 from 1 up to 1529, then from 1540 to 3068.
        /// </summary>
        public static int[] ScatPilotLocEven8M = new int[] { 1, 9, 17, 25, 33, 41, 49, 57, 65, 73, 81, 89, 97, 105, 113, 121, 129, 137, 145, 153, 161, 169, 177, 185, 193, 201, 209, 217, 225, 233, 241, 249, 257, 265, 273, 281, 289, 297, 305, 313, 321, 329, 337, 345, 353, 361, 369, 377, 385, 393, 401, 409, 417, 425, 433, 441, 449, 457, 465, 473, 481, 489, 497, 505, 513, 521, 529, 537, 545, 553, 561, 569, 577, 585, 593, 601, 609, 617, 625, 633, 641, 649, 657, 665, 673, 681, 689, 697, 705, 713, 721, 729, 737, 745, 753, 761, 769, 777, 785, 793, 801, 809, 817, 825, 833, 841, 849, 857, 865, 873, 881, 889, 897, 905, 913, 921, 929, 937, 945, 953, 961, 969, 977, 985, 993, 1001, 1009, 1017, 1025, 1033, 1041, 1049, 1057, 1065, 1073, 1081, 1089, 1097, 1105, 1113, 1121, 1129, 1137, 1145, 1153, 1161, 1169, 1177, 1185, 1193, 1201, 1209, 1217, 1225, 1233, 1241, 1249, 1257, 1265, 1273, 1281, 1289, 1297, 1305, 1313, 1321, 1329, 1337, 1345, 1353, 1361, 1369, 1377, 1385, 1393, 1401, 1409, 1417, 1425, 1433, 1441, 1449, 1457, 1465, 1473, 1481, 1489, 1497, 1505, 1513, 1521, 1529, 1540, 1548, 1556, 1564, 1572, 1580, 1588, 1596, 1604, 1612, 1620, 1628, 1636, 1644, 1652, 1660, 1668, 1676, 1684, 1692, 1700, 1708, 1716, 1724, 1732, 1740, 1748, 1756, 1764, 1772, 1780, 1788, 1796, 1804, 1812, 1820, 1828, 1836, 1844, 1852, 1860, 1868, 1876, 1884, 1892, 1900, 1908, 1916, 1924, 1932, 1940, 1948, 1956, 1964, 1972, 1980, 1988, 1996, 2004, 2012, 2020, 2028, 2036, 2044, 2052, 2060, 2068, 2076, 2084, 2092, 2100, 2108, 2116, 2124, 2132, 2140, 2148, 2156, 2164, 2172, 2180, 2188, 2196, 2204, 2212, 2220, 2228, 2236, 2244, 2252, 2260, 2268, 2276, 2284, 2292, 2300, 2308, 2316, 2324, 2332, 2340, 2348, 2356, 2364, 2372, 2380, 2388, 2396, 2404, 2412, 2420, 2428, 2436, 2444, 2452, 2460, 2468, 2476, 2484, 2492, 2500, 2508, 2516, 2524, 2532, 2540, 2548, 2556, 2564, 2572, 2580, 2588, 2596, 2604, 2612, 2620, 2628, 2636, 2644, 2652, 2660, 2668, 2676, 2684, 2692, 2700, 2708, 2716, 2724, 2732, 2740, 2748, 2756, 2764, 2772, 2780, 2788, 2796, 2804, 2812, 2820, 2828, 2836, 2844, 2852, 2860, 2868, 2876, 2884, 2892, 2900, 2908, 2916, 2924, 2932, 2940, 2948, 2956, 2964, 2972, 2980, 2988, 2996, 3004, 3012, 3020, 3028, 3036, 3044, 3052, 3060, 3068 };
        /// <summary>
        /// Odd-symbol scattered pilots step by 8 from 5 up to 1533, then from 1544 to 3072; the
        /// jump after 1533 shifts the grid by 3.
        /// </summary>
        public static int[] ScatPilotLocOdd8M = new int[] { 5, 13, 21, 29, 37, 45, 53, 61, 69, 77, 85, 93, 101, 109, 117, 125, 133, 141, 149, 157, 165, 173, 181, 189, 197, 205, 213, 221, 229, 237, 245, 253, 261, 269, 277, 285, 293, 301, 309, 317, 325, 333, 341, 349, 357, 365, 373, 381, 389, 397, 405, 413, 421, 429, 437, 445, 453, 461, 469, 477, 485, 493, 501, 509, 517, 525, 533, 541, 549, 557, 565, 573, 581, 589, 597, 605, 613, 621, 629, 637, 645, 653, 661, 669, 677, 685, 693, 701, 709, 717, 725, 733, 741, 749, 757, 765, 773, 781, 789, 797, 805, 813, 821, 829, 837, 845, 853, 861, 869, 877, 885, 893, 901, 909, 917, 925, 933, 941, 949, 957, 965, 973, 981, 989, 997, 1005, 1013, 1021, 1029, 1037, 1045, 1053, 1061, 1069, 1077, 1085, 1093, 1101, 1109, 1117, 1125, 1133, 1141, 1149, 1157, 1165, 1173, 1181, 1189, 1197, 1205, 1213, 1221, 1229, 1237, 1245, 1253, 1261, 1269, 1277, 1285, 1293, 1301, 1309, 1317, 1325, 1333, 1341, 1349, 1357, 1365, 1373, 1381, 1389, 1397, 1405, 1413, 1421, 1429, 1437, 1445, 1453, 1461, 1469, 1477, 1485, 1493, 1501, 1509, 1517, 1525, 1533, 1544, 1552, 1560, 1568, 1576, 1584, 1592, 1600, 1608, 1616, 1624, 1632, 1640, 1648, 1656, 1664, 1672, 1680, 1688, 1696, 1704, 1712, 1720, 1728, 1736, 1744, 1752, 1760, 1768, 1776, 1784, 1792, 1800, 1808, 1816, 1824, 1832, 1840, 1848, 1856, 1864, 1872, 1880, 1888, 1896, 1904, 1912, 1920, 1928, 1936, 1944, 1952, 1960, 1968, 1976, 1984, 1992, 2000, 2008, 2016, 2024, 2032, 2040, 2048, 2056, 2064, 2072, 2080, 2088, 2096, 2104, 2112, 2120, 2128, 2136, 2144, 2152, 2160, 2168, 2176, 2184, 2192, 2200, 2208, 2216, 2224, 2232, 2240, 2248, 2256, 2264, 2272, 2280, 2288, 2296, 2304, 2312, 2320, 2328, 2336, 2344, 2352, 2360, 2368, 2376, 2384, 2392, 2400, 2408, 2416, 2424, 2432, 2440, 2448, 2456, 2464, 2472, 2480, 2488, 2496, 2504, 2512, 2520, 2528, 2536, 2544, 2552, 2560, 2568, 2576, 2584, 2592, 2600, 2608, 2616, 2624, 2632, 2640, 2648, 2656, 2664, 2672, 2680, 2688, 2696, 2704, 2712, 2720, 2728, 2736, 2744, 2752, 2760, 2768, 2776, 2784, 2792, 2800, 2808, 2816, 2824, 2832, 2840, 2848, 2856, 2864, 2872, 2880, 2888, 2896, 2904, 2912, 2920, 2928, 2936, 2944, 2952, 2960, 2968, 2976, 2984, 2992, 3000, 3008, 3016, 3024, 3032, 3040, 3048, 3056, 3064, 3072 };
        /// <summary>
        /// Carrier indices between 1431 and 1536 that are neither continual nor scattered pilots.
        /// </summary>
        public static int[] PadLoc = new int[] { 1431, 1432, 1434, 1435, 1436, 1437, 1438, 1439, 1440, 1442, 1443, 1445, 1446, 1447, 1448, 1450, 1451, 1452, 1453, 1454, 1455, 1456, 1459, 1460, 1461, 1462, 1463, 1464, 1466, 1467, 1468, 1469, 1470, 1471, 1472, 1474, 1475, 1476, 1477, 1478, 1479, 1480, 1482, 1483, 1484, 1485, 1486, 1487, 1488, 1490, 1491, 1492, 1493, 1494, 1495, 1496, 1498, 1499, 1500, 1501, 1502, 1503, 1504, 1506, 1507, 1508, 1509, 1510, 1511, 1512, 1515, 1516, 1517, 1518, 1519, 1520, 1522, 1523, 1524, 1525, 1526, 1527, 1528, 1530, 1531, 1532, 1533, 1534, 1535, 1536, };
    }
	//class GraphScaling----------------
	public class GraphScale
	{
		#region AdjustScales

		/// <summary>
		/// Sets up the X Scale of the graph, based off what reference is
		/// desired as well as the scale per div.
		/// </summary>
		/// <param name="graph">
		/// The graph to set the X range on.
		/// </param>
		/// <param name="xRef">
		/// The reference to be used, i.e. start, center, or stop.
		/// </param>
		/// <param name="xScaleDiv">
		/// The scale per division of the graph's X axis.
		/// </param>
		/// <param name="xRefPos">
		/// Specifies where the current x Ref position
		/// is on the display scale.
		/// </param>
		public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPosition xRefPos)
		{
			// The visible X span is always 10 divisions; xRef is placed at the left edge, centre
			// or right edge.
			double left_value, right_value;

			switch (xRefPos)
			{
					// The X reference position is on the left side of the display.
				case XRefPosition.XRefPositionLeft:
					left_value = xRef;
					// Example: xRef 0 and 50 per division give a range of 0 to 500.
					right_value = left_value + 10 * xScaleDiv;
					break;
					// The X reference position is in the middle on the display.
				case XRefPosition.XRefPositionCenter:
					left_value = xRef - 5 * xScaleDiv;
					right_value = left_value + 10 * xScaleDiv;
					break;
					// The X reference position is on the right side of the display.
				case XRefPosition.XRefPositionRight:
					left_value = xRef - 10 * xScaleDiv;
					right_value = xRef;
					break;
				default:
					// An unrecognised reference position ignores xRef and xScaleDiv and uses a
					// fixed range of -420 to 420.
					left_value = -420;
					right_value = 420;
					break;
			}
										
			// The range and the edge annotations are set from the same values so the axis labels
			// match the plotted span.
			graph.SetUpXRange(left_value, right_value);
									
			graph.XLeftText.Value 
				= left_value;
			graph.XRightText.Value 
				= right_value;
		}

		/// <summary>
		/// Sets up the Y Scale of the graph, based off what reference is
		/// desired as well as the scale per div.
		/// </summary>
		/// <param name="graph">
		/// The graph to set the Y range on.
		/// </param>
		/// <param name="yRef">
		/// The reference to be used, i.e. top, center, or bottom.
		/// </param>
		/// <param name="yScaleDiv">
		/// The scale per division of the graph's Y axis.
		/// </param>
		/// <param name="yRefPos">
		/// Specifies where the current y Ref position is
		/// on the display scale.
		/// </param>
		public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
		{
			// Like the X axis, the Y span is always 10 divisions.
			double Lowest_Value, Highest_Value;

			switch (yRefPos)
			{
					// The Y reference position is on the bottom side of the display.
				case YRefPosition.YRefPositionBottom:
					// YRefPositionBottom places yRef as the bottom of the range, 10 divisions below
					// the highest value.
					Highest_Value = yRef + 10 * yScaleDiv;
					Lowest_Value = yRef;
					break;
					// The Y reference position is in the middle on the display.
				case YRefPosition.YRefPositionCenter:
					Highest_Value = yRef + 5 * yScaleDiv;
					Lowest_Value = yRef - 5 * yScaleDiv;
					break;
					// The Y reference position is on the top of the display.
				case YRefPosition.YRefPositionTop:
					// YRefPositionTop places yRef as the top of the range, 10 divisions above
					// the lowest value.
					Highest_Value = yRef;
					Lowest_Value = yRef - 10 * yScaleDiv;
					break;
				// An unrecognised reference position falls back to the same range as
				// YRefPositionTop.
				default:
					Highest_Value = yRef;
					Lowest_Value = yRef - 10 * yScaleDiv;
					break;
			}
			graph.SetUpYRange(Lowest_Value, Highest_Value);			
		}

		#endregion

		#region AdjustColorScaleAndMessage

		/// <summary>
		/// The range of PEM graph's height
		/// </summary>
		static int[] range = { 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000 };

		/// <summary>
		/// Search a val which is equal or bigger than "val" in "range" variable
		/// </summary>
		/// <param name="val">a double value</param>
		/// <returns>A value which is equal or bigger than "val" in "range" variable</returns>
		private static double SearchInRange(double val)
		{
			// Values at or above the last entry return 1000; the match is strictly greater, so 200
			// returns 250, not 200.
			double Ret = range[range.Length - 1];

			for (int i = 0; i < range.Length; i++)
			{
				if (val < range[i])
				{
					Ret = range[i];
					break;
				}
			}

			return Ret;
		}

        /// <summary>
        /// Adjust yMax and yMin auto range to match the graph height. This is call CalcYMaxMin.
        /// </summary>
        /// <param name="yMax">new yMax</param>
        /// <param name="yMin">new yMin</param>
        /// <param name="accuracy">accuracy, the number of digitals to round</param>
        public static void AdjustYMaxMin(ref double yMax, ref double yMin, int accuracy)
        {
			double m_unit = 0;
			// The span is widened to a standard step and the centre rounded to a multiple of 5 in
			// the scaled unit; the result keeps the new span around the new centre.
			double m_amp = yMax - yMin;
			double m_center = (yMax + yMin) / 2;

			// change Range to match the graph height
			if (m_amp > 100 && m_amp <= 1000)
			{
				// A span over 100 and up to 1000 snaps to the next 50 step from range, e.g. 230
				// becomes 250.
				m_amp = SearchInRange(m_amp);
			}
			else
			{
				// Other spans snap to the next 0.5×10^i or 10^i; i = 3 is skipped, so spans
				// between 500 and 1000 go to 5000 instead.
				for (int i = -8; i <= 10; ++i)
				{
					if (i == 3)
					{
						continue;
					}

					m_unit = Math.Pow(10, i);
					// Steps below the resolution implied by accuracy are skipped; with accuracy 2
					// the smallest allowed half-step is 0.5, so the smallest span is 0.5.
					if (m_unit * 0.5 < Math.Pow(10, -accuracy) * 5 * 10)
					{
						continue;
					}

					// If no step up to 10^10 fits, m_amp is left at the original span.
					if (m_amp < m_unit * 0.5)
					{
						m_amp = m_unit * 0.5;
						break;
					}
					else if (m_amp < m_unit)
					{
						m_amp = m_unit;
						break;
					}
				}
			}

			// rounding to integer, accuracy index
			if (m_center != 0)
			{
				// With accuracy 2, a centre of 1.23 becomes 123, rounds up to 125 and returns as
				// 1.25.
				if (accuracy != 0)
				{
					m_unit = Math.Pow(10, accuracy);
					m_center *= m_unit;

					if (m_center >= -1 && m_center <= 1)
					{
						// Centres within one unit of the scaled resolution are treated as zero.
						m_center = 0;
					}
					else if (m_center > 1)
					{
						// Positive centres always move up to the next multiple of 5, so an exact
						// multiple such as 10 becomes 15.
						m_center += (5 - m_center % 5);
					}
					else
					{
						// For negative values the remainder is negative, so subtracting it moves
						// the centre toward zero to a multiple of 5.
						m_center -= m_center % 5;
					}

					m_center /= m_unit;
				}
				else
				{
					// With accuracy 0 the centre is multiplied by growing powers of ten until its
					// magnitude exceeds 1, then rounded to a multiple of 5. Each pass scales the
					// centre by one more factor of ten, so it always matches m_unit.
					for (int powerIndex = 0; powerIndex < 10; ++powerIndex)
					{
						m_unit = Math.Pow(10, powerIndex);
						m_center *= (powerIndex == 0 ? 1 : 10);
						if (Math.Abs(m_center) > 1)
						{
							// Inside this branch the magnitude is already over 1, so the zero case
							// is never taken here.
							if (m_center >= -1 && m_center <= 1)
							{
								m_center = 0;
							}
							else if (m_center > 1)
							{
								m_center += (5 - m_center % 5);
							}
							else
							{
								m_center -= m_center % 5;
							}

							m_center /= m_unit;
							break;
						}
					}
				}
			}

			yMax = m_center + m_amp / 2;
			yMin = m_center - m_amp / 2;
        }

        /// <summary>
        /// Adjust yMax, yMin with given trace, and accuracy
        /// </summary>
        /// <param name="trace">input trace</param>
        /// <param name="yMax">yMax, a reference param</param>
        /// <param name="yMin">yMin, a reference param</param>
        /// <param name="accuracy">accuracy</param>
        public static void CalcYMaxMin(Agilent.Common.MemoryManager.SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            // An empty trace leaves max at the lowest double and min at the highest, which fails
            // the max > yMax and min < yMin tests, and the half-span test then compares a negative
            // span. That is true for any normal range, so yMax and yMin receive these extremes
            // before AdjustYMaxMin runs.
            double max = double.MinValue;
			double min = double.MaxValue;

			int count = trace.Length;
			for (int i = 0; i < count; ++i)
			{
				max = Math.Max(max, Convert.ToDouble(trace[i]));
				min = Math.Min(min, Convert.ToDouble(trace[i]));
			}

            // The scale changes only when the trace leaves the current range or uses less than
            // half of it; otherwise yMax and yMin are kept to avoid rescaling on every update.
            if (max > yMax || min < yMin || (max - min) < (yMax - yMin) * 0.5)
            {
                yMax = max;
				yMin = min;

				GraphScale.AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }

        /// <summary>
        /// Adjust yMax, yMin with given trace, and accuracy
        /// </summary>
        /// <param name="trace">input trace</param>
        /// <param name="yMax">yMax, a reference param</param>
        /// <param name="yMin">yMin, a reference param</param>
        /// <param name="accuracy">accuracy</param>
        public static void CalcYMaxMin(SAListParameter<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            // This overload works in float, so the extremes are converted to double only when
            // assigned to yMax and yMin.
            float max = float.MinValue;
			float min = float.MaxValue;

			int count = trace.Value.Length;
			for (int i = 0; i < count; ++i)
			{
				max = Math.Max(max, trace.Value[i]);
				min = Math.Min(min, trace.Value[i]);
			}

			if (max > yMax || min < yMin || (max - min) < (yMax - yMin) * 0.5)
			{
				yMax = max;
				yMin = min;

				GraphScale.AdjustYMaxMin(ref yMax, ref yMin, accuracy);
			}
        }

        /// <summary>
        /// Adjust yMax, yMin with given trace, accuracy and limit line info
        /// </summary>
        /// <param name="trace">input trace</param>
        /// <param name="yMax">yMax, a reference param</param>
        /// <param name="yMin">yMin, a reference param</param>
        /// <param name="accuracy">accuracy</param>
        /// <param name="limitLine">Limit for Y axis value</param>
        /// <param name="limitLineMargin">Margin for Y axis value</param>
        public static void CalcYMaxMinLimitLine(Agilent.Common.MemoryManager.SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy, double limitLine, double limitLineMargin)
        {
            double max = double.MinValue;
            double min = double.MaxValue;

            int count = trace.Length;
            for (int i = 0; i < count; ++i)
            {
                max = Math.Max(max, Convert.ToDouble(trace[i]));
                min = Math.Min(min, Convert.ToDouble(trace[i]));
            }

            // if the target parameter line is outside the range of the trace then adjust max or min (whichever is closest)
            // to the limit line ignoring trace
            if (limitLine < min + limitLineMargin)
            {
                // The limit line plus its margin is always kept on screen: a limit near or below
                // the trace minimum lowers min, otherwise one near or above the maximum raises
                // max.
                min = limitLine - limitLineMargin;
            }
            else if (limitLine > max - limitLineMargin)
            {
                max = limitLine + limitLineMargin;
            }

			// The same hysteresis as CalcYMaxMin applies after the limit-line adjustment, so a
			// limit line can itself trigger rescaling.
			if (max > yMax || min < yMin || (max - min) < (yMax - yMin) * 0.5)
			{
				yMax = max;
				yMin = min;

				GraphScale.AdjustYMaxMin(ref yMax, ref yMin, accuracy);
			}
        }
		#endregion
	}
	//class PassFailIndicator--------
	public class PassFailIndicator
	{
		public PassFailIndicator()
		{
		}

		/// <summary>
		/// These colours are shared by every label updated through this class.
		/// </summary>
		private static Color m_PassColor = Color.FromArgb(102, 255, 102);
		private static Color m_FailColor = Color.Red;	
		private static Color m_Monochrome = Color.FromArgb(129, 129, 129);

		public static void Update(Label label, LimitTestResult passFail, Themes displayTheme)
		{
			switch (passFail)
			{
				case LimitTestResult.Pass:
					label.Visible = true;
					label.Text = "P";		
					label.ForeColor = GetPassColor(displayTheme);
					break;
				case LimitTestResult.Fail:
					label.Visible = true;
					label.Text = "F";		
					label.ForeColor = GetFailColor(displayTheme);
					break;
				case LimitTestResult.Disable:
					// A disabled test hides the label but keeps its previous text and colour.
					label.Visible = false;
					break;
				default:
					// Any LimitTestResult other than Pass, Fail or Disable throws instead of
					// leaving the label unchanged.
					throw new ApplicationException("Pass/Fail test error.");
			}
		}

		/// <summary>
		/// Returns pass color per UITheme.
		/// </summary>
		public static Color GetPassColor(Themes displayTheme)
		{
			switch (displayTheme)
			{
				case Themes.Classic:
					return m_PassColor;
				case Themes.Monochrome:
				// Both monochrome themes show pass and fail in the same grey, so only the letter P
				// or F tells them apart.
				case Themes.MonochromeHighContrast:
					return m_Monochrome;
                // Themes other than Classic and the monochrome ones use the Classic colours.
                default:
                    return m_PassColor;
			}
		}

		/// <summary>
		/// Returns Fail color per UITheme.
		/// </summary>
		public static Color GetFailColor(Themes displayTheme)
		{
			switch (displayTheme)
			{
				case Themes.Classic:
					return m_FailColor;
				case Themes.Monochrome:
                case Themes.MonochromeHighContrast:
					return m_Monochrome;
                default:
                    return m_FailColor;
			}
		}
	}
	#endregion UtilClassDefinition
}
