/*
 * Base class for the view models of a step-by-step WPF flow that share one assay object and pass
 * it from view to view. Navigation never switches views directly: the Next and Previous commands
 * set up the target view model and publish a SetCurrentViewEvent through the imported event
 * aggregator, and subscribers to that event show it. Each command's CanExecute asks the imported
 * security service for a named permission, and several also need IsReady or a back or next view
 * model. The services arrive by MEF import after construction, so every permission check returns
 * false until they are set, and OnImportsSatisfied then runs the overridable Initialize. The class
 * also raises property change events, shows the help dialog, looks up localized strings and closes
 * or shuts down the application.
 */
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Presentation.Abstraction;
using TalnoZa.Controls;
using TalnoZa.Help;


namespace TalnoZa.ViewModel
{
    /// <summary>
    /// With the Shared policy the MEF container gives out one instance per exported derived type,
    /// so a view model keeps its state when navigation returns to it.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    public abstract class TalnoZaViewModelBase : DependencyObject, INotifyPropertyChanged, IPartImportsSatisfiedNotification
        {
            /// <summary>
            /// Starts at -1 until a derived class sets CurrentStep; the setter raises no change
            /// notification.
            /// </summary>
            private int _currentStep = -1;
            private ResourceDictionary _helpResourceDictionary;
            private bool _isNextButtonVisible = true;

            protected TalnoZaViewModelBase()
            {
                // Each command pairs an Execute method with a Can method; both are virtual, so
                // derived classes can change either.
                NextWindowCommand = new RelayCommand(ExecuteNextWindow, CanNextWindow);
                PreviousWindowCommand = new RelayCommand(ExecutePreviousWindow, CanPreviousWindow);
                CancelCommand = new RelayCommand(ExecuteCancel, CanCancel);
                ShowHelpCommand = new RelayCommand(ExecuteShowHelp, CanShowHelp);
                CloseHelpCommand = new RelayCommand(ExecuteCloseHelp, CanCloseHelp);
                QuitCommand = new RelayCommand(ExecuteQuit, CanQuit);
                CloseCurrentWindowCommand = new RelayCommand(ExecuteCloseCurrentWindow, CanExecuteCloseCurrentWindow);
                ShutdownCommand = new RelayCommand(ExecuteShutdown, CanShutdown);
                // Going through the setters raises PropertyChanged, but nothing can be subscribed
                // inside the constructor yet, so only the backing fields matter here.
                CanNavigate = true;
                ShowNavigator = true;
                HelpWindow = null;
            }

            public XfeAssay Assay { get; set; }
            /// <summary>
            /// Gives an empty string instead of throwing when no assay has been set.
            /// </summary>
            public string AssayName {
                get {
                    if (Assay == null)
                    {
                        return "";
                    }
                    else
                    {
                        return Assay.Name; 
                    }
                }
            }

            public string DisplayAssayName
            {
                get
                {
                    if (Assay == null)
                    {
                        return "";
                    }
                    else
                    {
                        string return_value;

                        // Names longer than 30 characters are cut to 30 and end with "...": a
                        // 35-character name becomes 33 characters, while a name of exactly 30 is
                        // returned unchanged.
                        if (Assay.Name.Length > 30)
                        {
                            return_value = Assay.Name.Substring(0, 30);
                            return_value += "...";
                        }
                        else
                        {
                            return_value = Assay.Name;
                        }
                        return return_value;
                    }
                }
            }

            public bool IsReady { get; set; }
            public virtual bool IsDirty { get; set; }
            public bool IsCancelAvailable { get; set; }
            public string ViewTitle { get; set; }
            /// <summary>
            /// Allowed by default; derived view models can override this to block going home.
            /// </summary>
            public virtual bool CanGoHome
            {
                get { return true; }
            }

            public TalnoZaViewModelBase BackViewModel { get; set; }

            protected Type HelpWindow { get; set; }

            /// <summary>
            /// Read from ProgramSettings on every get and never cached.
            /// </summary>
            public string SupportEmail { get { return ProgramSettings.GetSetting("SupportEmail"); } }

            public virtual int CurrentStep 
            {
                get => _currentStep;
                set { _currentStep = value; }
            }

            /// <summary>
            /// Returns the same value as AssayName: the assay name, or an empty string when no
            /// assay is set.
            /// </summary>
            public string TemplateName
            {
                get
                {
                    if (Assay != null)
                        return Assay.Name;
                    return "";
                }
            }

            public bool IsHelpVisible
            {
                get
                {
                    // The help dictionary is loaded once, on the first read, and is reused by
                    // later reads of this instance.
                    if (_helpResourceDictionary == null)
                    {
                        _helpResourceDictionary = new ResourceDictionary
                        {
                            Source = new Uri("/AlreTor;component/Help/HelpTemplates.xaml", UriKind.RelativeOrAbsolute)
                        };

                    }

                    // Keyed by the runtime type, so a derived view model has help only if the
                    // dictionary holds a DataTemplate for that exact type; a template for a base
                    // type does not count.
                    DataTemplateKey templateKey = new DataTemplateKey(this.GetType());
                    return _helpResourceDictionary.Contains(templateKey);
                }
            }

            public string QuickHelpTitle { get; set; }
            public virtual bool IsNextButtonVisible
            {
                get { return _isNextButtonVisible; }
                set
                {
                    // Raises PropertyChanged only when the value actually changes; setting the
                    // same value again does nothing.
                    if (value != _isNextButtonVisible)
                    {
                        _isNextButtonVisible = value;
                        RaisePropertyChanged(() => IsNextButtonVisible);
                    }
                }
            }

            public string ViewMainDescription { get; set; }
            private bool _canNavigate;
            public bool CanNavigate
            {
                get { return _canNavigate; }
                set
                {
                    // Returning early on an equal value keeps bindings from being refreshed for no
                    // change.
                    if (_canNavigate == value)
                    {
                        return;
                    }
                    _canNavigate = value;
                    RaisePropertyChanged(() => CanNavigate);
                }
            }

            //The last View that should be reached before execute the assay
            public TalnoZaViewModelBase LastViewModel { get; set; }

            //Assay adquisition

            public virtual void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
            {
                BackViewModel = backViewModel;
                // The cast yields null for any IXfeAssay that is not an XfeAssay, so Assay ends up
                // null and the name properties return empty strings.
                Assay = assay as XfeAssay;
            }

            public void SetCurrentView(TalnoZaViewModelBase viewModel, bool back = false)
            {
                // The tuple carries the back flag first and the target second, so subscribers can
                // tell backward moves from forward ones.
                EventAggregator.GetEvent<Events.SetCurrentViewEvent>().Publish(new Tuple<bool,TalnoZaViewModelBase>(back, viewModel));
            }

            public virtual void UpdateCommands()
            {
                // Only these four commands are refreshed here; Quit, Shutdown, CloseHelp and
                // CloseCurrentWindow are not, and listeners to UpdateCommandsEvent refresh
                // whatever else they hold.
                NextWindowCommand.OnCanExecuteChanged();
                PreviousWindowCommand.OnCanExecuteChanged();
                ShowHelpCommand.OnCanExecuteChanged();
                CancelCommand.OnCanExecuteChanged();

                EventAggregator.GetEvent<Events.UpdateCommandsEvent>().Publish(true);
            }
            public virtual ObservableCollection<StepIndicator> GetSteps()
            {
                // Returns null by default; derived view models that show step indicators override
                // this.
                return null;
            }

            public static string GetUIString(string key)
            {

                // The key is looked up in the Strings dictionary of TalnoZa.Style.
                WPFLocalizeExtension.Extensions.LocExtension loc  = new WPFLocalizeExtension.Extensions.LocExtension("TalnoZa.Style:Strings:" + key);
                string str;
                if (!loc.ResolveLocalizedValue(out str))
                {
                    // A missing key gives "Key:" followed by the key, so an untranslated string
                    // shows up in the UI instead of an empty label.
                    str = "Key:" + key;
                }

                return str;
            }

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            protected virtual void RaisePropertyChanged(string propertyName)
            {
                // Copying the delegate first means a handler removed after the null check cannot
                // turn the call into a null reference.
                PropertyChangedEventHandler eventHandler = PropertyChanged;
                if (eventHandler != null)
                {
                    eventHandler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            protected void RaisePropertyChanged(params string[] propertyNames)
            {
                if (propertyNames == null)
                {
                    // A null array can only come from an explicit null argument; calling with no
                    // arguments passes an empty array and raises nothing.
                    throw new ArgumentNullException("propertyNames");
                }

                foreach (var name in propertyNames)
                {
                    RaisePropertyChanged(name);
                }
            }

            protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
            {
                // Prism pulls the member name from the lambda, so () => CanNavigate raises
                // "CanNavigate" and keeps working after a rename.
                var propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
                RaisePropertyChanged(propertyName);
            }

            //Export services

            [Import] protected IConfigurationService ConfigurationService { get; set; }
            [Import] protected ISecurityService SecurityService { get; set; }
            /// <summary>
            /// These imports are null until MEF composes the part, which is why every Can method
            /// checks SecurityService for null.
            /// </summary>
            [Import] protected IEventAggregator EventAggregator { get; set; }
            [Import] protected IDialogService DialogService { get; set; }

            /// <summary>
            /// Does nothing by default; derived classes put setup here that needs the imported
            /// services.
            /// </summary>
            public virtual void Initialize()
            {
                return;
            }

            public virtual void OnImportsSatisfied()
            {
                try
                {
                    // Any exception from Initialize goes to ExceptionHelper.HandleException and is
                    // not rethrown, so composition carries on with a view model that may be only
                    // partly set up.
                    Initialize();
                    return;
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                    return;
                }
            }

            //ViewModel validations

            public virtual void Activate()
            {
            }

            /// <summary>
            /// True by default; derived classes override it to block leaving the view.
            /// </summary>
            public virtual bool CanExit()
            {
                return true;
            }

            public static bool NeedInvoke
            {
                get
                {
                    // CheckAccess is true on the UI thread, so NeedInvoke is true only when code
                    // runs on another thread and must go through BeginInvoke.
                    return !Application.Current.Dispatcher.CheckAccess();
                }
            }

            public static void BeginInvoke(Action cmd, params object[] args)
            {
                // Queues the action on the UI dispatcher and returns at once, without waiting for
                // it to run.
                Application.Current.Dispatcher.BeginInvoke(cmd,args);
            }
            //Commands


            public RelayCommand NextWindowCommand { get; private set; }


            /// <summary>
            /// ExecuteNextWindow reads this property three times, so each read must return the same
            /// instance for IsReady, SetAssay and navigation to act on one object.
            /// </summary>
            protected abstract TalnoZaViewModelBase NextViewModel { get; }


            public virtual bool CanNextWindow(object arg)
            {
                bool return_value = false;

                try
                {
                    // The conditions are checked left to right and stop at the first false one, so
                    // NextViewModel is evaluated only after permission and readiness pass; any
                    // exception makes the command unavailable.
                    if ((SecurityService != null) && (SecurityService.CanDo("NextWindow")) && (IsReady) && NextViewModel != null)
                    {
                        return_value = true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return return_value;
            }


            public virtual void ExecuteNextWindow(object arg)
            {
                try
                {
                    // The target starts not ready, so its own Next and Previous stay disabled
                    // until it sets IsReady again.
                    NextViewModel.IsReady = false;
                    // Passing this as the back view model is what lets the Previous command on the
                    // next view return here.
                    NextViewModel.SetAssay(Assay, this);
                    SetCurrentView(NextViewModel, false);
                }
                catch (Exception e)
                {
                    ExceptionHelper.ShowException(e);
                }
            }


            /// <summary>
            /// Returns the opposite of the user's answer to the warning question: true when
            /// WarningQuestion returns false.
            /// </summary>
            protected bool CancelAssay()
            {
                return !DialogService.WarningQuestion(GetUIString("cancel_assay_title"), GetUIString("CancelAssayMessage"), GetUIString("ContinueLabel"), GetUIString("cancel_assay_title"));
            }

            public RelayCommand PreviousWindowCommand { get; private set; }

            public virtual bool CanPreviousWindow(object arg)
            {
                bool return_value = false;

                try
                {
                    // A view with no BackViewModel, such as the first one reached, can never go
                    // back.
                    if ((SecurityService != null) && (SecurityService.CanDo("PreviousWindow")) && ((BackViewModel != null)) && (IsReady))
                    {
                        return_value = true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return return_value;
            }

            public virtual void ExecutePreviousWindow(object arg)
            {
                try
                {
                    // The earlier view is also marked not ready before it is shown again, just as
                    // on forward navigation.
                    BackViewModel.IsReady = false;
                    SetCurrentView(BackViewModel, true);
                }
                catch (Exception e)
                {
                    ExceptionHelper.ShowException(e);
                }
            }

            public RelayCommand ShowHelpCommand { get; private set; }

            public virtual bool CanShowHelp(object arg)
            {
                bool return_value = false;

                try
                {
                    // Needs only the ShowHelp permission, not IsReady or IsHelpVisible.
                    if ((SecurityService != null) && (SecurityService.CanDo("ShowHelp")))
                    {
                        return_value = true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return return_value;
            }

            public virtual void ExecuteShowHelp(object arg)
            {
                try
                {
                    // Using this view model as DataContext lets the help window choose its
                    // template by this view model's type; ShowDialog blocks until the window
                    // closes.
                    TalnoZa.Help.HelpWindow helpWindow = new TalnoZa.Help.HelpWindow
                    {
                        DataContext = this,
                        Owner = Application.Current.MainWindow,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    };
                    helpWindow.ShowDialog();
                    
                }
                catch (Exception e)
                {
                    ExceptionHelper.ShowException(e);
                }
            }

            public RelayCommand CloseHelpCommand { get; private set; }

            public virtual bool CanCloseHelp(object arg)
            {
                bool return_value = false;

                try
                {
                    if ((SecurityService != null) && (SecurityService.CanDo("CloseHelp")))
                    {
                        return_value = true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return return_value;
            }

            public virtual void ExecuteCloseHelp(object arg)
            {
                try
                {
                    // Closes the help dialog through the dialog service by its IHelpWindow type,
                    // with a null window argument.
                    DialogService.CloseDialog<IHelpWindow>((Window)null);
                }
                catch (Exception e)
                {
                    ExceptionHelper.ShowException(e);
                }
            }

            public RelayCommand CloseCurrentWindowCommand { get; set; }

            protected virtual void ExecuteCloseCurrentWindow(object arg)
            {
                // At most one owned window is closed: the active one, or the only one when the
                // main window owns exactly one, even if it is not active; with no owned windows
                // nothing happens.
                foreach ( Window childWindow in Application.Current.MainWindow.OwnedWindows)
                {
                    if (childWindow.IsActive 
                        || Application.Current.MainWindow.OwnedWindows.Count == 1)
                    {
                        childWindow.Close();
                        return;
                    }
                }

            }


            protected virtual bool CanExecuteCloseCurrentWindow(object arg)
            {
                return true;
            }



            public RelayCommand CancelCommand
            {
                get;
                private set;
            }

            public virtual bool CanCancel(object arg)
            {
                bool flag = false;
                try
                {
                    // IsCancelAvailable defaults to false, so Cancel stays disabled until a
                    // derived view model turns it on.
                    if ((SecurityService != null) && (SecurityService.CanDo("Cancel")) && (IsCancelAvailable))
                    {
                        flag = true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return flag;
            }
            /// <summary>
            /// Does nothing here; derived view models give Cancel its behavior.
            /// </summary>
            public virtual void ExecuteCancel(object arg)
            {
            }

            //Closing Apps commands

            public RelayCommand QuitCommand { get; private set; }

            public virtual bool CanQuit(object arg)
            {
                bool return_value = false;

                try
                {
                    if ((SecurityService != null) && (SecurityService.CanDo("Quit")))
                    {
                        return_value = true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return return_value;
            }

            public virtual void ExecuteQuit(object arg)
            {
                try
                {
                    // Ends the WPF application directly, without asking the user to confirm.
                    Application.Current.Shutdown();
                }
                catch (Exception e)
                {
                    ExceptionHelper.ShowException(e);
                }
            }


            public RelayCommand ShutdownCommand { get; private set; }

            public virtual bool CanShutdown(object arg)
            {
                try
                {
                    // The permission checked is "ShutdownSystem", not the command's own name.
                    if ((SecurityService != null) && (SecurityService.CanDo("ShutdownSystem")))
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                }
                return false;
                
            }

            public virtual void ExecuteShutdown(object arg)
            {
                // Nothing happens if the dialog service is missing or the user does not confirm.
                if (DialogService != null && DialogService.WarningQuestion(GetUIString("ShutdownCaption"), GetUIString("ShutdownCommandMessage"), GetUIString("Yes_Label"), GetUIString("no")))
                {
                    // In simulation mode only the application closes; otherwise the call goes to
                    // XfeHelper.Shutdown with 0.
                    if (XfeSettings.IsSimulationMode)
                    {
                        Application.Current.Shutdown();
                    }
                    else
                    {
                        XfeHelper.Shutdown(0);
                    }
                }
            }

            private bool _showNavigator;

            public bool ShowNavigator
            {
                get { return _showNavigator; }
                set
                {
                    // As with CanNavigate, an equal value returns early and raises no
                    // notification.
                    if (_showNavigator == value)
                    {
                        return;
                    }

                    _showNavigator = value;
                    RaisePropertyChanged(() => ShowNavigator);
                }
            }

        }
    }
