/*
 * Builds the list of protocol steps shown for an assay and decides when the user may move on to
 * the summary. SetAssay disposes the previous items, then creates one view item per calibration
 * instruction or measurement period and one per instrument command of a custom cycle instruction,
 * subscribing to each. Any item change then refreshes the commands and the summed TotalDuration,
 * and unlocking one measurement period for editing locks every other item.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Runtime
{
    [Export(typeof(ProtocolViewModel))]
    public class ProtocolViewModel : TalnoZaViewModelBase
    {
        private bool _showDetailView;
        private IInstrumentType _assayInstrument;

        public ProtocolViewModel()
        {
            ProtocolItems = new ObservableCollection<ProtocolViewItem>();
            ViewTitle = GetUIString("protocol_view_title");
            QuickHelpTitle = GetUIString("protocol_help_title");
        }

        public ObservableCollection<ProtocolViewItem> ProtocolItems { get; private set; }
        /// <summary>
        /// Position of this view in the step sequence; SummaryViewModel follows through
        /// NextViewModel.
        /// </summary>
        public override int CurrentStep { get { return 2; } }

        public TimeSpan TotalDuration
        {
            get
            {
                var initial = TimeSpan.FromSeconds(0);
                // Sums every item's Duration starting from zero, so an empty list gives zero and
                // items of 10 and 25 min give 35 min.
                return ProtocolItems.Aggregate(initial, (current, item) => (current + item.Duration));
            }
        }

        [Import]
        private SummaryViewModel SummaryViewModel { get; set; }

        protected override TalnoZaViewModelBase NextViewModel { get { return SummaryViewModel; } }

        [Import] private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }
        protected IInstrumentType AssayInstrument
        {
            // Resolved through the locator on first read and cached until SetAssay clears it; with
            // no assay it returns null without caching, so the next read tries again.
            get { return _assayInstrument ?? (_assayInstrument = Assay == null ? null : AppAndInstrumentLocator.GetInstrument(Assay.Instrument)); }
        }

        public bool ShowDetailEditor
        {
            get { return _showDetailView; }
            set
            {
                if (_showDetailView != value)
                {
                    _showDetailView = value;
                    RaisePropertyChanged(() => ShowDetailEditor);
                }
            }
        }

        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase viewModel)
        {
            base.SetAssay(assay, viewModel);
            // Clearing the cache makes AssayInstrument resolve the new assay's instrument on its
            // next read.
            _assayInstrument = null;

            // Old items are disposed before clearing, even when the new assay is null and the list
            // then stays empty.
            foreach (var p in ProtocolItems)
                p.Dispose();

            ProtocolItems.Clear();

            if (assay == null)
                return;

            // Reads Assay as set by base.SetAssay rather than the parameter; instructions of any
            // other type add no item.
            foreach (var instruction in Assay.Protocol.Instructions)
            {
                var calibrationInstruction = instruction as CalibrationInstruction;
                if (calibrationInstruction != null)
                {
                    var pViewItem = new CalibrationViewItem(calibrationInstruction, assay);
                    pViewItem.PropertyChanged += item_PropertyChanged;
                    ProtocolItems.Add(pViewItem);
                    // Skips the remaining casts once a calibration item has been added.
                    continue;
                }

                var measurementPeriod = instruction as MeasurementPeriod;
                if (measurementPeriod != null)
                {
                    var pViewItem = new MeasurementViewItem(measurementPeriod, assay);
                    pViewItem.PropertyChanged += item_PropertyChanged;
                    ProtocolItems.Add(pViewItem);
                }

                var customCycleInstruction = instruction as CustomCycleInstruction;
                if (customCycleInstruction != null)
                {
                    // One row per command, all built from the same instruction, so a single custom
                    // cycle instruction can add several items.
                    foreach (var command in customCycleInstruction.InstrumentCommands)
                    {
                        var pViewItem = new CustomViewItem(customCycleInstruction, command, assay);
                        pViewItem.PropertyChanged += item_PropertyChanged;

                        ProtocolItems.Add(pViewItem);
                    }
                }
            }
        }

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property change of any item re-queries the commands and refreshes
            // TotalDuration, keeping the shown total current.
            UpdateCommands();
            RaisePropertyChanged(() => TotalDuration);

            if (e.PropertyName == "CanEdit")
            {
                var mv = sender as MeasurementViewItem;
                if (mv != null)
                {
                    //Lock the Measurement Periods' cycle counts against modification when any one of them has been unlocked by user.
                    if (mv.CanEdit)
                    {
                        foreach (var p in ProtocolItems)
                        {
                            // Compared by Ordinal rather than reference, so any item sharing the
                            // unlocked item's Ordinal is left editable and all others, of whatever
                            // type, are locked.
                            if (mv.Ordinal != p.Ordinal)
                            {
                                p.CanEdit = false;
                            }
                        }
                    }
                }
            }
        }

        public override bool CanNextWindow(object arg)
        {
            // Next needs at least one enabled measurement period with a cycle count above zero
            // plus the base conditions, so an assay without measurement periods cannot advance.
            return ProtocolItems.Where(p => p is MeasurementViewItem)
                    .Any(p => (p.IsEnabled && ((MeasurementViewItem) p).CycleCount > 0))
                   && base.CanNextWindow(arg);
        }
    }
}
