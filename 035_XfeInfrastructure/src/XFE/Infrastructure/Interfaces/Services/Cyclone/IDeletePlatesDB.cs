using System;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Deletes the plates last scanned before a time.</summary>
    public interface IDeletePlatesDB
    {
        void DeletePlates(DateTime latestScanCutoff);
    }
}
