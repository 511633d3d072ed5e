/*
 * Turns flat position rows into one contractor's summary. Name and NIP come from the first row,
 * each row is copied into a Position, and TotalScore is the sum of price times amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GALBEVIA.Contenst.Domain.View;

namespace GALBEVIA.Contenst.Domain.Model
{

	public class ContrahentSummary
	{
		public string ContrahentName { get; }
		public string ContrahentNip { get; }
		public decimal TotalScore { get; }
		public List<Position> Positions { get; }

		public ContrahentSummary( List<ContrahentPositionView> positions )
		{
			
			// On null or empty input the constructor returns early, so name, NIP and Positions
			// stay null and TotalScore stays zero.
			if ( positions == null || positions.Count == 0 )
				return;

			// Later rows are not checked for a different contractor.
			ContrahentName = positions.FirstOrDefault().ContrahentName;
			ContrahentNip = positions.FirstOrDefault().ContrahentNip;
			Positions = new List<Position>();

			foreach (var position in positions)
			{
				// For example, price 2.50 and amount 4 add 10.00; Amount is converted to decimal
				// before multiplying.
				TotalScore += position.Price * position.Amount;	

				Positions.Add(new Position(position));
			}
		}
	}

	[Serializable]
	public class Position
	{
		public string Prefiks { get; }
		public string Indeks { get; }
		public int Amount { get; }
		public decimal Price { get; }
		public string DocumentNr { get; }
		public string MPDeliveryNr { get; }

		public Position( ContrahentPositionView position )
		{
			Prefiks = position.Prefiks;
			Indeks = position.Indeks;
			Amount = position.Amount;
			Price = position.Price;
			DocumentNr = position.DocumentNr;
			MPDeliveryNr = position.MPDeliveryNr;
		}
	}

}
