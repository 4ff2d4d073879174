using System.IO;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Signs the player in and finds a quick match, then tells the garage which race to start. In a room
/// it sends the player's bike pose each frame and hands the opponent's to its OpCycleControl. Kept
/// across scenes.
/// </summary>
public class MultiplayerController : MonoBehaviour, RealTimeMultiplayerListener
{
	public static MultiplayerController Instance;

	[HideInInspector]
	public MPGarageListener garageListener;

	bool inRoom;
	int myMessageNum;

	void Awake()
	{
		if (Instance == null)
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void SignInAndStartMPGame()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, 0, this);
			}
			else
			{
				garageListener.StartMultiplayerGameWithBot();
			}
		});
	}

	public void OnRoomConnected(bool success)
	{
		inRoom = success;
		if (success)
		{
			garageListener.StartMultiplayerGame();
		}
		else
		{
			garageListener.StartMultiplayerGameWithBot();
		}
	}

	void Update()
	{
		if (!inRoom)
		{
			return;
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		CycleControl cc = player ? player.GetComponent<Player>().cc : null;
		if (!cc)
		{
			return;
		}

		// Numbered from 1, so the opponent can drop messages that arrive out of order.
		Rigidbody2D body = cc.GetComponentInChildren<Rigidbody2D>();
		MemoryStream message = new MemoryStream();
		BinaryWriter w = new BinaryWriter(message);
		w.Write(++myMessageNum);
		w.Write(body.transform.position.x);
		w.Write(body.transform.position.y);
		w.Write(body.velocity.x);
		w.Write(body.velocity.y);
		w.Write(body.rotation);
		PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, message.ToArray());
	}

	public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
	{
		BinaryReader r = new BinaryReader(new MemoryStream(data));
		int messageNum = r.ReadInt32();
		float posX = r.ReadSingle();
		float posY = r.ReadSingle();
		float velX = r.ReadSingle();
		float velY = r.ReadSingle();
		float rotZ = r.ReadSingle();

		foreach (OpCycleControl opponent in FindObjectsOfType<OpCycleControl>())
		{
			if (opponent.playerId == senderId)
			{
				opponent.SetCycleInformation(messageNum, posX, posY, velX, velY, rotZ);
			}
		}
	}
}
