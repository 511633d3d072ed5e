/*
 * Holds a start date and an end date as two settable values.
 */
using System;

namespace GALBEVIA.Bonuses.Repository.Models
{
    public class BonusPeriod
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
