/*
 * Compares the version string stored in a MySQL version table, under parameter 'version', with the
 * running version. CheckVersion also records the fetched value in NewVersion and
 * IsUpdateAvailable, and CheckForUpdate turns it into a yes or no answer.
 */
using MySql.Data.MySqlClient;
using AnalizaNagrań_v2.Classes.Licensing_classes;

namespace AnalizaNagrań.Classes.Update_Classes
{
    public class Update
    {

        public bool IsUpdateAvailable { get; set; }

        public string NewVersion { get; set; }

        public string CurrentVersion { get; set; }
        public Update(string currentVersion)
        {
            CurrentVersion = currentVersion;
        }

        public bool CheckForUpdate()
        {
            string version = CheckVersion();


            // Plain string inequality: any different server value, higher or lower, counts as an
            // update, while a failed lookup (null) counts as none.
            if (CurrentVersion != version && version != null)
            {
                return true;
            }
            else return false;
        }

        public string CheckVersion()
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                string query = "SELECT number FROM version WHERE parameter=@version";
                MySqlCommand cmd = new MySqlCommand(query, conn);
                cmd.Parameters.AddWithValue("@version", "version");
                try
                {
                    conn.Open();
                    var result = cmd.ExecuteScalar().ToString();
                    IsUpdateAvailable = result != CurrentVersion;
                    NewVersion = result;
                    return result;
                }
                catch (System.Exception)
                {
                    // Any connection or query failure, including no matching row (ExecuteScalar
                    // returns null), returns null and leaves NewVersion and IsUpdateAvailable
                    // unchanged.
                    return null;
                }
            }
        }

        private static readonly string ConnectionString = MySQLHelper.ConnStringValue("AN");
    }
}
