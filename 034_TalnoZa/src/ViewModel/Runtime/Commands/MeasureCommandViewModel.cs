/*
 * Hands the instrument command to CommandViewModel, which holds all of the state; nothing is added
 * here.
 */
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace TalnoZa.ViewModel.Runtime.Commands
{
    public class MeasureCommandViewModel : CommandViewModel
    {
        public MeasureCommandViewModel(InstrumentCommandBase cmd)
            : base(cmd)
        {
        }
    }
}
