/*
 * Flips the star flag of one stored achievement and reports the outcome as text instead of
 * throwing, prefixing any exception message with "Error:".
 */
using System;

namespace Evlefen.ORM
{
	public class AchivementDBR : GenericDBR<Models.Achivement>
	{
		public string ToggleStar(int Id)
		{
			try
			{
				var achivement = db.Get<Models.Achivement>(Id);
				achivement.IsStar = !achivement.IsStar;

				db.Update(achivement);
				return "Record Updated";
			}
			catch (Exception ex)
			{
				return "Error:" + ex.Message;
			}
		}
	}
}
