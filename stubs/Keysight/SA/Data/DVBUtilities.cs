// Stand-in for the host's digital-video helpers: readout digit grouping and the selected channel plan (the stand-in has no plan data, so a plan holds no channels).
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

        /// <summary>
        /// Names the channel plan selected by "DVB Channel Table" and gives its table; the stand-in
        /// knows no plans, so the table comes back empty.
        /// </summary>
        public void GetPlanTable(IDataDictionary data, ref Hashtable table, ref string tableName) {
            IEnumParameter plan = data == null ? null : data.SafeGet<IEnumParameter>("DVB Channel Table");
            tableName = plan == null ? string.Empty : plan.Value.ToString();
            table = new Hashtable();
        }
    }
}
