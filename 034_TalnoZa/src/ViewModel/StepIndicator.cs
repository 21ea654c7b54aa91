/*
 * Holds one step's completed flag and raises a change notification only when the value actually
 * changes, so bound views update once per real change.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace TalnoZa.ViewModel
{
    public class StepIndicator : NotificationObject
    {
        private bool _completed;
        public bool Completed
        {
            set
            {
                if (_completed == value)
                    return;
                _completed = value;
                RaisePropertyChanged(() => Completed);
            }
            get
            {
                return _completed;
            }
        }
    }
}
