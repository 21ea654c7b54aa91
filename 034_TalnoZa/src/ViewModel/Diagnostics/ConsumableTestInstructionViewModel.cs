using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Diagnostics
{
    /// <summary>
    /// To indicate that we are doing a Performance Test for IST
    /// </summary>
    [Export(typeof(ConsumableTestInstructionViewModel))]
    public class ConsumableTestInstructionViewModel : TalnoZaViewModelBase
    {

        /// <summary>
        /// Next View Model when clicking on Next
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            // Null: no following page after the consumable instructions.
            get { return null; }
        }

        /// <summary>
        /// No state; the page only shows consumable test instructions.
        /// </summary>
        public ConsumableTestInstructionViewModel()
        {

        }
    }
}
