/*
 * Tells CsvHelper which header fills each ImportAttributeDto property: category_name,
 * attribute_name, prefiks and indeks. These are the names shown in the schema example that
 * AttributeImport prints when reading fails.
 */
using System;
using System.Linq;
using CsvHelper.Configuration;
using GALBEVIA.Articles.AttributesAndCategories.API.DTOs;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ImportModel
{
    public class ImportAttributeMapping : ClassMap<ImportAttributeDto>
    {
        public ImportAttributeMapping()
        {
            Map(m => m.CategoryName).Name("category_name");
            Map(m => m.AttributeName).Name("attribute_name");
            Map(m => m.Prefix).Name("prefiks");
            Map(m => m.Index).Name("indeks");
        }
    }
}
