// Stand-in for the ERP's category gateway (SelroTro.Zwrotnica.AttributesAndCategories.CategoryClient):
// forwards each call to the category handlers of part 005.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Handlers;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using SelroTro.Zwrotnica.AttributesAndCategories.Model;

namespace SelroTro.Zwrotnica.AttributesAndCategories
{
    public class CategoryClient
    {
        public List<CategoryClientModel> GetCategories() =>
            new ArticleCategoryQueryHandler().Handle(new ReadAllCategoriesQuery())
                .Select(c => new CategoryClientModel { Id = c.Id, Name = c.Name, IsEditable = c.IsEditable }).ToList();

        /// <summary>Null when no live category has this id.</summary>
        public CategoryClientModel GetCategory(int id) =>
            new ArticleCategoryQueryHandler().Handle(new ReadByIdsCategoryQuery(new[] { id }))
                .Select(c => new CategoryClientModel { Id = c.Id, Name = c.Name, IsEditable = c.IsEditable }).FirstOrDefault();

        /// <summary>True when the name is taken.</summary>
        public bool CheckNameExists(string name) =>
            new CategoryUniqueNameQueryHandler().Handle(new CategoryNameUniqueCheck(name));

        public int CreateCategory(string name) =>
            new ArticleCategoryCommandHandler().Handle(new CreateCategoryCommand(name));

        public void RenameCategory(int id, string name) =>
            new ArticleCategoryCommandHandler().Handle(new RenameCategoryCommand(id, name));

        public void DeleteCategory(int id) =>
            new ArticleCategoryCommandHandler().Handle(new DeleteCategoryCommand(id));
    }
}
