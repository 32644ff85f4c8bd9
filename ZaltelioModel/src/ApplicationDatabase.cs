/*
 * Opens Application.db3 in the given directory, stores the connection in a shared static field,
 * and creates the favourite-address and user-details tables there.
 */
using System.IO;
using SQLite;

namespace Zaltelio.Model
{
    public class ApplicationDatabase
    {
        public static SQLiteConnection Connection;

        public static void Initialize(string aDatabaseDir)
        {
            string databasePath = Path.Combine(aDatabaseDir, "Application.db3");

            Connection = new SQLiteConnection(databasePath, storeDateTimeAsTicks:false);
            Connection.CreateTable<FavouriteAddress>();
            Connection.CreateTable<UserDetails>();
        }
    }
}
