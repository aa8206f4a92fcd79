/*
 * Lets the user drag the controller container sideways inside this view with either of two
 * anchors. Both anchors feed the same TranslateTransform offset. The offset is clamped so the
 * container stays inside the view's width, and a resize puts it back at offset 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SeldaNix.AppUI.Views
{
    /// <summary>
    /// Interaction logic for RemoteDesktopControllerView.xaml
    /// </summary>
    public partial class RemoteDesktopControllerView
    {
        /// <summary>
        /// Holds the horizontal offset shared by both anchors; 0 is the container's laid-out
        /// position, and limits are symmetric around it.
        /// </summary>
        private TranslateTransform transform;

        /// <summary>
        /// Ctor
        /// </summary>
        public RemoteDesktopControllerView()
        {
            InitializeComponent();

            LeftDragAnchor.DragDelta += DragAnchor_DragDelta;
            RightDragAnchor.DragDelta += DragAnchor_DragDelta;

            this.transform = new TranslateTransform();
            this.ControllerContainer.RenderTransform = transform;

            this.SizeChanged += ControllerInfoBar_SizeChanged;
        }

        private void ControllerInfoBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resets the offset on any size change, since limits computed for the old widths may
            // no longer hold.
            this.transform.X = 0;
        }

        private void DragAnchor_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Moves of 0.1 pixel or less are ignored.
            if (Math.Abs(e.HorizontalChange) > 0.1)
            {
                var containerWidth = ControllerContainer.ActualWidth;
                var parentContainerWidth = this.ActualWidth;

                // If the container is as wide as the view or wider, there is no room to move and
                // the offset stays as it is.
                if (parentContainerWidth > containerWidth)
                {
                    // For example, a view of 800 and a container of 500 give limits of ±150; with
                    // X at 140, a change of +20 gives 160, so X is clamped to 150.
                    var maxMoveableDistance = (parentContainerWidth - containerWidth) / 2;
                    var minMoveableDistance = -maxMoveableDistance;
                    var nextDistance = transform.X + e.HorizontalChange;

                    if (nextDistance > maxMoveableDistance)
                    {
                        this.transform.X = maxMoveableDistance;
                    }
                    else if (nextDistance < minMoveableDistance)
                    {
                        this.transform.X = minMoveableDistance;
                    }
                    else
                    {
                        this.transform.X = this.transform.X + e.HorizontalChange;
                    }
                }
            }
        }
    }
}
