/*
 * Adds SQLite table naming to a bucket name: the name gets the prefix bucket_, is wrapped in
 * double quotes and has embedded quotes doubled. So a"b becomes "bucket_a""b", and null becomes
 * "bucket_".
 */
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence.Sqlite
{
    public class SQLiteBucketName : BucketName
    {
        public SQLiteBucketName(string name): base(name)
        { 
        }

        public string AsTableName()
        {
            return AsTableName(Name);
        }

        public static string AsTableName(string name)
        { 
            return "\"bucket_" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
        
        public static SQLiteBucketName From(BucketName name)
        {
            return new SQLiteBucketName(name.Name);
        }
    }
}
