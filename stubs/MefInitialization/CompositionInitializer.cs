// Stand-in for MEF's initialization extension (System.ComponentModel.Composition.Initialization): one application-wide
// container, set by CompositionHost.Initialize, against which CompositionInitializer.SatisfyImports composes an object
// that MEF did not create. Both classes sit in the Hosting namespace, the one that every caller imports.
using System.Reflection;

namespace System.ComponentModel.Composition.Hosting
{
    public static class CompositionHost
    {
        private static readonly object sync = new object();
        private static CompositionContainer container;

        /// <summary>Makes the container the application's; it can be set once only.</summary>
        public static void Initialize(CompositionContainer container)
        {
            if (container == null) throw new ArgumentNullException(nameof(container));
            lock (sync)
            {
                if (CompositionHost.container != null)
                    throw new InvalidOperationException("The composition host has already been initialized.");
                CompositionHost.container = container;
            }
        }

        /// <summary>The application's container; without Initialize, one over the entry assembly (else the given one).</summary>
        internal static CompositionContainer InitializeOrGetContainer(Assembly fallback)
        {
            lock (sync)
            {
                if (container == null)
                    container = new CompositionContainer(new AssemblyCatalog(Assembly.GetEntryAssembly() ?? fallback));
                return container;
            }
        }
    }

    public static class CompositionInitializer
    {
        /// <summary>Fills the imports of an object that the container did not create.</summary>
        public static void SatisfyImports(object attributedPart)
        {
            if (attributedPart == null) throw new ArgumentNullException(nameof(attributedPart));
            CompositionHost.InitializeOrGetContainer(attributedPart.GetType().Assembly).SatisfyImportsOnce(attributedPart);
        }
    }
}
