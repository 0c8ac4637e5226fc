using System;

namespace Evlefen.ORM
{
	public class AchivementDBR : GenericDBR<Models.Achivement>
	{
		public string ToogleStar(int Id)
		{
			try
			{
				var currentTodo = db.Get<Models.Achivement>(Id);
				currentTodo.IsStar = !currentTodo.IsStar;

				db.Update(currentTodo);
				return "Record Updated";
			}
			catch (Exception ex)
			{
				return "Error:" + ex.Message;
			}
		}
	}
}
