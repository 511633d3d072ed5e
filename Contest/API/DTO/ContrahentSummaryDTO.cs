/*
 * Carries a contractor's name, ContrahentNip, decimal TotalScore and the PositionDTO list that
 * make up one report entry.
 */
using System;
using System.Collections.Generic;

namespace GALBEVIA.Contest.API.DTO
{
    public class ContrahentSummaryDTO
    {
        public String ContrahentName { get; set; }
        public string ContrahentNip { get; set; }
        public Decimal TotalScore { get; set; }
        public List<PositionDTO> Positions { get; set; }
    }
}
