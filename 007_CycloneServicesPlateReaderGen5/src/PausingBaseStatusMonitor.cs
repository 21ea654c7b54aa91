/*
 * Base for monitors that stop polling while the protocol runner is pausing and start again on
 * later runner states. Subscription happens in the constructor, so every derived monitor reacts
 * from the moment it is built.
 */
using XFE.Infrastructure.Diagnostics;

namespace Cyclone.Services.PlateReader.Gen5
{
    using XFE.Infrastructure.Events.Cyclone;

    public abstract class PausingBaseStatusMonitor : BaseStatusMonitor
    {
        protected PausingBaseStatusMonitor(object arg)
            : base(arg)
        {
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            EventAggregator.GetEvent<ProtocolRunnerEvent>().Subscribe(Action);
        }

        private void Action(ProtocolRunnerEventArgs protocolRunnerEventArgs)
        {
            // Pausing stops the timer, while Paused, Running and Resuming restart it, so polling
            // halts only during the Pausing transition. Other event types are ignored, and the
            // Enabled checks skip redundant Start or Stop calls.
            if (protocolRunnerEventArgs.EventType == ProtocolRunnerStatusType.Pausing)     
            {
                if (Enabled)
                {
                    Stop();
                }
            }
            else if (protocolRunnerEventArgs.EventType == ProtocolRunnerStatusType.Paused
                || protocolRunnerEventArgs.EventType == ProtocolRunnerStatusType.Running
                || protocolRunnerEventArgs.EventType == ProtocolRunnerStatusType.Resuming)
            {
                if (!Enabled)
                {
                    Start();
                }
            }
        }
    }
}
