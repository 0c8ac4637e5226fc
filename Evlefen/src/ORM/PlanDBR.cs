using SQLite;

namespace Evlefen.ORM
{
	public class PlanDBR : GenericDBR<Models.Plan>
	{
		public Models.Plan GetPlanByID(int Id)
		{
			Models.Plan Conversation = db.Get<Models.Plan>(Id);
			return Conversation;
		}
	}
}
