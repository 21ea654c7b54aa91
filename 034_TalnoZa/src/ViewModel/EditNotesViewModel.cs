/*
 * Edits the assay's notes in place, because the Notes property reads and writes the assay
 * directly. Any change enables the buttons, and going back with the buttons enabled prompts the
 * user to apply, discard or stay. Choosing to apply raises SaveOrCloseEvent with true so that
 * listeners can save.
 */
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Helpers;

namespace TalnoZa.ViewModel
{
	[Export(typeof (EditNotesViewModel))]
	public class EditNotesViewModel : TalnoZaViewModelBase
	{
		private bool _areButtonsEnabled;
		                  
		public EditNotesViewModel()
		{
			IsNextButtonVisible = false;
			ViewTitle = GetUIString("summary_view_title");
		}

		/// <summary>
		/// User-entered notes that appear in the file summary or on a results card
		/// </summary>
		public string Notes
		{
			// There is no local copy, so the assay must be set before bindings read this text.
			get { return Assay.Notes; }
			set
			{
				if (Assay.Notes == value)
					return;
				// Edits are written to the assay at once, so choosing "no" in the prompt does not
				// undo them.
				Assay.Notes = value;
				AreButtonsEnabled = true;
				RaisePropertyChanged(() => Notes);
			}
		}

		public bool AreButtonsEnabled
		{
			get { return _areButtonsEnabled; }
			set
			{
				if (_areButtonsEnabled == value)
					return;
				_areButtonsEnabled = value;
				RaisePropertyChanged(() => AreButtonsEnabled);                
				UpdateCommands();
			}
		}

		[Import]
		public IDialogService DialogService { get; set; }

		public override void Activate()
		{
			base.Activate();
			// This runs after the base activation, so a freshly shown view starts with nothing
			// pending.
			AreButtonsEnabled = false;
		}

		protected override TalnoZaViewModelBase NextViewModel
		{
			get { return null; }
		}

		public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
		{
			base.SetAssay(assay, backViewModel);
			KeyboardHelper.ShowKeyboard();
		}

		public override void ExecutePreviousWindow(object arg)
		{
			if (AreButtonsEnabled)
			{
				var result = DialogService.Question(GetUIString("PendingChanges"), GetUIString("PendingChangesMessage"),
					GetUIString("apply_button_label"), GetUIString("no"),
					GetUIString("Cancel"));
				// A null answer means Cancel was chosen, so the view stays open.
				if (!result.HasValue)
					return;
				if (result.Value)
				{
					// Execute save card.
					if (SaveOrCloseEvent != null)
						SaveOrCloseEvent(this, true);
				}
			}
			KeyboardHelper.HideKeyboard();
			base.ExecutePreviousWindow(arg);
		}

		/// <summary>
		/// The bool argument is true when the user chose to apply the pending changes.
		/// </summary>
		public delegate void SaveOrCloseEventType(object sender, bool e);

		public event SaveOrCloseEventType SaveOrCloseEvent;
	}
}
