using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Cyclone.Database
{
    /// <summary>
    /// Entity Framework's SQLite provider, which Entity Framework finds beside CycloneContext. The SQLite connection
    /// (System.Data.SQLite for .NET Standard) names no provider factory of its own, so it is given the provider's.
    /// </summary>
    public class CycloneDbConfiguration : DbConfiguration
    {
        public CycloneDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)((System.IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new FactoryResolver());
        }

        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteProviderFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
