/*
 * Code-behind for a view that lets a user assign groups to eight well slots, either by dragging
 * from GroupList or by clicking buttons. A drag from GroupList stores the item's DataContext in a
 * payload under the key "DragData". A drop on a well reads that key back and assigns it to the
 * matching WellGroup property of the view model. The view model is imported through MEF and kept
 * as the DataContext, so the drop and click handlers reach it through that property. The Shared
 * creation policy gives importers one instance of this view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using TalnoZa.Controls;
using TalnoZa.ViewModel.Runtime;
using Telerik.Windows.DragDrop;
using System.Windows.Media.Effects;
using XFE.Infrastructure.Diagnostics;

namespace TalnoZa.View.Runtime
{
    /// <summary>
    /// Interaction logic for GroupView.xaml
    /// </summary>
    [Export(typeof(GroupView))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    public partial class GroupView : UserControl
    {
        public GroupView()
        {
            // InitializeComponent must run before the handler registrations below, because they
            // attach to the named elements GroupList and WellA1 to WellA8, which it creates.
            InitializeComponent();

            //
            // Routed Events
            //
            DragDropManager.AddDragInitializeHandler(GroupList, OnDragInitialize);
            DragDropManager.AddDragDropCompletedHandler(GroupList, OnDragCompleted);


            //
            // Routed Events
            //
            DragDropManager.AddDropHandler(WellA1, OnDropA1);
            // Each well has its own drop handler, so well An always writes WellGroupn, for example
            // WellA3 writes WellGroup3.
            DragDropManager.AddDropHandler(WellA2, OnDropA2);
            DragDropManager.AddDropHandler(WellA3, OnDropA3);
            DragDropManager.AddDropHandler(WellA4, OnDropA4);
            DragDropManager.AddDropHandler(WellA5, OnDropA5);
            DragDropManager.AddDropHandler(WellA6, OnDropA6);
            DragDropManager.AddDropHandler(WellA7, OnDropA7);
            DragDropManager.AddDropHandler(WellA8, OnDropA8);
        }

        private void OnDragCompleted(object sender, Telerik.Windows.DragDrop.DragDropCompletedEventArgs e)
        {
        }

        private void OnDragInitialize(object sender, Telerik.Windows.DragDrop.DragInitializeEventArgs e)
        {

            e.AllowedEffects = System.Windows.DragDropEffects.All;

            // The payload starts empty; the dragged object is stored under "DragData", the same
            // key GetDropTarget reads on drop.
            var payload = DragDropPayloadManager.GeneratePayload(null);

            // OriginalSource is the element under the pointer when the drag starts, and its
            // DataContext is the object bound to that list item.
            var item = e.OriginalSource as FrameworkElement;
            var dragData = item.DataContext;

            payload.SetData("DragData", dragData);
            e.Data = payload;

            // The drag visual renders the dragged object with the ApplicationTemplate resource; if
            // the resource is missing or not a DataTemplate, the cast yields a null template.
            e.DragVisual = new ContentControl()
            {
                Content = dragData,
                ContentTemplate = this.Resources["ApplicationTemplate"] as DataTemplate
            };
        }

        private void OnDropA1(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup1 = GetDropTarget(e.Data);
        }

        private void OnDropA2(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
             ViewViewModel.WellGroup2 = GetDropTarget(e.Data);
        }

        private void OnDropA3(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup3 = GetDropTarget(e.Data);
        }

        private void OnDropA4(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup4 = GetDropTarget(e.Data);
        }

        private void OnDropA5(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup5 = GetDropTarget(e.Data);
        }

        private void OnDropA6(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup6 = GetDropTarget(e.Data);
        }

        private void OnDropA7(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup7 = GetDropTarget(e.Data);
        }

        private void OnDropA8(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            ViewViewModel.WellGroup8 = GetDropTarget(e.Data);
        }

        /// <summary>
        /// Returns null when the drop data is not a DataObject or the "DragData" entry is not a
        /// WellGroupViewModel, so such a drop sets the well's group to null.
        /// </summary>
        private WellGroupViewModel GetDropTarget(object data)
        {
            var dataObject = data as System.Windows.DataObject;
            return (dataObject != null)
                ? dataObject.GetData("DragData") as WellGroupViewModel 
                : null;
        }

        /// <summary>
        /// MEF sets this import; the setter stores the view model as the DataContext and the getter
        /// casts it back, returning null if the DataContext holds any other type.
        /// </summary>
        [Import]
        GroupViewViewModel ViewViewModel
        {
            get { return DataContext as GroupViewViewModel; }
            set
            {
                DataContext = value;
                TraceHelper.WriteDebug("GroupViewViewModel ViewViewModel");
            }
        }



        /// <summary>
        /// Click handlers are numbered from zero while the slots are numbered from one, so
        /// GroupButtonClick0 sets WellGroup1 and GroupButtonClick7 sets WellGroup8.
        /// </summary>
        private void GroupButtonClick0(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup1 = SetGroup(sender, ViewViewModel.WellGroup1);
        }

        private void GroupButtonClick1(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup2 = SetGroup(sender, ViewViewModel.WellGroup2);
        }

        private void GroupButtonClick2(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup3 = SetGroup(sender, ViewViewModel.WellGroup3);
        }

        private void GroupButtonClick3(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup4 = SetGroup(sender, ViewViewModel.WellGroup4);
        }

        private void GroupButtonClick4(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup5 = SetGroup(sender, ViewViewModel.WellGroup5);
        }

        private void GroupButtonClick5(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup6 = SetGroup(sender, ViewViewModel.WellGroup6);
        }

        private void GroupButtonClick6(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup7 = SetGroup(sender, ViewViewModel.WellGroup7);
        }

        private void GroupButtonClick7(object sender, RoutedEventArgs e)
        {
            ViewViewModel.WellGroup8 = SetGroup(sender, ViewViewModel.WellGroup8);
        }

        /// <summary>
        /// The result is the view model's current SelectedGroup whether or not the slot already
        /// holds a group, so a click replaces any earlier assignment.
        /// </summary>
        private WellGroupViewModel SetGroup(object sender, object wellGroup)
        {
            try
            {
                if (wellGroup == null)
                {
                    object selected = ViewViewModel.SelectedGroup;
                }

                return ViewViewModel.SelectedGroup;
            }
            catch (Exception ex)
            {
                // Any exception is passed to ExceptionHelper, and then the method returns null,
                // which the calling click handler assigns to its slot.
                ExceptionHelper.HandleException(ex);
            }

            return null;

        }

    }
}
