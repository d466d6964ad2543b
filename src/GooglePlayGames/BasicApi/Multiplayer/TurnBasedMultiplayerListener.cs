/*
 * Declares a callback that takes a turn-based match and a flag saying whether to launch it
 * automatically.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
	using UnityEngine;

	public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch);
}
