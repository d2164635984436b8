/*
 * Wraps Google Play Games sign-in, real-time quick-match rooms, leaderboard and achievement calls
 * in a lazily created singleton that is also the room listener. Matchmaking starts only after
 * authentication, and the multiplayer scene loads once the room connects. Game state travels as
 * small byte messages: byte 0 is the protocol version, byte 1 an ASCII type letter, and the fields
 * follow as written by BitConverter. Each Send method clears and refills its own reusable list and
 * broadcasts it to all participants. OnRealTimeMessageReceived accepts a message only when both
 * its type letter and its total length match, reads fields at fixed offsets and passes them to
 * GameBehaviour.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine;
using System;
using System.Collections.Generic;
public class MultiplayerController : RealTimeMultiplayerListener
{


	/// <summary>
	/// Quick match asks for exactly one opponent, so every room is a two-player game.
	/// </summary>
	private uint minimumOpponents = 1;
    private uint maximumOpponents = 1;
    private uint gameVariation = 0;
    

    /// <summary>
    /// Written as byte 0 of every outgoing message; the receiver does not read it.
    /// </summary>
    private byte protocolVersion = 1;

    /// <summary>
    /// Each length is the full packet size, 2 header bytes plus the payload: for 'U' that is 2 +
    /// short 2 + short 2 + uint 4 = 10. The receiver drops any message whose size does not match.
    /// </summary>
    private int updateMessageLength = 10;
    private List<byte> updateMessage;

    /// <summary>
    /// 'S' adds a 4-byte int x position after the 'U' fields: 10 + 4 = 14.
    /// </summary>
    private int updateSkeletonMessageLength = 14;
    private List<byte> updateSkeletonMessage;

    /// <summary>
    /// 'C' and 'K' carry a short, a uint and a one-byte bool: 2 + 2 + 4 + 1 = 9.
    /// </summary>
    private int unitCheckMessageLength = 9;
    private List<byte> unitCheckMessage;

    private int unitKillMessageLength = 9;
    private List<byte> unitKillMessage;

    /// <summary>
    /// 'F' and 'V' carry only the header and a one-byte bool: 2 + 1 = 3.
    /// </summary>
    private  int surrenderMessageLength = 3;
    private List<byte> surrenderMessage;

    private int victoryMessageLength = 3;
    private List<byte> victoryMessage;

    /// <summary>
    /// 'I' carries the header and a 4-byte uint game time: 2 + 4 = 6.
    /// </summary>
    private int incrementMessageLength = 6;
    private List<byte> incrementMessage;



    /// <summary>
    /// Private, so instances come only from Instance. It sizes each message buffer and activates
    /// the Play Games platform, so that activation happens on the first access to Instance.
    /// </summary>
    private MultiplayerController()
    {
        updateMessage = new List<byte>(updateMessageLength);
        updateSkeletonMessage = new List<byte>(updateSkeletonMessageLength);
        incrementMessage = new List<byte>(incrementMessageLength);
        unitCheckMessage = new List<byte>(unitCheckMessageLength);
        unitKillMessage = new List<byte>(unitKillMessageLength);
        surrenderMessage = new List<byte>(surrenderMessageLength);
        victoryMessage = new List<byte>(victoryMessageLength);

        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }


    private static MultiplayerController instance = null;
    /// <summary>
    /// Created on first access, which also activates Play Games through the constructor.
    /// </summary>
    public static MultiplayerController Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new MultiplayerController();
            }

            return instance;
        }
       
    }



    /// <summary>
    /// Runs interactive authentication if needed and then starts matchmaking; if sign-in fails it
    /// only logs, and no match is requested.
    /// </summary>
    public void SignInAndStartMPGame()
    {
      

        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {

            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>            
              {
                  if (success)
                  {
                      Debug.Log("We're signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                      StartMatchMaking();
                     
                  }
                  else
                  {
                      Debug.Log("Oh... we're not signed in.");
                  }
              });
        }
        else
        {
            Debug.Log("You're already signed in.");
            StartMatchMaking();
        }
    }


    /// <summary>
    /// The optional callback runs only after a successful sign-in, or at once when the user is
    /// already signed in; on failure it is never called.
    /// </summary>
    public void SignIn(Action onSignedIn = null)
    {

        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {

            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("We're signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                    if (onSignedIn != null)
                    {
                        onSignedIn();
                    }
                }
                else
                {
                    Debug.Log("Oh... we're not signed in.");
                    
                }
            });
        }
        else
        {
            Debug.Log("You're already signed in.");
            if (onSignedIn != null)
            {
                onSignedIn();
            }
        }
    }

    /// <summary>
    /// The true second argument is the Play Games silent flag, so no sign-in UI is shown; the
    /// result is only logged.
    /// </summary>
    public void TrySilentSignIn()
    {

        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {

            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Silently signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                }
                else
                {
                    Debug.Log("Oh... we're not signed in.");
                }
            }, true);
        }
        else
        {
            Debug.Log("We're already signed in");
        }
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public bool IsAuthenticated()
    {
        return PlayGamesPlatform.Instance.localUser.authenticated;
    }

    /// <summary>
    /// Requests an automatch room with 1 as both minimum and maximum opponents and variation 0;
    /// progress and results come back through the listener methods below.
    /// </summary>
    private void StartMatchMaking()
    {
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(minimumOpponents, maximumOpponents, gameVariation, this);

    }


    /// <summary>
    /// Leaves the room only when the real-time client exists.
    /// </summary>
    public void StopMatchMaking()
    {
        if (PlayGamesPlatform.Instance.RealTime != null)
        {
            PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        }
    }



    #region implemented abstract members of RealTimeMultiplayerListener
    public void OnRoomSetupProgress (float percent)
    {

        ShowMPStatus("We are " + percent + "% done with setup");
    }
    
    /// <summary>
    /// A successful connection switches to the multiplayer scene; a failure is only logged.
    /// </summary>
    public void OnRoomConnected (bool success)
    {
        if (success) {
            GameSceneLoader.Instance.LoadMultiplayer();
        } else {
            ShowMPStatus("Uh-oh. Encountered some error connecting to the room.");
        }

    }
    #endregion


  
    #region implemented abstract members of RealTimeMultiplayerListener
    public void OnLeftRoom ()
    {
        ShowMPStatus("We have left the room. We should probably perform some clean-up tasks.");
    }
    #endregion
    #region implemented abstract members of RealTimeMultiplayerListener
    public void OnPeersConnected (string[] participantIds)
    {
        foreach (string participantId in participantIds) {
            ShowMPStatus("Player " + participantId + " has joined.");
        }
    }
    #endregion
    #region implemented abstract members of RealTimeMultiplayerListener
    public void OnPeersDisconnected (string[] participantIds)
    {
        foreach (string participantId in participantIds) {
            ShowMPStatus("Player " + participantId + " has left.");
        }
    }
    #endregion
    #region implemented abstract members of RealTimeMultiplayerListener
    /// <summary>
    /// Dispatches on the type letter at data[1] and ignores the version byte. Messages shorter than
    /// 2 bytes are dropped before any indexing.
    /// </summary>
    public void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data)
    {
        if (data == null || data.Length < 2)
        {
            return;
        }

        char messageType = (char)data[1];
        // 'U' layout: unit number at offset 2, line at 4, time frame at 6.
        if (messageType == 'U' && data.Length == updateMessageLength)
        {
            short unitNumber = BitConverter.ToInt16(data, 2);
            short line = BitConverter.ToInt16(data, 4);
            uint timeFrame = BitConverter.ToUInt32(data, 6);
            GameBehaviour.instance.ActivateUnitMultiplayer(unitNumber, line, timeFrame);
        }
        // This test is a separate if rather than an else-if, but a packet has only one type
        // letter, so at most one branch runs. 'S' adds the x position at offset 10.
        if (messageType == 'S' && data.Length == updateSkeletonMessageLength)
        {
            short unitNumber = BitConverter.ToInt16(data, 2);
            short line = BitConverter.ToInt16(data, 4);
            uint timeFrame = BitConverter.ToUInt32(data, 6);
            int positionX = BitConverter.ToInt32(data, 10);
            GameBehaviour.instance.ActivateUnitMultiplayerSkeleton(unitNumber, line, timeFrame, positionX);
        }
        else if (messageType == 'I' && data.Length == incrementMessageLength)
        {
            uint gameTime = BitConverter.ToUInt32(data, 2);
            // An increment is applied only when it is exactly one tick ahead of local time. For
            // example, with local time 41 a received 42 calls AddGameTime, while a received 44 or
            // a repeated 41 is ignored.
            if (GameBehaviour.instance.GetGameTime() + 1 == gameTime)
            {
                GameBehaviour.instance.AddGameTime();
            }
        }
        else if (messageType == 'C' && data.Length == unitCheckMessageLength)
        {
            short unitNumber = BitConverter.ToInt16(data, 2);
            uint timeFrame = BitConverter.ToUInt32(data, 4);
            // 'C' and 'K' share one layout: unit number at 2, time frame at 4, player flag at 8.
            bool isPlayer1 = BitConverter.ToBoolean(data, 8);
            GameBehaviour.instance.CheckUnitExistsAndAlive(unitNumber, timeFrame, isPlayer1);
        }
        else if (messageType == 'K' && data.Length == unitKillMessageLength)
        {
            short unitNumber = BitConverter.ToInt16(data, 2);
            uint timeFrame = BitConverter.ToUInt32(data, 4);
            bool isPlayer1 = BitConverter.ToBoolean(data, 8);
            GameBehaviour.instance.ForceKillUnit(unitNumber, timeFrame, isPlayer1);
        }
        else if (messageType == 'F' && data.Length == surrenderMessageLength)
        {

            // A surrender carries the sender's player flag, and the negated flag goes to
            // BaseTakeDamage, matching the local call in the Surrender button handler.
            bool isPlayer1 = BitConverter.ToBoolean(data, 2);
            GameBehaviour.instance.BaseTakeDamage(!isPlayer1, 9999f);
        }
        else if (messageType == 'V' && data.Length == victoryMessageLength)
        {

            // A victory passes the sender's flag unchanged, the opposite of the surrender case.
            bool isPlayer1 = BitConverter.ToBoolean(data, 2);
            GameBehaviour.instance.BaseTakeDamage(isPlayer1, 9999f);
        }


    }
    #endregion

    /// <summary>
    /// Status text goes only to the Unity log.
    /// </summary>
    void ShowMPStatus(string message)
    {
        Debug.Log(message);
    }

    public List<Participant> GetAllPlayers()
    {
        return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
    }

    public string GetMyParticipantId()
    {
        return PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId;
    }

    /// <summary>
    /// Fields use BitConverter's native byte order, and the receiver decodes them with the same
    /// converter. The message is sent with reliable set to false, so it may be lost or arrive out
    /// of order.
    /// </summary>
    public void SendMyUpdate(short unitNumber, short line, bool player1, uint timeFrame)
    {
        updateMessage.Clear();
        updateMessage.Add(this.protocolVersion);
        updateMessage.Add((byte)'U');

        updateMessage.AddRange(BitConverter.GetBytes(unitNumber));
        updateMessage.AddRange(BitConverter.GetBytes(line));
        updateMessage.AddRange(BitConverter.GetBytes(timeFrame));
        byte[] messageToSend = updateMessage.ToArray();
        Debug.Log("Sending my update message  " + messageToSend + " to all players in the room");

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    /// <summary>
    /// Same as the 'U' packet plus the int x position, 14 bytes, also sent unreliably.
    /// </summary>
    public void SendMyUpdateUnitSkeleton(short unitNumber, short line, bool player1, uint timeFrame, int thePositionX)
    {
        updateSkeletonMessage.Clear();
        updateSkeletonMessage.Add(this.protocolVersion);
        updateSkeletonMessage.Add((byte)'S');
        updateSkeletonMessage.AddRange(BitConverter.GetBytes(unitNumber));
        updateSkeletonMessage.AddRange(BitConverter.GetBytes(line));
        updateSkeletonMessage.AddRange(BitConverter.GetBytes(timeFrame));
        updateSkeletonMessage.AddRange(BitConverter.GetBytes(thePositionX));
        byte[] messageToSend = updateSkeletonMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    /// <summary>
    /// Broadcasts the new game time unreliably; receivers apply it only when it is one step ahead
    /// of their own time.
    /// </summary>
    public void SendGameTimeIncrement(uint gameTime)
    {
        incrementMessage.Clear();
        incrementMessage.Add(this.protocolVersion);
        incrementMessage.Add((byte)'I');
        incrementMessage.AddRange(BitConverter.GetBytes(gameTime));
        byte[] messageToSend = incrementMessage.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    /// <summary>
    /// Unit check and kill packets are 9 bytes each: unit number, time frame and a one-byte bool.
    /// </summary>
    public void SendUnitCheck(short unitNumber, uint timeFrame, bool isPlayer1)
    {
        unitCheckMessage.Clear();
        unitCheckMessage.Add(this.protocolVersion);
        unitCheckMessage.Add((byte)'C');
        unitCheckMessage.AddRange(BitConverter.GetBytes(unitNumber));
        unitCheckMessage.AddRange(BitConverter.GetBytes(timeFrame));
        unitCheckMessage.AddRange(BitConverter.GetBytes(isPlayer1));
        byte[] messageToSend = unitCheckMessage.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    public void SendUnitKill(short unitNumber, uint timeFrame, bool isPlayer1)
    {
        unitKillMessage.Clear();
        unitKillMessage.Add(this.protocolVersion);
        unitKillMessage.Add((byte)'K');
        unitKillMessage.AddRange(BitConverter.GetBytes(unitNumber));
        unitKillMessage.AddRange(BitConverter.GetBytes(timeFrame));
        unitKillMessage.AddRange(BitConverter.GetBytes(isPlayer1));
        byte[] messageToSend = unitKillMessage.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, messageToSend);

    }

    /// <summary>
    /// Surrender and victory are sent reliably (true), unlike the gameplay updates.
    /// </summary>
    public void SendSurrender(bool isPlayer1)
    {
        surrenderMessage.Clear();
        surrenderMessage.Add(this.protocolVersion);
        surrenderMessage.Add((byte)'F');
        
        surrenderMessage.AddRange(BitConverter.GetBytes(isPlayer1));
        byte[] messageToSend = surrenderMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);

    }

    public void SendVictory(bool isPlayer1)
    {
        victoryMessage.Clear();
        victoryMessage.Add(this.protocolVersion);
        victoryMessage.Add((byte)'V');

        victoryMessage.AddRange(BitConverter.GetBytes(isPlayer1));
        byte[] messageToSend = victoryMessage.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, messageToSend);

    }

    /// <summary>
    /// Reports the stored multiplayerWins count, which defaults to 0, and opens the leaderboard UI
    /// only if the report succeeds.
    /// </summary>
    public void PostScore()
    {
        Social.ReportScore(PlayerPrefs.GetInt("multiplayerWins", 0), "YOUR_LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {
                // Score posting succeeded
                ShowLeaderboard();
            }

        });
    }

    public void ShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
      
    }

    /// <summary>
    /// Reports 100 percent progress, which unlocks the achievement; the result is ignored.
    /// </summary>
    public void UnlockAchievement(string achievementID)
    {
        Social.ReportProgress(achievementID, 100.0,(bool success) =>
        {
        });
    }
}
