/*
 * Passes the instrument command to CommandViewModel and adds no state or behavior of its own.
 */
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace TalnoZa.ViewModel.Runtime.Commands
{
    public class CalibrateCommandViewModel : CommandViewModel
    {
        public CalibrateCommandViewModel(InstrumentCommandBase cmd)
            : base(cmd)
        {
        }
    }
}
