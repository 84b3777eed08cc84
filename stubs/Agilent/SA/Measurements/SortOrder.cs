// Stand-in for the host's SortOrder enum: the choices the signal list sort panel names.
namespace Agilent.SA.Measurements {
    public enum SortOrder {
        Ascending,
        Descending,
    }
}
