/*
 * Drag-and-drop behavior for a Telerik list box of AutoFileNameField items. Drops are allowed only
 * within the same control, and the first non-null dragged field decides whether a drag may start.
 * After the base drop, each dragged field gets a fractional order beside the insert index.
 * Exceptions thrown during a drop go to ExceptionHelper.
 */
using System;
using System.Windows;

using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop.Behaviors;

using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure;
using TalnoZa.ViewModel.Settings.Settings_Parts;

namespace TalnoZa.View.Settings.Settings_Parts
{
    public class RadListBoxCustomDragDropBehavior : ListBoxDragDropBehavior
    {
        public override bool CanDrop(DragDropState state)
        {
            return state.IsSameControl;
        }

        public override bool CanStartDrag(DragDropState state)
        {
            foreach (AutoFileNameField field in state.DraggedItems)
            {
                // With no dragged items, or only null ones, the loop ends and the drag is refused.
                if (field != null) return field.CanStartDrag;
            }
            return false;
        }

        public override void Drop(DragDropState state)
        {
            try
            {
                base.Drop(state);
                foreach (AutoFileNameField field in state.DraggedItems)
                {
                    if (field != null)
                    {
                        // Worked example: a field with Order 5 dropped at InsertIndex 2 gets 2.5,
                        // while one with Order 1 dropped at InsertIndex 3 gets 4.5.
                        if (field.Order > state.InsertIndex)
                        {
                            field.SetOrder(state.InsertIndex + 0.5);
                        }
                        else
                        {
                            field.SetOrder(state.InsertIndex + 1.5);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.HandleException(exc);
            }
        }
    }
}
