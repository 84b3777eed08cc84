// Stand-in for the host's marker number of a graph (from 1): the code reads and sets it as an int or an unsigned int.
namespace Agilent.SA.Graph {
    public struct MarkerNumber {
        private readonly int _value;

        public MarkerNumber(int value) { _value = value; }

        public static implicit operator MarkerNumber(int value) { return new MarkerNumber(value); }
        public static implicit operator MarkerNumber(uint value) { return new MarkerNumber((int)value); }
        public static implicit operator MarkerNumber(ushort value) { return new MarkerNumber(value); }
        public static implicit operator MarkerNumber(short value) { return new MarkerNumber(value); }
        public static implicit operator int(MarkerNumber n) { return n._value; }
        public static implicit operator uint(MarkerNumber n) { return (uint)n._value; }

        /// <summary>The marker number an action's argument holds (a number or a marker number).</summary>
        public static int Of(object argument) {
            return argument is MarkerNumber ? ((MarkerNumber)argument)._value : System.Convert.ToInt32(argument);
        }

        public override string ToString() { return _value.ToString(); }
    }
}
