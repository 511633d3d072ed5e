// Stand-in for the ERP's import gateway (SelroTro.Zwrotnica.AttributesAndCategories.ImportClient):
// turns the rows into import requests and runs the import handler of part 005.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands.Import;
using GALBEVIA.Articles.AttributesAndCategories.API.DTOs;
using GALBEVIA.Articles.AttributesAndCategories.API.Handlers;

namespace SelroTro.Zwrotnica.AttributesAndCategories
{
    public class ImportClient
    {
        public void ImportAttributes(List<ImportAttributeDto> rows) =>
            new ImportCommandHandler().Handle(new ImportCommand(rows.Select(r => new ImportRequest
            {
                CategoryName = r.CategoryName, AttributeName = r.AttributeName, Prefix = r.Prefix, Index = r.Index
            })));
    }
}
