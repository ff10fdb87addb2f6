/*
 * Draws a ListView itself. Header cells get a gray fill with white text and an optional dark
 * shadow. Selected rows get a blue vertical gradient, and each cell is drawn in colors chosen by
 * its selected and checked state. A column whose header Tag is an Image[] shows a strip of icons,
 * one per character of the cell text, instead of text. Mouse-up selects the row under the pointer.
 * Mouse-move repaints a row once when the pointer enters it, using the item's Tag as a mark that
 * every invalidation clears.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomControls
{
    public class ListViewOD : ListView
    {
        private bool textShadow = false;
        private bool headerTextShadow = true;

        private Color subForeColor = Color.Gray;
        private Color checkedForeColor = Color.FromArgb(108, 113, 235);
        private Color checkedSelectedForeColor = Color.GreenYellow;

        /// <summary>
        /// OwnerDraw makes the draw overrides below paint headers, rows and cells. Double buffering
        /// reduces flicker from the repeated invalidations.
        /// </summary>
        public ListViewOD()
            : base()
        {
            OwnerDraw = true;
            FullRowSelect = true;
            DoubleBuffered = true;
        }

        /// <summary>
        /// The shadow under cell text is drawn only for selected rows; unselected rows never get
        /// it.
        /// </summary>
        public bool TextShadow
        {
            get { return textShadow; }
            set { textShadow = value; }
        }

        public bool HeaderTextShadow
        {
            get { return headerTextShadow; }
            set { headerTextShadow = value; }
        }

        public Color SubForeColor
        {
            get { return subForeColor; }
            set { subForeColor = value; }
        }

        public Color CheckedForeColor
        {
            get { return checkedForeColor; }
            set { checkedForeColor = value; }
        }

        public Color CheckedSelectedForeColor
        {
            get { return checkedSelectedForeColor; }
            set { checkedSelectedForeColor = value; }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Fills the header cell one pixel short on the right and bottom, leaving a thin gap
            // between cells. The fill starts at Y 0 rather than at Bounds.Y.
            using (SolidBrush b1 = new SolidBrush(Color.FromArgb(120, 120, 120)))
                e.Graphics.FillRectangle(
                    b1,
                    e.Bounds.X,
                    0,
                    e.Bounds.Width - 1,
                    e.Bounds.Height - 1);

            SizeF sf = e.Graphics.MeasureString(e.Header.Text, Font);

            Rectangle r = e.Bounds;
            // Centers the text in a fixed 22-pixel header height, not in the actual bounds. The
            // cast applies before the halving, so a 13.8-pixel line gives (int)8.2 = 8, then 8 / 2
            // = 4.
            r.Y = (int)(22f - sf.Height) / 2;
            r.X += 2;

            Rectangle r2 = r;
            r2.Y += 1;

            // The shadow is drawn first and one pixel lower, so the white text drawn next sits
            // over it.
            if (headerTextShadow)
                using (SolidBrush b2 = new SolidBrush(Color.FromArgb(40, 40, 40)))
                    e.Graphics.DrawString(e.Header.Text, Font, b2, r2);

            e.Graphics.DrawString(e.Header.Text, Font, Brushes.White, r);

            // The base call raises DrawColumnHeader, so any handler paints over this drawing.
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            Rectangle r = e.Bounds;
            // Leaves the first 18 pixels unpainted. OnDrawSubItem draws the row's small image
            // there and shifts the first column's text by the same amount.
            r.X += 18;

            if (e.Item.Selected)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(r,
                    Color.FromArgb(137, 173, 202), Color.FromArgb(113, 153, 187), LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, r);
            }
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            TextFormatFlags flags = TextFormatFlags.Default;

            using (StringFormat sf = new StringFormat())
            {
                // Store the column text alignment, letting it default
                // to Left if it has not been set to Center or Right.
                switch (e.Header.TextAlign)
                {
                    case HorizontalAlignment.Center:
                        sf.Alignment = StringAlignment.Center;
                        flags = TextFormatFlags.HorizontalCenter;
                        break;
                    case HorizontalAlignment.Right:
                        sf.Alignment = StringAlignment.Far;
                        flags = TextFormatFlags.Right;
                        break;
                }

                // r is used for the first column, whose text starts 18 pixels in to clear the
                // small image; r1 is used for the other columns. Both sit 2 pixels below the cell
                // top.
                Rectangle r = e.Bounds;
                r.Y += 2;
                r.X += 18;
                Rectangle r1 = e.Bounds;
                r1.Y += 2;

                if (!e.Item.Selected)
                {
                    if (e.ColumnIndex > 0)
                    {
                        if (e.Header.Tag != null)
                        {
                            // A header whose Tag is an Image[] turns the column into icons. A Tag
                            // of any other type leaves the cell blank.
                            Image[] ims = e.Header.Tag as Image[];
                            if (ims != null)
                            {
                                Point loc = e.Bounds.Location;
                                for (int i = 0; i < e.SubItem.Text.Length; i++)
                                {
                                    int ind = 0;
                                    // A failed parse leaves ind at 0, so a non-digit character
                                    // draws the first image. Digits at or past the array length
                                    // draw nothing but still take their 16-pixel slot. With three
                                    // images, "2x1" draws ims[2] at X, ims[0] at X+16 and ims[1]
                                    // at X+32.
                                    int.TryParse(e.SubItem.Text[i].ToString(), out ind);

                                    if (ind < ims.Length)
                                    {
                                        e.Graphics.DrawImageUnscaled(
                                            ims[ind],
                                            loc.X + 16 * i,
                                            loc.Y);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unselected cells outside the first column use SubForeColor, or
                            // CheckedForeColor when the item is checked.
                            if (!e.Item.Checked)
                                using (SolidBrush b1 = new SolidBrush(subForeColor))
                                    e.Graphics.DrawString(e.SubItem.Text, Font, b1, r1, sf);
                            else
                                using (SolidBrush b1 = new SolidBrush(checkedForeColor))
                                    e.Graphics.DrawString(e.SubItem.Text, Font, b1, r1, sf);
                        }
                    }
                    else
                    {
                        // The small image goes at the cell's top-left corner, inside the 18-pixel
                        // strip that r skips.
                        if ((SmallImageList != null) && (SmallImageList.Images.Count > 0) && (e.Item.ImageIndex != -1))
                        {
                            e.Graphics.DrawImageUnscaled(
                                SmallImageList.Images[e.Item.ImageIndex],
                                e.Bounds.Location);
                        }


                        // The first column keeps the control's ForeColor unless the item is
                        // checked.
                        if (!e.Item.Checked)
                            using (SolidBrush b1 = new SolidBrush(ForeColor))
                                e.Graphics.DrawString(e.SubItem.Text, Font, b1, r, sf);
                        else
                            using (SolidBrush b1 = new SolidBrush(checkedForeColor))
                                e.Graphics.DrawString(e.SubItem.Text, Font, b1, r, sf);
                    }
                }
                else
                {
                    // Each shadow rectangle sits one pixel below its text rectangle.
                    Rectangle r2 = r;
                    r2.Y += 1;

                    Rectangle r12 = r1;
                    r12.Y += 1;

                    if (e.ColumnIndex > 0)
                    {
                        // Image columns draw the same icon strip as in unselected rows; selection
                        // changes only how text is colored.
                        if (e.Header.Tag != null)
                        {
                            Image[] ims = e.Header.Tag as Image[];
                            if (ims != null)
                            {
                                Point loc = e.Bounds.Location;
                                for (int i = 0; i < e.SubItem.Text.Length; i++)
                                {
                                    int ind = 0;
                                    int.TryParse(e.SubItem.Text[i].ToString(), out ind);

                                    if (ind < ims.Length)
                                    {
                                        e.Graphics.DrawImageUnscaled(
                                            ims[ind],
                                            loc.X + 16 * i,
                                            loc.Y);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (textShadow)
                                using (SolidBrush b1 = new SolidBrush(Color.FromArgb(40, 40, 40)))
                                    e.Graphics.DrawString(e.SubItem.Text, Font, b1, r12, sf);

                            // Selected text is white, or CheckedSelectedForeColor for checked
                            // items. It is drawn after the shadow so it stays on top.
                            if (!e.Item.Checked)
                                using (SolidBrush b1 = new SolidBrush(Color.White))
                                    e.Graphics.DrawString(e.SubItem.Text, Font, b1, r1, sf);
                            else
                                using (SolidBrush b1 = new SolidBrush(checkedSelectedForeColor))
                                    e.Graphics.DrawString(e.SubItem.Text, Font, b1, r1, sf);
                        }
                    }
                    else
                    {
                        if ((SmallImageList != null) && (SmallImageList.Images.Count > 0) && (e.Item.ImageIndex != -1))
                        {
                            e.Graphics.DrawImageUnscaled(
                                SmallImageList.Images[e.Item.ImageIndex],
                                e.Bounds.Location);
                        }

                        if (textShadow)
                            using (SolidBrush b1 = new SolidBrush(Color.FromArgb(40, 40, 40)))
                                e.Graphics.DrawString(e.SubItem.Text, Font, b1, r2, sf);

                        if (!e.Item.Checked)
                            using (SolidBrush b1 = new SolidBrush(Color.White))
                                e.Graphics.DrawString(e.SubItem.Text, Font, b1, r, sf);
                        else
                            using (SolidBrush b1 = new SolidBrush(checkedSelectedForeColor))
                                e.Graphics.DrawString(e.SubItem.Text, Font, b1, r, sf);
                    }
                }
            }

            // The base call raises DrawSubItem, so any handler draws after this method.
            base.OnDrawSubItem(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Hit-tests at X = 5, inside the first column. Only the pointer's height picks the
            // row, wherever along the row the button was released.
            ListViewItem item = GetItemAt(5, e.Y);
            if (item != null)
            {
                item.Selected = true;
                item.Focused = true;
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            ListViewItem item = GetItemAt(e.X, e.Y);
            if (item != null)
            {
                // A null Tag marks a row not yet repainted since the last invalidation. Invalidate
                // runs OnInvalidated, which clears every Tag, before this row is tagged. Moving
                // within one row therefore repaints it once, and entering another row repaints
                // that row and untags the rest.
                if (item.Tag == null)
                {
                    Invalidate(item.Bounds);
                    item.Tag = "tagged";
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Clears the hover mark from every item, so OnMouseMove will repaint the next row the
            // pointer enters. Any Tag set on an item is overwritten whenever the control is
            // invalidated.
            foreach (ListViewItem item in Items)
            {
                if (item == null)
                    return;

                item.Tag = null;
            }

            base.OnInvalidated(e);
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            // Drawn cells depend on column bounds for text alignment and icon layout, so a width
            // change repaints the whole control.
            Invalidate();
            base.OnColumnWidthChanged(e);
        }
    }
}
