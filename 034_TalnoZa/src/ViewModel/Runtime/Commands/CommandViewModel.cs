/*
 * Abstract base that keeps the wrapped instrument command; every other property is a plain
 * auto-property that raises no change notification, so bound views do not see later assignments.
 */
using System;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Assay;

namespace TalnoZa.ViewModel.Runtime.Commands
{
    public abstract class CommandViewModel : ICommandViewModelBase, IDisposable
    {
        protected CommandViewModel(InstrumentCommandBase cmd)
        {
            Command = cmd;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {

        }

        #endregion

        public bool CanSelect { get; private set; }

        public bool IsSelected { get; private set; }

        public bool HasOccured { get; set; }

        public bool IsActive { get; set; }

        public TimeSpan Duration { get; set; }

        public string Description { get; private set; }

        public int IndexPosition { get; set; }

        public double ColumnPosition { get; set; }

        /// <summary>
        /// Typed as the interface although the constructor takes the concrete
        /// InstrumentCommandBase; only the constructor sets it.
        /// </summary>
        public IInstrumentCommandBase Command { get; private set; }
    }
}
