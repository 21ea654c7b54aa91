namespace XFE.Infrastructure.Events
{
    /// <summary>The states of the tray and the probes.</summary>
    public enum DeviceStatusChangeEventType
    {
        Agitating,
        Open_Tray_OK,
        Probe_Not_Found,
        ProbesAborted,
        ProbesCleanHere,
        ProbesDisconnected,
        ProbesDownHere,
        ProbesElapsedTimedOut,
        ProbesFailed,
        ProbesMovingDuringExperiment,
        ProbesMovingInactivity,
        ProbesPurgeDownHere,
        ProbesReadHere,
        ProbesStalled,
        ProbesUpHere,
        Probes_Cartridge_Loaded,
        Probes_Cartridge_Unloaded,
        TrayAborted,
        TrayClosedHere,
        TrayDisconnected,
        TrayElapsedTimedOut,
        TrayFailed,
        TrayLoadingHere,
        TrayMovingDuringExperiment,
        TrayMovingInactivity,
        TrayOpenHere,
        TrayStalled,
        Tray_CartridgeAlreadyLoaded,
        UnknownProbes,
        UnknownTray
    }
}
