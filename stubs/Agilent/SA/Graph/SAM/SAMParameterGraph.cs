// Stand-in for the host's summary (SAM) parameter table: each parameter's name, command and value.
namespace Agilent.SA.Graph.SAM {
    public class SAMParameterGraph : SAMGraph {
        public SAMParameterGraph() : base("Parameter", "Command", "Value") {
        }

        public void AddData(string name, string command, string value) {
            int row = Grid.RowsCount;
            Grid.RowsCount = row + 1;
            Grid[row, 0].Value = name;
            Grid[row, 1].Value = command;
            Grid[row, 2].Value = value;
            Grid.Invalidate();
        }
    }
}
