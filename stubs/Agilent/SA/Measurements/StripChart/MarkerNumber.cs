// Stand-in for the host's selected marker number of the strip chart: a marker from 1, taken as a
// signed or an unsigned number (the graphs count markers unsigned, the marker arrays signed).
namespace Agilent.SA.Measurements.StripChart {
    public struct MarkerNumber {
        private readonly int _value;

        public MarkerNumber(int value) {
            _value = value;
        }

        public static implicit operator int(MarkerNumber number) {
            return number._value;
        }

        public static implicit operator uint(MarkerNumber number) {
            return (uint)number._value;
        }

        /// <summary>The same marker as a graph counts it.</summary>
        public static implicit operator Agilent.SA.Graph.MarkerNumber(MarkerNumber number) {
            return number._value;
        }

        /// <summary>The marker number an action's argument holds (a number or a marker number).</summary>
        public static int Of(object argument) {
            return argument is MarkerNumber ? ((MarkerNumber)argument)._value : System.Convert.ToInt32(argument);
        }

        public override string ToString() {
            return _value.ToString();
        }
    }
}
