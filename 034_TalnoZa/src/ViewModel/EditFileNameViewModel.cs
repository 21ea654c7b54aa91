/*
 * Lets the user edit an assay's file name without its extension, using a dirty flag to enable the
 * save and cancel commands. Activate loads the name from the assay, and saving appends the
 * extension and then navigates back. Going back with pending edits asks whether to apply them,
 * discard them or stay on the view.
 */
using System.ComponentModel.Composition;
using System.IO;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel
{
	[Export(typeof (EditFileNameViewModel))]
	public class EditFileNameViewModel : TalnoZaViewModelBase
	{
		private bool _isDirty;
		private string _fileName;

		public EditFileNameViewModel()
		{
			IsNextButtonVisible = false;
			SaveCommand = new RelayCommand(ExecuteSave, CanExecuteSave);
		}

		protected override TalnoZaViewModelBase NextViewModel
		{
			get { return null; }
		}


		/// <summary>
		/// Command for saving the file name
		/// </summary>
		public RelayCommand SaveCommand { get; private set; }

		private void ExecuteSave(object args)
		{
			// A name of "Run1" makes the assay file name "Run1.asyd".
			Assay.FileName = FileName + ".asyd";
			_isDirty = false;
			UpdateCommands();
			// After saving, the view navigates back through the previous-window command.
			PreviousWindowCommand.Execute(null);
		}


		private bool CanExecuteSave(object args)
		{
			return _isDirty;
		}

		public override void ExecuteCancel(object args)
		{
			if (DialogService.Question(GetUIString("CancelChangesTitle"), GetUIString("CancelChangesMessage"),
				GetUIString("Yes_Label"), GetUIString("no")))
			{
				// Restoring the name through the FileName setter sets the dirty flag, so the flag
				// is cleared right after.
				FileName = Path.GetFileNameWithoutExtension(Assay.FileName);
				_isDirty = false;
				UpdateCommands();
			}
		}

		public override bool CanCancel(object args)
		{
			return _isDirty;
		}

		public string FileExtension
		{
			get { return ".asyr"; }
		}

		public string FileName
		{
			get { return _fileName; }
			set
			{
				if (_fileName == value)
					return;
				_fileName = value;
				RaisePropertyChanged(() => FileName);
				// Any real change marks the view dirty, which enables save and cancel.
				_isDirty = true;
				UpdateCommands();
			}
		}

		public override void UpdateCommands()
		{
			base.UpdateCommands();
			SaveCommand.OnCanExecuteChanged();
			CancelCommand.OnCanExecuteChanged();
		}

		// Called when the view is ready to be displayed
		public override void Activate()
		{
			// The backing field is set directly so that loading the name neither raises change
			// notification nor marks the view dirty.
			_fileName = Path.GetFileNameWithoutExtension(Assay.FileName);
			_isDirty = false;
			base.Activate();
		}

		public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
		{
			base.SetAssay(assay, backViewModel);
			KeyboardHelper.ShowKeyboard();
		}

		public override void ExecutePreviousWindow(object arg)
		{
			if (_isDirty)
			{
				var result = DialogService.Question(GetUIString("PendingChanges"), GetUIString("PendingChangesMessage"),
					GetUIString("apply_button_label"), GetUIString("no"),
					GetUIString("Cancel"));
				// A null answer means the third button, Cancel, was chosen, so the user stays on
				// this view.
				if (!result.HasValue)
					return;
				if (result.Value)
				{
					// Saving ends by running the previous-window command, so this returns here
					// instead of navigating again.
					ExecuteSave(null);
					return;
				}
				else
				{
					ExecuteCancel(null);
				}
			}

			KeyboardHelper.HideKeyboard();
			base.ExecutePreviousWindow(arg);
		}
	}
}
