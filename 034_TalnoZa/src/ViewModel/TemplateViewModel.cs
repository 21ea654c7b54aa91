/*
 * Builds a new assay design from a chosen template and routes it to the right editing view. A new
 * assay starts from the template file or, if the template names none, from the instrument's
 * default assay. It is then normalized: KSV temperature correction is switched on, and every
 * injection that covers several ports is split into one injection per port. An assay that was
 * already run and has a "Measure" command in its history goes to the post-run view. Any other
 * assay has its result file name cleared, goes to the group view, and triggers an edit-navigation
 * event. One shared instance shows a fixed three-step indicator.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using TalnoZa.Events;
using TalnoZa.ViewModel.Runtime;

namespace TalnoZa.ViewModel
{
    [Export(typeof(TemplateViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TemplateViewModel : TalnoZaTemplateViewModelBase, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// A fixed three steps, created once in the constructor.
        /// </summary>
        private const int totalSteps = 3;
        private readonly ObservableCollection<StepIndicator> _steps;

        public TemplateViewModel()
        {
            IsNextButtonVisible = false;
            StartAssayDesignCommand = new RelayCommand(ExecuteStartAssayDesign, CanStartAssayDesign);

            ViewTitle = GetUIString("templates_title");
            QuickHelpTitle = GetUIString("templates_quick_help_title");

            _steps = new ObservableCollection<StepIndicator>();
            for (int i = 0; i < totalSteps; i++)
            {
                _steps.Add(new StepIndicator());
            }
        }

        public override ObservableCollection<StepIndicator> GetSteps()
        {
            return _steps;
        }

        public override void Activate()
        {
            base.Activate();
        }

        private IXfeAssay CreateNewAssay(Guid instrumentId, Guid kitId, TemplateItem template)
        {
            IInstrumentType instrument = AppAndInstrumentLocator.GetInstrument(instrumentId);

            IXfeAssay newAssay;
            // A null, empty or whitespace template file means the assay comes from the
            // instrument's default.
            if (string.IsNullOrWhiteSpace(template.TemplateFile))
            {
                newAssay = instrument.CreateAssay();
            }
            else
            {
                newAssay = FileManager.CreateAssayFromTemplate(template.TemplateFile);
            }

            // The as-cast passes null when the assay is not an XfeAssay.
            FixAssay(newAssay as XfeAssay);

            return newAssay;
        }

        private static void FixAssay(XfeAssay assay)
        {
            assay.AssayDataSet.O2DataModifiers.DoKsvTempCorrection = true;
            FixProtocol(assay);
        }

        private static void FixProtocol(XfeAssay assay)
        {
            // The clone supplies a snapshot of the original instructions to iterate over while the
            // assay's own list is cleared and rebuilt.
            XfeAssay clone = XfeAssaySerializer.Clone(assay);

            assay.Protocol.Instructions.Clear();

            foreach (InstructionBase instruction in clone.Protocol.Instructions)
            {
                InjectionInstruction injection = instruction as InjectionInstruction;
                if (injection == null)
                {
                    // Positions are renumbered 1, 2, 3… in the order instructions are appended.
                    instruction.Position = assay.Protocol.Instructions.Count + 1;
                    assay.Protocol.Instructions.Add(instruction);
                    continue;
                }

                // An injection with zero or one port is kept as it is, apart from its new
                // position.
                if (injection.AssociatedPorts.Count <= 1)
                {
                    instruction.Position = assay.Protocol.Instructions.Count + 1;
                    assay.Protocol.Instructions.Add(instruction);
                    continue;
                }

                // An injection on ports A, B, C with LoopCount 2 becomes three single-port
                // injections; only the C injection measures afterwards and keeps LoopCount 2,
                // while A and B get 0.
                for (int i = 0; i < injection.AssociatedPorts.Count; i++)
                {
                    InjectionInstruction sub = new InjectionInstruction(injection)
                    {
                        Position = assay.Protocol.Instructions.Count + 1
                    };

                    // The copy starts from the original injection's settings, so its port list is
                    // cleared and then given exactly one port.
                    sub.AssociatedPorts.Clear();
                    sub.MeasureAfterInjection = (i == injection.AssociatedPorts.Count - 1);
                    sub.LoopCount = sub.MeasureAfterInjection ? injection.LoopCount : 0;
                    sub.AssociatedPorts.Add(injection.AssociatedPorts[i]);
                    assay.Protocol.Instructions.Add(sub);
                }
            }
        }

        //******************************
        // Exposed Methods *
        //******************************
        #region Exposed Methods
        public RelayCommand StartAssayDesignCommand { get; private set; }

        public virtual bool CanStartAssayDesign(object arg)
        {
            // Defaults to denied. A missing security service or an exception thrown by the check
            // leaves the command disabled.
            bool result = false;

            try
            {
                if (SecurityService != null && SecurityService.CanDo("StartAssayDesign"))
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }

            return result;
        }

        public virtual void ExecuteStartAssayDesign(object arg)
        {
            try
            {
                TemplateItem template = arg as TemplateItem;
                // Arguments that are not a TemplateItem are ignored without any message.
                if (template == null) return;
                IXfeAssay newAssay = CreateNewAssay(template.Instrument, template.Kit, template);
                bool onIterativeMeasurer = false;
                // An assay counts as already run only if it has a LastRunOn value and a "Measure"
                // entry in its command history. Any error during this inspection is swallowed and
                // leaves the flag false.
                if (newAssay.LastRunOn != null)
                {
                    try
                    {
                        if (newAssay is XfeAssay)
                        {
                            if (
                                ((XfeAssay)newAssay).AssayDataSet.CommandHistory.FirstOrDefault(
                                    c => c.CommandName == "Measure") != null)
                            {
                                onIterativeMeasurer = true;
                            }
                        }
                    }
                    // ReSharper disable once EmptyGeneralCatchClause
                    catch (Exception)
                    {
                        
                    }

                }

                if (onIterativeMeasurer)
                {
                    PostRunViewModel.SetAssay(newAssay, this);
                    SetCurrentView(PostRunViewModel, false);
                }
                else
                {
                    XfeAssay xfeAssay = newAssay as XfeAssay;
                    if (xfeAssay != null)
                        xfeAssay.ResultFileName = "";
                    GroupViewViewModel.SetAssay(newAssay, this);
                    SetCurrentView(GroupViewViewModel, false);
                    bool value = true;
                    // Publishes true to subscribers of UpdateTemplateEditNavigation after the
                    // group view becomes current.
                    EventAggregator.GetEvent<UpdateTemplateEditNavigation>().Publish(value);
                }
            }
            catch (Exception ex)
            {
                // Any failure while creating or routing the assay is reported as a warning that
                // shows the exception message.
                DialogService.ShowWarning("Unable o start Assay", ex.Message, "Ok");
            }

        }

        /// <summary>
        /// Both target view models are supplied by composition and receive the new assay with this
        /// view model as their back target.
        /// </summary>
        [Import]
        GroupViewViewModel GroupViewViewModel { get; set; }

        [Import]
        PostRunViewModel PostRunViewModel { get; set; }
        #endregion
    }
}
