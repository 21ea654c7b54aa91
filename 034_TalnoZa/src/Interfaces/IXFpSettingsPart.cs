/*
 * A settings part has the same members as IXFpHelpPart, plus a boolean CanExit query.
 */
namespace TalnoZa.Interfaces
{
  public interface IXFpSettingsPart
  {
    #region Properties

    bool IsHidden { get; }

    string Header { get; }

    string Header2 { get; }

    #endregion Properties

    #region Methods

    bool CanExit();

    #endregion Methods
  }
}
