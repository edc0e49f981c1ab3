using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using SNFramework.Net.SNFramework.DataContextServices.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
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

        // A row of one of the location tables as the router hands it on; serviceLocationTypeID names the table.
        protected RouterServiceLocationObject GetRouterLocation(string table, int serviceLocationTypeID, int locationID)
        {
            return QueryFirst<RouterServiceLocationObject>("SELECT LocationID, @serviceLocationTypeID AS ServiceLocationTypeID, CoordX, CoordY, CoordZ, "
                + "NameLocation AS PlaceName FROM " + table + " WHERE LocationID = @locationID", new { serviceLocationTypeID, locationID });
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
