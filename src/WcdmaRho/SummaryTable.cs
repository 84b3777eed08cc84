/*
 * Defines the table behind the summary grid, named "Summary Table", with seven columns. The slot
 * and code-info columns hold strings, and the five measurement columns hold doubles. Each column
 * name is also used as the grid's header text and mapping name.
 */
#region Using directives

using System.Data;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
	#region SummaryTable class
    /// <summary>
    /// Summary table contains info for one slot of a W-CDMA capture
    /// </summary>
    public class SummaryTable : DataTable
    {
        #region constructor

        public SummaryTable()
            : base(TableNames.Summary)
        {
            // slot 
            Columns.Add(new DataColumn(ColumnNames.Slot, typeof(string)));

            // evm 
            Columns.Add(new DataColumn(ColumnNames.Evm, typeof(double)));

            // PeakCde
            Columns.Add(new DataColumn(ColumnNames.PeakCde, typeof(double)));

            // CdeCodeInfo
            Columns.Add(new DataColumn(ColumnNames.CdeCodeInfo, typeof(string)));

            // freqErr
            Columns.Add(new DataColumn(ColumnNames.FreqError, typeof(double)));

            // cpich
            Columns.Add(new DataColumn(ColumnNames.Cpich, typeof(double)));

            // total power
            Columns.Add(new DataColumn(ColumnNames.TotalPower, typeof(double)));

            // Adds one placeholder row; the SummaryMetrics constructor clears it again.
            Rows.Add(NewRowArray(1));
        }
        #endregion

        public static class TableNames
        {
            public const string Summary = "Summary Table";
        }

        public static class ColumnNames
        {
            /// <summary>
            /// These names are used as DataColumn names, which must be unique within the table.
            /// Changing one also changes the matching grid header and breaks any binding that still
            /// uses the old name.
            /// </summary>
            public const string Slot = "Slot#";
            public const string Evm = "EVM (%)";
            public const string PeakCde = "Pk CDE (dB)";
            public const string CdeCodeInfo = "at";
            public const string FreqError = "Freq Err (Hz)";
            public const string Cpich = "CPICH (dB)";
            public const string TotalPower = "Total Pwr (dBm)";
        }
    }
    #endregion
}
