/*
 * Appends each given string plus a line break to the builder and returns that same builder for
 * chaining; null or no values append nothing.
 */
using System;
using System.Linq;
using System.Text;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions
{
    public static class StringBuilderExtension
    {
        public static StringBuilder AppendLines(this StringBuilder builder, params string[] values)
        {
            if (values == null || values.Length==0) return builder;

            for (var i = 0; i < values.Count(); i++)
            {
                builder.AppendLine(values[i]);
            }

            return builder;
        }
    }
}
