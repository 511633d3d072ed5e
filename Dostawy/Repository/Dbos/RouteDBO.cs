/*
 * Plain record of one route as read from the s_trasa table.
 */
namespace GALBEVIA.Dostawy.Repository.Dbos;

public class RouteDBO
{
	public int Id { get; set; }
	public string? Symbol { get; set; }
	public string? Name { get; set; }
	public string? Description { get; set; }
}
