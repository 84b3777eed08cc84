// Stand-in for the host's command of a summary (SAM) command table that reads and writes one value of a list
// parameter array: the first suffix picks the list, the second the value in it.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class TwoDimensionalScpiCommand {
        public TwoDimensionalScpiCommand(string name, IListParameterArray array) {
            Name = name;
            ObjectKeyName = name;
            Array = array;
            Suffix1Base = 1;
            Suffix2Base = 1;
        }

        public string Name { get; private set; }
        public string ObjectKeyName { get; set; }
        public IListParameterArray Array { get; private set; }
        public int Suffix1Base { get; set; }
        public int Suffix2Base { get; set; }
        /// <summary>The largest value allowed, where a parameter sets it.</summary>
        public IParameter DynamicMax { get; set; }
        public int FirstScpiIndex { get; set; }
        public int SecondScpiIndex { get; set; }

        private ParameterList List {
            get {
                int first = FirstScpiIndex - Suffix1Base;
                return first >= 0 && first < Array.Size ? Array[first].Value : null;
            }
        }

        public bool IsActive {
            get {
                ParameterList list = List;
                int second = SecondScpiIndex - Suffix2Base;
                return list != null && second >= 0 && second < list.Count;
            }
        }

        public object CurrentValue {
            get { return IsActive ? List[SecondScpiIndex - Suffix2Base] : null; }
            set {
                if (!IsActive)
                    return;
                IListParameter parameter = Array[FirstScpiIndex - Suffix1Base];
                ParameterList list = new ParameterList(parameter.Value.ItemType);
                list.AddRange(parameter.Value);
                list[SecondScpiIndex - Suffix2Base] = value;
                parameter.Value = list;
            }
        }
    }
}
