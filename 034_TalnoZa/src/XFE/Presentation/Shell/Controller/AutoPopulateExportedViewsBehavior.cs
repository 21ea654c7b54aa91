/*
 * Prism region behavior that fills a region with every MEF-exported view whose registration
 * metadata names that region. It runs when the region attaches and again whenever MEF recomposes
 * RegisteredViews. The Contains check keeps a view from being added twice when both paths run.
 * Non-shared creation gives each region its own behavior instance.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;
using XFE.Presentation.Abstraction.Controller;

namespace XFE.Presentation.Shell.Controller
{
    [Export(typeof(AutoPopulateExportedViewsBehavior))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AutoPopulateExportedViewsBehavior : RegionBehavior, IPartImportsSatisfiedNotification
    {
        [ImportMany(AllowRecomposition = true)]
        public Lazy<object, IViewRegionRegistration>[] RegisteredViews { get; set; }


        public void OnImportsSatisfied()
        {
            AddRegisteredViews();
        }

        protected override void OnAttach()
        {
            AddRegisteredViews();
        }

        private void AddRegisteredViews()
        {
            // Region is null until Prism attaches the behavior, so an import notification arriving
            // earlier does nothing and OnAttach fills the region later.
            if (Region != null)
            {
                foreach (Lazy<object, IViewRegionRegistration> viewRegistration in RegisteredViews)
                {
                    if (viewRegistration.Metadata.RegionName == Region.Name)
                    {
                        // Reading Value creates the view, so only views registered for this region
                        // are ever instantiated.
                        object view = viewRegistration.Value;
                        if (!Region.Views.Contains(view))
                            Region.Add(view);
                    }
                }
            }
        }
    }
}
