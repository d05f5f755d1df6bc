/*
 * Immutable username and password pair used for password logins; both parts must be non-null,
 * which is checked at construction.
 */
namespace BELBEDOR.Core.Auth
{
    public class Credentials
    {
        public string Username { get; }
        public string Password { get; }

        public Credentials(string username, string password)
        {
            Username = Preconditions.CheckNotNull(username, "Argument can't be null");
            Password = Preconditions.CheckNotNull(password, "Argument can't be null");
        }
    }
}
