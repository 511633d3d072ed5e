using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    /// <summary>
    /// Interface do pracy w ramach repozytorium
    /// </summary>
    public interface ICategoryRepository : IRepository
    {
        /// <summary>
        /// Pobranie obiektu modelu Kategoria wg. ID Kategorii
        /// </summary>
        /// <param name="id">ID Kategorii</param>
        /// <returns>Obiekt modelu Kategorii</returns>
        Category Get(int id);

        /// <summary>
        /// Dodanie do repozytorium nowego obiektu modelu Kategorii
        /// </summary>
        /// <param name="newCategory">Obiekt modelu Kategorii</param>
        /// <returns>ID nowego obiektu modelu Kategorii</returns>
        int Add(Category newCategory);

        /// <summary>
        /// Zapis obiektu modelu Kategorii
        /// </summary>
        /// <param name="category">Obiekt modelu Kategorii</param>
        void Save(Category category);

        /// <summary>
        /// Dodanie do repozytorium kilku obiektów Kategorii.
        /// </summary>
        /// <param name="categories">Tablica parametrów zawierająca kilk obiektów modelu Kategorii</param>
        /// <returns>ID ostatniego dodanego elementu</returns>
        int Add(params Category[] categories);
    }
}
