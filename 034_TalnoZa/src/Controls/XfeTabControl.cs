/*
 * A TabControl whose only change is to return a GenericAutomationPeer for UI automation in place
 * of the default peer.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using XFE.Infrastructure.Helpers;

namespace TalnoZa.Controls
{
  public class XfeTabControl : TabControl
  {
    #region Protected Methods

    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return new GenericAutomationPeer(this);
    }

    #endregion Protected Methods
  }
}
