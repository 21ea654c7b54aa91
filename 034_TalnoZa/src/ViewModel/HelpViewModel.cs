/*
 * Builds the list of help topics from MEF-imported help parts, ordered by their metadata ID,
 * leaving out parts marked hidden.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using TalnoZa.Interfaces;

namespace TalnoZa.ViewModel
{
	/// <summary>
	/// View model listing the visible help topics
	/// </summary>
	[Export(typeof (HelpViewModel))]
	public class HelpViewModel : TalnoZaViewModelBase
	{
		private IEnumerable<Lazy<IXFpHelpPart, IExportOrderMap>> helpParts;
		private ObservableCollection<IXFpHelpPart> _helps = new ObservableCollection<IXFpHelpPart>();

		public HelpViewModel()
		{
			ViewTitle = GetUIString("home_help");
		}

		[ImportMany]
		public IEnumerable<Lazy<IXFpHelpPart, IExportOrderMap>> LazyOptionsParts
		{
			set
			{
				helpParts = value;
				// Sorting uses only the metadata. The loop then creates each part's Value,
				// including hidden parts, which are created and then skipped.
				var helps = helpParts.OrderBy(s => s.Metadata.ID);
				_helps.Clear();
				foreach (var helpPart in helps)
				{
					if (!helpPart.Value.IsHidden)
					{
						_helps.Add(helpPart.Value);
					}
				}
			}
		}

		public ObservableCollection<IXFpHelpPart> Helps
		{
			get { return _helps; }

			// Replacing the collection does not raise change notification.
			set { _helps = value; }
		}


		public override int CurrentStep
		{
			// This view always reports step 1.
			get { return 1; }
		}

		protected override TalnoZaViewModelBase NextViewModel
		{
			get { return null; }
		}

		public override void Initialize()
		{
			base.Initialize();
			// The handler is empty, so UpdateSaved events cause no action here.
			EventAggregator.GetEvent<UpdateSaved>().Subscribe(e => { });
		}
	}
}
