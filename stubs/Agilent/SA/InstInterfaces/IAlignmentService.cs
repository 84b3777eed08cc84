// Stand-in for the host's IAlignmentService: the noise floor alignment state that noise floor extension needs.
using System;

namespace Agilent.SA.InstInterfaces {
    public interface IAlignmentService {
        DateTime NoiseFloorPostponedTime { get; set; }
        bool CheckNoiseFloorAlignExpired();
        void CharacterizeNoiseFloorAlignment(bool quiet);
    }
}
