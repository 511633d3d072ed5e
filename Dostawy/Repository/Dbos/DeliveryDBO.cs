/*
 * Plain record of one delivery as read from the s_dostawa table.
 */
namespace GALBEVIA.Dostawy.Repository.Dbos;

public class DeliveryDBO
{
	public int Id { get; set; }
	public string? Name { get; set; }
	public string? Hour { get; set; }
	public string? Description { get; set; }
}
