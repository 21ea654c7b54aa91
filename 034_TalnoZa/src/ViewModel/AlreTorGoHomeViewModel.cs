/*
 * Navigation view model that moves the user from this page to the home, template or help page.
 * Each move has a command that is available only when a security service is present, grants the
 * matching permission, and the service proxy reports valid firmware. Executing a command hands the
 * current assay and this view model, as the page to return to, to the destination view model and
 * makes that view model the current view. It then publishes events that hide the template-edit
 * navigation and, for the template and help pages, update the home navigation. The class is a
 * shared MEF export, so one instance serves every importer.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Events;
using Microsoft.Practices.ServiceLocation;

namespace TalnoZa.ViewModel
{
    /// <summary>
    /// View model for the start page for the AlreTor application.
    /// </summary>
    [Export(typeof(AlreTorGoHomeViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AlreTorGoHomeViewModel : TalnoZaViewModelBase
    {
        /// <summary>
        /// Backing field for ServiceProxy. The command methods below read this field directly
        /// rather than through the property, so they use whatever value was imported or already
        /// fetched and do not trigger the lazy lookup.
        /// </summary>
        private IXFEServiceProxy _serviceProxy;

        #region Constructors and Initialization

        /// <summary>
        /// Each execute method is paired here with its can-execute check.
        /// </summary>
        public AlreTorGoHomeViewModel()
        {
            ReturnHomeCommand = new RelayCommand(ExecuteReturnHome, CanReturnHome);
            ReturnToTemplatesCommand = new RelayCommand(ExecuteReturnToTemplates, CanReturnToTemplates);
            ViewHelpCommand = new RelayCommand(ExecuteViewHelp, CanViewHelp);
        }

        [Import]
        protected IXFEServiceProxy ServiceProxy
        {
            get
            {
                if (_serviceProxy == null)
                {
                    // Falls back to the global service locator when no proxy has been supplied,
                    // and caches the result so later reads skip the lookup.
                    _serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>();
                }
                return _serviceProxy;
            }
            set { _serviceProxy = value; }
        }

        [Import]
        private TemplateViewModel TemplateViewModel { get; set; }
        [Import]
        private HomeViewModel HomeViewModel { get; set; }
        [Import]
        private HelpViewModel HelpViewModel { get; set; }

        #endregion
        #region Base Overrides

        /// <summary>
        /// The template page is treated as the next step in the navigation flow.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return TemplateViewModel; }
        }

        /// <summary>
        /// Adds nothing to the base behaviour and only forwards the call.
        /// </summary>
        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase viewModel)
        {
            base.SetAssay(assay, viewModel);
        }

        #endregion
        #region Command Implementations

        public RelayCommand ReturnHomeCommand { get; private set; }

        /// <summary>
        /// Returns true only when all three conditions hold. Any exception thrown while checking is
        /// handled and leaves the result false, so the command stays disabled instead of failing.
        /// </summary>
        public virtual bool CanReturnHome(object arg)
        {
            var returnHomeFlag = false;

            try
            {                                       
                if (SecurityService != null && SecurityService.CanDo("ReturnHome") && _serviceProxy.IsEOFirmwareValid)
                {
                    returnHomeFlag = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return returnHomeFlag;
        }

        public virtual void ExecuteReturnHome(object arg)
        {
            try
            {                
                // Firmware validity is checked again at execution time, so nothing happens if the
                // proxy reports invalid firmware at that moment.
                if (_serviceProxy.IsEOFirmwareValid)
                {
                    // The assay is handed over before the view switches, and this view model is
                    // passed as the page to return to.
                    HomeViewModel.SetAssay(Assay, this);
                    SetCurrentView(HomeViewModel, false);
                    HideNavButtons();
                }
            }
            catch (Exception ex)
            {
                // Unlike the can-execute checks, which only handle exceptions, failures here are
                // shown to the user.
                ExceptionHelper.ShowException(ex);
            }
        }

        public RelayCommand ReturnToTemplatesCommand { get; private set; }

        public virtual bool CanReturnToTemplates(object arg)
        {
            var returnTemplatesFlag = false;

            try
            {                
                if (SecurityService != null && SecurityService.CanDo("ReturnToTemplates") && _serviceProxy.IsEOFirmwareValid)
                {
                    returnTemplatesFlag = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return returnTemplatesFlag;
        }

        public virtual void ExecuteReturnToTemplates(object arg)
        {
            try
            {                
                if (_serviceProxy.IsEOFirmwareValid)
                {
                    // True tells subscribers of UpdateShowHomeNavigation that a template page is
                    // now being shown.
                    bool isTemplatePage = true;
                    TemplateViewModel.SetAssay(Assay, this);
                    SetCurrentView(TemplateViewModel, false);
                    HideNavButtons();
                    EventAggregator.GetEvent<UpdateShowHomeNavigation>().Publish(isTemplatePage);

                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }

        }

        public RelayCommand ViewHelpCommand { get; private set; }

        public virtual bool CanViewHelp(object arg)
        {
            var viewHelpFlag = false;

            try
            {                
                if (SecurityService != null && SecurityService.CanDo("ViewHelp") && _serviceProxy.IsEOFirmwareValid)
                {
                    viewHelpFlag = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return viewHelpFlag;
        }

        public virtual void ExecuteViewHelp(object arg)
        {

            try
            {                
                if (_serviceProxy.IsEOFirmwareValid)
                {
                    // The help page publishes the same true flag as the template page.
                    bool isTemplatePage = true;
                    HelpViewModel.SetAssay(Assay, this);
                    SetCurrentView(HelpViewModel, false);
                    HideNavButtons();
                    EventAggregator.GetEvent<UpdateShowHomeNavigation>().Publish(isTemplatePage);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }      

        /// <summary>
        /// Publishes false on UpdateTemplateEditNavigation so that subscribers hide the
        /// template-edit navigation buttons.
        /// </summary>
        private void HideNavButtons()
        {
            var isTemplateExcuted = false;
            EventAggregator.GetEvent<UpdateTemplateEditNavigation>().Publish(isTemplateExcuted);
        }

        #endregion      
    }
}
