using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>A Cyclone database operation was refused: unknown plate or image set, or a name already taken.</summary>
    public class CycloneDBException : Exception
    {
        public CycloneDBException(string message) : base(message) { }

        public CycloneDBException(string message, string field) : base(message)
        {
            Field = field;
        }

        /// <summary>The field of the caller's object that the refusal is about, where one is named.</summary>
        public string Field { get; }
    }
}
