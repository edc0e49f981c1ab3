/*
 * Opens SQLite connections through Mono.Data.Sqlite. Connection keeps the connection string passed
 * to its constructor. Each Open call creates and opens a new connection, which the caller then
 * owns and must dispose.
 */
using System.Data;
using Mono.Data.Sqlite;

namespace SNFramework.Net.SNFramework.DataContextServices.AbstractServices
{
    public interface IConnection
    {
        IDbConnection Open();
    }
}

namespace SNFramework.Net.SNFramework.DataContextServices.ConcreteServices
{
    using global::SNFramework.Net.SNFramework.DataContextServices.AbstractServices;

    public class Connection : IConnection
    {
        private readonly string connStr;

        public Connection(string ConnStr)
        {
            connStr = ConnStr;
        }

        public IDbConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(connStr);
            connection.Open();
            return connection;
        }
    }
}
