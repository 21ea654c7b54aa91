/*
 * Drives the final summary step (step 3) before an assay runs. SetAssay gathers per-well groups,
 * protocol items, the notification list, first warnings and a duration-limit error. Activate then
 * supplies a generated result file name when the assay has none. The start command's can-execute
 * check re-verifies the assay through AssayHelper, which refreshes Errors, Warnings and HasErrors,
 * and it is re-queried on every SystemStatusChangeEvent. Starting normalizes the notification
 * list, derives the assay's name and file paths from the result file name, saves the runtime file
 * and hands the assay to the run view. Notes, email and file-name editing pass the same assay to
 * their own imported view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Events;
using TalnoZa.ViewModel.Settings.Settings_Parts;

namespace TalnoZa.ViewModel.Runtime
{
    [Export(typeof(SummaryViewModel))]
    public class SummaryViewModel: TalnoZaViewModelBase
    {
        public SummaryViewModel()
        {
            // This is the last step; NextViewModel below returns null.
            IsNextButtonVisible = false;
            Warnings = new ObservableCollection<string>();
            Errors = new ObservableCollection<string>();
            // Commands
            StartAssayCommand = new RelayCommand(ExecuteStartAssay, CanStartAssay);
            EditNotesCommand = new RelayCommand(ExecuteEditNotes, CanEditNotes);
            // Collections
            Groups = new ObservableCollection<WellGroupViewModel>();
            ProtocolItems = new ObservableCollection<ProtocolViewItem>();

            EmailAddresses = new ObservableCollection<EmailAddress>();
            EditEmailCommand = new RelayCommand(ExecuteEditEmail, CanEditEmail);

            // Created without a can-execute predicate, so unlike notes and email, file-name
            // editing is not gated by the security service.
            EditFileNameCommand = new RelayCommand(ExecuteEditFileName);

            ViewTitle = GetUIString("summary_view_title");
        }

        /// <summary>
        /// Holds the display form of the notification list; its setter raises no change
        /// notification, so Activate raises it explicitly.
        /// </summary>
        private string _emailAddresses;
        public string EmailAddressesString
        {
            get { return _emailAddresses; }
            set
            {
                _emailAddresses = value;

            }
        }

        private string _assayResultFileName = string.Empty;
        public string AssayResultFileName
        {
            get { return _assayResultFileName; }
            set
            {
                _assayResultFileName = value;
                RaisePropertyChanged(() => AssayResultFileName);
            }
        }

        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase viewModel)
        {
            // Subscribes first so that status changes re-query StartAssayCommand; Dispose removes
            // the subscription.
            SubscribeToEvents();
            base.SetAssay(assay, viewModel);
            _assayInstrument = null;
            XfeAssay xfeAssay = assay as XfeAssay;

            AssayResultFileName = Assay.ResultFileName;
            // With no stored result name, falls back to the assay file's name without directory or
            // extension.
            if (string.IsNullOrEmpty(AssayResultFileName))
            {
                AssayResultFileName = Path.GetFileNameWithoutExtension(Assay.FileName);
            }
            
            Warnings.Clear();
            Errors.Clear();
            
            // Warnings and errors built here last only until CanStartAssay runs VerifyAssay, which
            // clears both lists and refills them.
            if (Assay.Plate.Wells.Count(w => w.ParentGroup != null && w.ParentGroup.IsBackground) <= 0)
            {
                Warnings.Add(GetUIString("summary_warning_no_background_wells"));
            }

            // Only the first instruction is inspected: a calibration there with
            // EqualibrateAfterCalibrate off adds a warning, and an empty protocol skips the check.
            if (Assay.Protocol.Instructions.Count > 0 && Assay.Protocol.Instructions.First() is CalibrationInstruction && !((CalibrationInstruction)Assay.Protocol.Instructions.First()).EqualibrateAfterCalibrate)
            {
                Warnings.Add(GetUIString("EquilibriateUnSelectWarning"));
            }

            Groups.Clear();
            
            foreach (Well well in xfeAssay.Plate.Wells)
            {
                // One entry per well, null for ungrouped wells, so Groups follows plate order and
                // can repeat a group; GroupHeader counts distinct keys instead.
                Groups.Add(well.ParentGroup != null ? new WellGroupViewModel(well.ParentGroup) : null);
            }

            // Warns when no well has a group, or when every assigned group is a background group.
            if (Groups.Count == 0 || !Groups.Any(i => i != null && !i.IsBackground))
            {
                Warnings.Add(GetUIString("NoGroupsWarning"));
            }

            TimeSpan totalTimeDuration = AssayHelper.GetAssayTotalTimeDuration(xfeAssay);

            // The cast assumes XfeConfigurationData; the limit is compared in hours, so a 30-hour
            // protocol against a limit of 24 adds an error built from two UI strings around the
            // limit value.
            int lim = (ConfigurationService.InstrumentConfigurationData as XfeConfigurationData).AssayDurationLimit;

            if (totalTimeDuration.TotalHours > lim)
            {
                string assayDurationError = string.Concat(GetUIString("24HoursLimitError"), lim, GetUIString("24HoursLimitErrorEnd"));
                Errors.Add(assayDurationError);
            }

            ProtocolItems.Clear();
            // Calibrations yield one item and skip the rest of the loop body. Measurement periods
            // yield one item and still go on to the custom check. Custom cycle instructions yield
            // one item per instrument command. Other instruction types add nothing.
            foreach (var instruction in Assay.Protocol.Instructions)
            {
                var calibrationInstruction = instruction as CalibrationInstruction;
                if (calibrationInstruction != null)
                {
                    var calibrationViewItem = new CalibrationViewItem(calibrationInstruction, Assay);
                    ProtocolItems.Add(calibrationViewItem);
                    continue;
                }

                var measurePeriodInstruction = instruction as MeasurementPeriod;
                if (measurePeriodInstruction != null)
                {
                    var measurementViewItem = new MeasurementViewItem(measurePeriodInstruction, Assay);
                    ProtocolItems.Add(measurementViewItem);
                }

                var customInstruction = instruction as CustomCycleInstruction;
                if (customInstruction != null)
                {
                    foreach (var command in customInstruction.InstrumentCommands)
                    {
                        var customViewItem = new CustomViewItem(customInstruction, command, Assay);
                        ProtocolItems.Add(customViewItem);
                    }
                }
            }

            // Refreshes EmailAddresses and EmailAddressesString from the assay's notification
            // list.
            ReadNotificationList();

            RaisePropertyChanged(() => AssayResultFileName);
            RaisePropertyChanged(() => AssayName);
        }

        /// <summary>
        /// Builds an automatic result file name from the configured auto-name fields. The setting
        /// is a ';'-separated list of 'field,order' integer pairs, and pairs are applied in
        /// ascending order value. Each field adds its text followed by '-'. A repeated field id
        /// makes Dictionary.Add throw, and a non-numeric part makes int.Parse throw.
        /// </summary>
        private string GetResultFileName()
        {
            string sFilenameOrder = "";
            string LS = ConfigurationService.Get<string>(ConfigurationSetting.SpsAutoNameFields.ToString());
            Dictionary<int, int> Fields = new Dictionary<int, int>();
            if (LS != null)
            {
                string[] Element = LS.Split(new char[] { ';' });

                foreach (string Item in Element)
                {
                    if (!string.IsNullOrWhiteSpace(Item))
                    {
                        string[] Parts = Item.Split(new char[] { ',' });
                        // An item without a comma fails on Parts[1].
                        Fields.Add(int.Parse(Parts[0]), int.Parse(Parts[1]));
                    }
                }
            }

            foreach (var fieldItem in Fields.OrderBy(i => i.Value))
            {
                switch ((AutoNameField)fieldItem.Key)
                {
                    case AutoNameField.TemplateName:
                        {
                            // Drops the last five characters of the template's file name, e.g.
                            // 'Run1.abcd' becomes 'Run1', then caps it at 110 characters; names of
                            // five characters or fewer add nothing.
                            string tmpFileNameOrder = System.IO.Path.GetFileName(Assay.AssayTemplate);
                            if (tmpFileNameOrder != null && tmpFileNameOrder.Length > 5)
                            {
                                tmpFileNameOrder = tmpFileNameOrder.Substring(0, tmpFileNameOrder.Length - 5);
                                if (tmpFileNameOrder.Length > 110)
                                    tmpFileNameOrder = tmpFileNameOrder.Substring(0, 110);
                                sFilenameOrder += string.Format("{0}-", tmpFileNameOrder);
                            }
                            break;
                        }
                    case AutoNameField.Custom:
                        string customName = ConfigurationService.Get<string>(ConfigurationSetting.SpsCustomName.ToString()); ;
                        if (!string.IsNullOrEmpty(customName))
                            sFilenameOrder += string.Format("{0}-", customName);
                        break;

                    case AutoNameField.Timestamp:
                        // hh formats the hour on a 12-hour clock with no AM/PM marker.
                        sFilenameOrder += string.Format("{0}-", DateTime.Now.ToString("yyyyMMdd_hhmmss"));
                        break;
                }
            }
            // When no field produced text, the assay name is returned unchanged. Otherwise the
            // trailing '-' is removed and the text goes through RegexHelper.GetSafeFileName.
            // Example: template 'Run1' then custom 'LabA' gives 'Run1-LabA'.
            if (string.IsNullOrEmpty(sFilenameOrder))
                return Assay.Name;
            else
            {
                if (sFilenameOrder.EndsWith("-"))
                    sFilenameOrder = sFilenameOrder.Substring(0, sFilenameOrder.Length - 1);
                return RegexHelper.GetSafeFileName(sFilenameOrder);
            }
        }

        private void SubscribeToEvents()
        {
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChangeEvent);
        }

        private void UnsubscribeToEvents()
        {
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Unsubscribe(OnSystemStatusChangeEvent);
        }

        /// <summary>
        /// A status change can alter connection or running state, so the start command's
        /// can-execute is re-queried.
        /// </summary>
        private void OnSystemStatusChangeEvent(SystemStatusChange obj)
        {
            UpdateCommands();
        }

        public override void UpdateCommands()
        {
            base.UpdateCommands();
            StartAssayCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Removes the status-change subscription; failures go to ExceptionHelper instead of
        /// propagating.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                UnsubscribeToEvents();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        #region Properties

        /// <summary>
        /// Parses the ';'-separated list, keeps only valid addresses, and joins them with "; " for
        /// display. If the list is blank, EmailAddressesString is set to empty text.
        /// </summary>
        private void ReadNotificationList()
        {
            // With no assay the method returns before clearing, so the previous list and string
            // stay.
            if (Assay == null)
                return;
            EmailAddresses.Clear();
            EmailAddressesString = "";
            if (!String.IsNullOrWhiteSpace(Assay.NotificationList))
            {
                foreach (var address in Assay.NotificationList.Split(';'))
                {
                    // Entries that fail validation are dropped without notice.
                    if (RegexHelper.IsValidEmailAddress(address))
                    {
                        EmailAddresses.Add(new EmailAddress { Address = address, IsEnabled = true });
                    }
                }

                if (EmailAddresses.Count > 0)
                {
                    int Cnt = EmailAddresses.Count;
                    StringBuilder SB = new StringBuilder();
                    for (int i = 0; i < Cnt - 1; i++)
                    {
                        SB.Append(EmailAddresses[i].Address);
                        SB.Append("; ");
                    }
                    SB.Append(EmailAddresses[Cnt - 1].Address);
                    EmailAddressesString = SB.ToString();
                }
                else
                    EmailAddressesString = "";
            }
        }

        public ObservableCollection<ProtocolViewItem> ProtocolItems { get; private set; }
        public ObservableCollection<WellGroupViewModel> Groups { get; private set; }
        public ObservableCollection<EmailAddress> EmailAddresses { get; private set; }

        public string GroupHeader
        {
            // Counts distinct group keys across wells and ignores ungrouped wells: wells with A,
            // A, B and none give 2.
            get { return string.Format(GetUIString("summary_group_header"), Groups.Where(g => g != null).Select(g => g.Key).Distinct().Count()); }
        }

        public string ProtocolHeader
        {
            get
            {
                // Injections count only when enabled. Measurements add LoopCount for each enabled
                // injection that measures after injecting and for each enabled measurement period;
                // calibrations are excluded. Example: an injection with LoopCount 3 that measures
                // afterwards, plus a period with LoopCount 5, gives 1 injection and 8
                // measurements.
                var injectCount = Assay.Protocol.Instructions.Count(i => ((i.IsEnabled) && (i is InjectionInstruction)));
                int measureCount = 0;
                // Update to also count total # of measures ([Number of measurements] * [# of Loop Count])
                foreach (var i in Assay.Protocol.Instructions)
                {
                    if ((i.IsEnabled) && (!(i is CalibrationInstruction)))
                    {
                        InjectionInstruction mi = i as InjectionInstruction;
                        if ((mi != null) && mi.MeasureAfterInjection)
                        {
                            measureCount += mi.LoopCount;
                        }
                        else
                        {
                            MeasurementPeriod mp = i as MeasurementPeriod;
                            if (mp != null)
                            {
                                measureCount += mp.LoopCount;
                            }
                        }
                    }
                }
                return string.Format(GetUIString("summary_protocol_header"), injectCount, measureCount);
            }
        }

        public string EmailHeader
        {
            get
            {
                // Shows the disabled header when no mail server is configured or no network is
                // available. Otherwise the count is the number of raw ';'-separated segments of
                // NotificationList, not of validated addresses, and a blank list shows the 'no'
                // string.
                if (string.IsNullOrWhiteSpace(ConfigurationService.Get<string>(ConfigurationSetting.EmailServerAddress)) || !AdapterWrapper.IsNetworkAvailable)
                {
                    return GetUIString("summary_email_disabled_header");
                }
                return string.Format(GetUIString("summary_email_header"), 
                    string.IsNullOrWhiteSpace(Assay.NotificationList) ? GetUIString("no") : Assay.NotificationList.Split(';').Length.ToString(CultureInfo.InvariantCulture));
            }
        }

        public string PrincipalInvestigator { get { return Assay.PrincipalInvestigator; } }
        public string ProjectName { get { return Assay.ProjectName; } }
        public string AssayName { get { return Assay.Name; } }

        public string Notes
        {
            get
            {
                return Assay.Notes;
            }
            set
            {
                Assay.Notes = value;
            }
        }

        /// <summary>
        /// Sums the Duration of every protocol item built in SetAssay; with no items it is zero.
        /// </summary>
        public TimeSpan TotalDuration
        {
            get
            {
                TimeSpan zeroTimeSpan = TimeSpan.FromSeconds(0);
                return ProtocolItems.Aggregate(zeroTimeSpan, (current, item) => current + item.Duration);
            }
        }

        public int ErrorRow
        {
            get
            {
                if (Warnings.Count > 0)
                    return 1;
                else
                    return 0;

            }

        }

        /// <summary>
        /// Computed from Warnings on each read; VerifyAssay raises its change notification.
        /// </summary>
        public bool HasWarnings => Warnings.Count > 0;

        public ObservableCollection<string> Warnings { get; private set; }

        private bool _hasErrors;
        /// <summary>
        /// Set by VerifyAssay, which raises the change notification itself because this setter does
        /// not.
        /// </summary>
        public bool HasErrors
        {
            get { return _hasErrors; }
            set
            {
                _hasErrors = value;
            }
        }

        public ObservableCollection<string> Errors { get; private set; }

        public override int CurrentStep => 3;

        #endregion

        #region Import
        [Import]
        private IXFEServiceProxy InstrumentController { get; set; }
        #endregion

        #region Commands

        public RelayCommand StartAssayCommand { get; private set; }

        /// <summary>
        /// Runs VerifyAssay first to refresh Errors, Warnings and HasErrors. It then requires the
        /// RunAssay permission, a connected instrument with no protocol running, and no errors.
        /// When VerifyAssay has to marshal to the UI thread it only queues itself, so HasErrors
        /// here is the value from the previous verification. Any exception yields false.
        /// </summary>
        public virtual bool CanStartAssay(object arg)
        {
            bool result = false;
            try
            {
                VerifyAssay();
                if (SecurityService == null || !SecurityService.CanDo("RunAssay"))
                {
                    return false;
                }
                if (InstrumentController == null || !InstrumentController.IsConnectedToInstrument)
                {
                    return false;
                }
                if (InstrumentController.IsProtocolRunning)
                {
                    return false;
                }
                if (HasErrors)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }

        private void VerifyAssay()
        {
            if (NeedInvoke)
            {
                BeginInvoke(new Action(VerifyAssay));
                return;
            }
            try
            {
                // Clearing both lists discards the warnings built in SetAssay; from here on they
                // come only from AssayHelper.VerifyAssay.
                Errors.Clear();
                Warnings.Clear();
                List<string> errors;
                List<string> warnings;
                AssayHelper.VerifyAssay(AppAndInstrumentLocator, InstrumentController, Assay, out errors, out warnings);

                foreach (var e in errors)
                {
                    Errors.Add("ERROR: " + e);
                }
                // HasErrors is decided before warnings are appended, because Errors also receives
                // each warning with a WARNING prefix; counting afterwards would block starting on
                // warnings alone.
                if (Errors.Count > 0)
                {
                    HasErrors = true; // controls visibility of start assay button
                }
                else
                {
                    HasErrors = false;
                }
                foreach (var w in warnings)
                {
                    Warnings.Add(w);
                    Errors.Add("WARNING: " + w);
                }

                RaisePropertyChanged(() => HasErrors);
                RaisePropertyChanged(() => HasWarnings);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        [Import]
        private IXfeFileManager FileManager { get; set; }

        /// <summary>
        /// Cleans and configures the assay, normalizes the notification list and sets names and
        /// paths, then saves the runtime file. Only after that is RunViewModel given the assay and
        /// shown.
        /// </summary>
        public virtual void ExecuteStartAssay(object arg)
        {
            try
            {
                AssayHelper.CleanupAssay(this.Assay);
                string resultExt;
                // The export setting picks both the O2 calculation method and the result extension
                // stored in Tag: off gives O2_500 and .xflr, on gives O2_125 and .asyr.
                if (!ConfigurationService.Get<bool>(ConfigurationSetting.CFG_EnableAuxialiaryExport))
                {
                    Assay.AssayDataSet.O2DataModifiers.O2CalculationMethod = O2CalculationMethod.O2_500;
                    resultExt = ".xflr";
                }
                else
                {
                    Assay.AssayDataSet.O2DataModifiers.O2CalculationMethod = O2CalculationMethod.O2_125;
                    resultExt = ".asyr";
                }

                // Both strings are normalized before comparison: spaces are removed from the
                // display string, which ReadNotificationList joins with '; ', and one trailing ';'
                // is cut from the stored list. Example: display 'a; b' becomes 'a;b' and stored
                // 'a;b;' becomes 'a;b', so they match and the list is left as is.
                if (EmailAddressesString != null)
                {
                    EmailAddressesString = EmailAddressesString.Replace(" ", "");
                }
                
                if ( Assay.NotificationList != null)
                {
                    int L =  Assay.NotificationList.Length;
                    if ((L > 0) && (Assay.NotificationList[L-1] == ';'))
                    {
                        Assay.NotificationList = Assay.NotificationList.Substring(0,L-1);
                    }
                }


                // A mismatch means the display text was changed. The text is lower-cased, split,
                // filtered through the email validator and rejoined with ';' into
                // NotificationList. The list is set empty when nothing valid remains or either
                // source is null.
                if (EmailAddressesString != Assay.NotificationList)
                {
                    if ((EmailAddresses != null) && (EmailAddressesString != null))
                    {
                        EmailAddresses.Clear();
                        EmailAddressesString = EmailAddressesString.Replace(" ", "");
                        EmailAddressesString = EmailAddressesString.ToLower();

                        foreach (var address in EmailAddressesString.Split(';'))
                        {
                            if (RegexHelper.IsValidEmailAddress(address))
                            {
                                EmailAddresses.Add(new EmailAddress { Address = address, IsEnabled = true });
                            }
                        }

                        if (EmailAddresses.Count > 0)
                        {
                            StringBuilder SB = new StringBuilder();
                            int Cnt = EmailAddresses.Count;
                            for (int i = 0; i < Cnt - 1; i++)
                            {
                                SB.Append(EmailAddresses[i].Address);
                                SB.Append(";");
                            }
                            SB.Append(EmailAddresses[Cnt - 1].Address);
                            Assay.NotificationList = SB.ToString();
                        }
                        else
                        {
                            Assay.NotificationList = "";
                        }
                    }
                    else
                    {
                        Assay.NotificationList = "";
                    }
                }
                // The result file name also becomes the assay name. FileName and Tag both join the
                // template directory setting to the name by plain concatenation, so that setting
                // must end with a path separator.
                this.Assay.ResultFileName = this.AssayResultFileName;
                this.Assay.Name = this.AssayResultFileName;
                this.Assay.FileName = ConfigurationService.Get<string>(ConfigurationSetting.CFG_TemplateDirectory) + AssayResultFileName + ".asyd";
                this.Assay.Tag = (object)(ConfigurationService.Get<string>(ConfigurationSetting.CFG_TemplateDirectory) + AssayResultFileName + resultExt);

                // The save comes before RunViewModel.SetAssay, so an exception here skips
                // navigation and is shown through ExceptionHelper.
                FileManager.SaveRuntimeFile(this.Assay);
                RaisePropertyChanged(() => AssayName);
                // IsReady is cleared before SetAssay, the same order used for the notes and email
                // editors.
                RunViewModel.IsReady = false;

                bool doit = false;
                EventAggregator.GetEvent<UpdateTemplateEditNavigation>().Publish(doit);

                RunViewModel.SetAssay(Assay, this);
                bool valI  = true;
                EventAggregator.GetEvent<UpdateBeginRuntime>().Publish(valI);

                SetCurrentView(RunViewModel, false);
                ScreenSaverHelper.SetScreenSaverActive(0);

            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        public RelayCommand EditNotesCommand { get; private set; }

        /// <summary>
        /// Only the EditNotes permission decides; a missing security service or any exception gives
        /// false.
        /// </summary>
        public virtual bool CanEditNotes(object arg)
        {
            bool result = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("EditNotes"))
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }

        /// <summary>
        /// Passes this assay and this view model to the notes editor and shows it with true as the
        /// second argument, as the email and file-name editors do.
        /// </summary>
        public virtual void ExecuteEditNotes(object arg)
        {
            try
            {
                EditNotesViewModel.IsReady = false;
                EditNotesViewModel.SetAssay(Assay, this);
                SetCurrentView(EditNotesViewModel, true);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        [Import]
        private RunViewModel RunViewModel { get; set; }

        [Import]
        private EditNotesViewModel EditNotesViewModel { get; set; }

        [Import]
        private EditEmailViewModel EditEmailViewModel { get; set; }

        [Import]
        private EditFileNameViewModel EditFileNameViewModel { get; set; }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
   
        [Import]
        private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        /// <summary>
        /// Cached on first use and reset by SetAssay, so a different assay set later sees its own
        /// instrument.
        /// </summary>
        private IInstrumentType _assayInstrument;
        /// <summary>
        /// A null Assay yields null without caching, so the next read tries the lookup again.
        /// </summary>
        protected IInstrumentType AssayInstrument
        {
            get
            {
                return _assayInstrument ?? (_assayInstrument = (this.Assay == null) ? null : AppAndInstrumentLocator.GetInstrument(Assay.Instrument));
            }
        }

        public RelayCommand EditEmailCommand { get; private set; }

        public virtual bool CanEditEmail(object arg)
        {
            bool result = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("EditEmail"))
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }

        public virtual void ExecuteEditEmail(object arg)
        {
            try
            {
                EditEmailViewModel.IsReady = false;
                EditEmailViewModel.SetAssay(this.Assay, this);
                SetCurrentView(EditEmailViewModel, true);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        public RelayCommand EditFileNameCommand { get; private set; }

        private void ExecuteEditFileName(object args)
        {
            try
            {
                this.EditFileNameViewModel.SetAssay(Assay, this);
                SetCurrentView(this.EditFileNameViewModel, true);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Rereads the notification list on each activation, so edits made in the email editor
        /// appear when this view returns.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            ReadNotificationList();

            // Generates a name only when none is stored. FileName then becomes that name plus
            // '.asyd', or the template directory plus AssayName plus '.asyd' when the generated
            // name is empty.
            if (String.IsNullOrEmpty(Assay.ResultFileName))
            {
                this.AssayResultFileName = this.GetResultFileName();
                this.Assay.ResultFileName = this.AssayResultFileName;

                this.Assay.FileName =
                    (String.IsNullOrEmpty(this.Assay.ResultFileName) ?
                    ConfigurationService.Get<string>(ConfigurationSetting.CFG_TemplateDirectory) + this.AssayName : this.Assay.ResultFileName)
                     + ".asyd";
            }

            RaisePropertyChanged(() => AssayResultFileName);
            RaisePropertyChanged(() => EmailAddressesString);
        }

        #endregion
    }

    /// <summary>
    /// A value type: items read from EmailAddresses are copies, so changing IsEnabled or Address on
    /// one does not change the stored element.
    /// </summary>
    public struct EmailAddress
    {
        public bool IsEnabled { get; set; }
        public string Address { get; set; }
    }
}
