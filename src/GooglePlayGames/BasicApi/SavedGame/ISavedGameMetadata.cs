namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;

    /// <summary>
    /// Read-only description of a saved game. It holds no save data; that data travels separately
    /// as byte arrays, as in ConflictCallback. Implementations only expose these values and offer
    /// no way to change them.
    /// </summary>
    public interface ISavedGameMetadata
    {

        /// <summary>
        /// Gets a value indicating whether this instance is open on another platform.
        /// </summary>
        /// <value><c>true</c> if this instance is open on another platform; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }
        /// <summary>
        /// gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the description of the file.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the URL of the cover image.
        /// </summary>
        /// <value>The URL of the cover image.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// gets the total time played.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }
        /// <summary>
        /// gets the last modified timestamp.
        /// </summary>
        /// <value>The last modified timestamp.</value>
        DateTime LastModifiedTimestamp { get; }
    }
}
