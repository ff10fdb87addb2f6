/*
 * Draws a scrolling line chart of speed samples on a black, double-buffered control. Samples are
 * added to a list through AddSpeedPoint. On each paint, OnPaint draws the axis frame, then the
 * tick labels with grid lines, then the speed line on top. A sample's x value is the number of
 * seconds before the newest sample, counted back from MaxX, and ToPoint maps chart values into the
 * area inside the margins. Neither the property setters nor AddSpeedPoint repaint, so the caller
 * must invalidate the control to show changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CustomControls
{
    public class SpeedChart : UserControl
    {
        #region Private, Protected Fields and Constructors
         
        /// <summary>
        /// Gap in pixels between an axis and its tick labels.
        /// </summary>
        private const float offsetFromAxis = 2;
        private const string fontName = "Microsoft Sans Serif";
        private const float fontSize = 6.75f;
        // x axis ticks
        String[] ticksX = null;
        // y axis ticks
        String[] ticksY = null;
        /// <summary>
        /// Samples are expected in time order, oldest first; DrawLines treats the last entry as the
        /// newest.
        /// </summary>
        List<SpeedPoint> listSP = new List<SpeedPoint>();
        
        // define color
        private Color textColor = Color.FromArgb(255, 206, 70);
        private Color axisColor = Color.FromArgb(0, 128,64);
        private Color lineDashColor = Color.FromArgb(64, 64, 64);
        private Color speedColor = Color.White;

        // define margin
        private float marginLeft = 20;
        private float marginRight = 5;
        private float marginTop = 5;
        private float marginBottom = 5;
        /// <summary>
        /// Value ranges that ScaleX, ScaleY and ToPoint map onto the plot area; each maximum must
        /// differ from its minimum.
        /// </summary>
        private float maxX = 600;
        private float minX = 0;
        private float maxY = 100;
        private float minY = 0;

        private bool markMaxValue = true;
        private bool smooth = false;

        public SpeedChart()
        {
            // Double buffering avoids flicker when the chart is repainted often.
            this.DoubleBuffered = true;
            this.BackColor = Color.Black;
            this.Load += new System.EventHandler(this.SpeedChart_Load);
        }

        #endregion

        #region Public Fields
        /// <summary>
        /// One sample; a new one defaults to speed 0 at the current time.
        /// </summary>
        public class SpeedPoint
        {            
            public SpeedPoint()
            {
                this.Speed = 0;
                this.Time = DateTime.Now;
            }
            public float Speed { get; set; }
            public DateTime Time { get; set; }
            
        }
        /// <summary>
        /// Appends without sorting or repainting, so samples must be added in time order.
        /// </summary>
        public void AddSpeedPoint(DateTime t, float speed)
        {
            SpeedPoint sp = new SpeedPoint();
            sp.Time = t;
            sp.Speed = speed;
            listSP.Add(sp);
        }
        public void ClearSpeedPoints()
        {
            listSP.Clear();
        }
        public Color TextColor { get => textColor; set => textColor = value; }
        public Color AxisColor { get => axisColor; set => axisColor = value; }
        public Color LineDashColor { get => lineDashColor; set => lineDashColor = value; }
        public Color SpeedColor { get => speedColor; set => speedColor = value; }
        public float MarginLeft { get => marginLeft; set => marginLeft = value; }
        public float MarginRight { get => marginRight; set => marginRight = value; }
        public float MarginTop { get => marginTop; set => marginTop = value; }
        public float MarginBottom { get => marginBottom; set => marginBottom = value; }
        public float MaxX { get => maxX; set => maxX = value; }
        public float MinX { get => minX; set => minX = value; }
        public float MaxY { get => maxY; set => maxY = value; }
        public float MinY { get => minY; set => minY = value; }
        public string[] TicksX { get => ticksX; set => ticksX = value; }
        public string[] TicksY { get => ticksY; set => ticksY = value; }
        /// <summary>
        /// Pixels per x unit. Example: width 625 with margins 20 and 5 over the default range 0 to
        /// 600 gives 1.
        /// </summary>
        public float ScaleX
        {
            get
            {
                return (this.Width - marginLeft - marginRight) / (MaxX-MinX) ;
            }
        }
        /// <summary>
        /// Pixels per y unit. Example: height 110 with margins 5 and 5 over 0 to 100 gives 1.
        /// </summary>
        public float ScaleY
        {
            get
            { 
                return (this.Height - marginTop - marginBottom) / (MaxY-MinY);
            }
        }
        public bool MarkMaxValue { get => markMaxValue; set => markMaxValue = value; }
        public bool Smooth { get => smooth; set => smooth = value; }
        #endregion

        #region Private, Protected, Internal Methods

        private void SpeedChart_Load(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Maps a chart value to pixels, flipping y so larger values sit higher. With both scales
        /// at 1 and a 110 px height, (300, 50) becomes (320, 55).
        /// </summary>
        private PointF ToPoint(float x, float y)
        {
            return new PointF((x - minX)*ScaleX + marginLeft,this.Height - marginBottom - (y - minY)*ScaleY);
        }
        private void DrawText(PaintEventArgs e)
        {
            var g = e.Graphics;
            using (var myBrush = new SolidBrush(this.textColor))
            {
                using (var pen = new Pen(this.textColor))
                {
                    using (var axisPen = new Pen(this.axisColor))
                    using (var font = new Font(fontName, fontSize))
                    {
                        SizeF realSize;
                        // draw ticks y
                        if (ticksY != null)
                        {
                            // Y labels are spaced evenly from the bottom (first entry) to the top
                            // (last entry), right-aligned left of the axis and centered on their
                            // line; they ignore MinY and MaxY. Spacing needs at least two entries;
                            // five entries over a 100 px plot are 25 px apart.
                            for (int i = 0; i < this.ticksY.Length; i++)
                            {
                                realSize = g.MeasureString(this.ticksY[i], font);
                                g.DrawString(this.ticksY[i], font, myBrush, new PointF(this.marginLeft - realSize.Width - offsetFromAxis, this.Height - this.marginBottom - i * (this.Height - this.marginTop - this.marginBottom) / (ticksY.Length - 1) - realSize.Height / 2));
                                // No grid line for the first tick, which lies on the bottom axis.
                                if (i != 0)
                                {
                                    g.DrawLine(axisPen, new PointF(this.marginLeft, this.Height - this.marginBottom - i * (this.Height - this.marginTop - this.marginBottom) / (ticksY.Length - 1)), new PointF(this.Width - this.marginRight, this.Height - this.marginBottom - i * (this.Height - this.marginTop - this.marginBottom) / (ticksY.Length - 1)));
                                }

                            }
                        }
                        // draw ticks x
                        if (ticksX != null)
                        {
                            // X ticks are spaced evenly across the plot width, each with a 2 px
                            // mark at the bottom axis and a label centered below it.
                            for (int i = 0; i < this.ticksX.Length; i++)
                            {
                                g.DrawLine(pen, new PointF(i * (this.Width - this.marginLeft - this.marginRight) / (this.ticksX.Length - 1) + this.MarginLeft, this.Height - this.marginBottom -1), new PointF(i * (this.Width - this.marginLeft - this.marginRight) / (this.ticksX.Length - 1) + this.MarginLeft, this.Height - this.marginBottom +1));
                                realSize = g.MeasureString(this.ticksX[i], font);
                                g.DrawString(this.ticksX[i], font, myBrush, new PointF(i * (this.Width - this.marginLeft - this.marginRight) / (this.ticksX.Length - 1) + this.MarginLeft - realSize.Width / 2, this.Height - this.marginBottom + offsetFromAxis));

                                // The first and last ticks fall on the left and right axes, so
                                // they get no grid line.
                                if (i != 0 && i!=this.ticksX.Length - 1)
                                {
                                    g.DrawLine(axisPen, new PointF(i * (this.Width - this.marginLeft - this.marginRight) / (this.ticksX.Length - 1) + this.MarginLeft, this.Height - this.marginBottom), new PointF(i * (this.Width - this.marginLeft - this.marginRight) / (this.ticksX.Length - 1) + this.MarginLeft, this.marginTop));
                                }
                            }
                        }
                    }
                        
                }

            }

        }
        /// <summary>
        /// Draws a small downward triangle whose tip is 2 px above the point, with the value
        /// centered above it.
        /// </summary>
        private void MarkMaxPoint(Graphics graphic, Color color, PointF point, float value)
        {
            using (SolidBrush brush = new SolidBrush(color))
            using (var font = new Font(fontName, fontSize))
            {
                graphic.FillPolygon(brush, new PointF[]{
                    new PointF(point.X,point.Y - 2),
                    new PointF(point.X-4,point.Y-2-4),
                    new PointF(point.X+4,point.Y-2-4)
                });
                // draw text
                var realSize = graphic.MeasureString(value.ToString(), font);
                graphic.DrawString(value.ToString(), font, brush, new PointF(point.X - realSize.Width / 2, point.Y - 4 - 8 - realSize.Height / 2));

            }
        }

        private void DrawLines(PaintEventArgs e)
        {
            var g = e.Graphics;
            // Smooth turns on high-quality rendering for the speed line; otherwise default quality
            // is used.
            if (smooth == true)
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.High;
            }
            else
            {
                g.CompositingQuality = CompositingQuality.Default;
                g.SmoothingMode = SmoothingMode.Default;
                g.InterpolationMode = InterpolationMode.Default;
            }
            using (Pen pen = new Pen(this.SpeedColor))
            {
                lock(new object())
                { 
                    // A line needs at least two samples.
                    if(listSP.Count>1)
                    {
                        // x = Maxx - (t1-t2) second
                        // Note list in order
                        SpeedPoint lastsp = listSP[listSP.Count - 1];// most recent                       
                        List<PointF> usedlist = new List<PointF>();
                        foreach (var x in listSP)
                        {
                                // x is MaxX minus the whole seconds before the newest sample, both
                                // truncated to int, so the newest sample sits at MaxX. Example:
                                // MaxX 600 and a sample 30.7 s older give 570. Samples MaxX or
                                // more seconds old get x <= 0 and are dropped.
                                int t = (int)MaxX - (int)(lastsp.Time.Subtract(x.Time).TotalSeconds);
                                if (t > 0)// add sp in maxx second
                                {
                                    PointF newpoint = ToPoint(t, x.Speed);
                                    usedlist.Add(newpoint);
                                }
                        }
                        // Two points are still needed after old samples are dropped.
                        if (usedlist.Count > 1)
                        {
                            g.DrawLines(pen, usedlist.ToArray());
                        }

                    }
                }
                
            }
        }
        /// <summary>
        /// Frames the plot with the left and right edges and the bottom axis; there is no top line.
        /// </summary>
        private void DrawAxis(PaintEventArgs e)
        {
            // Draw axis lines
            var g = e.Graphics;
            using (Pen myPen = new Pen(this.axisColor))
            {
                g.DrawLine(myPen, new PointF(this.marginLeft,this.marginTop), new PointF(this.marginLeft,this.Height - this.marginBottom));
                g.DrawLine(myPen, new PointF(this.Width - this.marginRight,this.marginTop), new PointF(this.Width - this.marginRight,this.Height - this.marginBottom));
                g.DrawLine(myPen, this.marginLeft, this.Height - this.marginBottom, this.Width - this.marginRight, this.Height - this.marginBottom);                
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The call order sets the layering: frame first, then labels and grid, then the speed
            // line on top.
            DrawAxis(e);
            DrawText(e);
            DrawLines(e);
        }

        #endregion
    }
}
