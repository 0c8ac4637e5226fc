/*
 * Restamps one inventory row's purchase date with the current local time and saves it.
 */
using System;

namespace Evlefen.ORM
{
	class InventoryDBR : GenericDBR<Models.Inventory>
	{
		public void ResetDate(int Id)
		{
			var inventory = db.Get<Models.Inventory>(Id);
			inventory.PurchaseDate = DateTime.Now;

			db.Update(inventory);
		}
	}
}
