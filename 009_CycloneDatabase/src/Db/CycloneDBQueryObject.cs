using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Database.Db
{
    public abstract class CycloneDBQueryObject 
    {

        /// <summary>
        /// Must be assigned before use; nothing in this class sets it.
        /// </summary>
        public CycloneContext Context { get; set; }

    }
}
