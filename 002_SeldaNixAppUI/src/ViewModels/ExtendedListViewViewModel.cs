/*
 * Supplies a reorderable list of Device items as a drag-and-drop target: DragOver accepts only a
 * Device dragged onto another Device, and Drop swaps the two items in Items and then reports the
 * move through DragComplete, passing the moved item, a neighbouring item and the whole collection.
 */
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GongSolutions.Wpf.DragDrop;
using DragEventArgs = SeldaNix.AppUI.Events.DragEventArgs;

namespace SeldaNix.AppUI.ViewModels
{
    public class ExtendedListViewViewModel : BindableBase, IDropTarget
    {
        public event EventHandler<DragEventArgs> DragComplete;

        private ObservableCollection<Device> items;
        public ObservableCollection<Device> Items
        {
            get { return this.items; }
            set { SetProperty(ref this.items, value); }
        }

        public void DragOver(IDropInfo dropInfo)
        {
            if (dropInfo == null)
            {
                return;
            }

            Device sourceItem = dropInfo.Data as Device;
            Device targetItem = dropInfo.TargetItem as Device;
            if (sourceItem != null && targetItem != null)
            {
                dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
                dropInfo.Effects = DragDropEffects.Move;
            }
        }

        public void Drop(IDropInfo dropInfo)
        {
            if (dropInfo == null)
            {
                return;
            }

            Device sourceItem = dropInfo.Data as Device;
            Device targetItem = dropInfo.TargetItem as Device;
            // Dropping an item onto itself ends here with no change and no event; so does a drop
            // where neither the payload nor the target is a Device.
            if (sourceItem == targetItem)
            {
                return;
            }

            int sourceIndex = Items.IndexOf(sourceItem);
            int targetIndex = Items.IndexOf(targetItem);
            if (sourceIndex == -1 || targetIndex == -1)
            {
                return;
            }

            // Example with A,B,C,D: dragging A onto C gives nextItem D, dragging onto D gives
            // null, and when the target is A, nextItem is A itself; it is read before the swap
            // below.
            Device nextItem = targetItem;
            if (targetItem != Items.FirstOrDefault())
            {
                nextItem = (targetIndex + 1 >= Items.Count) ? null : Items[targetIndex + 1];
            }

            Items[sourceIndex] = targetItem;
            Items[targetIndex] = sourceItem;

            OnDragComplete(new DragEventArgs(sourceItem, nextItem, items));
        }

        protected virtual void OnDragComplete(DragEventArgs e)
        {
            this.DragComplete?.Invoke(this, e);
        }
    }
}
