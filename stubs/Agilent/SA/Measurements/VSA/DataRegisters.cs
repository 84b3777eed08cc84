// Stand-in for the host's VSA data registers: the numbered registers traces are copied to; OnChange names the register (0-based) that changed.
namespace Agilent.SA.Measurements.VSA {
    public class DataRegisters {
        public delegate void ChangedHandler(int index0);

        private readonly DataRegister[] _registers;

        public DataRegisters(int count) {
            _registers = new DataRegister[count];
            for (int i = 0; i < count; i++) _registers[i] = new DataRegister();
        }

        public event ChangedHandler OnChange;

        public int Count { get { return _registers.Length; } }

        public DataRegister this[int index0] {
            get { return _registers[index0]; }
        }

        /// <summary>Stores the data in register index0 (0-based) and tells the listeners.</summary>
        public void Store(int index0, string dataName, double[] data, System.DateTime time) {
            DataRegister r = _registers[index0];
            r.DataName = dataName;
            r.Data = data;
            r.MeasureTime = time;
            OnChange?.Invoke(index0);
        }
    }
}
