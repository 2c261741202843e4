/*
 * Holds one timed table entry with a start, an end, a text and a symbol; Copy puts all four into a
 * new Unit.
 */
namespace RipSync.RSTimeTable
{
    public class Unit
    {
        private double start;

        private double end;

        private string text = "";

        private string symbol = "";

        public Unit()
        {
            start = 0.0;
            end = 0.0;
            // Both strings begin empty rather than null.
            text = symbol = "";
        }

        public Unit Copy()
        {
            var unit = new Unit();
            unit.start = start;
            unit.end = end;
            unit.symbol = symbol;
            unit.text = text;
            return unit;
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public string Symbol
        {
            get
            {
                return symbol;
            }
            set
            {
                symbol = value;
            }
        }

        public double Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        public double End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
            }
        }

        public double Length
        {
            get
            {
                return end - start;
            }
            set
            {
                // Setting Length keeps Start and moves End: Start 1.0 with Length 0.5 gives End
                // 1.5. Reading it gives End minus Start.
                end = start + value;
            }
        }
    }
}
