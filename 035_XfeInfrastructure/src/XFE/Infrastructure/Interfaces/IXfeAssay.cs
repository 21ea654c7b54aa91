using System;
namespace XFE.Infrastructure.Interfaces
{
    /// <summary>
    /// An assay as the services and controllers pass it around; they cast it to XfeAssay.
    /// </summary>
    public interface IXfeAssay
    {
        string FileName { get; }
        DateTime? LastRunOn { get; }
        string NotificationList { get; set; }
        double AtmosphericPressure { get; }
    }
}
