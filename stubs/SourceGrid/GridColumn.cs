// Stand-in for the grid library's column: its width and whether it is shown.
namespace SourceGrid {
    public class GridColumn {
        public int Width { get; set; } = 80;
        public bool Visible { get; set; } = true;
    }
}
