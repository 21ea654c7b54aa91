namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
  /// <summary>
  /// The tabs of the system settings page, by their position in the tab list.
  /// </summary>
  public enum SystemSettingsTabs
  {
    MAIN,
    ENVIRONMENT,
    NAMING,
    NETWORK_WIRED,
    NETWORK_WIRELESS,
    NETWORK_DIRECTORIES,
    EMAIL,
    DATE_TIME
  }
}
