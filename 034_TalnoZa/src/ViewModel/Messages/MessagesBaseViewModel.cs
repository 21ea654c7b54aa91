using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>
    /// Base of the panels listed by MessagesViewModel (status messages, barcode and plate requests, notifications):
    /// the services they use, their title and status, and closing themselves from the panel.
    /// </summary>
    public abstract class MessagesBaseViewModel : NotificationObject, IPartImportsSatisfiedNotification, IDisposable
    {
        protected MessagesBaseViewModel()
        {
            CancelCommand = new RelayCommand(ExecuteCancelCommand);
        }

        [Import] protected IXFEServiceProxy ServiceProxy { get; set; }
        [Import] protected IConfigurationService ConfigurationService { get; set; }
        [Import] protected IDialogService DialogService { get; set; }
        [Import] protected IEventAggregator EventAggregator { get; set; }

        public string Title { get; set; }

        public XFE.Infrastructure.Events.ClientAttentionRequest Status { get; set; }

        /// <summary>Set when the message came from a maintenance action (Cancel then stops the tests).</summary>
        public bool MessageFromMaintenance { get; set; }

        /// <summary>Set when the message came from a diagnostic test.</summary>
        public bool MessageFromTest { get; set; }

        public virtual bool IsDirty { get; set; }

        public RelayCommand CancelCommand { get; private set; }

        protected virtual void ExecuteCancelCommand(object arg)
        {
            Close(this);
        }

        /// <summary>Removes the panel from the message list.</summary>
        protected void Close(MessagesBaseViewModel vm)
        {
            ServiceLocator.Current.GetInstance<MessagesViewModel>().Close(vm);
        }

        /// <summary>Asks whether the running assay is to be cancelled; true when the user confirms.</summary>
        protected bool CancelAssay()
        {
            return !DialogService.WarningQuestion(GetUIString("cancel_assay_title"), GetUIString("CancelAssayMessage"), GetUIString("ContinueLabel"), GetUIString("cancel_assay_title"));
        }

        protected static string GetUIString(string key)
        {
            return TalnoZaViewModelBase.GetUIString(key);
        }

        protected virtual void Initialize()
        {
        }

        public void OnImportsSatisfied()
        {
            try
            {
                Initialize();
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        public virtual void Dispose()
        {
        }
    }
}
