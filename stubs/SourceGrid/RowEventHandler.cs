// Stand-in for the grid library's row event handler.
namespace SourceGrid {
    public delegate void RowEventHandler(object sender, RowEventArgs e);
}
