/*
 * Polls on a System.Timers.Timer and hands each tick to a subclass. The constructor creates the
 * timer and wires its Elapsed handler, and a subclass sets the interval. Start and Stop switch
 * polling on and off, and Terminate unhooks and disposes the timer, so a later Start builds a new
 * one. Errors raised while handling a tick are logged rather than rethrown, so polling continues.
 */
using System;
using System.Timers;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Services.PlateReader.Gen5
{
    public abstract class BaseStatusMonitor : IMonitorStatus
    {
        private IEventAggregator _eventAggregator;

        #region Properties

        protected IEventAggregator EventAggregator
        {
            // Resolved from the service locator on first read unless a value was assigned first.
            get { return _eventAggregator ?? (_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>()); }
            set { _eventAggregator = value; }
        }

        protected Timer StatusChecker { get; set; }

        public bool Enabled
        {
            get { return StatusChecker.Enabled; }
        }

        protected object StatusObject { get; set; }

		#endregion

		#region Constructor

		protected BaseStatusMonitor(object statusObject = null )
        {
            if (statusObject != null)
            {
                StatusObject = statusObject;
            }
            // This runs before any derived constructor body, so a subclass can set
            // StatusChecker.Interval in its own constructor; until then the timer keeps its
            // default of 100 ms.
            CreateTimer();
        }

        #endregion

        #region Methods

        public void CreateTimer()
        { 
            StatusChecker = new Timer();
            StatusChecker.Elapsed += StatusCheckerOnElapsed;
        }

        public virtual void Start()
        {
            if (StatusChecker == null)
            {
                CreateTimer();
            }
            StatusChecker.Start();

            TraceHelper.WriteInfo(GetType().Name + " Started");
        }

        public virtual void Stop()
        {
            StatusChecker.Stop();
            TraceHelper.WriteInfo(GetType().Name + " Stopped");
        }

        public virtual void Terminate()
        {
            try
            {
                Stop();
                StatusChecker.Elapsed -= StatusCheckerOnElapsed;
                StatusChecker.Dispose();
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
            // Cleared even when disposal fails, which is what makes the next Start create a fresh
            // timer.
            StatusChecker = null;
            TraceHelper.WriteInfo(GetType().Name + " Terminated.");
        }

        internal abstract void HandleStatusCheckerEvent(object sender, ElapsedEventArgs elapsedEventArgs);

        public virtual void StatusCheckerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Elapsed can still fire on a pool thread just after Stop or Terminate, so a tick that
            // arrives while the timer is off or gone is dropped.
            if (StatusChecker == null || !StatusChecker.Enabled)
            {
                return;
            }
            try
            {
                HandleStatusCheckerEvent(sender, elapsedEventArgs);
            }
            catch (Exception e)
            {
                TraceHelper.WriteError("Error in monitor " + GetType().Name + ": " + e.Message);
            }
        }

        #endregion
    }
}
