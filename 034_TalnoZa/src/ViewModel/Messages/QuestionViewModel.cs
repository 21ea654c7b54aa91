/*
 * Shows a yes/no question carried by a ClientAttentionToServiceRequestedEventArgs and routes the
 * user's answer back to it. Assigning Eventdata fills the button labels and the message text,
 * while Caption is set separately. Each setter called off the UI thread re-posts itself there with
 * BeginInvoke, and each ignores null, so a field keeps its last value. Either button runs the
 * matching Yes or No delegate with the request's Data, logs any exception and closes the window in
 * every case. The instance is shared, so each new question overwrites the texts of the previous
 * one.
 */
using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;

namespace TalnoZa.ViewModel.Messages
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(QuestionViewModel))]
    public class QuestionViewModel : TalnoZaViewModelBase
    {
        private string _caption;
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                // When called from a worker thread, the assignment is queued to the UI thread and
                // the setter re-enters there, where NeedInvoke is false.
                if (NeedInvoke)
                {
                    BeginInvoke(() =>
                    {
                        Caption = value;
                    });
                    return;
                }
                // Null is ignored, so a caption that has been set cannot be cleared, only
                // replaced.
                if (value == null) return;
                _caption = value;
                RaisePropertyChanged(() => Caption);
            }
        }

        private string _message;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() =>
                    {
                        Message = value;
                    });
                    return;
                }

                if (value == null) return;
                _message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        private string _poslabel;
        public string PositiveButtonLabel
        {
            get
            {
                return _poslabel;
            }
            set
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() =>
                    {
                        PositiveButtonLabel = value;
                    });
                    return;
                }

                if (value == null) return;
                _poslabel = value;
                RaisePropertyChanged(() => PositiveButtonLabel);
            }
        }

        private string _neglabel;
        public string NegativeButtonLabel
        {
            get
            {
                return _neglabel;
            }
            set
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() =>
                    {
                        NegativeButtonLabel = value;
                    });
                    return;
                }

                if (value == null) return;
                _neglabel = value;
                RaisePropertyChanged(() => NegativeButtonLabel);
            }
        }

        public RelayCommand PositiveButtonCommand { get; set;}
        public RelayCommand NegativeButtonCommand { get; set; }        

        /// <summary>
        /// Holds the delegates and payload of the pending question; the Eventdata setter is the
        /// only place that fills it.
        /// </summary>
        private XFE.Infrastructure.Events.ClientAttentionToServiceRequestedEventArgs _eventdata;
        public XFE.Infrastructure.Events.ClientAttentionToServiceRequestedEventArgs Eventdata 
        {
            get
            {
                return _eventdata;
            }
            set
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() =>
                    {
                        Eventdata = value;
                    });
                    return;
                }

                if (value == null) return;

                _eventdata = value;
                // The labels and the message go through their own setters so each raises its
                // change notification; at this point the code is already on the UI thread.
                PositiveButtonLabel = _eventdata.PositiveButtonLabel;
                NegativeButtonLabel = _eventdata.NegativeButtonLabel;
                Message = _eventdata.MessageText;

            }
        }

        /// <summary>
        /// Returning null means answering the question leads to no further view model.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        public QuestionViewModel()
        {
            PositiveButtonCommand = new RelayCommand(ExecutePositiveCommand, CanExecutePositiveCommmand);
            NegativeButtonCommand = new RelayCommand(ExecuteNegativeCommand, CanExecuteNegativeCommand);
          
        }        

        public virtual bool CanExecutePositiveCommmand(object arg)
        {
            // Enabled only when the request supplied a Yes delegate; Eventdata must already be
            // set, because it is read here without a null check.
            return Eventdata.YesCommand != null;
        }

        public virtual bool CanExecuteNegativeCommand(object arg)
        {
            // The same rule applies to the No delegate.
            return Eventdata.NoCommand != null;
        }

        
        public virtual void ExecutePositiveCommand(object arg)
        {
            try
            {
                if (Eventdata.YesCommand != null)
                {
                    // The request's own Data object is passed back to its delegate.
                    Eventdata.YesCommand(Eventdata.Data);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError(ex.ToString());
            }
            finally
            {
                // Runs in finally so the window closes even when the delegate throws.
                CloseCurrentWindowCommand.Execute(null);
            }          
            
        }

        public virtual void ExecuteNegativeCommand(object arg)
        {
            try
            {
                if (Eventdata.NoCommand != null)
                {
                    Eventdata.NoCommand(Eventdata.Data);
                }
            }
            catch (Exception ex)
            {
                // Unlike the positive path, the error log names the dialog by its Caption.
                TraceHelper.WriteError("While closing {0} dialog: {1}",Caption,ex);
            }
            finally
            {
                CloseCurrentWindowCommand.Execute(null);
            }
            
        }
    }
}
