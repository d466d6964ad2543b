namespace GooglePlayGames.BasicApi
{
	using UnityEngine;
	using GooglePlayGames.BasicApi.Multiplayer;
	
	// Callbacks for receiving Real Time events.
	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);
}
