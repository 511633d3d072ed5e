/*
 * Maps the category_name and attribute_name CSV columns onto ImportAttributeAndCategoriesDto. It
 * is registered in the same import configuration as the four-column attribute map.
 */
using CsvHelper.Configuration;
using GALBEVIA.Articles.AttributesAndCategories.API.DTOs;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ImportModel
{
    public class ImportAttributeAndCategoriesMapping : ClassMap<ImportAttributeAndCategoriesDto>
    {
        public ImportAttributeAndCategoriesMapping()
        {
            Map(m => m.CategoryName).Name("category_name");
            Map(m => m.AttributeName).Name("attribute_name");
        }
    }
}
