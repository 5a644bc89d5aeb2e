namespace CinemaDirector
{
    /// <summary>
    /// This enum is used to label CutsceneItems into different categories
    /// </summary>
    public enum CutsceneItemGenre
    {
        /// <summary>
        /// Item is associated to a animatable actor. It can only be on a timeline that has only one actor
        /// </summary>
        ActorItem,
        /// <summary>
        /// AudioClip item found in the GlobalTimeline
        /// </summary>
        AudioClipItem,
        /// <summary>
        /// Camera Item found in the GlobalTimeline
        /// </summary>
        CameraShot,
        /// <summary>
        /// Curve Clip Item found in the Global Timeline
        /// </summary>
        CurveClipItem,
        /// <summary>
        /// CutsceneItem found in the GlobalTimeline
        /// </summary>
        GlobalItem,
        /// <summary>
        /// MecanimActionClip item found in the GlobalTimeline
        /// </summary>
        MecanimItem,
        /// <summary>
        /// CurveClip Item found on the an ActorTimeline
        /// </summary>
        MultiActorCurveClipItem
    }
}
