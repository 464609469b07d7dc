#if !UNITY_IOS

namespace GooglePlayGames.BasicApi.SavedGame
{
    using GooglePlayGames.Native;
    using UnityEngine.SocialPlatforms;

    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses the specified meta data.
        /// </summary>
        /// <param name="chosenMetadata">The metadata the caller has decided to pick. </param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);
}

#endif
