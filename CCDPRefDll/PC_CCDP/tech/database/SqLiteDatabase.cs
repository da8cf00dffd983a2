using Mono.Data.Sqlite;

namespace CCDPRefDll.PC_CCDP.tech.database
{
    /// <summary>
    /// The program's local SQLite databases.
    /// </summary>
    public static class SqLiteDatabase
    {
        /// <summary>
        /// technician.db under Resource.TechnicianPath: table my holds the logged-in technician
        /// (id, login token; one row at most), table keyval plain values by key (mute, zone, ...).
        /// One connection, used by one caller at a time.
        /// </summary>
        public static class TechnicianDatabase
        {
            private static readonly object mLock = new object();
            private static SqliteConnection mConnection;

            // Opens the database file, creating it when it is missing; one open before is closed
            public static void Open(string path)
            {
                lock (mLock)
                {
                    mConnection?.Close();
                    mConnection = new SqliteConnection("Data Source=" + path + ";Version=3");
                    mConnection.Open();
                }
            }

            public static void CreateMyTable()
            {
                Execute("CREATE TABLE IF NOT EXISTS my (id INTEGER NOT NULL, token TEXT NOT NULL)");
            }

            public static void CreateTableKeyVal()
            {
                Execute("CREATE TABLE IF NOT EXISTS keyval (key TEXT PRIMARY KEY, val TEXT)");
            }

            // Keeps the technician who has just logged in, in place of the one before
            internal static void SaveMy(int id, string token)
            {
                lock (mLock)
                {
                    Execute("DELETE FROM my");
                    Execute("INSERT INTO my (id, token) VALUES (@id, @token)", "@id", id, "@token", token);
                }
            }

            // Logout: the token is gone, so the next start logs nobody in
            public static void ClearMy()
            {
                Execute("DELETE FROM my");
            }

            // The token of the logged-in technician, null when nobody is logged in
            public static string QueryLoginToken()
            {
                return Query("SELECT token FROM my LIMIT 1");
            }

            // null for a key never set
            public static string GetKeyVal(string key)
            {
                return Query("SELECT val FROM keyval WHERE key = @key", "@key", key);
            }

            public static void SetKeyVal(string key, string value)
            {
                Execute("INSERT OR REPLACE INTO keyval (key, val) VALUES (@key, @val)", "@key", key, "@val", value);
            }

            // args: parameter name, value, name, value...
            private static SqliteCommand Command(string sql, object[] args)
            {
                SqliteCommand command = new SqliteCommand(sql, mConnection);
                for (int i = 0; i + 1 < args.Length; i += 2)
                {
                    command.Parameters.AddWithValue((string)args[i], args[i + 1]);
                }
                return command;
            }

            private static void Execute(string sql, params object[] args)
            {
                lock (mLock)
                {
                    using (SqliteCommand command = Command(sql, args))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }

            private static string Query(string sql, params object[] args)
            {
                lock (mLock)
                {
                    using (SqliteCommand command = Command(sql, args))
                    {
                        return command.ExecuteScalar() as string;
                    }
                }
            }
        }
    }
}
