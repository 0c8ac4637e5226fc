/*
 * A key-value settings table plus a repository that keeps a single Password row. The constructor
 * seeds a default value only when no row has that key. After that, GetPassword and SetPassword can
 * rely on First finding the row.
 */
using System;
using System.Linq;

using SQLite;

namespace Evlefen.ORM.Models
{
	[Table("UserSettings")]
	public class UserSettings
	{
		[PrimaryKey, AutoIncrement, Column("ID")]
		public int ID { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }
	}

	public class UserSettingDBR : GenericDBR<UserSettings>
	{
		public UserSettingDBR()
		{
			UserSettings NewRecord = new UserSettings();
			NewRecord.Key = "Password";
			NewRecord.Value = "1234";

			if (this.db.Table<UserSettings>().Where(x => x.Key == "Password").Count() == 0)
				db.Insert(NewRecord);
		}

		public string GetPassword()
		{
			// Throws if the Password row has been removed, since First needs at least one match.
			return this.db.Table<UserSettings>().Where(x => x.Key == "Password").First().Value;
		}

		public void SetPassword(string NewPassword)
		{
			UserSettings passwordRecord = this.db.Table<UserSettings>().Where(x => x.Key == "Password").First();
			passwordRecord.Value = NewPassword;
			db.Update(passwordRecord);
		}
	}
}
