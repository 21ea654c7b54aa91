using System;
using Microsoft.Practices.Prism.ViewModel;

namespace TalnoZa.ViewModel
{
    /// <summary>A template in a template list: what its file says, and whether it is checked in the list.</summary>
    public class TemplateItem : NotificationObject
    {
        private bool _isChecked;

        public string Name { get; set; }
        public string TemplateFile { get; set; }
        public Guid Kit { get; set; }
        public Guid Instrument { get; set; }
        public Guid TemplateId { get; set; }
        public string Author { get; set; }
        public DateTime Created { get; set; }
        public DateTime? LastUsed { get; set; }
        public string Description { get; set; }
        public bool IsSeahorseTemplate { get; set; }

        /// <summary>The first letter of the name, the list's index key.</summary>
        public string Key { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }
    }
}
