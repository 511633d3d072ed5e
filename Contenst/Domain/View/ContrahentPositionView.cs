/*
 * One document position row with its item, quantity, price, document numbers and owning
 * contractor, as returned by GetPositions.
 */
namespace GALBEVIA.Contenst.Domain.View
{

	public class ContrahentPositionView
	{

		public string Prefiks { get; set; }
		public string Indeks { get; set; }
		public int Amount { get; set; }
		public decimal Price { get; set; }
		public string DocumentNr { get; set; }
		public string MPDeliveryNr { get; set; }
		/// <summary>
		/// Position does not copy ContrahentId.
		/// </summary>
		public int ContrahentId { get; set; }
		public string ContrahentName { get; set; }
		public string ContrahentNip { get; set; }
		
	}

}
