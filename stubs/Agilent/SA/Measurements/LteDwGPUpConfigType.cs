// Stand-in for the LTE measurements' special subframe (DwPTS/GP/UpPTS) configuration enum: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum LteDwGPUpConfigType {
        Config0,
        Config1,
        Config2,
        Config3,
        Config4,
        Config5,
        Config6,
        Config7,
        Config8,
        Config9,
        LteDwGPUpConfigType_0 = Config0,
        LteDwGPUpConfigType_1 = Config1,
        LteDwGPUpConfigType_2 = Config2,
        LteDwGPUpConfigType_3 = Config3,
        LteDwGPUpConfigType_4 = Config4,
        LteDwGPUpConfigType_5 = Config5,
        LteDwGPUpConfigType_6 = Config6,
        LteDwGPUpConfigType_7 = Config7,
        LteDwGPUpConfigType_8 = Config8,
        LteDwGPUpConfigType_9 = Config9,
    }
}
