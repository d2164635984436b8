// Stand-in for Google Play Games real-time multiplayer: the room listener interface, participants and the
// real-time client (PlayGamesPlatform.Instance.RealTime). There is no network: CreateQuickGame opens a room
// that waits until the HOST seats an opponent; what the game sends is kept for the host to read; the host hands
// the listener the opponent's messages.
//
// Host hooks (not part of the Play Games API): SetSelf, SeatOpponent, DeliverFromOpponent, SentMessages,
// IsWaiting, Opponent.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>What a room tells the game.</summary>
	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Participant
	{
		public string ParticipantId { get; private set; }
		public string DisplayName { get; private set; }

		public Participant(string participantId, string displayName)
		{
			ParticipantId = participantId;
			DisplayName = displayName;
		}
	}

	/// <summary>One message the game sent to the room.</summary>
	public class SentMessage
	{
		public bool Reliable { get; private set; }
		public byte[] Data { get; private set; }

		public SentMessage(bool reliable, byte[] data)
		{
			Reliable = reliable;
			Data = data;
		}
	}

	public class RealTimeMultiplayerClient
	{
		private PlayGamesPlatform platform;
		private Participant self = new Participant("p_4000", "Player");
		private Participant opponent;
		private RealTimeMultiplayerListener listener;
		private bool waiting;
		private bool connected;

		/// <summary>HOST: every message the game sent while its room was connected, oldest first. Read and Clear() it.</summary>
		public List<SentMessage> SentMessages = new List<SentMessage>();

		internal RealTimeMultiplayerClient(PlayGamesPlatform platform)
		{
			this.platform = platform;
		}

		/// <summary>Opens a room that waits for an opponent (the host's SeatOpponent). Fails when not signed in.</summary>
		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			opponent = null;
			connected = false;
			if (!platform.localUser.authenticated)
			{
				waiting = false;
				PlayGamesPlatform.Log("Cannot open a room: not signed in.");
				listener.OnRoomConnected(false);
				return;
			}
			waiting = true;
			PlayGamesPlatform.Log("Room opened; waiting for an opponent.");
		}

		/// <summary>Leaves the open room (waiting or connected); the listener hears OnLeftRoom. No room: nothing.</summary>
		public void LeaveRoom()
		{
			if (!waiting && !connected)
			{
				return;
			}
			waiting = false;
			connected = false;
			opponent = null;
			PlayGamesPlatform.Log("Left the room.");
			listener.OnLeftRoom();
		}

		/// <summary>Both players, sorted by participant id, while the room is connected; otherwise empty.</summary>
		public List<Participant> GetConnectedParticipants()
		{
			List<Participant> list = new List<Participant>();
			if (connected)
			{
				list.Add(self);
				list.Add(opponent);
				list.Sort(delegate(Participant a, Participant b)
				{
					return string.CompareOrdinal(a.ParticipantId, b.ParticipantId);
				});
			}
			return list;
		}

		public Participant GetSelf()
		{
			return self;
		}

		/// <summary>Kept in SentMessages while the room is connected; dropped otherwise (nobody to send to).</summary>
		public void SendMessageToAll(bool reliable, byte[] data)
		{
			if (!connected || data == null)
			{
				return;
			}
			SentMessages.Add(new SentMessage(reliable, (byte[])data.Clone()));
		}

		/// <summary>HOST: the local player's participant id (must hold a digit) and name. Default "p_4000", "Player".</summary>
		public void SetSelf(string participantId, string displayName)
		{
			CheckId(participantId);
			self = new Participant(participantId, displayName);
		}

		/// <summary>
		/// HOST: an opponent joins the waiting room: the listener hears OnPeersConnected([id]) then
		/// OnRoomConnected(true). The id must hold a digit and differ from the local player's id; the lower id
		/// (ordinal) is listed first, i.e. plays as player 1. Returns false when no room is waiting.
		/// </summary>
		public bool SeatOpponent(string participantId, string displayName)
		{
			CheckId(participantId);
			if (participantId == self.ParticipantId)
			{
				throw new ArgumentException("The opponent's id must differ from the local player's id " + self.ParticipantId);
			}
			if (!waiting)
			{
				PlayGamesPlatform.Log("No room is waiting for an opponent.");
				return false;
			}
			waiting = false;
			connected = true;
			opponent = new Participant(participantId, displayName);
			PlayGamesPlatform.Log("Opponent " + participantId + " joined.");
			listener.OnPeersConnected(new string[] { participantId });
			listener.OnRoomConnected(true);
			return true;
		}

		/// <summary>HOST: hands the listener a message from the seated opponent. Returns false when no room is connected.</summary>
		public bool DeliverFromOpponent(bool reliable, byte[] data)
		{
			if (!connected)
			{
				return false;
			}
			listener.OnRealTimeMessageReceived(reliable, opponent.ParticipantId, data);
			return true;
		}

		/// <summary>HOST: a room is open and waiting for an opponent.</summary>
		public bool IsWaiting
		{
			get { return waiting; }
		}

		/// <summary>HOST: the seated opponent, or null.</summary>
		public Participant Opponent
		{
			get { return opponent; }
		}

		private static void CheckId(string participantId)
		{
			if (participantId == null || !System.Text.RegularExpressions.Regex.IsMatch(participantId, "[0-9]"))
			{
				throw new ArgumentException("A participant id must hold a digit (e.g. \"p_1234\"): " + participantId);
			}
		}
	}
}
