// Stand-in for the grid library's cell: the value a grid shows at one row and column.
namespace SourceGrid {
    public class GridCell {
        public object Value { get; set; }
    }
}
