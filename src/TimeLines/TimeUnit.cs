/*
 * Holds one entry on a timeline: the object to draw, its time span in seconds, stacking order,
 * position, scale and fade flags. Start and End are stored as given, and an End of -1 marks an
 * open span for which Length also reports -1.
 */
using System.Drawing;
using RipSync.Draws;

namespace RipSync.TimeLines
{
    public class TimeUnit
    {
        private double start = 0;
        /// <summary>
        /// -1 means no end is set; Length reports -1 in that case.
        /// </summary>
        private double end = -1;
        private DrawObject drawObject = null;
        /// <summary>
        /// Units start at stacking order 10.
        /// </summary>
        private int zIndex = 10;
        private Point position = new Point(0, 0);
        private double scale = 1.0;
        private bool fadeIn = false;
        private bool faseOut = false;

        public TimeUnit()
        {
        }

        public DrawObject DrawObject
        {
            get { return drawObject; }
            set { drawObject = value; }
        }

        public int ZIndex
        {
            get { return zIndex; }
            set { zIndex = value; }
        }

        public double Start
        {
            get
            {
                // Both branches return the same value: any start, including negatives, is stored
                // and read unchanged.
                if (start <= 0) return start;
                return start;
            }
            set
            {
                if (value <= 0)
                {
                    start = value;
                }
                else
                {
                    start = value;
                }
            }
        }

        public double End
        {
            get
            {
                // Any negative end is stored as given, and Length then reads the span as having no
                // end.
                if (end < 0) return end;
                return end;
            }
            set
            {
                if (value < 0)
                {
                    end = value;
                }
                else
                {
                    end = value;
                }
            }
        }

        public double Length
        {
            get
            {
                // Example: start 2 and end 5 give 3, end 1 gives 0, and end -1 gives -1.
                if (end < 0) return -1;
                // An end before the start gives no length rather than a negative one, which would
                // read as an unset end.
                return end > start ? end - start : 0;
            }
            set
            {
                if (value < 0)
                {
                    end = -1;
                }
                else
                {
                    // The end is fixed relative to the current start: start 2 with Length 3 sets
                    // end 5, and moving Start afterwards does not move the end.
                    end = start + value;
                }
            }
        }

        public Point Position
        {
            get { return position; }
            set { position = value; }
        }

        public double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public bool FadeIn
        {
            get { return fadeIn; }
            set { fadeIn = value; }
        }

        public bool FadeOut
        {
            // Backed by the faseOut field.
            get { return faseOut; }
            set { faseOut = value; }
        }
    }
}
