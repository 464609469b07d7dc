#if UNITY_ANDROID
namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// Delegate for the Native layer to call when it's pushing an achievement unlocking progress change notification into
    /// Unity.
    /// </summary>
    ///
    /// <param name="id">Achievement ID for the achievement whose progress is being changed.</param>
    /// <param name="progress">The new progress of the achievement.</param>
    /// <param name="callback">Callback to execute once this method has returned.</param>
    internal delegate void ReportProgress(String id, double progress, Action<bool> callback);
}
#endif
