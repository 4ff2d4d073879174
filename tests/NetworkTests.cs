/*
 * Tests multiplayer: matchmaking that falls back to a bot race when no opponent joins, and an
 * opponent bike that follows binary pose messages passed to MultiplayerController.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest
{
	// A pose as MultiplayerController sends it: number, position, velocity and rotation.
	static byte[] Pose(int messageNum, float posX, float posY, float velX, float velY, float rotZ)
	{
		// The packet is one 4-byte int followed by five 4-byte floats, 24 bytes in all, in
		// parameter order.
		MemoryStream message = new MemoryStream();
		BinaryWriter w = new BinaryWriter(message);
		w.Write(messageNum);
		foreach (float f in new[] { posX, posY, velX, velY, rotZ }) w.Write(f);
		return message.ToArray();
	}

	[Fact]
	public void MatchmakingWithNoOpponentFallsBackToARaceWithTheBot()
	{
		Data.raceType = "MP";
		GarageManager garage = Garage();
		garage.StartMatchMaking();
		Assert.True(Active("Canvas_Garage/Panel_Matchmaking"));
		Assert.Same(garage, MultiplayerController.Instance.garageListener);
		Frames(2);
		Assert.Equal("GS_MP_Hills_1", Scene);
		Frames(2);
		Assert.True(Gm.raceStarted);
		Assert.NotNull(GameObject.Find("Bot"));

		Garage();
		// A room that connects after the bot race has begun leaves the scene unchanged.
		MultiplayerController.Instance.OnRoomConnected(true);
		Frames(2);
		Assert.Equal("GS_MP_Hills_1", Scene);
	}

	[Fact]
	public void OpponentFollowsNumberedPosesFromItsSenderOnly()
	{
		Race("MP");
		OpCycleControl opponent = Get<OpCycleControl>("Opponent");
		MultiplayerController.Instance.OnRealTimeMessageReceived(false, "opponent", Pose(2, 10f, 2f, 6f, 0f, 30f));
		Frames(30);
		Assert.Equal(3f, opponent.transform.position.x, 2);

		// Older numbers and other senders are dropped.
		MultiplayerController.Instance.OnRealTimeMessageReceived(false, "opponent", Pose(1, 0f, 0f, -60f, 0f, 0f));
		MultiplayerController.Instance.OnRealTimeMessageReceived(false, "someone", Pose(3, 0f, 0f, -60f, 0f, 0f));
		// Both messages are dropped, so the opponent keeps its earlier motion and goes from 3 to 6
		// over the next 30 frames, ignoring the -60 velocity.
		Frames(30);
		Assert.Equal(6f, opponent.transform.position.x, 2);

		// The ghost branch spins the wheel graphic while its body moves.
		CycleControl ghost = opponent.GetComponent<CycleControl>();
		ghost.GetComponentInChildren<Rigidbody2D>().velocity = new Vector2(6f, 0f);
		Frames(3);
		// 1100 is the spin the bike's throttle sets, reached here while axelStatus stays false.
		Assert.Equal(1100f, ghost.GetComponentInChildren<CirlcleRot>().Speed);
		Assert.False(ghost.axelStatus);
	}
}
