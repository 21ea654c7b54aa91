/*
 * Turns a finished assay's recorded command history into the post-run display and then tears it
 * down on exit. StartAssay moves each injection's start to its measured offset from the first
 * Measure command and sizes the x axis to span the first to the last measure. It then attaches
 * each analyte's LED status values to wells by channel and refreshes the display.
 * ExecuteNextWindow releases the assay and navigates to the view that NextViewModel picks from
 * DisplayedFromSettings. SetAssay resets DisplayedFromSettings to false, so callers must set that
 * flag after SetAssay.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;

namespace TalnoZa.ViewModel.Runtime
{
    [Export(typeof(PostRunViewModel))]
    public class PostRunViewModel : RunViewModel
    {
        private bool _isRefreshing;
        /// <summary>
        /// Chooses both the next view and whether the settings view's displayed assay is cleared on
        /// exit.
        /// </summary>
        private bool _displayedFromSettings;
        private bool _specialRefresh;

        public PostRunViewModel()
        {
            IsCancelAvailable = false;
            ShowNavigator = false;
            ViewTitle = GetUIString("postrun_screen_title");
            QuickHelpTitle = GetUIString("postrun_help_title");
            DisplayedFromSettings = false;
            SpecialRefresh = false;
        }

        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
        {
            base.SetAssay(assay, backViewModel);
            // Post-run views show error bars, unlike whatever the base SetAssay leaves.
            ShowErrorBars = true;
            DisplayedFromSettings = false;
            SpecialRefresh = false;
        }
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }
        protected override void StartAssay()
        {
            try
            {
                // Adjust the injection ports start times
                foreach (var injection in Injections)
                {
                    // Adjust the start time
                    var injectionStart = GetIjectionStart(injection);
                    // A result of 0 means no matching Inject or Measure entry was found, or the
                    // lookup threw; that injection keeps its estimated start. Negative offsets,
                    // meaning an injection before the first measure, are ignored too.
                    if (injectionStart > 0)
                    {
                        injection.Start = injectionStart;
                        injection.IsEstimated = false;
                    }
                }

                // Define the x-axis max
                var firstMeasure = Assay.AssayDataSet.CommandHistory.FirstOrDefault(c => c.CommandName == "Measure" || c.CommandName == "XF - PC_Measure");
                var lastMeasure = Assay.AssayDataSet.CommandHistory.LastOrDefault(c => c.CommandName == "Measure" || c.CommandName == "XF - PC_Measure");
                if (firstMeasure != null && lastMeasure != null)
                {
                    var time = lastMeasure.EndTime - firstMeasure.StartTime;
                    // The measured span in minutes is passed through RoundCeiling(0), and two more
                    // minutes are added as margin past the last measure.
                    XAxisMax = 2.0 + time.TotalMinutes.RoundCeiling(0);
                }

                foreach (var analyte in Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Keys)
                {
                    var analyteCalibration = Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte];
                    // tick is a flat index across all LED rows and restarts at 0 for each analyte.
                    // For example, 2 rows of 3 statuses give ticks 0 to 5, and each tick is
                    // matched to a well's Channel. LedStatusValues needs at least LedValues.Count
                    // rows.
                    var tick = 0;
                    for (int i = 0; i < analyteCalibration.LedValues.Count; i++)
                    {
                        for (int j = 0; j < analyteCalibration.LedStatusValues[i].Count; j++)
                        {
                            var well = Wells.FirstOrDefault(w => w.Channel == tick);
                            // A tick with no matching well drops that value, but tick still
                            // advances, so later values stay aligned with their channels.
                            if(well != null)
                            { 
                                well.CalibrationData.Add(new TalnoZa.ViewModel.AnalyteCalibrationData { Analyte = analyte, Quality = (int)analyteCalibration.LedStatusValues[i][j] });
                            }
                            tick++;
                        }
                    }
                }  
                RefreshDisplay();
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
        }
        public override void ExecuteNextWindow(object arg)
        {
            try
            {
                // ClearData must run before Assay is nulled. DisplayedFromSettings is left
                // untouched so that base.ExecuteNextWindow can still read it through
                // NextViewModel.
                Dispose();
                if (DisplayedFromSettings)
                {
                    SettingsViewModel.ClearDisplayedAssay();
                }
                ClearCollections();
                Assay.ClearData();
                Assay = null;
                base.ExecuteNextWindow(arg);
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }


        /// <summary>
        /// Takes the first Inject command whose CommandIndex equals the period's ProtocolIndex and
        /// returns its start in minutes after the first Measure's start. For example, a measure at
        /// 10:00 and an inject at 10:12:30 give 12.5.
        /// </summary>
        private double GetIjectionStart(IDisplayPeriod injectionPeriod)
        {
            double injectionStart = 0;
            try
            {
                var injectionHistory = Assay.AssayDataSet.CommandHistory.FirstOrDefault(h => (h.CommandName == "Inject" || h.CommandName == "XF - PC_Inject") && h.CommandIndex == injectionPeriod.ProtocolIndex);
                if (injectionHistory != null)
                {
                    var measureHistory = Assay.AssayDataSet.CommandHistory.FirstOrDefault(h => h.CommandName == "Measure" || h.CommandName == "XF - PC_Measure");
                    if (measureHistory != null)
                    {
                        injectionStart = (injectionHistory.StartTime - measureHistory.StartTime).TotalMinutes;
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }

            return injectionStart;
        }

        [Import]
        protected HomeViewModel HomeViewModel { get; set; }

        [Import]
        protected SettingsViewModel SettingsViewModel { get; set; }

        /// <summary>
        /// Returns to Settings when the post-run view was opened from there, and to Home otherwise.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get
            {
                if (DisplayedFromSettings)
                {
                    return SettingsViewModel;
                }
                else
                {
                    return HomeViewModel;
                }
            }
        }

        public bool DisplayedFromSettings
        {
            get { return _displayedFromSettings; }
            set { _displayedFromSettings = value; }
        }

        public bool SpecialRefresh
        {
            get { return _specialRefresh; }
            set { _specialRefresh = value; }
        }

        /// <summary>
        /// Clears any selected measurement and resets the period after the base redraw, so no stale
        /// selection survives a refresh.
        /// </summary>
        public void RefreshDisplay()
        {
            base.RefreshDisplay();
            SelectedMeasurement = null;
            OcrEcarMeasurementPeriod = 0;
        }
    }


}
