/*
 * Lays out a main tile above a strip of thumbnails, inside a 16:9 box fitted to the constraint.
 * The first child spans both rows and every column. Each further child gets its own fixed-width
 * column in the bottom row and is bottom-aligned, so the strip overlaps the lower part of the main
 * tile's area. The definitions are rebuilt on every measure pass.
 */
using System.Windows;
using System.Windows.Controls;
using System;

namespace SeldaNix.MediaClient.WPF.Controls {
    public class ContinuousPresencePanel : Grid {
        protected override Size MeasureOverride(Size constraint) {
            if (constraint.Width <= 0) {
                return base.MeasureOverride(new Size(0, constraint.Height));
            }
            if (constraint.Height <= 0) {
                return base.MeasureOverride(new Size(constraint.Width, 0));
            }

            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;

            double constrinedWidth = constraint.Width;
            double constrainedHeight = constraint.Height;

            double fittingHeight;
            double fittingWidth;

            // Uses the same largest-16:9-box fit as ConstantPresencePanel, without margins.
            if (constrainedHeight < constrinedWidth * 9 / 16) {
                fittingHeight = constrainedHeight;
                fittingWidth = fittingHeight * 16 / 9;
            } else {
                fittingWidth = constrinedWidth;
                fittingHeight = fittingWidth * 9 / 16;
            }

            RowDefinitions.Clear();
            ColumnDefinitions.Clear();

            int childContent = Children.Count;

            // With one child or none, no definitions are added and the child measures in the
            // fitted box. Otherwise the rows split the fitted height 86/14, and each thumbnail
            // column is the bottom row's height at 16:9. A 1600x900 box gives rows of 774 and 126
            // and columns of 224 px, so four thumbnails use 896 px.
            if (childContent > 1) {
                var firstRowDef = new RowDefinition {
                    Height = new GridLength(fittingHeight * 0.86, GridUnitType.Pixel)
                };

                RowDefinitions.Add(firstRowDef);

                var secondRowDef = new RowDefinition {
                    Height = new GridLength(fittingHeight * 0.14, GridUnitType.Pixel)
                };

                RowDefinitions.Add(secondRowDef);

                var activeSpeaker = Children[0] as FrameworkElement;

                if (activeSpeaker != null) {


                    SetRowSpan(activeSpeaker, 2);
                    activeSpeaker.HorizontalAlignment = HorizontalAlignment.Center;
                    activeSpeaker.VerticalAlignment = VerticalAlignment.Stretch;

                    double singlesListWidth = 0;

                    for (int i = 1; i < childContent; i++) {
                        var singleSpeakerDef = new ColumnDefinition {
                            Width = new GridLength(fittingHeight * 0.14 * 16 / 9, GridUnitType.Pixel)
                        };

                        singlesListWidth += singleSpeakerDef.Width.Value;

                        ColumnDefinitions.Add(singleSpeakerDef);

                        var singleSpeaker = Children[i] as FrameworkElement;

                        if (singleSpeaker != null) {
                            singleSpeaker.HorizontalAlignment = HorizontalAlignment.Center;
                            singleSpeaker.VerticalAlignment = VerticalAlignment.Bottom;

                            SetRow(singleSpeaker, 1);

                            SetColumn(singleSpeaker, i - 1);
                            SetRowSpan(singleSpeaker, 1);
                            SetColumnSpan(singleSpeaker, 1);
                        }
                    }

                    // Width the thumbnails leave becomes one trailing column, 704 px in that
                    // example. When they reach or exceed the box width, no extra column is added.
                    double free = fittingWidth - singlesListWidth;

                    if (free > 0) {
                        var freeSpace = new ColumnDefinition {
                            Width = new GridLength(fittingWidth - singlesListWidth, GridUnitType.Pixel)
                        };

                        ColumnDefinitions.Add(freeSpace);
                    }

                    // Spanning ColumnDefinitions.Count makes the main tile cover the thumbnail
                    // columns and the free column alike.
                    SetColumnSpan(activeSpeaker, ColumnDefinitions.Count);
                }
            }

            return base.MeasureOverride(new Size(fittingWidth, fittingHeight));
        }
    }
}
