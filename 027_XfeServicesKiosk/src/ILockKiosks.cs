namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Core API of a kiosk lockdown service.
    /// </summary>
    public interface ILockKiosks
    {        
        /// <summary>
        /// Implementations must reverse each other, since the service calls Unlock to undo Lock in
        /// reverse task order.
        /// </summary>
        void Lock();
        void Unlock();
    }
}
