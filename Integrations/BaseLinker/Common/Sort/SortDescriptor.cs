using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Sort
{
    /// <summary>
    /// Deskryptor sortowania
    /// </summary>
    [Serializable]
    public class SortDescriptor
    {
        /// <summary>
        /// The parameterless constructor gives None, while the optional-argument constructor
        /// defaults to Ascending.
        /// </summary>
        public SortDescriptor()
        {
            Direction = SortingDirection.None;
        }

        /// <summary>
        /// Kierunek sortowania 
        /// </summary>
        public SortingDirection Direction { get; set; }

        /// <summary>
        /// Nazwa właściwości po której ma nastąpić sortowanie
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Field defaults to an empty string, not null.
        /// </summary>
        public SortDescriptor(SortingDirection direction = SortingDirection.Ascending, string field = "")
        {
            Direction = direction;
            Field = field;
        }
    }
}
