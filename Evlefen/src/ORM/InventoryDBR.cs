using System;

namespace Evlefen.ORM
{
	class InventoryDBR : GenericDBR<Models.Inventory>
	{
		public void ResetDate(int Id)
		{
			var currentres = db.Get<Models.Inventory>(Id);
			currentres.PurchaseDate = DateTime.Now;

			db.Update(currentres);
		}
	}
}
