using System;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    /// <summary>
    /// Implementacja handlera zapytań kategorii
    /// </summary>
    public class ArticleCategoryQueryHandler :
        IQueryHandler<ReadAllCategoriesQuery, IEnumerable<CategoryProjection>>,
        IQueryHandler<ReadByIdsCategoryQuery, IEnumerable<CategoryProjection>>,
        IQueryHandler<ReadByIdSingleCategoryQuery, CategoryProjection>,
        IQueryHandler<ReadByNameCategoryQuery, IEnumerable<CategoryProjection>>
        
    {
        private ICategoryQueriesRepository _repository;

        public ArticleCategoryQueryHandler()
        {
            this._repository = new CategoryRepository();
        }

        /// <summary>
        /// Odczyt wszystkich kategorii
        /// </summary>
        /// <param name="query">Polecenie odczytu</param>
        /// <returns>Lista Kategorii</returns>
        public IEnumerable<CategoryProjection> Handle(ReadAllCategoriesQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania(query)");
            }

            return this._repository.ReadAll();
        }


        /// <summary>
        /// Odczytuje kategorie na podstawie dostarczonych identyfikatorów
        /// </summary>
        /// <param name="query">Polecenie odczytu z odpowiednimi parametrami</param>
        /// <returns>Kolekcja pojedynczych projekcji kategorii odczytanych na podstawie identyfiaktorów</returns>
        public IEnumerable<CategoryProjection> Handle(ReadByIdsCategoryQuery query)
        {
            // A null query object throws NullReferenceException here, unlike the all-categories
            // read, which checks the query itself.
            if (query.Ids == null)
            {
                throw new ArgumentException("Nie zdefiniowano Identyfikatorów Kategorii do oczytu.");
            }

            return this._repository.ReadById(query.Ids);
        }

        /// <summary>
        /// Odczyt na podstawie pojedynczego identyfikatora
        /// </summary>
        /// <param name="query">Polecenie odczytu informacji z odpowiednimi parametrami</param>
        /// <returns>Projekcja odczytanej kategorii</returns>
        public CategoryProjection Handle(ReadByIdSingleCategoryQuery query)
        {
            // Ids must be 1 or greater; zero and negative ids throw before the repository is
            // called.
            if (query.Id <= 0)
            {
                throw new Exception("Nieprawidłowy Id Kategorii");
            }

            // Whatever the repository returns for an unknown id, including null, is passed
            // straight through.
            return this._repository.ReadById(query.Id);
        }

        /// <summary>
        /// Odczyt kategorii/kategorii-y na podstawie dostarczonej nazwy/dostarczonych nazw
        /// </summary>
        /// <param name="query">Polecenie odczytu kategorii z odpowiednimi parametrami</param>
        /// <returns>Kolekcja pojedynczych projekcji kategorii odczytanych na podstawie przekazanego filtru</returns>
        public IEnumerable<CategoryProjection> Handle(ReadByNameCategoryQuery query)
        {
            // Blank names give an empty list instead of a repository call, so the caller never
            // gets null here.
            if (String.IsNullOrWhiteSpace(query.Name))
            {
                return Enumerable.Empty<CategoryProjection>();
            }

            return this._repository.ReadByName(query.Name);
        }
    }
}
