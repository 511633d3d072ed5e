/*
 * Pairs one route with the deliveries listed under it in a template.
 */
using System.Collections.Generic;

namespace GALBEVIA.Dostawy.Repository.Dbos;

public class RouteWithDeliveriesDBO
{
	public RouteDBO Route { get; set; }
	public List<DeliveryDBO> Deliveries { get; set; }
}
