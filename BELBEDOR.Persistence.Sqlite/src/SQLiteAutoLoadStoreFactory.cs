/*
 * Maps a store id to an SQLite database file in a .belbedor/kv-store folder under the user's
 * profile, creating that folder if it is absent, and returns a new SQLiteStore for that file.
 */
using System;
using System.IO;
using BELBEDOR.Persistence.KV;
using System.Data.SQLite;

namespace BELBEDOR.Persistence.Sqlite
{
    public class SQLiteAutoLoadStoreFactory : IAutoLoadStoreFactory
    {
        public Store Provide(string id)
        {
            var userProfileFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var folder = Path.Combine(userProfileFolder, ".belbedor", "kv-store");

            DirectoryInfo info = new DirectoryInfo(folder);

            if (!info.Exists)
            {
                info.Create();
            }

            return new SQLiteStore(new SQLiteConnectionStringBuilder
            {
                DataSource = Path.Combine(folder, EncodeFileName(id) + ".sqlite.db")
            });
        }

        // encodes any characters that might conflict with the local file system
        private static string EncodeFileName(string id)
        {
            // Uri.EscapeDataString percent-encodes reserved characters, so id "a/b c" becomes the
            // file "a%2Fb%20c.sqlite.db".
            return Uri.EscapeDataString(id);
        }
    }
}
