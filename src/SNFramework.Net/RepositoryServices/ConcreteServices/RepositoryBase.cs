using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using SNFramework.Net.SNFramework.DataContextServices.AbstractServices;
using StructureMap;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    // Dapper over the container's IConnection; one short-lived SQLite connection per call.
    public abstract class RepositoryBase
    {
        protected readonly IConnection connection = ObjectFactory.GetInstance<IConnection>();

        protected List<T> Query<T>(string sql, object param = null)
        {
            using (IDbConnection db = connection.Open())
            {
                return db.Query<T>(sql, param).ToList();
            }
        }

        protected T QueryFirst<T>(string sql, object param = null)
        {
            return Query<T>(sql, param).FirstOrDefault();
        }

        protected int Execute(string sql, object param = null)
        {
            using (IDbConnection db = connection.Open())
            {
                return db.Execute(sql, param);
            }
        }

        // Runs an INSERT and returns the new row's id.
        protected int Insert(string sql, object param)
        {
            using (IDbConnection db = connection.Open())
            {
                db.Execute(sql, param);
                return (int)db.ExecuteScalar<long>("SELECT last_insert_rowid()");
            }
        }
    }
}
