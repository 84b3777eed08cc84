/*
 * Static helpers copy values from a 46-element result list into one of four result display types,
 * then refresh that display. Each overload reads its own subset of indices. The last three
 * indices, 43 and 44 (Peak CDE) and 40 and 41 (Peak Active CDE), go in reversed order to the
 * position setters. If the list has any other length, only the slot text and, in the first
 * overload, the pass/fail array are updated before the refresh.
 */
#region Using Directives


using System.Windows.Forms;

using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DisplayEngine;
using Keysight.Ccl.Api.UI;
using AppResources = Agilent.SA.Measurements.TdEvm.ResourceCatalog;
using AppGlobal = Agilent.SA.Vsa.AppGlobal;
using VsaApp = Agilent.SA.Vsa.VsaApp;
using VsaContext = Agilent.SA.Vsa.VsaContext;
using UI = Keysight.Ccl.Api.UI;
#endregion

namespace Agilent.SA.Measurements.TdEvm
{
	#region TdEvmDisplay
	public class TdEvmResultMetricsUtility
    {
        /// <summary>
        /// Fills the first display type. Slot text and pass/fail flags are set even when the list
        /// length is not 46.
        /// </summary>
        public static void DoUpdateResultMetrics(TdEvmResultDisplay display, Keysight.Ccl.Api.UI.ListValue resultList, double[] passFailArray, string sTimeSlotStr)
		{		
			display.Slot = sTimeSlotStr;
			display.PassFail = passFailArray;

			// The index layout is fixed to a 46-entry list. A list of any other length leaves the
			// earlier metric values in place, but the display is still refreshed.
			if (resultList.Length == 46)
			{
				display.Rho = resultList[0];
				display.RmsEvm = resultList[2];
				// Index 5 is the element the four-column display shows as PkEvmMax, whereas RmsEvm
				// uses index 2, which that display shows as an average.
				display.PeakEvm = resultList[5];
				display.PeakCde = resultList[15]; 
				display.PeakActCde = resultList[17];
				display.RmsMagError = resultList[6];
				display.RmsPhaseError = resultList[10];
				display.FreqError = resultList[18];
				display.IqOffset = resultList[20];
				display.TimeOffset = resultList[26];
				// The higher index goes first. For example, SetPeakCdePos receives element 44 and
				// then element 43.
				display.SetPeakCdePos(resultList[44], resultList[43]);
				display.SetPeakActCdePos(resultList[41], resultList[40]);
			}
			display.Refresh();
        }

        /// <summary>
        /// Like the first overload, but it shows peak magnitude, peak phase and maximum frequency
        /// error (9, 13, 19) instead of IQ and time offset.
        /// </summary>
        public static void DoUpdateResultMetrics(TdEvmResultDisplay2 display, Keysight.Ccl.Api.UI.ListValue resultList, string sTimeSlotStr)
        {
            display.Slot = sTimeSlotStr;

            if (resultList.Length == 46)
            {
                display.Rho = resultList[0];
                display.RmsEvm = resultList[2];
                display.PeakEvm = resultList[5];
                display.PeakCde = resultList[15];
                display.PeakActCde = resultList[17];
                display.RmsMagError = resultList[6];
                display.PeakMagError = resultList[9];
                display.RmsPhaseError = resultList[10];
                display.PeakPhaseError = resultList[13];
                display.FreqError = resultList[18];
                display.MaxFreqError = resultList[19];
                display.SetPeakCdePos(resultList[44], resultList[43]);
                display.SetPeakActCdePos(resultList[41], resultList[40]);
            }
            display.Refresh();
        }
		/// <summary>
		/// Reads elements in avg/max pairs, even index then odd. For example, 0 and 1 are Rho
		/// average and maximum, and 18 and 19 are frequency error average and maximum. It has no
		/// slot text.
		/// </summary>
		public static void DoUpdateResultMetrics(TdEvmResultDisplay4 display, Keysight.Ccl.Api.UI.ListValue resultList)
		{
			if (resultList.Length == 46)
			{
				display.RhoAvg = resultList[0];
				display.RhoMax = resultList[1];
				display.RmsEvmAvg = resultList[2];
				display.RmsEvmMax = resultList[3];
				display.PkEvmAvg = resultList[4];
				display.PkEvmMax = resultList[5];
				display.PkCdeAvg = resultList[14];
				display.PkCdeMax = resultList[15];
				display.PkActCdeAvg = resultList[16];
				display.PkActCdeMax = resultList[17];
				display.RmsMagErrAvg = resultList[6];
				display.RmsMagErrMax = resultList[7];
				display.PkMagErrAvg = resultList[8];
				display.PkMagErrMax = resultList[9];
				display.RmsPhaseErrAvg = resultList[10];
				display.RmsPhaseErrMax = resultList[11];
				display.PkPhaseErrAvg = resultList[12];
				display.PkPhaseErrMax = resultList[13];
				display.FreqErrAvg = resultList[18];
				display.FreqErrMax = resultList[19];
				display.IQOffsetAvg = resultList[20];
				display.IQOffsetMax = resultList[21];
				display.QuadErrAvg = resultList[22];
				display.QuadErrMax = resultList[23];
				display.GainImbAvg = resultList[24];
				display.GainImbMax = resultList[25];
				display.TimeOffsetAvg = resultList[26];
				display.TimeOffsetMax = resultList[27];
				display.SetPeakCdePos(resultList[44], resultList[43]);
				display.SetPeakActCdePos(resultList[41], resultList[40]);
			}
			display.Refresh();
		}

        /// <summary>
        /// Reads the channel summary: total power at index 33, active channel count at 32, shift
        /// count at 45, and peak CDE values from 42 and 39 rather than the 15 and 17 used by the
        /// other overloads.
        /// </summary>
        public static void DoUpdateResultMetrics(TdEvmResultDisplay5 display, Keysight.Ccl.Api.UI.ListValue resultList, string sTimeSlotStr)
		{
			display.TimeSlot = sTimeSlotStr;
			if (resultList.Length == 46)
			{
				display.TotalPower = resultList[33];
				display.NumberOfActiveChannel = resultList[32];
				display.PeakCDE = resultList[42];
				display.PeakActCDE = resultList[39];
				display.NumOfMidShift = resultList[45];
				display.SetPeakCdePos(resultList[44], resultList[43]);
				display.SetPeakActCdePos(resultList[41], resultList[40]);
			}
			display.Refresh();
		}
	}

	#endregion
}
