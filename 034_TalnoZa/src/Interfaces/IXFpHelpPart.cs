/*
 * A help part exposes two read-only header strings and a hidden flag.
 */
namespace TalnoZa.Interfaces
{
  public interface IXFpHelpPart
  {
    #region Properties

    bool IsHidden { get; }

    string Header { get; }
    string Header2 { get; }

    #endregion Properties
  }
}
