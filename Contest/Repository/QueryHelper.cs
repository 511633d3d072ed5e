/*
 * Builds a parenthesized, comma-separated list of single-quoted values to splice into an SQL IN
 * clause, and quotes integers too.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Contest.Repository
{
	static class QueryHelper
	{
		public static string CreateInCollectionQuery(IEnumerable<object> values)
		{
			// Doubling single quotes keeps them literal, so it's becomes 'it''s', and empty input
			// yields ().
			var mapped = values.Select(x => string.Format("'{0}'", Convert.ToString(x).Replace("'", "''")));
			var joined = string.Join(",", mapped);
			return string.Format("({0})", joined);
		}

		public static string CreateInCollectionQuery(IEnumerable<int> values)
		{
			var mapped = values.Select(x => string.Format("'{0}'", x));
			var joined = string.Join(",", mapped);
			return string.Format("({0})", joined);
		}
	}
}
