// Stand-in for the host's IOneOfNSelectionInfo: one choice of a one-of-N group; its ButtonData is the value it stands for.
namespace Agilent.SA.Application {
    public interface IOneOfNSelectionInfo : ISoftKeyInfo {
        OneOfNInfoList OneOfNList { get; set; }
    }
}
