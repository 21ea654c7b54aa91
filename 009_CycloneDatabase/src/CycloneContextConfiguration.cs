/*
 * Holds the single process-wide location of the SQLite database file and builds the context's
 * connection string from it. Setting PathToDatabaseFile fills a token in a configured
 * connection-string template and, when the file is absent, creates the directory and the file and
 * runs the embedded schema script. The schema SQL is read from the assembly once, while the static
 * constructor builds the instance. ConnectionString stays null until the path is first set, and
 * CycloneContext.GetContext treats that as a missing database.
 */
using System;
using System.Configuration;
using System.IO;
using System.Data.SQLite;
using XFE.Infrastructure.Diagnostics;

namespace Cyclone.Database
{
    public sealed class CycloneContextConfiguration
    {
        private readonly string _createsqlcmd;
        private static readonly CycloneContextConfiguration _instance;
        private static string CSTEMPLATE;
        private static string TOKEN;
        static CycloneContextConfiguration()
        {
            _instance = new CycloneContextConfiguration();
            CSTEMPLATE = "CycloneContextTemplate";
            TOKEN = "${PathToDatabaseFile}";
            _instance = new CycloneContextConfiguration();
        }

        private CycloneContextConfiguration()
        {
            // Reads the whole embedded create_schema.sql resource up front, and CreateDatabase
            // later runs it as a single command.
            _createsqlcmd = new StreamReader(this.GetType().Assembly.GetManifestResourceStream("Cyclone.Database.create_schema.sql")).ReadToEnd();
        }

        private string _dbpath;
        public string PathToDatabaseFile 
        { 
            get { return _dbpath; }
            set 
            {
                this._dbpath = value;
                // The connection string is regenerated before the existence check, so it points at
                // the new path even if creating the database then fails.
                this.ConnectionString = GenerateConnectionString(_dbpath);
                if (!File.Exists(_dbpath))
                {
                    TraceHelper.WriteWarning("Database file not found at " + _dbpath + ". Creating new database.");
                    CreateDatabase();
                }                
            }
        }

        public string ConnectionString { get; private set; }

        private static string GenerateConnectionString(string filepath)
        {
            var cstring = ConfigurationManager.ConnectionStrings[CSTEMPLATE]?.ConnectionString;
            if (cstring == null)
            {
                throw new ApplicationException("FATAL ERROR: Missing connection string template in configuration.");
            }
            // Example: for a template containing ${PathToDatabaseFile} and the path C:\a\\b, the
            // token becomes C:\a\\\\b, because only pairs of backslashes are doubled and single
            // ones stay as they are.
            return cstring.Replace(TOKEN, filepath.Replace(@"\\", @"\\\\"));
        }

        /// <summary>
        /// Returns instance of configuration object for the CycloneContext DB
        /// </summary>
        public static CycloneContextConfiguration GetContextConfiguration()
        {
            return _instance;
        }

        public void CreateDatabase()
        {
            //Create the directory for DB if it doesn't exist
            string dir = Path.GetDirectoryName(this.PathToDatabaseFile);
            if (!System.IO.Directory.Exists(dir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(dir);
                }
                catch (DirectoryNotFoundException)
                {
                    TraceHelper.WriteWarning("Directory or Drive does not exist for DB " + dir);
                    // If the directory can't be created because its drive or parent path is
                    // missing, a warning is logged and no file or schema is written.
                    return;
                }                
            }

            var fileConnection = new SQLiteConnection("data source=" + this.PathToDatabaseFile.Replace(@"\\", @"\\\\") + 
                               ";datetimeformat=Ticks;foreign keys=true;");

            using(fileConnection)
            {
                TraceHelper.WriteInfo("Creating database file at " + this.PathToDatabaseFile);
            }

            // Enable foreign key support in the connection
            using (var conn = new SQLiteConnection("data source=" + this.PathToDatabaseFile.Replace(@"\\", @"\\\\") +
                ";datetimeformat=Ticks;foreign keys=true;"))
            {
                // Opening the connection creates the SQLite file if it is absent, and the schema
                // script then runs as one command with foreign keys switched on.
                conn.Open();
                TraceHelper.WriteInfo("Loading schema into " + this.PathToDatabaseFile);
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = this._createsqlcmd;
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
    }
}
