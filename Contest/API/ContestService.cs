/*
 * Builds per-contractor contest reports and records contest marks on a sale document's positions,
 * both through one repository created in the constructor. Report positions are grouped by
 * ContrahentId, each group is wrapped in a ContrahentSummary, and the result is mapped to DTOs
 * with AutoMapper's static Mapper.
 */
using GALBEVIA.Contenst.Domain;
using GALBEVIA.Contenst.Domain.Model;
using GALBEVIA.Contenst.Domain.View;
using GALBEVIA.Contest.API.DTO;
using GALBEVIA.Contest.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
namespace GALBEVIA.Contest.API
{
    public class ContestService
    {
        private IContestRespository contestRespository;
        public ContestService()
        {
            this.contestRespository = new PostgressContestRepository();
        }
        public IEnumerable<ContrahentSummaryDTO> GenerateContestRaport(int contestId, DateTime startDate, DateTime endDate, IEnumerable<string> prefikses)
        {
            var positions=contestRespository.GetPositions(contestId, startDate, endDate,prefikses);
            // Null or empty positions return an empty list before any mapping runs.
            if (positions==null || positions.Count()==0)
            {
                return new List<ContrahentSummaryDTO>();
            }

            // One summary is made per distinct ContrahentId, so three positions from two
            // contractors give two entries.
            return Mapper.Map<List<ContrahentSummaryDTO>>(positions.GroupBy(x => x.ContrahentId).Select(x=> new ContrahentSummary(x.ToList())));
           
            
        }

        public void AddContestMakrsForSaleDocument (int documentId)
        {
            
            IEnumerable<ContestPositionView> contestPositions =  contestRespository.GetContestsForDocumentPositions(documentId);

            foreach( ContestPositionView cpv in contestPositions)
            {
                // One mark is added for each position-contest pair the repository returns.
                contestRespository.AddContestMarkFor(cpv.PositionId,cpv.ContestId);
            }

        }

    }
}
