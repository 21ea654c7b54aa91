using System.Threading;

namespace ControllerBase
{
    /// <summary>
    /// singleton to control access to instruemnt comms
    /// These routines don't really understand the argument of the events, so they just set them all back
    /// to geton.  This is OK as long as we don't run in parallel.  If we need to, then they will all have
    /// to be made retrievable
    /// </summary>
    public sealed class CommunicationsMutex
    {
        #region Private Fields

        /// <summary>
        /// The volatile field lets the double-checked creation in Instance publish a fully built
        /// object.
        /// </summary>
        private static volatile CommunicationsMutex instance;
        private int lockCount;
        private int lockingThreadID;
        private EventWaitHandle communicationsMutexHandle;
        private static object syncRoot = new object();

        #endregion Private Fields

        #region Private Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationsMutex"/> class.
        /// </summary>
        private CommunicationsMutex()
        {
            // The handle starts signalled (free) and is reset manually, so one Set releases every
            // waiting thread, and each of them retries under syncRoot.
            communicationsMutexHandle = new EventWaitHandle(true, EventResetMode.ManualReset);
        }

        #endregion Private Constructors

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocked
        {
            get { return lockCount != 0; }
        }

        /// <summary>
        /// Gets the locking thread.
        /// </summary>
        /// <value>
        /// The locking thread.
        /// </value>
        public int LockingThread
        {
            get { return lockingThreadID; }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static CommunicationsMutex Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new CommunicationsMutex();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Locks the specified wait if busy.
        /// </summary>
        /// <param name="WaitIfBusy">if set to <c>true</c> [wait if busy].</param>
        /// <returns></returns>
        public bool Lock(bool WaitIfBusy = true)
        {
            bool result = false;
            bool stop = false;
            bool requestLock = false;
            while (!stop)
            {
                lock (syncRoot)
                {
                    // This doesn't protect me from myself
                    if (lockCount == 0)
                    {
                        // nobody has it...
                        requestLock = true;
                        // Owner and count are claimed inside syncRoot, so only one thread can move
                        // the count from zero.
                        lockingThreadID = Thread.CurrentThread.ManagedThreadId;
                        ++lockCount;
                    }
                    else if (lockingThreadID == Thread.CurrentThread.ManagedThreadId)
                    {
                        // The lock is reentrant: the owning thread just counts up and must call
                        // Unlock once for each Lock.
                        ++lockCount;
                        result = true;
                        stop = true;
                    }
                }

                if (requestLock)
                {
                    // nobody has it...
                    communicationsMutexHandle.Reset();
                    result = true;
                    stop = true;
                }

                if (stop) continue;
                if (WaitIfBusy)
                {
                    // WaitOne has no timeout, so a thread that never unlocks blocks every waiting
                    // caller for good.
                    communicationsMutexHandle.WaitOne();
                }
                else
                {
                    stop = true;
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlocks this instance.
        /// </summary>
        /// <returns></returns>
        public bool Unlock()
        {
            bool result = false;

            lock (syncRoot)
            {
                // A thread that does not own the lock cannot unlock it, and in that case false is
                // returned.
                if (lockingThreadID == Thread.CurrentThread.ManagedThreadId)
                {
                    --lockCount;
                    if (lockCount == 0)
                    {
                        // True is returned only when the outermost Unlock releases the lock.
                        result = true;
                    }
                }
            }

            if (result)
            {
                // Set runs after syncRoot is released and wakes all waiters, which then race for
                // the lock again in Lock.
                communicationsMutexHandle.Set();
            }

            return result;
        }

        #endregion Public Methods
    }
}
