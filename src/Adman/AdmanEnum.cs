/*
 * Declares two enumerations for the ad module: TagName lists element names, and AdmanState lists
 * states that ad handling can report.
 */
namespace Adman
{
    public enum TagName
    {
        CompanionAds, 
        Duration, 
        Impression, 
        Creative, 
        TrackingEvents, 
        StaticResource, 
        MediaFiles,
        Extensions
    };

    /// <summary>
    /// No member has an explicit value, so each is numbered from zero in declared order, and
    /// inserting one shifts every later value.
    /// </summary>
    public enum AdmanState
    {
        Initial,
        FetchingInfo,
        FirstQuartile,
        Midpoint,
        SecondQuartile,
        ThirdQuartile,
        ReadyForPlayback,
        MissingAd,
        PlaybackAction,
        Playing,
        Rewind,
        Paused,
        Impression,
        PlaybackStarted,
        PlaybackResumed,
        PlaybackStopped,
        PlaybackCompleted,
        Error
    };
}
