namespace GooglePlayGames.BasicApi.SavedGame
{
	using System;

	/// <summary>
	/// Metadata about saved game data stored on the server.
	/// </summary>
	public interface ISavedGameMetadata
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata"/> is currently
		/// open for reading or writing.
		/// </summary>
		/// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
		bool IsOpen { get; }

		/// <summary>
		/// Gets the filename of the saved game.
		/// </summary>
		/// <value>The filename.</value>
		string Filename { get; }

		/// <summary>
		/// Gets the description of the saved game.
		/// </summary>
		/// <value>The description.</value>
		string Description { get; }

		/// <summary>
		/// Gets a url that can be used to retrieve a cover image for this save.
		/// </summary>
		/// <value>The cover image URL.</value>
		string CoverImageURL { get; }

		/// <summary>
		/// Gets the total time played in the saved game.
		/// </summary>
		/// <value>The total time played.</value>
		TimeSpan TotalTimePlayed { get; }

		/// <summary>
		/// Gets the last modified timestamp.
		/// </summary>
		/// <value>The last modified timestamp.</value>
		DateTime LastModifiedTimestamp { get; }
	}
}
