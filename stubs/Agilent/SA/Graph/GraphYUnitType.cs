// Stand-in for the graph library's Y unit kinds; a designer casts one to the Y unit type of the same number.
namespace Agilent.SA.Graph {
    public enum GraphYUnitType {
        DB = (int)Agilent.SA.Types.YUnitType.DB,
    }
}
