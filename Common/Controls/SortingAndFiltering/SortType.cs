namespace GALBEVIA.Common.Controls.SortingAndFiltering
{
    /// <summary>
    /// Kierunek sortowania kolumny; None oznacza kolumnę nieposortowaną.
    /// </summary>
    public enum SortType
    {
        None,
        Ascending,
        Descending
    }
}
