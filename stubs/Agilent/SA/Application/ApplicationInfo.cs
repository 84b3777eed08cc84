// Stand-in for the host's description of an application (mode): its name and SCPI name.
namespace Agilent.SA.Application {
    public class ApplicationInfo {
        public ApplicationInfo(string name, string scpiName) {
            Name = name;
            ScpiName = scpiName;
        }

        public string Name { get; private set; }
        public string ScpiName { get; private set; }
    }
}
