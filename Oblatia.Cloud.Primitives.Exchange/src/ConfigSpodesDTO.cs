/*
 * Holds three optional device settings (profile sorting mode, compatibility mode and daily
 * diagnostics recording period) in nullable fields. As a record, two instances are equal when all
 * three fields match, nulls included.
 */
using Oblatia.Cloud.Primitives.Exchange;

namespace Oblatia.Cloud.Primitives.Exchange
{
    record ConfigSpodesDTO
    {
        ProfileSortingMode? ProfileSortingMode;

        CompatibilityMode? CompatibilityMode;

        DailySelDiagnosticsRecordingPeriod? DailySelDiagnosticsRecordingPeriod;

        /// <summary>
        /// Sets all three settings together.
        /// </summary>
        private ConfigSpodesDTO(ProfileSortingMode profileSortingMode, CompatibilityMode compatibilityMode, DailySelDiagnosticsRecordingPeriod dailySelDiagnosticsRecordingPeriod)
        {
            ProfileSortingMode = profileSortingMode;
            CompatibilityMode = compatibilityMode;
            DailySelDiagnosticsRecordingPeriod = dailySelDiagnosticsRecordingPeriod;
        }

        /// <summary>
        /// Each one-argument constructor fills only its own setting and leaves the other two null.
        /// </summary>
        private ConfigSpodesDTO(ProfileSortingMode profileSortingMode)
        {
            ProfileSortingMode = profileSortingMode;
        }

        private ConfigSpodesDTO(CompatibilityMode compatibilityMode)
        {
            CompatibilityMode = compatibilityMode;
        }

        private ConfigSpodesDTO(DailySelDiagnosticsRecordingPeriod dailySelDiagnosticsRecordingPeriod)
        {
            DailySelDiagnosticsRecordingPeriod = dailySelDiagnosticsRecordingPeriod;
        }

    }
}
