/*
 * The user behind a discount change: id and stored name.
 */
namespace GALBEVIA.Discounts.Repository.Models
{
	public class UserDBO
	{
		public int Id { get; set; }
		public string SurnameName { get; set; }
	}
}
