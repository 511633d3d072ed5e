/*
 * Named template of routes and deliveries; a null TemplateId makes saving insert a new header row.
 */
using System.Collections.Generic;

namespace GALBEVIA.Dostawy.Repository.Dbos;

public class RouteWithDeliveriesTemplateDBO
{
	public int? TemplateId { get; set; }
	public string TemplateName { get; set; }
	public List<RouteWithDeliveriesDBO> RouteWithDeliveries { get; set; } = [];
}
