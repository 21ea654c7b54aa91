/*
 * A system settings sub-part exposes only a read-only header and a boolean CanExit query.
 */
using TalnoZa.ViewModel.Settings.Settings_Parts;

namespace TalnoZa.Interfaces
{
  public interface IXFpSystemSettingsSubPart
  {
    #region Properties

    string Header { get; }

    #endregion Properties

    #region Methods

    bool CanExit();

    #endregion Methods
  }
}
