/*
 * Draws one or more data series as polylines over axes, tick labels and dashed grid lines, all
 * painted onto an inner panel that fills the control. Each repaint of that panel runs DrawAxis,
 * DrawText and DrawLines, so the series end up on top of the grid. ToPoint turns data values into
 * pixels using MinX/MaxX/MinY/MaxY, the four margins and the panel's current size, all read fresh
 * on every paint. Property setters only store values, so changes appear on the next repaint, which
 * ChartInvalidate requests. Series i in LinePoints is drawn in LineColors[i].
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls {
    public class LineChart : UserControl {
        /// <summary>
        /// Gap in pixels between an axis and its labels; Y tick marks reach half of it to each side
        /// of the axis.
        /// </summary>
        private const float offsetFromAxis = 2f;
        private const string fontName = "Microsoft Sans Serif";
        private const float fontSize = 6.75f;

        #region Properties
        /// <summary>
        /// Used for the axis name and for the Y ticks and their labels; the X ticks and labels use
        /// axisColor instead.
        /// </summary>
        private Color textColor = Color.FromArgb(255, 206, 70);
        public Color TextColor {
            get { return textColor; }
            set { textColor = value; }
        }
        private Color axisColor = Color.FromArgb(128, 128, 128);
        public Color AxisColor {
            get { return axisColor; }
            set { axisColor = value; }
        }
        /// <summary>
        /// Colour of the dashed grid lines drawn at the inner Y and X ticks.
        /// </summary>
        private Color lineDashColor = Color.FromArgb(64, 64, 64);
        public Color LineDashColor {
            get { return lineDashColor; }
            set { lineDashColor = value; }
        }
        private Color timeLineColor = Color.FromArgb(200, 50, 50);
        public Color TimeLineColor {
            get { return timeLineColor; }
            set { timeLineColor = value; }
        }

        /// <summary>
        /// Margins are pixels between the panel edge and the plot area; the left and right margins
        /// also hold the Y labels and the axis name.
        /// </summary>
        private float marginLeft = 25f;
        public float MarginLeft {
            get { return marginLeft; }
            set { marginLeft = value; }
        }
        private float marginRight = 25f;
        public float MarginRight {
            get { return marginRight; }
            set { marginRight = value; }
        }
        private float marginTop = 25f;
        public float MarginTop {
            get { return marginTop; }
            set { marginTop = value; }
        }
        private float marginBottom = 20f;
        public float MarginBottom {
            get { return marginBottom; }
            set { marginBottom = value; }
        }

        /// <summary>
        /// Each inner array is one series in data units, joined in array order without sorting.
        /// </summary>
        private PointF[][] linePoints;
        public PointF[][] LinePoints {
            get { return linePoints; }
            set { linePoints = value; }
        }
        /// <summary>
        /// Must have at least as many entries as LinePoints has series, or DrawLines draws nothing.
        /// </summary>
        private Color[] lineColors;
        public Color[] LineColors {
            get { return lineColors; }
            set { lineColors = value; }
        }

        /// <summary>
        /// The X and Y ranges are mapped onto the plot area; equal min and max make the scale a
        /// float division by zero.
        /// </summary>
        private float maxX = 100f;
        public float MaxX {
            get { return maxX; }
            set { maxX = value; }
        }
        private float minX = 0f;
        public float MinX {
            get { return minX; }
            set { minX = value; }
        }
        private float maxY = 100f;
        public float MaxY {
            get { return maxY; }
            set { maxY = value; }
        }
        private float minY = 0f;
        public float MinY {
            get { return minY; }
            set { minY = value; }
        }

        private string axisName;
        public string AxisName {
            get { return axisName; }
            set { axisName = value; }
        }
        /// <summary>
        /// X labels are spaced evenly from the left to the right edge of the plot area by their
        /// index, not by any data value.
        /// </summary>
        private string[] ticksX;
        public string[] TicksX {
            get { return ticksX; }
            set { ticksX = value; }
        }
        /// <summary>
        /// Y labels are spaced evenly from the bottom to the top of the plot area by their index.
        /// </summary>
        private string[] ticksY;
        public string[] TicksY {
            get { return ticksY; }
            set { ticksY = value; }
        }

        /// <summary>
        /// Pixels per X data unit, for example (430 - 25 - 25) / (100 - 0) = 3.8.
        /// </summary>
        public float ScaleX {
            get { return (panelMain.Width - marginLeft - marginRight) / (maxX - minX); }
        }

        /// <summary>
        /// Pixels per Y data unit, for example (189 - 25 - 20) / (100 - 0) = 1.44.
        /// </summary>
        public float ScaleY {
            get { return (panelMain.Height - marginTop - marginBottom) / (maxY - minY); }
        }

        /// <summary>
        /// When true, each drawn series gets a triangle and its value above its highest point.
        /// </summary>
        private bool markMaxValue = true;
        public bool MarkMaxValue {
            get { return markMaxValue; }
            set { markMaxValue = value; }
        }

        /// <summary>
        /// When true, DrawLines switches the Graphics to high-quality, anti-aliased rendering
        /// before drawing the series.
        /// </summary>
        private bool smooth = false;
        public bool Smooth {
            get { return smooth; }
            set { smooth = value; }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private Panel panelMain;

        public LineChart() {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.panelMain.Paint += new PaintEventHandler(panelMain_Paint);
            this.Load += new EventHandler(LineChart_Load);
        }

        /// <summary>
        /// Repaints only the inner panel, which is where everything is drawn.
        /// </summary>
        public void ChartInvalidate() {
            panelMain.Invalidate();
        }

        void LineChart_Load(object sender, EventArgs e) {
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e) {
            panelMain.Invalidate();
        }

        /// <summary>
        /// Y is flipped because screen Y grows downward; with the defaults and a 430x189 panel,
        /// (50, 50) maps to x = 50 * 3.8 + 25 = 215 and y = 189 - 20 - 50 * 1.44 = 97.
        /// </summary>
        private PointF ToPoint(float x, float y) {
            return new PointF((x - minX) * ScaleX + marginLeft,
            panelMain.Height - marginBottom - (y - minY) * ScaleY);
        }

        /// <summary>
        /// Creates and disposes its own pens, brushes and fonts on every call. Tick i of n sits at
        /// i * plotSize / (n - 1) from the bottom or left edge, so the spacing needs at least two
        /// entries; for example a plot height of 144 with 5 Y ticks puts them at y 169, 133, 97, 61
        /// and 25.
        /// </summary>
        private void DrawText(PaintEventArgs e) {
            Graphics g = e.Graphics;
            SolidBrush brush = new SolidBrush(this.textColor);
            Pen pen = new Pen(this.textColor);
            Pen dashpen = new Pen(this.lineDashColor);
            dashpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            dashpen.DashPattern = new float[] { 3f, 3f };
            Font font = new Font(fontName, fontSize);
            Font axisFont = new Font("System", 6.5f);

            // The axis name is measured and drawn with its own font. It goes at the top-left
            // outside the left axis and again at the top-right outside the right axis.
            SizeF size = g.MeasureString(axisName, axisFont);
            g.DrawString(axisName, axisFont,
            brush, new PointF(marginLeft - offsetFromAxis - size.Width, 3f));
            g.DrawString(axisName, axisFont, brush,
            new PointF(panelMain.Width - marginRight + offsetFromAxis, 3f));

            // Each Y tick is drawn on both vertical axes; the left label is right-aligned against
            // the left axis, the right label starts just past the right axis, and both are centred
            // vertically on the tick.
            if (this.ticksY != null) {
                for (int i = 0; i < ticksY.Length; i++) {
                    g.DrawLine(pen, new PointF(marginLeft - offsetFromAxis / 2,
                    panelMain.Height - marginBottom - i * (panelMain.Height -
                    marginTop - marginBottom) / (ticksY.Length - 1)), new PointF(marginLeft +
                    offsetFromAxis / 2, panelMain.Height - marginBottom - i * (panelMain.Height -
                    marginTop - marginBottom) / (ticksY.Length - 1)));
                    g.DrawLine(pen, new PointF(panelMain.Width - marginRight - offsetFromAxis / 2,
                    panelMain.Height - marginBottom - i * (panelMain.Height - marginTop - marginBottom) /
                    (ticksY.Length - 1)), new PointF(panelMain.Width - marginRight + offsetFromAxis / 2,
                    panelMain.Height - marginBottom - i * (panelMain.Height - marginTop - marginBottom) /
                    (ticksY.Length - 1)));
                    size = g.MeasureString(ticksY[i], font);
                    g.DrawString(ticksY[i], font, brush, new PointF(
                    marginLeft - size.Width - offsetFromAxis, panelMain.Height - marginBottom -
                    i * (panelMain.Height - marginTop - marginBottom) / (ticksY.Length - 1) -
                    size.Height / 2));
                    g.DrawString(ticksY[i], font, brush, new PointF(
                    panelMain.Width - marginRight + offsetFromAxis + 1f, panelMain.Height -
                    marginBottom - i * (panelMain.Height - marginTop - marginBottom) /
                    (ticksY.Length - 1) - size.Height / 2));

                    // Tick 0 lies on the X axis itself, so it gets no dashed line; the top tick
                    // does.
                    if (i != 0) {
                        g.DrawLine(dashpen, new PointF(marginLeft, panelMain.Height - marginBottom -
                        i * (panelMain.Height - marginTop - marginBottom) / (ticksY.Length - 1)),
                        new PointF(panelMain.Width - marginRight, panelMain.Height -
                        marginBottom - i * (panelMain.Height - marginTop - marginBottom) /
                        (ticksY.Length - 1)));
                    }
                }
            }

            // X ticks and labels switch to axisColor, while dashpen is kept.
            brush.Dispose();
            pen.Dispose();
            brush = new SolidBrush(this.axisColor);
            pen = new Pen(this.axisColor);

            if (ticksX != null) {
                for (int i = 0; i < ticksX.Length; i++) {
                    // Each X tick is a 2-pixel mark across the X axis; with width 430 and 5 ticks
                    // they fall at x 25, 120, 215, 310 and 405.
                    g.DrawLine(pen, new PointF(i * (panelMain.Width - marginLeft - marginRight) /
                        (ticksX.Length - 1) + marginLeft, panelMain.Height - marginBottom - 1),
                        new PointF(i * (panelMain.Width - marginLeft - marginRight) /
                        (ticksX.Length - 1) + marginLeft, panelMain.Height - marginBottom + 1));
                    // Each label is centred horizontally under its tick, just below the axis.
                    size = g.MeasureString(ticksX[i], font);
                    g.DrawString(ticksX[i], font, brush, new PointF(i *
                        (panelMain.Width - marginLeft - marginRight) / (ticksX.Length - 1) +
                        marginLeft - size.Width / 2, panelMain.Height - marginBottom + offsetFromAxis));

                    // The first and last X ticks lie on the vertical axes, so only the inner ones
                    // get dashed lines.
                    if ((i != 0) && (i != (ticksX.Length - 1))) {
                        g.DrawLine(dashpen, new PointF(i * (panelMain.Width - marginLeft - marginRight) /
                            (ticksX.Length - 1) + marginLeft, panelMain.Height - marginBottom), new PointF(i *
                            (panelMain.Width - marginLeft - marginRight) / (ticksX.Length - 1) +
                            marginLeft, marginTop));
                    }
                }
            }

            pen.Dispose();
            dashpen.Dispose();
            brush.Dispose();
            font.Dispose();
            axisFont.Dispose();
        }

        /// <summary>
        /// Draws a downward-pointing triangle whose tip is 2 pixels above the point and whose
        /// 8-pixel base sits 4 pixels higher. The value, formatted with the current culture, is
        /// centred about 12 pixels above the point.
        /// </summary>
        private void MarkMaxPoint(Graphics graphic, Color color, PointF point, float value) {
            SolidBrush brush = new SolidBrush(color);
            graphic.FillPolygon(brush, new PointF[] {   new PointF(point.X, point.Y - 2),
                        new PointF(point.X - 4, point.Y - 2 - 4),
                        new PointF(point.X + 4,point.Y - 2 - 4)});
            Font font = new Font(fontName, fontSize);
            SizeF size = graphic.MeasureString(value.ToString(), font);
            graphic.DrawString(value.ToString(), font, brush, new PointF(
                point.X - size.Width / 2, point.Y - 4 - 8 - size.Height / 2));
            font.Dispose();
            brush.Dispose();
        }

        private void DrawLines(PaintEventArgs e) {
            // Returns without drawing when there are no colours or no series, or when there are
            // more series than colours.
            if ((lineColors == null) ||
                    (linePoints == null) ||
                    (lineColors.Length == 0) ||
                    (linePoints.Length > lineColors.Length)
                ) {
                return;
            }
            Graphics g = e.Graphics;
            if (this.smooth) {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            } else {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            }
            // One pen is reused for all series and only its colour changes per series.
            Pen pen = new Pen(lineColors[0]);

            for (int i = 0; i < linePoints.Length; i++) {
                List<PointF> points = new List<PointF>();
                // The highest point is the one with the smallest screen Y. The seed sits at the
                // panel's bottom edge, so only points above it can replace it. Because the test is
                // strict, the earliest of several equal maxima wins.
                PointF point = new PointF(0, panelMain.Height);
                float value = 0;
                for (int j = 0; j < linePoints[i].Length; j++) {
                    PointF newPoint = ToPoint(linePoints[i][j].X, linePoints[i][j].Y);
                    if (point.Y > newPoint.Y) {
                        point = newPoint;
                        value = linePoints[i][j].Y;
                    }
                    points.Add(newPoint);
                }
                pen.Color = lineColors[i];

                // A series with fewer than two points is neither drawn nor marked.
                if (points.Count > 1) {
                    g.DrawLines(pen, points.ToArray());
                    if (markMaxValue) {
                        this.MarkMaxPoint(g, pen.Color, point, value);
                    }
                }
            }
            pen.Dispose();
        }

        /// <summary>
        /// Draws the left and right axes, each extending 3 pixels above marginTop, and the bottom X
        /// axis; no top border is drawn.
        /// </summary>
        private void DrawAxis(PaintEventArgs e) {
            Graphics g = e.Graphics;
            Pen pen = new Pen(axisColor);

            g.DrawLine(pen, new PointF(marginLeft, marginTop - 3), new PointF(marginLeft,
                panelMain.Height - marginBottom));
            g.DrawLine(pen, new PointF(panelMain.Width - marginRight, marginTop - 3),
                new PointF(panelMain.Width - marginRight, panelMain.Height - marginBottom));
            g.DrawLine(pen, marginLeft, panelMain.Height - marginBottom, panelMain.Width -
                marginRight, panelMain.Height - marginBottom);
            pen.Dispose();
        }

        /// <summary>
        /// Order matters because each call paints over the previous ones.
        /// </summary>
        private void panelMain_Paint(object sender, PaintEventArgs e) {
            this.DrawAxis(e);
            this.DrawText(e);
            this.DrawLines(e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel fills the control with a dark background; 430x189 is the starting size of
        /// both.
        /// </summary>
        private void InitializeComponent() {
            this.panelMain = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.FromArgb(0, 0, 19);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(430, 189);
            this.panelMain.TabIndex = 1;
            // 
            // LineChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelMain);
            this.Name = "LineChart";
            this.Size = new System.Drawing.Size(430, 189);
            this.ResumeLayout(false);
        }
    }
}
