/*
 * Six status message kinds; None is zero and therefore the default value.
 */
namespace TalnoZa.ViewModel.Messages
{
  public enum StatusMessageType
  {
    None,
    Info,
    Help,
    Warning,
    Error,
    Passed
  }
}
