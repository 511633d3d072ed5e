/*
 * Answers the category-name check query by passing its name to a category name validator, the same
 * kind the category command handler uses before a create or rename.
 */
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service;


namespace GALBEVIA.Articles.AttributesAndCategories.API.Handlers
{
    public class CategoryUniqueNameQueryHandler :
        IQueryHandler<CategoryNameUniqueCheck, bool>
    {
        private ICategoryUniqueNameCheck _nameValidator;

        public CategoryUniqueNameQueryHandler()
        {
            this._nameValidator = new CategoryUniqueNameValidator();
        }

        public bool Handle(CategoryNameUniqueCheck query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Nieprawidłowy obiekt zapytania");
            }

            // True means the validator found the name already in use; a non-null query always
            // holds a non-blank name of at most 50 characters, because its constructor enforces
            // that.
            return this._nameValidator.CategoryNameExists(query.Name);
        }
    }
}
