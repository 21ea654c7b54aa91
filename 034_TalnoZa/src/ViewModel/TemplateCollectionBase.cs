using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Practices.Prism.ViewModel;

namespace TalnoZa.ViewModel
{
    /// <summary>A place templates are listed from (the local store, a USB drive, the network drive): one tab.</summary>
    public class TemplateCollectionBase : NotificationObject
    {
        private bool _isSelected;

        public TemplateCollectionBase(string title)
        {
            Title = title;
            AvailableTemplates = new ObservableCollection<TemplateItem>();
        }

        public string Title { get; private set; }

        public ObservableCollection<TemplateItem> AvailableTemplates { get; private set; }

        /// <summary>The drive ("E:") of a USB or network location; null for the local store (DriveType Unknown).</summary>
        public string DriveName { get; set; }

        public DriveType DriveType { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
