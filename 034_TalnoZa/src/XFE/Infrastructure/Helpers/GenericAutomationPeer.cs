/*
 * Gives UI automation the peers of an element's visual descendants. GetChildrenCore walks the
 * visual tree from the owner. Each UIElement that has a peer is added, and its subtree is left to
 * that peer. Elements without a peer, and non-UIElement visuals, are searched through, so peers
 * nested under them still appear.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>An automation peer that shows UI automation every visual child's peer, so templated content is reachable.</summary>
    public class GenericAutomationPeer : UIElementAutomationPeer
    {
        public GenericAutomationPeer(UIElement owner) : base(owner)
        {
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            AddChildren(Owner, children);
            return children;
        }

        private static void AddChildren(DependencyObject parent, List<AutomationPeer> children)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                var element = child as UIElement;
                AutomationPeer peer = element == null ? null : UIElementAutomationPeer.CreatePeerForElement(element);
                if (peer != null)
                    children.Add(peer);
                else
                    AddChildren(child, children);
            }
        }
    }
}
