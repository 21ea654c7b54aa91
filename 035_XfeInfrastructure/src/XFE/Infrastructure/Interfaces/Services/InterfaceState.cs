/*
 * Lists adapter states; NotReady comes first, so it is 0 and the default.
 */
namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The wireless adapter's state.</summary>
    public enum InterfaceState
    {
        NotReady,
        Connected,
        AdHocNetworkFormed,
        Disconnecting,
        Disconnected,
        Associating,
        Discovering,
        Authenticating
    }
}
