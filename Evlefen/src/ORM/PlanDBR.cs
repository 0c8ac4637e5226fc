/*
 * Looks up one plan row by id; Get throws if none matches.
 */
using SQLite;

namespace Evlefen.ORM
{
	public class PlanDBR : GenericDBR<Models.Plan>
	{
		public Models.Plan GetPlanByID(int Id)
		{
			return db.Get<Models.Plan>(Id);
		}
	}
}
