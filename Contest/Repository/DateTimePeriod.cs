/*
 * Holds a start and end moment as two settable date-time properties.
 */
using System;

namespace GALBEVIA.Contest.Repository
{
	public class DateTimePeriod
	{
		public DateTime startDate { get; set; }

		public DateTime endDate { get; set; }
	}
}
