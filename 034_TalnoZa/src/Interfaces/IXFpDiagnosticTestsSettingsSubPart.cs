/*
 * A settings section exposes a read-only header, a settable expanded flag and a boolean CanExit
 * query.
 */
using TalnoZa.ViewModel.Settings.Settings_Parts;

namespace TalnoZa.Interfaces
{
  public interface IXFpDiagnosticTestsSettingsSubPart
  {
    #region Properties

    string Header { get; }

    bool IsExpanded { get; set; }

    #endregion Properties

    #region Methods

    bool CanExit();

    #endregion Methods
  }
}
