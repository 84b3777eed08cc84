/*
 * Computes display ranges for measurement graphs: AdjustXScale and AdjustYScale turn a reference
 * value, a per-division size and a reference position into a ten-division axis span and push it to
 * the graph. The CalcYMaxMin overloads and CalcYMaxMinLimitLine scan a trace for its extremes and,
 * only when the current Y range no longer fits, pass the new extremes to AdjustYMaxMin.
 * AdjustYMaxMin rounds the width and center to tidy values, using the lookup table in range and
 * SearchInRange.
 */
using System;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
	/// <summary>
	/// グラフのスケール処理ヘルパクラス
	/// </summary>
	public class GraphScale
	{

		/// <summary>
		/// X軸のスケールを調整する。
		/// </summary>
		public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPosition xRefPos)
		{
            // Each case spans ten divisions; e.g. Center with xRef 0 and xScaleDiv 10 gives -50 to
            // 50. The default case ignores xRef and xScaleDiv and uses a fixed span.
            double xMin, xMax;
			switch (xRefPos)
			{
				// 左スケール調整
				case XRefPosition.Left:
					xMin = xRef;
					xMax = xMin + (10 * xScaleDiv);
					break;
				// 中央スケール調整
				case XRefPosition.Center:
					xMin = xRef - (5 * xScaleDiv);
					xMax = xMin + (10 * xScaleDiv);
					break;
				// 右スケール調整
				case XRefPosition.Right:
					xMin = xRef - (10 * xScaleDiv);
					xMax = xRef;
					break;
				default:
					xMin = -420d;
					xMax = 420d;
					break;

			}
			// Unlike AdjustYScale, this also writes the new bounds to the graph's left and right
			// edge labels.
			graph.SetUpXRange(xMin, xMax);
			graph.XLeftText.Value = xMin;
			graph.XRightText.Value = xMax;
		}


		/// <summary>
		/// Y軸のスケールを調整する。
		/// </summary>
		public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
		{
			// With Minimum, yRef becomes the top of the range and the ten divisions lie below it;
			// the default case does the same.
			double yMin, yMax;

			switch (yRefPos)
			{
				// 上端スケール調整
				case YRefPosition.Minimum:
					yMax = yRef;
					yMin = yRef - (10 * yScaleDiv);
					break;
				// 中央スケール調整
				case YRefPosition.Center:
					yMax = yRef + (5 * yScaleDiv);
					yMin = yRef - (5 * yScaleDiv);
					break;
				// 下端スケール調整
				case YRefPosition.Maximum:
					yMax = yRef + (10 * yScaleDiv);
					yMin = yRef;
					break;
				default:
					yMax = yRef;
					yMin = yRef - (10 * yScaleDiv);
					break;
			}
            
            graph.SetUpYRange(yMin, yMax);
		}


		/// <summary>
		/// Ascending candidate widths used by SearchInRange for spans between 100 and 1000.
		/// </summary>
		private static int[] range = new int[] { 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000 };

		/// <summary>
		/// 指定範囲の最大値を検索する。
		/// </summary>
		private static double SearchInRange(double val)
		{
     		// Returns the first entry strictly greater than val, so 230 gives 250 and 250 gives
     		// 300. If no entry is greater, as for 1000, the last entry is returned.
     		double ret_val = range[range.Length - 1];
			
			for (int i = 0; i < range.Length; i++)
			{
				if (val < range[i])
				{
					ret_val = range[i];
					break;
				}
			}
			
			return ret_val;
		}
		

		/// <summary>
		/// 最大値、最小値、小数点以下桁数を指定すると
		/// キリの良い最大値、最小値を再設定する。
		/// </summary>
		public static void AdjustYMaxMin(ref double yMax, ref double yMin, int accuracy)
		{
			double base_num = 0;
			double width = yMax - yMin;
			double center = (yMax + yMin) / 2.0d;
			
			if (width > 100 && width <= 1000)
			{
				width = SearchInRange(width);
			}
			else
			{
				// The exponent 3 (1000) is skipped. Only powers of ten of at least 100 ×
				// 10^-accuracy are tried. With accuracy 2, width 3 passes base 1, then at base 10
				// it is below 5 and becomes 5; width 0 becomes 0.5. If nothing matches, the width
				// is kept.
				for (int i = -8; i <= 10; i++)
				{
					if (i != 3)
					{
                        base_num = Math.Pow(10, i);
						if (base_num * 0.5 >= Math.Pow(10, -accuracy) * 5 * 10)
						{
					
							if (width < 0.5*base_num)
							{
								width = 0.5*base_num;
								break;
							}
							else if (width <= base_num)
							{
								width = base_num;
								break;
							}
						}
					}
				}
			}
			
			if (center != 0)
			{
				// Scaled to 10^accuracy units, a positive center moves to the next multiple of 5
				// strictly above it: 12.3 gives 15, and 15 gives 20. Because C# % keeps the sign,
				// a negative center moves toward zero: -12.3 gives -10. Values in [-1, 1] become
				// 0.
				if (accuracy != 0)
				{
					base_num = Math.Pow(10, accuracy);
					center *= base_num;
					
					if (center >= -1 && center <= 1)
					{
						center = 0;
					}
					else if (center > 1)
					{
						center += 5 - center % 5;
					}
					else
					{
						center -= center % 5;
					}
					
					center /= base_num;
				}
				else
				{
					// Finds the smallest power of ten that lifts |center| above 1, then rounds the
					// same way. For example, 0.37 scales to 3.7, rounds to 5, and gives 0.5.
					for (int i = 0; i < 10; i++)
					{
                        base_num = Math.Pow(10, i);
						
						if (Math.Abs(center * base_num) > 1)
						{
							center *= base_num;
							if (center >= -1 && center <= 1)
							{
								center = 0;
							}
							else if (center > 1)
							{
								center += 5 - center % 5;
							}
							else
							{
								center -= center % 5;
							}
							
							center /= base_num;
							break;
						}
					}
				}
			}
			
			yMax = center + width/2;
			yMin = center - width/2;
		}


		/// <summary>
		/// トレースから最大値、最小値を求める。 
		/// </summary>
		public static void CalcYMaxMin(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy)
		{
			double maxVal = double.MinValue;
			double minVal = double.MaxValue;
			
			int length = trace.Length;
			for (int i = 0; i < length; i++)
			{
				maxVal = Math.Max(maxVal, Convert.ToDouble(trace[i]));
				minVal = Math.Min(minVal, Convert.ToDouble(trace[i]));
			}
			
			// Rescales only when the data leaves the current range or fills less than half of it.
			if (maxVal > yMax || minVal < yMin || maxVal-minVal < (yMax-yMin) * .50)
			{
				yMax = maxVal;
				yMin = minVal;
				AdjustYMaxMin(ref yMax, ref yMin, accuracy);
			}
		}
		
		
		/// <summary>
		/// トレースから最大値、最小値を求める。 
		/// </summary>
		public static void CalcYMaxMin(SAListParameter<float> trace, ref double yMax, ref double yMin, int accuracy)
		{
			double maxVal = double.MinValue;
			double minVal = double.MaxValue;
			
			int length = trace.Value.Length;
			for (int i = 0; i < length; i++)
			{
				maxVal = Math.Max(maxVal, (double)trace.Value[i]);
				minVal = Math.Min(minVal, (double)trace.Value[i]);
			}
			
			if (maxVal > yMax || minVal < yMin || maxVal-minVal < (yMax-yMin) * .50)
			{
				yMax = maxVal;
				yMin = minVal;
				AdjustYMaxMin(ref yMax, ref yMin, accuracy);
			}
		}

		
		/// <summary>
		/// トレースのリミットラインを考慮して、最大値、最小値を求める。 
		/// </summary>
		public static void CalcYMaxMinLimitLine(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy, double limitLine, double limitLineMargin)
		{
			double maxVal = double.MinValue;
			double minVal = double.MaxValue;
			
			int length = trace.Length;
			for (int i = 0; i < length; i++)
			{
				maxVal = Math.Max(maxVal, Convert.ToDouble(trace[i]));
				minVal = Math.Min(minVal, Convert.ToDouble(trace[i]));
			}
			
			// Widens only one side. For example, with a trace from -40 to -20, a limit of -45 and
			// a margin of 5, minVal becomes -50.
			if (limitLine < minVal + limitLineMargin)
			{
				minVal = limitLine - limitLineMargin;
			}
			else if (limitLine > maxVal - limitLineMargin)
			{
				maxVal = limitLine + limitLineMargin;
			}

			if (maxVal > yMax || minVal < yMin || maxVal-minVal < (yMax-yMin) * .50)
			{
				yMax = maxVal;
				yMin = minVal;
				AdjustYMaxMin(ref yMax, ref yMin, accuracy);
			}
		}
	}
}
