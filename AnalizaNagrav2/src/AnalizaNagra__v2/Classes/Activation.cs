/*
 * Checks and records software licence activation against a MySQL `activation` table keyed by
 * serial key. ActivateSoftware first asks IsActivated whether the key is already marked used. If
 * it is not, and the key exists, it derives an expiry date from the key's type, writes the
 * activation details through UpdateActivation, saves the key locally and sets the static Activated
 * flag. CheckExpireDate stamps the key's last-access time with the server clock through
 * UpdateSession, reads it back through GetTime and compares it with the stored expiry. Each query
 * runs on its own short-lived connection, and failures surface either as message boxes or as
 * exceptions, depending on the method.
 */
using System;
using System.IO;
using System.Windows;
using MySql.Data.MySqlClient;

namespace AnalizaNagrań_v2.Classes
{
    public class Activation
    {
        /// <summary>
        /// Process-wide flag, set only by ActivateSoftware here and read by TrialCheck to decide
        /// whether the trial length limit applies.
        /// </summary>
        public static bool Activated { get; set; }

        /// <summary>
        /// Read once, when the class is first used, from the configuration entry named AN. If that
        /// entry is missing, type initialization fails and no member of this class can be used.
        /// </summary>
        private static readonly string ConnectionString = Licensing_classes.MySQLHelper.ConnStringValue("AN");
        
        /// <summary>
        /// Returns true only when the key's row holds the string "used" in `activated`. A null key
        /// returns false without opening the connection. An unknown key makes ExecuteScalar return
        /// null, which also gives false.
        /// </summary>
        public static bool IsActivated(string key)
        {          
            using (MySqlConnection cn = new MySqlConnection(ConnectionString))
            {
                if (key != null)
                {
                    MySqlCommand cmd = new MySqlCommand("SELECT activated FROM activation WHERE serialKey=@key", cn);
                    cmd.Parameters.AddWithValue("@key", key);

                    try
                    {
                        cn.Open();
                        var isActivatedQuery = cmd.ExecuteScalar();

                        // The value is compared as text, so any other content, including a
                        // database null, counts as not activated.
                        return isActivatedQuery != null && isActivatedQuery.ToString() == "used";
                    }
                    catch(Exception ex)
                    {
                        // Only for this particular HResult is the user shown the connection
                        // message first. Every failure is rethrown as InvalidDataException
                        // carrying the HResult and the message, and ActivateSoftware does not
                        // catch it.
                        if(ex.HResult == -2147467259)
                        {
                            MessageBox.Show("Aby korzystać z produktu Analiza Nagrań musisz mieć połączenie z internetem. Sprawdź swoje połączenie i spróbuj ponownie",
                                            "Błąd sieci");
                            throw new InvalidDataException("ErrorCode: " + ex.HResult + ". " + ex.Message);
                        } 

                        throw new InvalidDataException("ErrorCode: " + ex.HResult + ". " + ex.Message);
                    }                    
                }
            }
            return false;
        }

        public static void ActivateSoftware(string key, string userName)
        {
            // A key already marked used is never rewritten. It is accepted only if it matches the
            // key saved locally by an earlier activation on this machine.
            if (!IsActivated(key))
            {
                using (MySqlConnection cn = new MySqlConnection(ConnectionString))
                {
                    MySqlCommand cmdIfExists = new MySqlCommand("SELECT COUNT(*) FROM activation WHERE serialKey = @key", cn);
                    MySqlCommand cmdGetKeyType = new MySqlCommand("SELECT keytype FROM activation WHERE serialKey = @key", cn);

                    cmdIfExists.Parameters.AddWithValue("@key", key);
                    cmdGetKeyType.Parameters.AddWithValue("@key", key);
                    cn.Open();

                    // A key with no row is rejected here, before its key type is read, so the
                    // key-type query always has a row to return.
                    if (Convert.ToInt32(cmdIfExists.ExecuteScalar()) > 0)
                    {
                        // The expiry is counted from the current local time. For example, a "Year"
                        // key activated now expires one year from today.
                        DateTime expireResult = ValidateLicenseTime(cmdGetKeyType.ExecuteScalar().ToString(),DateTime.Now);
                        UpdateActivation(key, DateTime.Now.ToShortDateString(), expireResult.ToShortDateString(), userName);
                        
                        //Zapisz klucz do pliku
                        AnalizaNagrań.Classes.Licensing_Classes.PreserveSerialKey.SaveSerialKey(key);
                        Activated = true;
                    }
                    else
                    {
                        MessageBox.Show("Wprowadziłeś niepoprawny klucz produktu", "Błąd");
                        Activated = false;
                    }
                }          
            }
            else
            {
                // The locally saved key must match exactly, so a valid key already used on another
                // installation is reported as incorrect.
                if (AnalizaNagrań.Classes.Licensing_Classes.PreserveSerialKey.ReadSerialKey() == key )
                {
                    MessageBox.Show("Kopia twojego produktu jest już aktywna", "Aktywacja");
                    Activated = true;
                }
                else
                {
                    MessageBox.Show("Wprowadziłeś niepoprawny klucz produktu", "Błąd");
                    Activated = false;
                }
            }
        }

