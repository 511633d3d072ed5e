/*
 * Answers the read queries for attributes, returning projections rather than domain models. Every
 * Handle overload checks its input and passes the call to one query repository built in the
 * constructor. That repository is separate from the domain repositories the command handlers write
 * through. Invalid input mostly throws, while a blank name yields an empty result.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    public class ArticleAttributeQueryHandler : IQueryHandler<ReadAllAttributeQuery, IEnumerable<AttributeProjection>>,
        IQueryHandler<ReadByIdAttributeQuery, IEnumerable<AttributeProjection>>,
        IQueryHandler<ReadByIdSingleAttributeQuery, AttributeProjection>,
        IQueryHandler<ReadByIdSingleAttributeAndCategoryQuery, AttributeCategoryProjection>,
        IQueryHandler<ReadByNameAttributeQuery, IEnumerable<AttributeProjection>>,
        IQueryHandler<ReadAttributesByCategoryId, IEnumerable<AttributeProjection>>
    {
        private IAttributeQueriesRepository _repository;

        public ArticleAttributeQueryHandler()
        {
            _repository = new AttributeRepository();
        }

        public IEnumerable<AttributeProjection> Handle(ReadAllAttributeQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania(query)");
            }
            return _repository.ReadAll();
        }

        public IEnumerable<AttributeProjection> Handle(ReadByIdAttributeQuery query)
        {
            // Only a null list is rejected; an empty list still goes to the repository.
            if (query.Ids == null)
            {
                throw new ArgumentException("Nie zdefiniowano Identyfikatorów do odczytu");
            }
            return _repository.ReadById(query.Ids);
        }

        public AttributeProjection Handle(ReadByIdSingleAttributeQuery query)
        {
            // Ids of zero or below throw before any read; for example, Id 0 is rejected. Any
            // positive id is passed on, and an unknown id yields whatever ReadById returns for it.
            if (query.Id <= 0)
            {
                throw new Exception("Nieprawidłowe Id");
            }
            return _repository.ReadById(query.Id);
        }

        public IEnumerable<AttributeProjection> Handle(ReadByNameAttributeQuery query)
        {
            // Null, empty or whitespace-only names, such as "  ", return an empty sequence instead
            // of throwing.
            if (string.IsNullOrWhiteSpace(query.Name))
            {
                return Enumerable.Empty<AttributeProjection>();
            }
            return _repository.ReadByName(query.Name);
        }

        public IEnumerable<AttributeProjection> Handle(ReadAttributesByCategoryId query)
        {
            // Category ids must be positive, so 0 and negative values raise ArgumentException
            // before the repository is called.
            if (query.CategoryId <= 0)
            {
                throw new ArgumentException("Nieprawidłowy Idetyfikator Kategorii");
            }
            return _repository.ReadByCategoryId(query.CategoryId);
        }

        public AttributeCategoryProjection Handle(ReadByIdSingleAttributeAndCategoryQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania(query)");
            }
            // Returns the combined attribute-and-category projection for one attribute id.
            return _repository.ReadCategoryAndAttributeById(query.Id);
        }
    }
}
