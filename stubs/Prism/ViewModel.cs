// Stand-in for Prism 4's view-model support (Microsoft.Practices.Prism.ViewModel) and commands
// (Microsoft.Practices.Prism.Commands).
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.ViewModel
{
    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null) throw new ArgumentNullException(nameof(propertyExpression));
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null) throw new ArgumentException("The expression is not a member access expression.", nameof(propertyExpression));
            var property = memberExpression.Member as PropertyInfo;
            // Prism's helper also throws when the property's getter is static, but this stub
            // accepts a static property and returns its name.
            if (property == null) throw new ArgumentException("The member access expression does not access a property.", nameof(propertyExpression));
            return memberExpression.Member.Name;
        }
    }

    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // A null array throws NullReferenceException in this foreach, where Prism's
            // NotificationObject checks first and throws ArgumentNullException.
            foreach (var name in propertyNames)
                RaisePropertyChanged(name);
        }

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(PropertySupport.ExtractPropertyName(propertyExpression));
        }
    }
}

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null) { }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Handlers are held strongly here, where Prism's command keeps weak references to them so
        /// that the command does not keep a subscriber alive.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter) => canExecuteMethod == null || canExecuteMethod(parameter);

        public void Execute(T parameter) => executeMethod(parameter);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter == null ? default(T) : (T)parameter);

        void ICommand.Execute(object parameter) => Execute(parameter == null ? default(T) : (T)parameter);
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod) : this(executeMethod, null) { }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : o => canExecuteMethod())
        {
            if (executeMethod == null) throw new ArgumentNullException(nameof(executeMethod));
        }

        public bool CanExecute() => CanExecute(null);

        public void Execute() => Execute(null);
    }
}

namespace Microsoft.Practices.Prism
{
    /// <summary>Base of Prism's application bootstrappers; the WPF hosts derive their MEF bootstrapper from it.</summary>
    public abstract class Bootstrapper
    {
        public abstract void Run(bool runWithDefaultConfiguration);

        public void Run() => Run(true);
    }
}
