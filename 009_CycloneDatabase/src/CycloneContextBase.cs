/*
 * Entity Framework database-first context exposing one DbSet per entity table, with the mapping
 * supplied by a model rather than built from these classes.
 */
namespace Cyclone.Database
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class CycloneContextBase : DbContext
    {
        /// <summary>
        /// Accepts a complete connection string, such as the one CycloneContextConfiguration
        /// builds, in place of the named configuration entry.
        /// </summary>
        public CycloneContextBase(string cstring) : base(cstring) { }

        public CycloneContextBase()
            : base("name=CycloneContextBase")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops EF from inferring a model from the entity classes, so every
            // context needs a connection string that carries model metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<CellCountDB> CellCountDBs { get; set; }
        public virtual DbSet<ImageDB> ImageDBs { get; set; }
        public virtual DbSet<ImageSetDB> ImageSetDBs { get; set; }
        public virtual DbSet<OutgassingDB> OutgassingDBs { get; set; }
        public virtual DbSet<PlateDB> PlateDBs { get; set; }
        public virtual DbSet<PlateScanDB> PlateScanDBs { get; set; }
    }
}
