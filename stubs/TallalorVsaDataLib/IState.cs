// Stand-in for the VSA data library's IState: the named flags and numbers kept with a block of data.
namespace TallalorVsaDataLib {
    public interface IState {
        bool get_BoolItem(string name, bool defaultValue);
        short get_ShrtItem(string name, short defaultValue);
    }
}
