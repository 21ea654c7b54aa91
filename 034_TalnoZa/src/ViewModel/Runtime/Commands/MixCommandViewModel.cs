/*
 * Forwards the instrument command to CommandViewModel and adds no members of its own.
 */
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace TalnoZa.ViewModel.Runtime.Commands
{
    public class MixCommandViewModel : CommandViewModel
    {
        public MixCommandViewModel(InstrumentCommandBase cmd)
            : base(cmd)
        {
        }
    }
}
