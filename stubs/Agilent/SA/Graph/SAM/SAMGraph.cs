// Stand-in for the host's summary (SAM) table graphs: a header row over the results grouped by category, drawn by a grid.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Types;

namespace Agilent.SA.Graph.SAM {
    public class SAMGraph : UserControl {
        public SAMGraph(params string[] headers) {
            Grid = new SAMGrid();
            Grid.Dock = DockStyle.Fill;
            Grid.ColumnsCount = headers.Length;
            Grid.RowsCount = 1;
            for (int column = 0; column < headers.Length; column++)
                UpdateColumnHeaders(column, headers[column]);
            Controls.Add(Grid);
        }

        public SAMGrid Grid { get; private set; }
        public bool AnnotationOn { get; set; }
        public Font DirtyMarkerFont { get; set; }
        public Color MetricsAquaColor { get; set; }
        /// <summary>The grid's background, under its text colour (MetricsTextColor).</summary>
        public Color MetricsBackColor { get { return Grid.BackColor; } set { Grid.BackColor = value; } }
        public Color MetricsRedColor { get; set; }
        public Color MetricsTextColor { get { return Grid.ForeColor; } set { Grid.ForeColor = value; } }
        public Color MetricsWhiteColor { get; set; }
        public Color MetricsYellowColor { get; set; }
        public Themes Theme { get; set; }

        public void UpdateColumnHeaders(int column, string header) {
            Grid[0, column].Value = header;
        }

        /// <summary>
        /// One row a result, after the rows there are: the category enable, the category's name
        /// on its first row only, the result's enable, its name, its text and its pass/fail (none
        /// where the result has no pass/fail).
        /// </summary>
        public void AddMeasurementCategories(ArrayList categories) {
            foreach (MeasurementList category in categories) {
                for (int i = 0; i < category.Count; i++) {
                    MeasurementDetails details = category[i];
                    int row = Grid.RowsCount;
                    Grid.RowsCount = row + 1;
                    Grid[row, 0].Value = details.CategoryEnable;
                    Grid[row, 1].Value = i == 0 ? category.CategoryName : null;
                    Grid[row, 2].Value = details.MeasEnable;
                    Grid[row, 3].Value = details.Name;
                    Grid[row, 4].Value = details.Text;
                    Grid[row, 5].Value = details.HasPassFail ? (object)details.PassFail : null;
                }
            }
            // Each column as wide as its texts, so that names and results are read whole.
            for (int column = 0; column < Grid.ColumnsCount; column++)
                Grid.Columns.AutoSizeColumn(column);
            Grid.Invalidate();
        }
    }
}
