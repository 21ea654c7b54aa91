/*
 * Enumerates wireless cipher choices; None is 0, the default value.
 */
namespace XFE.Infrastructure.Interfaces.Services
{
    public enum CipherType
    {
        None,
        WEP,
        TKIP,
        CCMP,
        WPA_TKIP,
        WPA_CCMP,
        RSN_TKIP,
        RSN_CCMP
    }
}
