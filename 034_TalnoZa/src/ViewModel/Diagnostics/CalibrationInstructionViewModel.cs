using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Diagnostics
{
    /// <summary>
    /// To indicate that we are in Calibration for IST
    /// </summary>
    [Export(typeof(CalibrationInstructionViewModel))]
    public class CalibrationInstructionViewModel : TalnoZaViewModelBase
    {

        /// <summary>
        /// Null: this page has no following page.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// No state; the page only shows calibration instructions.
        /// </summary>
        public CalibrationInstructionViewModel()
        {

        }
    }
}
