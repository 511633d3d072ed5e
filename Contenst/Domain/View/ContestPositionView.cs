/*
 * Pairs a position id with a contest id for GetContestsForDocumentPositions.
 */
namespace GALBEVIA.Contenst.Domain.View
{

	public class ContestPositionView
	{

		public int PositionId { get; set; }
		public int ContestId { get; set; }

	}

}
