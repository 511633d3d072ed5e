// Stand-in for the ERP's attribute gateway (SelroTro.Zwrotnica.AttributesAndCategories.AttributeClient):
// forwards each call to the attribute handlers of part 005.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Handlers;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;
using SelroTro.Zwrotnica.AttributesAndCategories.Model;

namespace SelroTro.Zwrotnica.AttributesAndCategories
{
    public class AttributeClient
    {
        public List<AttributeClientModel> GetAttributes() =>
            ToModels(new ArticleAttributeQueryHandler().Handle(new ReadAllAttributeQuery()));

        public List<AttributeClientModel> GetAttributesByCategoryId(int categoryId) =>
            ToModels(new ArticleAttributeQueryHandler().Handle(new ReadAttributesByCategoryId(categoryId)));

        /// <summary>Null when no live attribute has this id.</summary>
        public AttributeClientModel GetAttribute(int id) =>
            ToModels(new ArticleAttributeQueryHandler().Handle(new ReadByIdAttributeQuery(new[] { id }))).FirstOrDefault();

        /// <summary>True when the name is taken (within the category, when one is given).</summary>
        public bool CheckNameExists(string name, int? categoryId) =>
            new AttributeUniqueNameQueryHandler().Handle(new AttributeNameUniqueCheck(name, categoryId));

        public int CreateAttribute(string name, int categoryId) =>
            new ArticleAttributeCommandHandler().Handle(new CreateAttributeCommand(name, categoryId));

        public void RenameAttribute(int id, string name) =>
            new ArticleAttributeCommandHandler().Handle(new RenameAttributeCommand(id, name));

        public void DeleteAttribute(int id) =>
            new ArticleAttributeCommandHandler().Handle(new DeleteAttributeCommand(id));

        public void ChangeCategoryId(int id, int categoryId) =>
            new ArticleAttributeCommandHandler().Handle(new ChangeCategoryIdAttributeCommand(id, categoryId));

        private static List<AttributeClientModel> ToModels(IEnumerable<AttributeProjection> attributes) =>
            attributes.Select(a => new AttributeClientModel { Id = a.Id, Name = a.Name, IsEditable = a.IsEditable }).ToList();
    }
}
