using System;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Marks a kiosk lockdown task, specified as KioskServiceTask(), and specifies the order in which
    /// tasks are executed.  If two tasks specify the same number, order may not be deterministic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class KioskServiceTaskAttribute : Attribute
    {
        private readonly int _order;
        private bool _instrument;

        /// <summary>
        /// The order comes only from this constructor argument. The service sorts tasks by it,
        /// running them ascending on lock and in reverse on unlock.
        /// </summary>
        public KioskServiceTaskAttribute(int order)
        {
            _order = order;
        }

        public int Order { get { return _order; } }
        /// <summary>
        /// When true, the service still loads the task but logs it as disabled and never calls Lock
        /// or Unlock.
        /// </summary>
        public bool Disable { get; set; }
        public bool Instrument { get { return _instrument; } set { _instrument = value; } }
    }
}
