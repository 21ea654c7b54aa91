/*
 * Forwards its instrument command to CommandViewModel and adds nothing further.
 */
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace TalnoZa.ViewModel.Runtime.Commands
{
    public class WaitCommandViewModel : CommandViewModel
    {
        public WaitCommandViewModel(InstrumentCommandBase cmd)
            : base(cmd)
        {
        }
    }
}