        /// <summary>
        /// Returns true while the server-stamped last access is not later than the stored expiry.
        /// Any exception, including a missing row, shows the connection message and returns false.
        /// </summary>
        public static bool CheckExpireDate(string key)
        {
            using (MySqlConnection cn = new MySqlConnection(ConnectionString))
            {
                MySqlCommand cmd = new MySqlCommand("SELECT expireDate FROM activation WHERE serialKey=@key", cn);
                cmd.Parameters.AddWithValue("@key", key);

                try
                {
                    cn.Open();

                    // The access time must be written before GetTime reads it, so the comparison
                    // uses the server's current time rather than the time of the previous session.
                    UpdateSession(key);
                    DateTime lastAccesDate = GetTime(key);
                    var query = cmd.ExecuteScalar();
                    
                    // The expiry was written as a short date string with no time part, so it
                    // parses to midnight. Any access later on the expiry day already compares as
                    // greater and returns false. Writing and parsing both follow the current
                    // culture's date format, so the two must agree.
                    return lastAccesDate <= DateTime.Parse(query.ToString());
                }catch (Exception)
                {
                    MessageBox.Show("Aby korzystać z produktu Analiza Nagrań musisz mieć połączenie z internetem. Sprawdź swoje połączenie i spróbuj ponownie",
                                    "Błąd sieci");
                    return false;
                } 
            }         
        }

        /// <summary>
        /// Marks the key as used and stores both dates as short date strings together with the user
        /// name. The success message is shown after ExecuteNonQuery, whether or not any row
        /// changed.
        /// </summary>
        private static void UpdateActivation(string key, string activationDate, string expireDate, string userName)
        {
            using (MySqlConnection cn = new MySqlConnection(ConnectionString))
            {
                var updateQuery = "UPDATE `activation` SET `activated` = 'used', `activationDate` = @activationDate, " +
                                  "`expireDate` = @expireDate, `User` = @user WHERE `serialKey` = @key";

                MySqlCommand update = new MySqlCommand(updateQuery, cn);
                update.Parameters.AddWithValue("@activationDate", activationDate);
                update.Parameters.AddWithValue("@expireDate", expireDate);
                update.Parameters.AddWithValue("@user", userName);
                update.Parameters.AddWithValue("@key", key);
                
                cn.Open();
                update.ExecuteNonQuery();

                MessageBox.Show("Twoja kopia produktu została aktywowana", "Aktywacja");
            }
        }

        /// <summary>
        /// Matching is case-sensitive. "Month" adds 30 days, so activation on the 1st of a 31-day
        /// month expires on the 31st. "Permanent" adds 200 years, and any other type expires on the
        /// activation date itself.
        /// </summary>
        private static DateTime ValidateLicenseTime(string keytype, DateTime activationDate)
        {
            switch(keytype)
            {
                case "Month":
                    return activationDate.AddDays(30);

                case "Year":
                    return activationDate.AddYears(1);

                case "Permanent":
                    return activationDate.AddYears(200);
            }
            return activationDate;
        }

        /// <summary>
        /// Uses the database server's NOW(), not the client clock, so changing the local clock does
        /// not move the last-access time.
        /// </summary>
        private static void UpdateSession(string key)
        {
            using(MySqlConnection cn = new MySqlConnection(ConnectionString))
            {
                MySqlCommand cmd = new MySqlCommand("UPDATE activation SET LastAcces = NOW() WHERE serialKey = @key", cn);
                cmd.Parameters.AddWithValue("@key", key);
                cn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        
        private static DateTime GetTime(string key)
        {
            using (MySqlConnection cn = new MySqlConnection(ConnectionString))
            {
                var query = "SELECT `LastAcces` FROM `activation` WHERE `serialKey` = @key";
                MySqlCommand cmd = new MySqlCommand(query, cn);
                cmd.Parameters.AddWithValue("@key", key);

                cn.Open();
                // Throws if the key has no row or the value is not parseable; CheckExpireDate
                // turns that into a false result.
                return DateTime.Parse(cmd.ExecuteScalar().ToString());
            }
        }
    }
}
