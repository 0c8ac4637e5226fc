/*
 * Note queries: updating a note by id with a text result, text search across title and detail, and
 * lookup by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evlefen.ORM
{
	class NotesDBR : GenericDBR<Models.Notes>
	{
		public string UpdateRecord(Models.Notes note)
		{
			try
			{
				// Get throws for an unknown Id, so a missing note yields an "Error:" message
				// rather than an update.
				var currentNote = db.Get<Models.Notes>(note.Id);
				currentNote = note;

				db.Update(currentNote);
				return "Record Updated";
			}
			catch (Exception ex)
			{
				return "Error:" + ex.Message;
			}
		}


		public List<Models.Notes> GetAllRecordsMatched(string SearchText)
		{
			// An empty search returns every note, locked ones included, in GetAllRecords order.
			if (SearchText == "")
				return GetAllRecords();

			// Upper-casing both sides makes the match case-insensitive; for example, "pay" matches
			// the title "PAYDAY".
			var objQuery = db.Table<Models.Notes>().Where(
				x => x.Title.ToUpper().Contains(SearchText.ToUpper()) || x.Detail.ToUpper().Contains(SearchText.ToUpper()));

			var records = new List<Models.Notes>();
			foreach (var record in objQuery)
			{
				if (!record.IsLocked)
					records.Add(record);
			}

			records.Reverse();
			return records;
		}

		public Models.Notes GetNoteByID(int Id)
		{
			return db.Get<Models.Notes>(Id);
		}

		
	}
}
