/*
 * Copies one result list into a result display and redraws it, with one overload for each display
 * type. The two channel displays also receive the spreading code length and code number, the
 * timeslot text and an active flag; the summary display receives only the timeslot text. Each
 * overload writes metric values only when the list holds exactly 24 items but calls Refresh in
 * every case. A list of any other length therefore leaves the earlier metric values on screen
 * beside updated header fields.
 */
using Keysight.Ccl.Api.UI;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.TdCdp
{
    public class TdCdpResultMetricsUtility
    {
        public static void DoUpdateResultMetrics(TdCdpResultDisplay2 display, ListValue resultList, string sTimeSlotStr, int codeNo, int spreadCodeLen, bool activeFlag)
        {
            // The header fields are set before the length check, so they change even when the
            // metric values do not.
            display.SetChannelNo(spreadCodeLen, codeNo);
            display.TimeSlot = sTimeSlotStr;
            display.Status = activeFlag;
            //only when result array is sucessed, then display the value on the ui
            if (resultList.Length == 24)
            {
                // Index map shared with the next overload: 0 and 1 are rms and peak EVM, 3 and 4
                // magnitude error, 6 and 7 phase error, 13 CDP, 15 CDE and 23 Mode. This display
                // does not read indices 2, 5, 8, 9 or 12.
                display.RmsEvm = (double)resultList[0];
                display.PeakEvm = (double)resultList[1];
                display.RmsMagError = (double)resultList[3];
                display.PeakMagError = (double)resultList[4];
                display.RmsPhaseError = (double)resultList[6];
                display.PeakPhaseError = (double)resultList[7];
                display.CDP = (double)resultList[13];
                display.CDE = (double)resultList[15];
                display.Mode = (double)resultList[23];
            }
            display.Refresh();
        }

        public static void DoUpdateResultMetrics(TdCdpResultDisplay4 display, ListValue resultList, string sTimeSlotStr, int codeNo, int spreadCodeLen, bool activeFlag)
        {
            display.SetChannelNo(spreadCodeLen, codeNo);
            display.Status = activeFlag;
            display.TimeSlot = sTimeSlotStr;

            //only when result array is sucessed, then display the value on the ui
            if (resultList.Length == 24)
            {
                display.RmsEvm = (double)resultList[0];
                display.PeakEvm = (double)resultList[1];
                // Indices 2, 5 and 8 fill position fields that the smaller display lacks. Indices
                // 12 and 13 supply absolute and relative CDP, and the smaller display shows only
                // index 13, as CDP.
                display.PosEvm = (double)resultList[2];
                display.RmsMagErr = (double)resultList[3];
                display.PeakMagErr = (double)resultList[4];
                display.PosMagErr = (double)resultList[5];
                display.RmsPhaseErr = (double)resultList[6];
                display.PeakPhaseErr = (double)resultList[7];
                display.PosPhaseErr = (double)resultList[8];
                display.CodePhaeError = (double)resultList[9];
                display.AbsCdp = (double)resultList[12];
                display.RelCdp = (double)resultList[13];
                display.RelCde = (double)resultList[15];
                display.Mode = (double)resultList[23];
            }
            display.Refresh();
        }

        public static void DoUpdateResultMetrics(TdCdpResultDisplay5 display, ListValue resultList, string sTimeSlotStr)
        {
            display.TimeSlot = sTimeSlotStr;
            if (resultList.Length == 24)
            {
                // The summary display reads a separate block of indices, 10, 11, 16 to 19 and 22,
                // none of which the channel displays use.
                display.TotalPower = (double)resultList[11];
                display.NumberOfActiveChannel = (double)resultList[10];
                display.PeakCDE = (double)resultList[19];
                display.PeakActCDE = (double)resultList[16];
                display.NumOfMidShift = (double)resultList[22];

                // Each pair of arguments is passed in descending index order: element 21 then 20,
                // and element 18 then 17.
                display.SetPeakCdePos((double)resultList[21], (double)resultList[20]);
                display.SetPeakActCdePos((double)resultList[18], (double)resultList[17]);
            }
            display.Refresh();
        }
    }
}
