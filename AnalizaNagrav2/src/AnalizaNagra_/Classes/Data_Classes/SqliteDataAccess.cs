/*
 * Keeps one SQLite table, stored in RelatedFile.db under the user's application-data folder, that
 * maps a data file path to a video path. IsCreated reports whether that table can be queried,
 * CreateDataBase makes the file and the table, and GetRelation and SaveRelation need the table to
 * exist; each call opens and disposes its own connection.
 */
using System.Data.SQLite;

namespace AnalizaNagrań.Classes.Data_Classes
{
    public class SqliteDataAccess
    {
        static string databaseFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Analiza Nagran/RelatedFile.db");
        static string connectionString = $"Data Source={databaseFilePath}; Version=3";

        public static bool IsCreated()
        {
            try
            {
                using (var cnn = new SQLiteConnection(LoadConnectionString()))
                {
                    cnn.Open();
                    SQLiteCommand command = new SQLiteCommand("select * from Relations", cnn);
                    // Any failure, whether the file, folder or Relations table is missing, is
                    // caught and reported as false rather than thrown.
                    command.ExecuteScalar();
                    return true;
                }
            }
            catch (System.Exception)
            {

                return false;
            }


        }

        public static void CreateDataBase()
        {
            SQLiteConnection.CreateFile(databaseFilePath);
            CreateTable();
        }

        public static void CreateTable()
        {
            using (var cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.Open();
                SQLiteCommand command = new SQLiteCommand("CREATE TABLE Relations (Id INTEGER NOT NULL UNIQUE, FilePath TEXT NOT NULL, VideoPath TEXT NOT NULL, PRIMARY KEY(Id AUTOINCREMENT))", cnn);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The id argument is ignored; every call returns the same static connection string.
        /// </summary>
        private static string LoadConnectionString(string id = "Default")
        {
            return connectionString;
        }

        public static string GetRelation(string filePath)
        {
            using (var cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.Open();
                SQLiteCommand getRelation = new SQLiteCommand("select VideoPath from Relations where FilePath = @FilePath", cnn);
                getRelation.Parameters.AddWithValue("@FilePath", filePath);
                // ExecuteScalar gives the first column of the first matching row, so an unknown
                // path yields null, and when a path was saved more than once only one of its rows
                // is returned.
                var path = getRelation.ExecuteScalar();
                if (path != null)
                {
                    return path.ToString();
                }
                else return null;
            }
        }

        public static void SaveRelation(FileRelation fileRelation)
        {
            using (var cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.Open();
                // Id is assigned by AUTOINCREMENT and FilePath has no unique constraint, so saving
                // the same file path again adds another row.
                SQLiteCommand command = new SQLiteCommand("INSERT INTO Relations(FilePath, VideoPath) VALUES (@FilePath, @VideoPath)", cnn);
                command.Parameters.AddWithValue("@FilePath", fileRelation.FilePath);
                command.Parameters.AddWithValue("@VideoPath", fileRelation.VideoPath);
                command.ExecuteNonQuery();

            }
        }
    }
}
