/*
 * Declares Prism aggregator event types that add no members of their own. One carries a flag
 * paired with a view model, and five carry only a bool. Publishers and subscribers find each event
 * by its type.
 */
using System;
using Microsoft.Practices.Prism.Events;
using TalnoZa.ViewModel;

namespace TalnoZa.Events
{
    public class SetCurrentViewEvent : CompositePresentationEvent<Tuple<bool, TalnoZaViewModelBase>> { }

    public class UpdateCommandsEvent : CompositePresentationEvent<bool> { }

    public class UpdateDateTimeFormatEvent : CompositePresentationEvent<bool> { }

    public class UpdateTemplateEditNavigation : CompositePresentationEvent<bool> { }

    public class UpdateShowHomeNavigation : CompositePresentationEvent<bool> { }

    public class UpdateBeginRuntime : CompositePresentationEvent<bool> { }
}
