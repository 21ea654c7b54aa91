using System.ComponentModel.Composition;
using System.Data.Entity;
using XFE.Infrastructure.Exceptions;

namespace Cyclone.Database
{   
     /// <summary>
     /// One context per MEF container, shared by the operations it builds; the caller saves it.
     /// </summary>
     [Export]
     public partial class CycloneContext : CycloneContextBase
    {
        /// <summary>
        /// Reads the connection string that the shared configuration built from PathToDatabaseFile.
        /// </summary>
        public CycloneContext()
            : base(CycloneContextConfiguration.GetContextConfiguration().ConnectionString) { }

        /// <summary>
        /// Throws CycloneMissingDBException until PathToDatabaseFile has been set. The caller owns
        /// and disposes the returned context.
        /// </summary>
        public static CycloneContext GetContext()
        {
            if (string.IsNullOrEmpty(CycloneContextConfiguration.GetContextConfiguration().ConnectionString))
            {
                throw new CycloneMissingDBException();
            }
            else
            {
                return new CycloneContext();
            }
        }

    }

}
