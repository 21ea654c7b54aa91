using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>
    /// A parameter of a test that the user may edit: its value and default, and either a range (Minimum..Maximum)
    /// or a list of allowed values. A locked parameter is not editable.
    /// </summary>
    public class TestParameter
    {
        public TestParameter(string name, object current, object defaultValue, object min, object max, string unit = "", bool locked = false)
        {
            Name = name;
            Value = current;
            Default = defaultValue;
            Minimum = min;
            Maximum = max;
            Unit = unit;
            Editable = !locked;
        }

        public TestParameter(string name, object current, object defaultValue, List<object> list, bool locked = false)
        {
            Name = name;
            Value = current;
            Default = defaultValue;
            SelectionList = list;
            Editable = !locked;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
        public object Default { get; private set; }
        public object Minimum { get; private set; }
        public object Maximum { get; private set; }
        public string Unit { get; private set; }
        public bool Editable { get; private set; }
        public List<object> SelectionList { get; private set; }

        /// <summary>
        /// Sets a new value when the parameter is editable and the value lies in the range or the list; otherwise
        /// returns false and keeps the value. The value is converted to the type of the current value.
        /// </summary>
        public bool Modify(object newValue)
        {
            if (!Editable || newValue == null)
                return false;
            if (SelectionList != null)
            {
                if (!SelectionList.Contains(newValue))
                    return false;
                Value = newValue;
                return true;
            }
            object value = Value == null ? newValue : Convert.ChangeType(newValue, Value.GetType());
            if (Minimum != null && ((IComparable)value).CompareTo(Convert.ChangeType(Minimum, value.GetType())) < 0)
                return false;
            if (Maximum != null && ((IComparable)value).CompareTo(Convert.ChangeType(Maximum, value.GetType())) > 0)
                return false;
            Value = value;
            return true;
        }
    }
}
