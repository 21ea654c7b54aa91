using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>A Cyclone database context was asked for before the path of the database file was set.</summary>
    public class CycloneMissingDBException : Exception
    {
        public CycloneMissingDBException() : base("The path of the Cyclone database file has not been set.") { }
    }
}
