/*
 * Edits the list of e-mail recipients for an assay. The list is loaded from the assay's
 * semicolon-separated notification list and grows through an add command fed by the on-screen
 * keyboard. When the user goes back, the list is written as one semicolon-joined string to both
 * the configuration and the assay.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.ViewModel.Runtime;

namespace TalnoZa.ViewModel
{
	[Export(typeof (EditEmailViewModel))]
	public class EditEmailViewModel : TalnoZaViewModelBase
	{
		/// <summary>
		/// Exposed read-only so bindings keep the same collection instance; it is cleared and
		/// refilled rather than replaced.
		/// </summary>
		private readonly ObservableCollection<string> _recipients = new ObservableCollection<string>();
		private string _emailAddressToAdd = string.Empty;
		public EditEmailViewModel()
		{
			IsNextButtonVisible = false;
			AddRecipientCommand = new RelayCommand(ExecuteAddRecipient, CanAddRecipient);
		}

		protected override TalnoZaViewModelBase NextViewModel
		{
			get { return null; }
		}

		public ObservableCollection<string> Recipients
		{
			get { return _recipients; }
		}

		/// <summary>
		/// Email address entered in the keyboard.
		/// </summary>
		public string EmailAddressToAdd
		{
			get { return _emailAddressToAdd; }
			set
			{
				if (value == _emailAddressToAdd) return;                                   
				_emailAddressToAdd = value;
				RaisePropertyChanged(() => EmailAddressToAdd);
				// The add command's availability depends on this text, so it is re-queried on
				// every change.
				AddRecipientCommand.OnCanExecuteChanged();
			}
		}


		/// <summary>
		/// Command for adding a recipient
		/// </summary>
		public RelayCommand AddRecipientCommand { get; private set; }

		public bool CanAddRecipient(object arg)
		{
			// Whitespace-only input such as "  " keeps the command disabled.
			return !string.IsNullOrWhiteSpace(EmailAddressToAdd.ToLower());
		}

		public void ExecuteAddRecipient(object arg)
		{
			string recipient = EmailAddressToAdd.ToLower();
			if (!string.IsNullOrEmpty(recipient) && !Recipients.Contains(recipient))
			{
				Recipients.Add(recipient);
				UpdateCommands();
			}
		}

		public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
		{
			base.SetAssay(assay, backViewModel);
			KeyboardHelper.ShowKeyboard();
			ReadNotificationListFromAssay(assay);
		}

		private void ReadNotificationListFromAssay(IXfeAssay assay)
		{
			EmailAddressToAdd = string.Empty;
			Recipients.Clear();
			// Clearing happens before this early return, so a null assay or an empty list leaves
			// an empty recipient list.
			if (assay == null || string.IsNullOrWhiteSpace(assay.NotificationList)) return;
			try
			{

				var emails = assay.NotificationList;
				if (emails.Length > 0)
				{
					emails.Split(';').ToList().ForEach(Recipients.Add);
				}
			}
			catch (System.Exception)
			{

			}
		}

		public override void ExecutePreviousWindow(object arg)
		{
			string emails = string.Empty;
			foreach (var s in Recipients)
			{
				emails = emails + s + ";";
			}
			// Recipients "a" and "b" first give "a;b;", and the trim removes the trailing
			// separator to give "a;b". An empty list gives an empty string.
			emails = emails.TrimEnd(' ', ';');
			ConfigurationService.Set(ConfigurationSetting.TESTEMAIL_RECIPIENTS, emails, string.Empty);
			Assay.NotificationList = emails;
			KeyboardHelper.HideKeyboard();
			base.ExecutePreviousWindow(arg);
		}

		[Import]
		private SummaryViewModel SummaryViewModel { get; set; }

		public override void UpdateCommands()
		{
			base.UpdateCommands();

			AddRecipientCommand.OnCanExecuteChanged();

		}
	}
}
