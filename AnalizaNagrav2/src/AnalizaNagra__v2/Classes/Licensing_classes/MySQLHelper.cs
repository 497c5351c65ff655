/*
 * Returns the named connection string from the application configuration file.
 */
using System.Configuration;

namespace AnalizaNagrań_v2.Classes.Licensing_classes
{
    public static class MySQLHelper
    {
        public static string ConnStringValue(string name)
        {
            return ConfigurationManager.ConnectionStrings[name].ConnectionString;
        }
    }
}
