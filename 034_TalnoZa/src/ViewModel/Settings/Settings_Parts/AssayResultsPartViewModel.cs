using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Helpers;
using TalnoZa.Interfaces;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Settings page of the assay results: the result files chosen in it and the result shown in its quick view.
    /// Opening a result shows it in the post-run screen; coming back restores the choice.
    /// </summary>
    [Export(typeof(IXFpSettingsPart))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [ExportOrderMap("4")]
    public class AssayResultsPartViewModel : TalnoZaViewModelBase, IXFpSettingsPart
    {
        private ObservableCollection<string> _selectedFiles = new ObservableCollection<string>();
        private XfeAssay _quickViewAssay;

        public bool IsHidden
        {
            get { return false; }
        }

        public string Header
        {
            get { return "Assay"; }
        }

        public string Header2
        {
            get { return "Results"; }
        }

        public ObservableCollection<string> SelectedFiles
        {
            get { return _selectedFiles; }
        }

        /// <summary>The result shown in the quick view; null when none is.</summary>
        public XfeAssay QuickViewAssay
        {
            get { return _quickViewAssay; }
            set
            {
                _quickViewAssay = value;
                RaisePropertyChanged(() => QuickViewAssay);
            }
        }

        /// <summary>Shows the files chosen before a result was opened again.</summary>
        public void RestoreSelectedFilesAfterDisplay()
        {
            RaisePropertyChanged(() => SelectedFiles);
        }

        public void ClearQuickView()
        {
            QuickViewAssay = null;
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
    }
}
