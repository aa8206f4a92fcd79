// Stand-in for gong-wpf-dragdrop: the drop target contract, the information handed to it, and the adorner kinds.
using System;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>
    /// Implemented by a view model that accepts drops.
    /// </summary>
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    /// <summary>
    /// Describes the drag over a drop target: what is dragged, what it is over, and how the drop is shown.
    /// </summary>
    public interface IDropInfo
    {
        object Data { get; }

        object TargetItem { get; }

        Type DropTargetAdorner { get; set; }

        DragDropEffects Effects { get; set; }
    }

    /// <summary>
    /// The adorners a drop target can ask for.
    /// </summary>
    public static class DropTargetAdorners
    {
        public static Type Highlight => typeof(DropTargetHighlightAdorner);

        public static Type Insert => typeof(DropTargetInsertionAdorner);
    }

    /// <summary>Marks the drop target as highlighted.</summary>
    public sealed class DropTargetHighlightAdorner
    {
    }

    /// <summary>Marks the insertion point of a drop.</summary>
    public sealed class DropTargetInsertionAdorner
    {
    }
}
