namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The signal list table that the signal list panels drive: they page and scroll it, and give
    /// the focus back to its grid after each key.
    /// </summary>
    public interface ISignalListControl
    {
        void ChangeFocusOnDataGrid();

        /// <summary>Moves one page up the list, or down when <paramref name="up"/> is false.</summary>
        void NextPageSignalList(bool up);

        /// <summary>Scrolls the list to the left, or to the right when <paramref name="left"/> is false.</summary>
        void ScrollSignalList(bool left);
    }
}
