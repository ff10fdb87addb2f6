/*
 * Draws MarqueeText on one line and, once started, scrolls it left one pixel per timer tick when
 * it is wider than the panel. A second copy follows 50 pixels behind. When the first copy has
 * fully scrolled out, the position jumps to where that second copy was, so the loop looks
 * continuous. Each return to position 0 pauses for 150 ticks. Start and Stop switch the timer, and
 * Stop rewinds to the start.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    public class SmoothMarqueePanel : Panel
    {
        private Timer timer = new Timer();
        private String text;
        public String MarqueeText
        {
            get { return this.text; }
            set 
            {
                this.text = value;
                // A new text restarts at the left edge and is measured in pixels with the panel's
                // font. The repaint is queued through BeginInvoke and skipped while no handle
                // exists.
                this.position = 0;
                using (System.Drawing.Graphics g = this.CreateGraphics())
                    this.textLength = (int)(g.MeasureString(this.text, this.Font).Width);
                if (this.IsHandleCreated)
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        this.Invalidate();
                    }));
            }
        }

        private int textLength = 0;
        private int position = 0;

        /// <summary>
        /// Milliseconds between ticks. The new interval reaches the timer only once the handle
        /// exists; before that only the field changes.
        /// </summary>
        private int speed = 20;
        public int Speed 
        {
            get { return this.speed; }
            set 
            {
                this.speed = value;
                if (this.IsHandleCreated)
                    this.BeginInvoke((MethodInvoker)(() =>
                        timer.Interval = value));
                
            }
        }

        /// <summary>
        /// Ticks left to pause; 150 ticks at 20 ms is about 3 seconds.
        /// </summary>
        private int delay = 0;
		
        public SmoothMarqueePanel() {
            this.DoubleBuffered = true;
            this.timer.Enabled =  false;
            this.timer.Interval = 20;
            this.timer.Tick += new EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e) {
            // Text that fits the panel stays still.
            if (this.textLength < this.Width)
                return;

            if (this.delay > 0)
            {
                this.delay--;
                return;
            }

            // For a 300-pixel text the position runs 0 to -300, then jumps to 50. The trailing
            // copy was drawn at -300 + 300 + 50 = 50, so nothing visibly jumps. The position then
            // counts down to 0 and pauses.
            this.position -= 1;
            if (this.position <= -(this.textLength))
            {
                this.position = 50;
            }
            else if (this.position == 0)
            {
                this.delay = 150;
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e) {
            using (var br = new System.Drawing.SolidBrush(this.ForeColor))
            {
                e.Graphics.DrawString(this.text, this.Font, br, new System.Drawing.PointF(this.position, 0));
                // The trailing copy is only needed when the text overflows the panel.
                if (textLength > Width)
                    e.Graphics.DrawString(this.text, this.Font, br, new System.Drawing.PointF(position + textLength + 50, 0));
            }
        }

        /// <summary>
        /// Resumes from the current position and pause count without resetting them.
        /// </summary>
        public void Start() {
            if (!this.timer.Enabled)
                this.timer.Enabled = true;
        }

        /// <summary>
        /// Clears any pending pause and repaints the text at its start.
        /// </summary>
        public void Stop() {
            this.timer.Enabled = false;
            this.delay = 0;
            this.position = 0;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing) {
            // The timer stops ticking with the panel.
            if (disposing)
                this.timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
