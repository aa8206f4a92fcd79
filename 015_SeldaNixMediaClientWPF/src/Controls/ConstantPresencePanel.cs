/*
 * Lays out its children as a centred grid of video tiles inside a 16:9 box fitted to the measure
 * constraint. Each measure pass clears and rebuilds the row and column definitions, choosing a
 * track pattern from the child count. It then gives every child a cell, a column span and a pixel
 * width. Video tracks alternate with thin gap tracks, so tiles sit on even indices. The fields
 * carry results from CreateRows and CreateColumns to PlaceElements within one pass, so those three
 * must run in that order after localConstraints is set.
 */
using System.Windows;
using System.Windows.Controls;
using System;

namespace SeldaNix.MediaClient.WPF.Controls {
    public class ConstantPresencePanel : Grid {
        /// <summary>
        /// Chooses how the bottom rows stretch when there are fewer children than video cells.
        /// LastRow widens the final row's tiles to span three columns. PenultimateRow gives the
        /// last two video rows wider spans and leaves each row's last column empty.
        /// </summary>
        private enum AligningMode {
            None,
            LastRow,
            PenultimateRow
        }

        static ConstantPresencePanel() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ConstantPresencePanel),
                new FrameworkPropertyMetadata(typeof(ConstantPresencePanel)));
        }

        /// <summary>
        /// These count video rows and columns only, not gap tracks, and PlaceElements multiplies
        /// them to get the cell count. Both are reset to zero at the start of every measure.
        /// </summary>
        private int columnsCount;
        private int rowsCount;
        /// <summary>
        /// This is the fitted 16:9 box less the 4% margins. Row heights, gap widths and tile widths
        /// are all fractions of it, and the base Grid measures against it.
        /// </summary>
        private Size localConstraints;
        private double widthMultiplier;

        protected override Size MeasureOverride(Size constraint) {
            // A zero or negative side skips the layout, and the base Grid measures with that side
            // clamped to 0.
            if (constraint.Width <= 0) {
                return base.MeasureOverride(new Size(0, constraint.Height));
            }
            if (constraint.Height <= 0) {
                return base.MeasureOverride(new Size(constraint.Width, 0));
            }

            double constrinedWidth = constraint.Width;
            double constrainedHeight = constraint.Height;

            double fittingHeight;
            double fittingWidth;

            // Fits the largest 16:9 box: height limits when the space is relatively wider than
            // 16:9, and width limits otherwise. 1920x800 gives 1422.2x800, because 800 is below
            // 1920*9/16 = 1080; 1280x1024 gives 1280x720.
            if (constrainedHeight < constrinedWidth * 9 / 16) {
                fittingHeight = constrainedHeight;
                fittingWidth = fittingHeight * 16 / 9;
            } else {
                fittingWidth = constrinedWidth;
                fittingHeight = fittingWidth * 9 / 16;
            }

            columnsCount = 0;
            rowsCount = 0;

            localConstraints = new Size(fittingWidth, fittingHeight);

            int childContent = Children.Count;

            // 4% of the incoming constraint, or of the fitted box where the constraint is
            // unbounded, comes off each side. A
            // 1920x1080 constraint leaves 1843.2x1036.8.
            double videoMargin = (double.IsInfinity(constraint.Width) ? fittingWidth : constraint.Width) * 0.04;
            double videoHeight = (double.IsInfinity(constraint.Height) ? fittingHeight : constraint.Height) * 0.04;

            localConstraints.Width -= videoMargin;
            localConstraints.Height -= videoHeight;

            //clear collections
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();

            // A lone child fills the panel with no row or column definitions. Its Width is reset
            // to NaN because a multi-child pass sets a fixed pixel Width that would otherwise
            // persist.
            if (childContent == 1) {
                HorizontalAlignment = HorizontalAlignment.Stretch;
                VerticalAlignment = VerticalAlignment.Stretch;

                var child = Children[0] as FrameworkElement;

                if (child != null) {
                    child.Width = double.NaN;
                    child.HorizontalAlignment = HorizontalAlignment.Stretch;
                    child.VerticalAlignment = VerticalAlignment.Stretch;
                }

                return base.MeasureOverride(localConstraints);
            }

            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;

            foreach (FrameworkElement child in Children) {
                child.HorizontalAlignment = HorizontalAlignment.Center;
                child.VerticalAlignment = VerticalAlignment.Center;
            }

            CreateRows(childContent);
            CreateColumns(childContent);
            PlaceElements();

            return base.MeasureOverride(localConstraints);
        }

        /// <summary>
        /// Maps the child count to an odd number of row tracks (video, gap, video, ...). 3 to 6
        /// children get two video rows, 7 to 12 get three, and more than 12 get four. Two or fewer
        /// children add no rows. The fractions shrink as rows are added.
        /// </summary>
        private void CreateRows(int elementsCount) {
            //layout with 6 videos
            if (elementsCount > 2 && elementsCount <= 6) {
                double videoHeightMargin = 0.04;
                double videoHeight = 0.44;

                if (elementsCount > 4) {
                    videoHeightMargin = 0.02;
                    videoHeight = 0.295;
                }

                CreateRows(3, videoHeightMargin, videoHeight);

                return;
            }

            //layout with 12 videos
            if (elementsCount > 6 && elementsCount <= 12) {
                double videoHeightMargin = 0.02;
                double videoHeight = 0.295;

                if (elementsCount > 9) {
                    videoHeightMargin = 0.01;
                    videoHeight = 0.220;
                }

                CreateRows(5, videoHeightMargin, videoHeight);

                return;
            }

            //layout with 15ish videos
            if (elementsCount > 12) {
                double videoHeightMargin = 0.01;
                double videoHeight = 0.220;

                CreateRows(7, videoHeightMargin, videoHeight);
            }
        }

        /// <summary>
        /// Even indices become video rows of rowHeight and odd indices become gaps of rowMargin,
        /// both in pixels as fractions of localConstraints.Height. Five tracks at 0.295/0.02 with a
        /// 1000 px height give 295, 20, 295, 20, 295.
        /// </summary>
        private void CreateRows(int rowCount, double rowMargin, double rowHeight) {
            for (int i = 0; i < rowCount; i++) {
                double height = i % 2 == 0 ? rowHeight : rowMargin;

                var rowDef = new RowDefinition {
                    Height = new GridLength(height * localConstraints.Height, GridUnitType.Pixel)
                };

                RowDefinitions.Add(rowDef);

                //increment rows count only for video rows (even), not for the spaces between video elements (odd)...
                if (i % 2 == 0) {
                    rowsCount++;
                }
            }

            //no rows were counted, treat as a single row...
            if (rowsCount == 0) {
                rowsCount = 1;
            }
        }

        /// <summary>
        /// 2 to 4 children get two video columns, 5 to 9 get three, and more than 9 get four. With
        /// 0 or 1 children no columns are added and widthMultiplier keeps its old value.
        /// </summary>
        private void CreateColumns(int elementsCount) {
            //layout with 6 videos
            if (elementsCount >= 2 && elementsCount <= 4) {
                double colMargin = 0.04;
                double colHeight = 0.44;
                widthMultiplier = 0.48;

                CreateColumns(3, colMargin, colHeight);

                return;
            }

            //layout with 12 videos
            if (elementsCount > 4 && elementsCount <= 9) {
                double colMargin = 0.02;
                double colHeight = 0.295;
                widthMultiplier = 0.315;

                CreateColumns(5, colMargin, colHeight);

                return;
            }

            //layout with 15ish videos
            if (elementsCount > 9) {
                double colMargin = 0.01;
                double colHeight = 0.220;
                widthMultiplier = 0.24;

                CreateColumns(7, colMargin, colHeight);
            }
        }

        private void CreateColumns(int colCount, double colMargin, double colHeight) {
            for (int i = 0; i < colCount; i++) {
                double height = i % 2 == 0 ? colHeight : colMargin;

                var colSpec = new ColumnDefinition {
                    Width = (i % 2 == 0 ? new GridLength(height, GridUnitType.Star) : new GridLength(height * localConstraints.Width, GridUnitType.Pixel))
                };

                ColumnDefinitions.Add(colSpec);
                //do not increment column count for "spaces" used for spaces between video elements (odd)...
                if (i % 2 == 0) {
                    columnsCount++;
                }
            }

            //no columns were counted, treat as a single column...
            if (columnsCount == 0) {
                columnsCount = 1;
            }
        }

        /// <summary>
        /// Walks the video cells row by row, left to right, and places Children in order through
        /// the shared index j. It stops once every child is placed. diff, the number of empty
        /// cells, picks the aligning mode. For 7 children: 3x3 gives 9 cells, so diff is 2 and the
        /// mode is PenultimateRow. Row 0 holds children 0-2, rows 2 and 4 each hold two children
        /// spanning three columns, and column 4 stays empty in both.
        /// </summary>
        private void PlaceElements() {
            int j = 0;

            AligningMode aligningMode = AligningMode.None;
            int widgetsAmountCount = columnsCount * rowsCount;
            int diff = widgetsAmountCount - Children.Count;

            if (diff == 1) {
                aligningMode = AligningMode.LastRow;
            } else if (diff > 1) {
                aligningMode = AligningMode.PenultimateRow;
            }

            // With two children CreateRows adds no rows, so rowsCount stays 0, diff is negative
            // and the mode is None. Each child then goes into a video column of the single
            // implicit row.
            if (RowDefinitions.Count == 0) {
                for (int i = 0; i < ColumnDefinitions.Count; i++) {
                    if (i % 2 == 0) {
                        if (j == Children.Count) {
                            return;
                        }

                        var child = Children[j] as FrameworkElement;

                        SetElementParameters(child, widthMultiplier * localConstraints.Width, i, 0, 1, ref j);
                    }
                }
            }

            for (int r = 0; r < RowDefinitions.Count; r++) {
                //skip RowDefinitions used to add space between video elements (odd)...
                if (r % 2 == 0) {
                    bool isLastRow = r == RowDefinitions.Count - 1;
                    // The second-to-last video row sits two tracks above the last because of the
                    // gap row between them. The r > 0 check stops a two-video-row grid from
                    // treating row 0 as penultimate.
                    bool isPenultimateRow = r == RowDefinitions.Count - 1 - 2 && r > 0;

                    for (int c = 0; c < ColumnDefinitions.Count; c++) {
                        //skip ColumnDefinitions used to add space between video elements (odd)...
                        if (c % 2 == 0) {
                            if (j == Children.Count) {
                                return;
                            }

                            var child = Children[j] as FrameworkElement;

                            double allowedChildWidth = widthMultiplier * localConstraints.Width;

                            bool isLastCol = c == ColumnDefinitions.Count - 1;

                            if (aligningMode == AligningMode.LastRow & isLastRow) {
                                SetElementParameters(child, allowedChildWidth, c, r, 3, ref j);

                                continue;
                            }

                            if (aligningMode == AligningMode.PenultimateRow && (isPenultimateRow || isLastRow)) {
                                if (isLastCol) {
                                    // In PenultimateRow mode the last column is skipped without
                                    // using up a child. The final row widens to five columns only
                                    // when three or more cells are empty.
                                    continue;
                                }

                                SetElementParameters(child, allowedChildWidth, c, r, isLastRow && diff > 2 ? 5 : 3, ref j);

                                continue;
                            }

                            SetElementParameters(child, allowedChildWidth, c, r, 1, ref j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the element in one row and in columnSpan column tracks, counting gap tracks. It
        /// fixes the element's pixel width and advances the caller's child index through lastIndex.
        /// </summary>
        private static void SetElementParameters(FrameworkElement element, double allowedWidth, int columnIndex, int rowIndex, int columnSpan, ref int lastIndex) {
            SetColumn(element, columnIndex);
            SetRow(element, rowIndex);

            SetRowSpan(element, 1);
            SetColumnSpan(element, columnSpan);

            lastIndex++;

            element.Width = allowedWidth;
        }
    }
}
