/*
 * Reads the connection string named ConnString from the application configuration once, in a
 * static constructor, and exposes it as a settable static property shared across the application.
 */
namespace Common
{
    using System.Configuration;

    public class DbConnString
    {
        private static string _connString;

        static DbConnString()
        {

            // If the entry is missing, ConnString stays null until code assigns it.
            if (ConfigurationManager.ConnectionStrings["ConnString"] != null)
            {
                ConnString = ConfigurationManager.ConnectionStrings["ConnString"].ToString();
            }
        }

        public static string ConnString
        {
            get
            {
                return _connString;
            }
            set
            {
                _connString = value;
            }
        }
    }
}
