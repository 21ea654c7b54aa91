/*
 * Three naming sources; Timestamp is zero and therefore the default.
 */
namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
  public enum AutoNameField
  {
    Timestamp,
    TemplateName,
    Custom
  }
}
