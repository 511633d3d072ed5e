using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca zaptanie (wysłane do magistrali) do systemu w celu odczytu inforamcji o atrybutach
    /// na podstawie ich nazw
    /// </summary>
    public sealed class ReadByNameAttributeQuery : IQuery
    {

        /// <summary>
        ///  Nazwa atrybutu/atrybutów do odczytu
        /// </summary>
        public string Name { get; private set; }


        /// <summary>
        /// Konstruktor klasy reprezentującej zaptanie (wysłane do magistrali) do systemu w celu odczytu inforamcji o atrybutach
        /// na podstawie ich nazw
        /// </summary>
        /// <param name="name">Nazwa atrybutu/atrybutów do odczytu</param>
        public ReadByNameAttributeQuery(string name)
        {
            // The name is stored as given, including null or whitespace; no length limit applies,
            // unlike the uniqueness checks.
            Name = name;
        }
    }
}
