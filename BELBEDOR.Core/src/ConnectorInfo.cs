/*
 * Holds a connector's name and version, both checked as non-null at construction, and gives value
 * equality over that pair, so equal instances match as dictionary keys.
 */
namespace BELBEDOR.Core
{
    public class ConnectorInfo
    {
        public ConnectorInfo(string name, string version)
        {
            Name = Preconditions.CheckNotNull(name, "Argument can't be null");
            Version = Preconditions.CheckNotNull(version, "Argument can't be null");
        }

        public string Name { get; }

        public string Version { get; }

        public string GetFullName()
        {
            // Example: name 'X' and version '1.0' give 'C#: X 1.0'.
            return "C#: " + Name + " " + Version;
        }

        protected bool Equals(ConnectorInfo other)
        {
            return Name == other.Name && Version == other.Version;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance with the same values.
            return obj.GetType() == GetType() && Equals((ConnectorInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 spreads the name's hash before the XOR; unchecked lets the
                // product wrap instead of throwing.
                return (Name.GetHashCode()*397) ^ Version.GetHashCode();
            }
        }
    }
}
