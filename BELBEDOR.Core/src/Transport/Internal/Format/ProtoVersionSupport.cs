/*
 * Picks a content format from a version number: 6.5.0 or later yields ContentFormatV6, and
 * anything earlier, such as 6.4.9, yields ContentFormatV5; each call returns a new instance.
 */
namespace BELBEDOR.Core.Transport.Internal.Format
{
    public class ProtoVersionSupport
    {
        private static readonly System.Version VersionForProtoV6 = new System.Version(6, 5, 0);
        private readonly System.Version _version;

        public ProtoVersionSupport(System.Version version)
        {
            _version = Preconditions.CheckNotNull(version, "Argument can't be null");
        }

        public ContentFormat GetProtoVersion()
        {
            if (_version >= VersionForProtoV6) return new ContentFormatV6();
            return new ContentFormatV5();
        }
    }
}
