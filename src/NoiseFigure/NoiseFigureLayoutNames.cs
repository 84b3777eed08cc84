/*
 * Gives string names to the noise figure display layouts. There are seven base layouts: meter,
 * strip chart, split, combined, table, and split and combined with a marker table. Each of four
 * table editors (frequency, ENR, loss and limit) repeats those seven under its own prefix, and
 * three setup layouts follow. Each value equals its field name except MeterViewLayout, whose value
 * is MeterLayout. The fields are static readonly rather than const, so other assemblies read them
 * at run time instead of copying the strings in at build time.
 */
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils.Diagnostics;
using Agilent.SA.Utils.Interop;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Holds only static fields; the code here never creates an instance.
    /// </summary>
    public class NoiseFigureLayoutNames
    {
        /// <summary>
        /// The seven base layouts, used when no table editor is shown.
        /// </summary>
        public static readonly string MeterViewLayout = "MeterLayout"; 
        public static readonly string StripChartLayout = "StripChartLayout";
        public static readonly string SplitLayout = "SplitLayout";
        public static readonly string CombinedLayout = "CombinedLayout";
        public static readonly string TableLayout = "TableLayout";
        public static readonly string SplitMarkerTableLayout = "SplitMarkerTableLayout";
        public static readonly string CombinedMarkerTableLayout = "CombinedMarkerTableLayout";

        /// <summary>
        /// Frequency table editor variants: the prefix is put before each base layout name.
        /// </summary>
        public static readonly string FreqTableEditorSplitLayout = "FreqTableEditorSplitLayout";
        public static readonly string FreqTableEditorCombinedLayout = "FreqTableEditorCombinedLayout";
        public static readonly string FreqTableEditorTableLayout = "FreqTableEditorTableLayout";
        public static readonly string FreqTableEditorStripChartLayout = "FreqTableEditorStripChartLayout";
        public static readonly string FreqTableEditorMeterLayout = "FreqTableEditorMeterLayout";
        public static readonly string FreqTableEditorSplitMarkerTableLayout = "FreqTableEditorSplitMarkerTableLayout";
        public static readonly string FreqTableEditorCombinedMarkerTableLayout = "FreqTableEditorCombinedMarkerTableLayout";

        /// <summary>
        /// ENR table editor variants, named the same way.
        /// </summary>
        public static readonly string EnrTableEditorSplitLayout = "EnrTableEditorSplitLayout";
        public static readonly string EnrTableEditorCombinedLayout = "EnrTableEditorCombinedLayout";
        public static readonly string EnrTableEditorTableLayout = "EnrTableEditorTableLayout";
        public static readonly string EnrTableEditorMeterLayout = "EnrTableEditorMeterLayout";
        public static readonly string EnrTableEditorStripChartLayout = "EnrTableEditorStripChartLayout";
        public static readonly string EnrTableEditorSplitMarkerTableLayout = "EnrTableEditorSplitMarkerTableLayout";
        public static readonly string EnrTableEditorCombinedMarkerTableLayout = "EnrTableEditorCombinedMarkerTableLayout";

        /// <summary>
        /// Loss table editor variants, named the same way.
        /// </summary>
        public static readonly string LossTableEditorSplitLayout = "LossTableEditorSplitLayout";
        public static readonly string LossTableEditorCombinedLayout = "LossTableEditorCombinedLayout";
        public static readonly string LossTableEditorTableLayout = "LossTableEditorTableLayout";
        public static readonly string LossTableEditorMeterLayout = "LossTableEditorMeterLayout";
        public static readonly string LossTableEditorStripChartLayout = "LossTableEditorStripChartLayout";
        public static readonly string LossTableEditorSplitMarkerTableLayout = "LossTableEditorSplitMarkerTableLayout";
        public static readonly string LossTableEditorCombinedMarkerTableLayout = "LossTableEditorCombinedMarkerTableLayout";

        /// <summary>
        /// Limit table editor variants, named the same way.
        /// </summary>
        public static readonly string LimitTableEditorSplitLayout = "LimitTableEditorSplitLayout";
        public static readonly string LimitTableEditorCombinedLayout = "LimitTableEditorCombinedLayout";
        public static readonly string LimitTableEditorTableLayout = "LimitTableEditorTableLayout";
        public static readonly string LimitTableEditorMeterLayout = "LimitTableEditorMeterLayout";
        public static readonly string LimitTableEditorStripChartLayout = "LimitTableEditorStripChartLayout";
        public static readonly string LimitTableEditorSplitMarkerTableLayout = "LimitTableEditorSplitMarkerTableLayout";
        public static readonly string LimitTableEditorCombinedMarkerTableLayout = "LimitTableEditorCombinedMarkerTableLayout";

        /// <summary>
        /// The setup layouts have no table editor variants.
        /// </summary>
        public static readonly string DUTSetupLayout = "DUTSetupLayout";
        public static readonly string UncertaintyCalcLayout = "UncertaintyCalcLayout";
        public static readonly string ExtLOSetupLayout = "ExtLOSetupLayout";
    }
}
