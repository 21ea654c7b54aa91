using System.Windows;
using System.Windows.Media;

namespace XFE.Infrastructure.Helpers
{
    public static class DependencyObjectExtensions
    {
        /// <summary>The nearest ancestor of type T in the visual (else logical) tree; null when there is none.</summary>
        public static T FindAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = Parent(element);
            while (parent != null && !(parent is T))
                parent = Parent(parent);
            return parent as T;
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            return element is Visual ? VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
    }
}
