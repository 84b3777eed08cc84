// Stand-in for the host's result of a results table: its name, its category's name, whether it is shown, and its value.
namespace Agilent.SA.Measurements {
    public interface ICategoryItem {
        string Name { get; }
        string CategoryName { get; }
        bool Enabled { get; }
        object Value { get; }
        ICategory Parent { get; set; }
    }
}
