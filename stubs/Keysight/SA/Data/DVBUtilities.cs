// Stand-in for the host's digital-video helpers: readout digit grouping and the selected channel plan (the stand-in knows one plan, the UHF band's 8 MHz channels 21 to 69, whatever table is selected).
using System.Collections;
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public class DVBUtilities {
        /// <summary>Key suffixes of a plan table: first channel, channel count, and a channel's centre frequency.</summary>
        public const string Name_StartChan = "StartChan";
        public const string Name_ChanNum = "ChanNum";
        public const string Name_ChanCF = "ChanCF";

        public string InsertSpaceEveryThreeDigit(string text) {
            return Agilent.SA.Common.InsertWhiteSpace.Format(text);
        }

        public const int FirstChannel = 21, LastChannel = 69;
        public const double FirstChannelCF = 474e6, ChannelSpacing = 8e6;

        /// <summary>
        /// Names the channel plan selected by "DVB Channel Table" and gives its table: "name.StartChan"
        /// the first channel, "name.ChanNum" the channels after it, and "name.N" each channel's own
        /// table with its centre frequency under "name.N.ChanCF".
        /// </summary>
        public void GetPlanTable(IDataDictionary data, ref Hashtable table, ref string tableName) {
            IEnumParameter plan = data == null ? null : data.SafeGet<IEnumParameter>("DVB Channel Table");
            tableName = plan == null ? string.Empty : plan.Value.ToString();
            table = new Hashtable();
            table[tableName + "." + Name_StartChan] = FirstChannel;
            table[tableName + "." + Name_ChanNum] = LastChannel - FirstChannel;
            for (int n = FirstChannel; n <= LastChannel; n++) {
                string key = tableName + "." + n;
                table[key] = new Hashtable { { key + "." + Name_ChanCF, FirstChannelCF + (n - FirstChannel) * ChannelSpacing } };
            }
        }
    }
}
