/*
 * Help-section part, exported through MEF, for the Support entry. It has a fixed header and icon
 * key, an empty second header, is never hidden and is always enabled, and has no commands or event
 * subscriptions. Because it is NonShared, each import gets its own instance with its own Selected
 * flag. Its ExportOrderMap value is "1", against "2" on the software version part.
 */
namespace TalnoZa.Help.HelpParts.ViewModel
{
    using System.ComponentModel.Composition;
    using Events;
    using Interfaces;
    using Microsoft.Practices.Prism.Events;
    using TalnoZa.ViewModel;
    using XFE.Infrastructure.Helpers;
    using XFE.Infrastructure.Commands;
    using XFE.Infrastructure.Events;
    using System.Runtime.CompilerServices;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [ExportOrderMap("1")]
    [Export(typeof(IXFpHelpPart))]
    public class SupportHelpPartViewModel : TalnoZaViewModelBase, IXFpHelpPart
    {
        /// <summary>
        /// A plain field: setting Selected raises no PropertyChanged.
        /// </summary>
        private bool _selected = false;

        public bool IsHidden
        {
            get
            {
                return false;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return true;
            }
        }

        public string Header
        {
            get
            {
                return "Support";
            }
        }
        public string Header2
        {
            get
            {
                return "";
            }
        }
        public string Icon
        {
            get
            {
                return "Support_Icon";
            }
        }

        /// <summary>
        /// Null: this part has no following view model.
        /// </summary>
        protected override TalnoZa.ViewModel.TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

    }
}
