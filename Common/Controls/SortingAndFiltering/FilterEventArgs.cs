using System;

namespace GALBEVIA.Common.Controls.SortingAndFiltering
{
    /// <summary>
    /// Zmiana filtra: warunki wszystkich filtrowanych kolumn, np. "[Nazwa] = 'Filtr'".
    /// </summary>
    public class FilterEventArgs : EventArgs
    {
        public string FilterString { get; }

        public FilterEventArgs(string filterString)
        {
            FilterString = filterString;
        }
    }
}
