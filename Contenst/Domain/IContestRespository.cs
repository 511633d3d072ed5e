/*
 * Declares the storage operations for contests: reading contractor positions, reading contest
 * links for a document's positions, and marking a position.
 */
using System;
using System.Collections.Generic;

using GALBEVIA.Contenst.Domain.View;

namespace GALBEVIA.Contenst.Domain
{

	public interface IContestRespository
	{
		/// <summary>
		/// Each returned row carries one position with its contractor's name and NIP, which
		/// ContrahentSummary turns into totals.
		/// </summary>
		IEnumerable<ContrahentPositionView> GetPositions(
			int contestId,
			DateTime startDate,
			DateTime endDate,
			IEnumerable<string> prefixes
		);

		IEnumerable<ContestPositionView> GetContestsForDocumentPositions(
			int documentId
		);

		void AddContestMarkFor(
			int positionId,
			int contestId
		);
	}
}
