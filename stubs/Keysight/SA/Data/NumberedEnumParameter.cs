// Stand-in for the host's enum parameter read as a number: readers through IEnumParameter get the member's number
// (cast to the enum, or compared with a member's number), as the Bluetooth in-band spurious screen reads its measure
// method; the parameter itself keeps the member, its choices and labels.
namespace Keysight.SA.Data {
    public class NumberedEnumParameter : EnumParameter, IEnumParameter {
        public NumberedEnumParameter(string name, object value) : base(name, value.GetType(), value) {
        }

        dynamic IEnumParameter.Value {
            get { object v = base.Value; return v == null ? null : (object)System.Convert.ToInt32(v); }
            set { base.Value = value; }
        }
    }
}
