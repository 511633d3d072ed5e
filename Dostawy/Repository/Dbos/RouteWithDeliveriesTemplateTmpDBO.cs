/*
 * One flat row of the template join, holding template, route and delivery columns side by side,
 * later regrouped into nested templates.
 */
namespace GALBEVIA.Dostawy.Repository.Dbos;

public class RouteWithDeliveriesTemplateTmpDBO
{
	public int? TemplateId { get; set; }
	public string TemplateName { get; set; }
	public int RouteId { get; set; }
	public string? RouteSymbol { get; set; }
	public string? RouteName { get; set; }
	public string? RouteDescription { get; set; }
	public int DeliveryId { get; set; }
	public string? DeliveryName { get; set; }
	public string? DeliveryHour { get; set; }
	public string? DeliveryDescription { get; set; }
}
