// Stand-in for the host's help topic numbers of the TOI measurement's panels and keys.
namespace Agilent.SA.Measurements.Toi {
    public enum Ids {
        AutoTuneKey = 30400,
        AverageNumberKey = 30401,
        AveragemodeKey = 30402,
        CenterFrequencyStepKey = 30403,
        CenterFrequencyUIKey = 30404,
        ClearWriteKey = 30405,
        DwellTimeKey = 30406,
        FrequencyOffsetKey = 30407,
        FrequencyPanel = 30408,
        LowerToneKey = 30409,
        MaxHoldKey = 30410,
        MeasPreset = 30411,
        MeasSetUpPanel = 30412,
        SpanKey = 30413,
        SpanPanel = 30414,
        SweepControlPanel = 30415,
        SweepPointsKey = 30416,
        SweepTimeKey = 30417,
        TraceDetPanel = 30418,
        UpperToneKey = 30419,
        ZeroSpanMeasPanel = 30420,
        ZeroSpanMeasurementKey = 30421,
        ZeroSpanRBWKey = 30422,
    }
}
