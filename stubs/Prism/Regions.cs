// Stand-in for Prism 4's regions (Microsoft.Practices.Prism.Regions): the region behaviour base and the behaviour
// factory that the WPF bootstrapper configures. Plain: no region manager builds regions here.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>
    {
        bool Contains(object value);
    }

    public interface IRegion
    {
        string Name { get; }

        IViewsCollection Views { get; }

        void Add(object view);
    }

    public interface IRegionBehavior
    {
        IRegion Region { get; set; }

        void Attach();
    }

    public abstract class RegionBehavior : IRegionBehavior
    {
        private IRegion region;

        public IRegion Region
        {
            get { return region; }
            set
            {
                if (IsAttached) throw new InvalidOperationException("The region of an attached behavior cannot be changed.");
                region = value;
            }
        }

        public bool IsAttached { get; private set; }

        public void Attach()
        {
            if (region == null) throw new InvalidOperationException("The behavior needs a region before it is attached.");
            IsAttached = true;
            OnAttach();
        }

        protected abstract void OnAttach();
    }

    public interface IRegionBehaviorFactory
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);
    }

    /// <summary>Keeps the behaviour types by key; a key already registered keeps its first type.</summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly Dictionary<string, Type> registeredBehaviors = new Dictionary<string, Type>();

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (!typeof(IRegionBehavior).IsAssignableFrom(behaviorType))
                throw new ArgumentException(behaviorType + " is not a region behavior.", nameof(behaviorType));
            if (!registeredBehaviors.ContainsKey(behaviorKey))
                registeredBehaviors.Add(behaviorKey, behaviorType);
        }
    }
}
