// Stand-in for the host's save/recall helper: the user's own folder, under which the application keeps its files.
using System;

namespace Agilent.SA.Utils {
    public static class SaveRecallHelper {
        public static string GetPersonalFolder(Environment.SpecialFolderOption option) {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal, option);
        }
    }
}
