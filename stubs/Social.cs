// Stand-in for sign-in and Play Games (UnityEngine.Social, SocialPlatforms and the GooglePlayGames
// real-time multiplayer calls), not the real services: the local player signs in, score and
// achievement reports are accepted and go nowhere, and with no game server a quick match finds no
// opponent and a message sent reaches nobody.
using System;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback) { callback(true); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(true); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback) { callback(true); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public RealTimeMultiplayerClient RealTime { get; } = new RealTimeMultiplayerClient();
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public interface RealTimeMultiplayerListener
	{
		void OnRoomConnected(bool success);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class RealTimeMultiplayerClient
	{
		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
		{
			listener.OnRoomConnected(false);
		}

		public void SendMessageToAll(bool reliable, byte[] data) { }
	}
}
