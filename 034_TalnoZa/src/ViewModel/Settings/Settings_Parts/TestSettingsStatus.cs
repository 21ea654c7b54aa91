/*
 * Three states; None is zero and therefore the default, alongside Pass and Fail.
 */
namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
  public enum TestSettingsStatus
  {
    None,
    Pass,
    Fail
  }
}
