// Stand-in for the host's alignment service: no hardware to align; it keeps when the noise floor was last characterized and when the prompt was postponed.
using System;

namespace Agilent.SA.InstInterfaces {
    public class AlignmentService : IAlignmentService {
        /// <summary>How long a noise floor characterization stays good.</summary>
        public static readonly TimeSpan NoiseFloorValidity = TimeSpan.FromDays(7);

        public DateTime NoiseFloorPostponedTime { get; set; } = DateTime.MinValue;

        /// <summary>When the noise floor was last characterized; never, until CharacterizeNoiseFloorAlignment runs.</summary>
        public DateTime? NoiseFloorCharacterizedTime { get; private set; }

        public bool CheckNoiseFloorAlignExpired() {
            return NoiseFloorCharacterizedTime == null || DateTime.Now - NoiseFloorCharacterizedTime.Value > NoiseFloorValidity;
        }

        public void CharacterizeNoiseFloorAlignment(bool quiet) {
            NoiseFloorCharacterizedTime = DateTime.Now;
        }
    }
}
