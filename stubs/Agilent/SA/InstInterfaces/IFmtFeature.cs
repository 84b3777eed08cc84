// Stand-in for the host's IFmtFeature: the frequency mask trigger's masks (upper and lower), as the FMT menus edit them.
namespace Agilent.SA.InstInterfaces {
    public interface IFmtFeature {
        // Empties the mask of the given FmtMaskType (as int).
        void PresetMask(int maskType);
        void PresetAllMasks();
        void CreateNewMask();
        void BuildMaskFromTrace();
    }
}
