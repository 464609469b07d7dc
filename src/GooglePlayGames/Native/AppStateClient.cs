#if UNITY_ANDROID
namespace GooglePlayGames.Native
{
    using GooglePlayGames.BasicApi;

    internal interface AppStateClient {
        /// <summary>
        /// Requests state to load with the specified slot id.
        /// </summary>
        /// <param name="slot">The slot id.</param>
        /// <param name="listener">The OnStateLoadedListener to notify.</param>
        void LoadState(int slot, OnStateLoadedListener listener);


        /// <summary>
        /// Requests to Update the state for the specified slot.
        /// </summary>
        /// <param name="slot">The id for the state slot.</param>
        /// <param name="data">The new data for the slot.</param>
        /// <param name="listener">The listener to notify.</param>
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}
#endif
