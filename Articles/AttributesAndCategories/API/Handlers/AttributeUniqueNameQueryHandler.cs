/*
 * Answers the attribute-name check query by passing its name and optional category id to an
 * attribute name validator that it creates itself.
 */
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service;


namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    public class AttributeUniqueNameQueryHandler :
        IQueryHandler<AttributeNameUniqueCheck, bool>
    {
        private IAttributeUniqueNameCheck _nameValidator;

        public AttributeUniqueNameQueryHandler()
        {
            this._nameValidator = new AttributeUniqueNameValidator();
        }

        public bool Handle(AttributeNameUniqueCheck query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania");
            }

            // Returns the result of AttributeNameExists as is, so true means the name is already
            // present; a null CategoryId is passed on unchanged.
            return this._nameValidator.AttributeNameExists(query.Name, query.CategoryId);
        }
    }
}
