// Stand-in for the host's LTE-Advanced editor helper: moves a carrier's allocation users between the
// user mapping and the description the resource block editor shows.
using Agilent.Vsa.LTE;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvCommon {
    public class UIHelper {
        public void PopulateRbAllocData(_DemodLTE demod, int carrier, IDataDictionary data, LteCevmUserMapping mapping) {
            Fill(demod.DownlinkUsers, mapping.DownlinkUsers);
            Fill(demod.UplinkUsers, mapping.UplinkUsers);
        }

        public void ApplyRbAllocData(_DemodLTE demod, int carrier, IDataDictionary data, LteCevmUserMapping mapping) {
            mapping.DownlinkUsers = demod.DownlinkUsers.Count;
            mapping.UplinkUsers = demod.UplinkUsers.Count;
        }

        private static void Fill<T>(LteList<T> users, int count) where T : new() {
            while (users.Count < count) users.Add();
            while (users.Count > count) users.Delete(users.Count - 1);
        }
    }
}
