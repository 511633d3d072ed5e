/*
 * Draws three dots across the middle of a split container's splitter bar, with size, spacing and
 * brush adjustable but held to floor values. The constructor sets a splitter width of 10 before
 * InitializeComponent runs, and the width, diameter and spacing setters raise lower values to 10,
 * 7 and 14. OnPaint lets the base paint first, then fills the dots around the splitter rectangle's
 * centre. While the splitter is fixed it swaps in the inactive-border system brush and restores
 * the configured brush afterwards.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALBEVIA.Common.Controls
{
    public class MeldanoSplitContainerDotted : SplitContainer
    {
        private int _dotDiameter = 7;

        private int _dotsDistance = 14;

        private Brush _dotsBrush;
        private readonly int _DefaultMinDotDiameter= 7;
        private readonly int _DefaultMinDotsDistance= 14;
        private readonly int _DefaultMinSplitterWidth = 10;
        private readonly Brush _DefaultDotBrush = SystemBrushes.ControlDarkDark;
        private IContainer components;

        public MeldanoSplitContainerDotted()
        {

            base.SplitterWidth = _DefaultMinSplitterWidth;
            this.InitializeComponent();
        }

        /// <summary>
        /// Hides the base property so values below 10 become 10; code holding the control as a
        /// plain SplitContainer reaches the base setter and skips this clamp.
        /// </summary>
        public virtual int SplitterWidth
        {
            get
            {
                return base.SplitterWidth;
            }
            set
            {
                if (value < this._DefaultMinSplitterWidth)
                {
                    value = this._DefaultMinSplitterWidth;
                }
                base.SplitterWidth = value;
            }
        }

        /// <summary>
        /// Starts at the minimum of 7, and the setter raises anything below 7 to 7.
        /// </summary>
        public virtual int DotDiameter
        {
            get
            {
                return this._dotDiameter;
            }
            set
            {
                if (value < this._DefaultMinDotDiameter)
                {
                    value = this._DefaultMinDotDiameter;
                }
                this._dotDiameter = value;
            }
        }

        /// <summary>
        /// Offset of each outer dot from the middle one; values below 14 become 14.
        /// </summary>
        public virtual int DotsDistance
        {
            get
            {
                return this._dotsDistance;
            }
            set
            {
                if (value < this._DefaultMinDotsDistance)
                {
                    value = this._DefaultMinDotsDistance;
                }
                this._dotsDistance = value;
            }
        }

        /// <summary>
        /// Falls back to the system dark control brush on first read; assigning null brings that
        /// default back on the next read.
        /// </summary>
        public Brush DotsBrush
        {
            get
            {
                if (this._dotsBrush == null)
                {
                    this._dotsBrush = this._DefaultDotBrush;
                }
                return this._dotsBrush;
            }
            set
            {
                this._dotsBrush = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Kept so the fixed-splitter brush swap below is only temporary and is undone at the
            // end.
            Brush brush = this.DotsBrush;
            if (base.IsSplitterFixed)
            {
                this.DotsBrush = SystemBrushes.InactiveBorder;
            }
            base.OnPaint(e);
            // Centre of the splitter rectangle, shifted up and left by one pixel; e.g. Left 100
            // and Width 10 give X = 100 - 1 + 5 = 104.
            Point point = new Point(base.SplitterRectangle.Left - 1 + base.SplitterRectangle.Width / 2, base.SplitterRectangle.Top - 1 + base.SplitterRectangle.Height / 2);
            if (base.Orientation == Orientation.Horizontal)
            {
                // In horizontal orientation the splitter bar is wide and low, so the three dots run
                // along it at X, X - distance and X + distance, each vertically centred on it.
                e.Graphics.FillEllipse(this.DotsBrush, point.X, point.Y - this.DotDiameter / 2, this.DotDiameter, this.DotDiameter);
                e.Graphics.FillEllipse(this.DotsBrush, point.X - this.DotsDistance, point.Y - this.DotDiameter / 2, this.DotDiameter, this.DotDiameter);
                e.Graphics.FillEllipse(this.DotsBrush, point.X + this.DotsDistance, point.Y - this.DotDiameter / 2, this.DotDiameter, this.DotDiameter);
            }
            else
            {
                // In vertical orientation the bar is tall and narrow, so the ellipses' top edges
                // sit at Y, Y - distance and Y + distance, each horizontally centred on the bar.
                e.Graphics.FillEllipse(this.DotsBrush, point.X - this.DotDiameter / 2, point.Y, this.DotDiameter, this.DotDiameter);
                e.Graphics.FillEllipse(this.DotsBrush, point.X - this.DotDiameter / 2, point.Y - this.DotsDistance, this.DotDiameter, this.DotDiameter);
                e.Graphics.FillEllipse(this.DotsBrush, point.X - this.DotDiameter / 2, point.Y + this.DotsDistance, this.DotDiameter, this.DotDiameter);
            }
            this.DotsBrush = brush;
        }
        #region dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion dispose
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

    }
}
