/*
 * Six sort orders plus None; None comes last, so the zero default is NameDescending.
 */
namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
  public enum TemplatesSortMode
  {
    NameDescending,
    NameAscending,
    DateDescending,
    DateAscending,
    AuthorDescending,
    AuthorAscending,
    None
  }
}
