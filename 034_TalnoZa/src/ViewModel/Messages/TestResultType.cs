/*
 * Eight result kinds; the zero default is SystemSuccess, not Unknown.
 */
namespace TalnoZa.ViewModel.Messages
{
  public enum TestResultType
  {
    SystemSuccess,
    SystemFailure,
    SystemWarning,
    ConsumableSuccess,
    ConsumableFailure,
    ConsumableWarning,
    SystemConsumableWarning,
    Unknown
  }
}
