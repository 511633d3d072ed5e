/*
 * Answers three read-only article queries by checking the query object and handing its fields to
 * an article query repository. Each handler instance builds its own ArticleRepository in the
 * constructor, so the repository type is fixed here rather than passed in. Filter values reach the
 * repository unchanged.
 */
using System;
using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.Domain;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers.Article
{
    public class ArticleQueryHandler : IQueryHandler<ReadNotLinkedArticlesQuery, IEnumerable<ArticleProjection>>,
                                       IQueryHandler<ReadFilteredArticlesQuery, IEnumerable<ArticleProjection>>,
                                       IQueryHandler<ReadExtendedArticlesFilteredQuery, IEnumerable<ArticleProjectionExtended>>
    {
        private IArticleQueriesRepository _repository;
        
        public ArticleQueryHandler()
        {
            _repository = new ArticleRepository();
        }
        
        public IEnumerable<ArticleProjection> Handle(ReadNotLinkedArticlesQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania(query)");
            }
            
            // IsNullOrEmpty lets a whitespace-only prefix such as " " through; only null or ""
            // throws.
            if (String.IsNullOrEmpty(query.Prefix))
            {
                throw new InvalidOperationException("Podanie prefiksu jest wymagane!");
            }
            
            return _repository.ReadNotLinked(query.Prefix);
        }
        
        public IEnumerable<ArticleProjection> Handle(ReadFilteredArticlesQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania(query)");
            }
            
            // Forwards the four criteria to the four-argument ReadFiltered overload without
            // checking them here.
            return _repository.ReadFiltered(query.Name, query.CategoryId, query.AttributesIds, query.PrefixIndex);
        }
        
        public IEnumerable<ArticleProjectionExtended> Handle(ReadExtendedArticlesFilteredQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania(query)");
            }
            
            // Uses the six-argument ReadFiltered overload, which returns extended projections and
            // takes several category ids, unlike the single CategoryId above.
            return _repository.ReadFiltered(query.Prefix, query.Index, query.ArticleName, query.CategoriesIds, query.AttributesIds, query.Assigned);
        }
    }
}
