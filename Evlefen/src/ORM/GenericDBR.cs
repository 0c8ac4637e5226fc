/*
 * Each instance opens the SQLite file main.db3 in the user's documents folder and creates T's
 * table if it is absent. It then offers listing, inserting and deleting for that type. Subclasses
 * add type-specific queries through the db field, which points back at the same connection.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SQLite;

namespace Evlefen.ORM
{
	public class GenericDBR<T> : SQLiteConnection where T : new()
	{
		public SQLiteConnection db;

		public GenericDBR() : base(Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "main.db3"))
		{
			db = this;
			db.CreateTable<T>();
		}

		public void RemoveTask(int Id)
		{
			// Get throws when no row has this Id, so deleting an absent Id fails here before
			// Delete runs.
			var existing = db.Get<T>(Id);
			db.Delete(existing);
		}

		public List<T> GetAllRecords()
		{
			var objQuery = db.Table<T>();

			var records = new List<T>();
			foreach (var record in objQuery)
			{
				records.Add(record);
			}

			records.Reverse();
			return records;
		}

		public void InsertRecord(T NewRecord)
		{
			try
			{
				db.Insert(NewRecord);
			}
			catch (Exception)
			{
				throw;
			}
		}

	}
}
