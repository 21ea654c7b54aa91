/*
 * Abstract base for settings page view models that adds dirty tracking, save, cancel and exit
 * confirmation to TalnoZaViewModelBase. IsDirty is stored in a dependency property whose change
 * callback refreshes the command states. Derived pages override SaveChanges and CancelChanges to
 * save or reload their values. ExecuteCancel and ConfirmExit ask the user through the dialog
 * service before calling those hooks, and SetNextAndPreviousViewModels supplies the targets for
 * window navigation.
 */
using System.Linq.Expressions;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.ViewModel.Messages;

namespace TalnoZa.ViewModel.Settings
{
    public abstract class TalnoZaSettingsViewModelBase : TalnoZaViewModelBase
    {

        /// <summary>
        /// Derived pages clear this while loading values and set it when done;
        /// OnPropertyValueChanged marks the page dirty only while it is true, so loading does not
        /// count as an edit.
        /// </summary>
        protected bool Initialized = false;
        #region IsDirty dependency property

        // Using a DependencyProperty as the backing store for IsDirty.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty isDirtyProperty = DependencyProperty.Register("IsDirty", typeof(bool), typeof(TalnoZaViewModelBase), new PropertyMetadata(false, new PropertyChangedCallback(IsDirtyPropertyChanged)));

        /// <summary>
        /// WPF runs this callback only when the stored value actually changes, so setting IsDirty
        /// to its current value does not refresh the commands.
        /// </summary>
        private static void IsDirtyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TalnoZaSettingsViewModelBase xfeVMB = d as TalnoZaSettingsViewModelBase;
            if (xfeVMB != null)
            {
                xfeVMB.UpdateCommands();
            }
        }

        /// <summary>
        /// Stores the value in the dependency property, so bindings and the callback above see
        /// every change.
        /// </summary>
        public override bool IsDirty
        {
            get { return (bool)GetValue(isDirtyProperty); }
            set { SetValue(isDirtyProperty, value); }
        }

        #endregion IsDirty dependency property

        #region SaveCommand

        public RelayCommand SaveCommand { get; private set; }

        public virtual bool CanSave(object arg)
        {
            return true;
        }

        public virtual void ExecuteSave(object arg)
        {
            SaveChanges();
        }


        #endregion SaveCommand

        #region CancelCommand

        public override bool CanCancel(object arg)
        {
            return true;
        }

        /// <summary>
        /// Changes are discarded only after the user answers yes; a no answer keeps the pending
        /// edits.
        /// </summary>
        public override void ExecuteCancel(object arg)
        {
            if (DialogService.Question(GetUIString("CancelChangesTitle"), GetUIString("CancelChangesMessage"), GetUIString("Yes_Label"), GetUIString("no")))
            {
                CancelChanges();
            }
        }

        /// <summary>
        /// Three-way prompt: true saves, false discards through CancelChanges, and null (dialog
        /// dismissed) returns false so the caller stays on the page. Example: on a dirty page,
        /// CanExit returns true after a Save answer and false after a dismissal.
        /// </summary>
        public virtual bool ConfirmExit()
        {
            bool? result = DialogService.Question(GetUIString("PendingChanges"), GetUIString("PendingChangesMessage"), GetUIString("Save"), GetUIString("Cancel"), "");
            if (!result.HasValue)
            {
                return false;
            }
            if (result.Value)
            {
                SaveChanges();
            }
            else
            {
                CancelChanges();
            }
            return true;
        }

        #endregion CancelCommand


        #region LaunchSystemPreference

        public RelayCommand LaunchSystemPreference { get; private set; }

        public virtual bool CanLaunchSystemPreference(object arg)
        {
            return true;
        }

        public virtual void ExecuteLaunchSystemPreference(object arg)
        {
            SetCurrentView(this, true);
        }

        #endregion LaunchSystemPreference

        #region Constructors

        /// <summary>
        /// SaveCommand and LaunchSystemPreference are created here; CancelCommand,
        /// PreviousWindowCommand and NextWindowCommand, which UpdateCommands also refreshes, are
        /// inherited.
        /// </summary>
        protected TalnoZaSettingsViewModelBase()
            : base()
        {
            SaveCommand = new RelayCommand(ExecuteSave, CanSave);
            LaunchSystemPreference = new RelayCommand(ExecuteLaunchSystemPreference, CanLaunchSystemPreference);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Hooks for derived pages; these base versions do nothing, and the overrides call them
        /// before their own work.
        /// </summary>
        public virtual void SaveChanges()
        {
        }

        public virtual void CancelChanges()
        {
        }

        public virtual void OnTalnoZaSettingsViewModelBasePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Property change callback: while Initialized is true, the first change sets IsDirty, then
        /// the derived hook and the command refresh run; before initialization, changes are
        /// ignored.
        /// </summary>
        private static void OnPropertyValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TalnoZaSettingsViewModelBase sViewModel = o as TalnoZaSettingsViewModelBase;
            if (sViewModel.Initialized)
            {
                if (!sViewModel.IsDirty)
                {
                    sViewModel.IsDirty = true;
                }
                sViewModel.OnTalnoZaSettingsViewModelBasePropertyChanged(e);
                sViewModel.UpdateCommands();
            }
        }

        /// <summary>
        /// Re-queries CanExecute for save, cancel and both navigation commands after the base
        /// refresh, so button states follow IsDirty.
        /// </summary>
        public override void UpdateCommands()
        {
            base.UpdateCommands();
            this.SaveCommand.OnCanExecuteChanged();
            this.CancelCommand.OnCanExecuteChanged();
            this.PreviousWindowCommand.OnCanExecuteChanged();
            this.NextWindowCommand.OnCanExecuteChanged();
        }

        private TalnoZaViewModelBase _nextViewModel;


        /// <summary>
        /// It sets the viewmodel of this objects next and previous.
        /// </summary>
        /// <param name="next">Next view model.</param>
        /// <param name="previous">Previous view model.</param>
        public void SetNextAndPreviousViewModels(TalnoZaViewModelBase next, TalnoZaViewModelBase previous)
        {
            // The next model is kept in a private field and exposed through the NextViewModel
            // override; the previous one goes into BackViewModel.
            this._nextViewModel = next;
            this.BackViewModel = previous;
        }

        public override bool CanNextWindow(object arg)
        {
            return base.CanNextWindow(arg);
        }

        public override bool CanPreviousWindow(object arg)
        {
            return base.CanPreviousWindow(arg);
        }


        #endregion Methods


        protected override TalnoZaViewModelBase NextViewModel
        {
            get
            {
                return _nextViewModel;
            }
        }
    }
}
