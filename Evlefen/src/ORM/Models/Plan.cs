/*
 * SQLite-mapped task row: an auto-incremented integer key stored in column ID, plus task text.
 */
using System.Threading.Tasks;

using SQLite;

namespace Evlefen.ORM.Models
{
	public class Plan
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int Id { get; set; }

		[MaxLength(500)]
		public string Task { get; set; }
	}
}
