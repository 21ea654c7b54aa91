using System;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>
    /// Handles an exception that the caller goes on after: it is logged with its stack.
    /// </summary>
    public static class ExceptionHelper
    {
        public static void HandleException(Exception exception)
        {
            TraceHelper.WriteError(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }
    }
}
