/*
 * Checks a batch of import rows, each naming a category, attribute, prefix and index, and keeps
 * them as a list on an ICommand.
 */
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands.Import {
	public class ImportRequest {
		      public string CategoryName { get; set; }
            public string AttributeName { get; set; }
            public string Prefix { get; set; }
            public string Index { get; set; }
	}
	
    public sealed class ImportCommand : ICommand
    {
        public List<ImportRequest> Data { get; }
        
        public ImportCommand(IEnumerable<ImportRequest> data)
        {
            // Each field is checked across all rows before the next field, so a blank attribute
            // name in row 1 and a blank category in row 5 reports the category. An empty sequence
            // passes and yields an empty Data.
            if (data.Any(d => String.IsNullOrWhiteSpace(d.CategoryName)))
            {
                throw new Exception("Nazwa Kategorii nie może być pusta");
            }
            
            if (data.Any(d => String.IsNullOrWhiteSpace(d.AttributeName)))
            {
                throw new Exception("Nazwa Atrybutu nie może być pusta");
            }
            
            if (data.Any(d => String.IsNullOrWhiteSpace(d.Prefix)))
            {
                throw new Exception("Prefks nie moźe być pusty");
            }
            
            if (data.Any(d => String.IsNullOrWhiteSpace(d.Index)))
            {
                throw new Exception("Indeks nie może być pusty");
            }
            
            // ToList builds a new list, so later changes to the passed sequence do not alter Data.
            Data = data.ToList();
        }
    }
}
