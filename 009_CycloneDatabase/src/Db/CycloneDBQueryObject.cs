using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Database.Db
{
    public abstract class CycloneDBQueryObject 
    {

        /// <summary>
        /// MEF sets it to the container's shared CycloneContext; a caller that builds the object itself assigns it.
        /// </summary>
        [Import]
        public CycloneContext Context { get; set; }

    }
}
