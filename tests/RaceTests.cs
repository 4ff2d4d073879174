/*
 * Tests the bike in a race through InputManager buttons and keys. It covers spawning the chosen
 * bike with stats picked from CyclePartData by part level, motor torque and speed under throttle,
 * boost, nitro and brake, automatic gears, air flips, wheel damage and the bot rider.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	const string Wheels = "Player/Cycle_C1(Clone)/Wheels/";

	[Fact]
	public void SpawnsTheChosenBikeWithItsPartLevelsAndStartsOnceBothAreReady()
	{
		Data.cycleIds.Add("C11");
		Data.cycles["C11"] = new[] { 3, 5, 2, 4 };
		GarageManager garage = Garage();
		// Garage page 4 selects C11 here, and the matchmaking start then loads the race with that
		// bike.
		Get<ScrollSnapRect>("Panel_Content")._currentPage = 4;
		garage.StartMatchMaking();
		Frames(4);

		CycleControl cc = Bike;
		CyclePartData parts = CyclePartData.instance;
		Assert.Equal("Cycle_C11(Clone)", cc.name);
		Assert.Same(GameObject.Find("Player").transform, cc.transform.parent);
		Assert.Same(cc.GetComponentInChildren<Rigidbody2D>(), Get<HingeJoint2D>("Player").connectedBody);
		// Levels pick list entries; rank 5 adds 10 to torque and speed and 5 to brake.
		Assert.Equal(new[] { parts.allTorque[2] + 10, parts.allStrengthPoint[2], parts.allMaxSpeed[4] + 10, parts.allFlipingFactor[3] }, new[] { cc.torque, cc.strengthPoint, cc.maxSpeed, cc.flipingFactor });
		Assert.Equal(new[] { parts.allMaxGear[4], parts.allBreakFroce[1] + 5 }, new[] { cc.maxGear, cc.breakForce });
		Assert.Same(parts.allPhysicsMaterials[2], Get<CircleCollider2D>("Player/Cycle_C11(Clone)/Wheels/Front").sharedMaterial);
		Assert.Equal(5f, Get<Rigidbody2D>("Player/Cycle_C11(Clone)/Wheels/Back").gravityScale);
		Assert.Same(cc, Get<InputManager>("InputManager").cc);
		Assert.False(cc.GetComponent<OpCycleControl>().enabled);
		Assert.True(Gm.isPlayerReady && Gm.isBotReady && Gm.raceStarted && Gm.raceCountDownStarted);

		RaceStartFlag flag = Get<RaceStartFlag>("Race_Starting_Point");
		// With the bot marked not ready, the race stays stopped. One frame after isBotReady
		// returns, it starts and sets the flag again.
		Gm.raceStarted = Gm.isBotReady = flag.triggerSwitch = false;
		Frames(2);
		Assert.False(Gm.raceStarted || flag.triggerSwitch);
		Gm.isBotReady = true;
		Frames(1);
		Assert.True(Gm.raceStarted && flag.triggerSwitch);
	}

	[Fact]
	public void RidesWithThrottleBrakeBoostAndNitro()
	{
		Race();
		CycleControl cc = Bike;
		WheelJoint2D back = cc.wheelJointBack;
		Rigidbody2D body = cc.GetComponentInChildren<Rigidbody2D>();
		InputManager input = Get<InputManager>("InputManager");

		input.AxelClick();
		body.velocity = new Vector2(3f, 0f);
		Frames(3);
		Assert.True(cc.isMoving);
		Assert.Equal(0f, body.drag);
		// The back joint speed is minus maxSpeed × 2 × torque × 0.02, which is negative for
		// forward, and both wheels share one motor.
		Assert.Equal(-cc.maxSpeed * 2 * cc.torque * 0.02f, back.jointSpeed, 3);
		Assert.Equal(cc.torque, back.motor.maxMotorTorque);
		Assert.Equal(back.motor, cc.wheelJointFront.motor);
		Assert.Equal(1100f, Get<CirlcleRot>(Wheels + "Back").Speed);

		input.BoostClick(1);
		Frames(2);
		// Boost raises motor torque to 165 and holding N raises it to 150. With both released,
		// torque falls back to the bike's own value.
		Assert.Equal(165f, back.motor.maxMotorTorque);
		input.BoostUp();
		Input.Press(KeyCode.N);
		Frames(2);
		Assert.Equal(150f, back.motor.maxMotorTorque);
		Input.Release(KeyCode.N);
		Frames(2);
		Assert.Equal(cc.torque, back.motor.maxMotorTorque);

		input.AselUp();
		input.BreakClick();
		Frames(4);
		// Braking gives half of breakForce to the back wheel and a quarter to the front, sets drag
		// to 2 and stops the wheel graphic. Releasing the brake turns the back motor off.
		Assert.Equal(new[] { cc.breakForce / 2f, cc.breakForce / 4f }, new[] { back.motor.maxMotorTorque, cc.wheelJointFront.motor.maxMotorTorque });
		Assert.True(cc.wheelJointFront.jointSpeed > 0);
		Assert.True(back.jointSpeed > 0);
		Assert.Equal(2f, body.drag);
		Assert.Equal(0f, Get<CirlcleRot>(Wheels + "Back").Speed);
		input.BreakUp();
		Frames(2);
		Assert.False(back.useMotor);
	}

	[Fact]
	public void GearsShiftUpEveryThreeSecondsAfterTheFirstFourAndDropOneASecond()
	{
		Race();
		CycleControl cc = Bike;
		Get<InputManager>("InputManager").AxelClick();
		// At 60 frames a second, 230 frames is under four seconds and still gear 1, while 250 is
		// past four seconds and gear 2. The next shift comes between 420 and 440 frames, three
		// seconds later.
		Frames(230);
		Assert.Equal(1, cc.currentGear);
		Assert.False(Active("Player/Cycle_C1(Clone)/Body/DustTrail"));
		Frames(20);
		Assert.Equal(2, cc.currentGear);
		// The dust trail is this bike's own, not the bot's.
		Assert.True(Active("Player/Cycle_C1(Clone)/Body/DustTrail"));
		Assert.False(Active("Bot/Cycle_C1(Clone)/Body/DustTrail"));
		Frames(170);
		Assert.Equal(2, cc.currentGear);
		Frames(20);
		Assert.Equal(3, cc.currentGear);
		Frames(300);
		Assert.Equal(cc.maxGear, cc.currentGear);

		Get<InputManager>("InputManager").AselUp();
		Frames(66);
		// Off the throttle, the gear drops by one within 66 frames, and 300 more frames bring it
		// down to gear 1.
		Assert.Equal(cc.maxGear - 1, cc.currentGear);
		Frames(300);
		Assert.Equal(1, cc.currentGear);
	}

	[Fact]
	public void FlipsInTheAirAnticlockwiseOnThrottleAndClockwiseOnBrake()
	{
		Race();
		CycleControl cc = Bike;
		Rigidbody2D body = cc.GetComponentInChildren<Rigidbody2D>();
		cc.transform.position = new Vector3(0f, 5f, 0f);
		Get<InputManager>("InputManager").AxelClick();
		Frames(30);
		// flipingFactor degrees a second, here 25 steps of 0.02 s.
		Assert.Equal(25 * cc.flipingFactor * 0.02f, body.rotation, 2);
		Get<InputManager>("InputManager").AselUp();
		Get<InputManager>("InputManager").BreakClick();
		Frames(60);
		Assert.Equal(-25 * cc.flipingFactor * 0.02f, body.rotation, 2);
	}

	[Fact]
	public void WheelHitsCostHealthAboveStrengthOnlyAndNoHealthStopsTheBike()
	{
		Race();
		CycleControl cc = Bike;
		// Only the 3 above strengthPoint is taken, leaving 97. A hit below strength and a 50 hit
		// on the Bot cost nothing.
		Hit(Wheels + "Front", "Ground", cc.strengthPoint + 3);
		Assert.Equal(97f, cc.health);
		Hit(Wheels + "Back", "Ground", cc.strengthPoint - 3);
		Hit(Wheels + "Back", "Bot", 50f);
		Assert.Equal(97f, cc.health);

		cc.health = 0;
		Get<InputManager>("InputManager").AxelClick();
		Frames(2);
		Assert.False(cc.canRideable || cc.isMoving);
	}

	[Fact]
	public void BotRidesAfterTheCountdownAndIsRemovedWhenItsBodyHitsTheGround()
	{
		Race();
		CycleControl bot = Get<BotBasic>("Bot").cc;
		Assert.True(bot.axelStatus && bot.isBotRider && !bot.isHumanRider);
		Assert.True(bot.wheelJointBack.jointSpeed < 0);

		bot.transform.position = new Vector3(0f, 5f, 0f);
		Frames(3);
		// Once lifted into the air, the bot swaps throttle for brake within three frames.
		Assert.True(bot.breakStatus && !bot.axelStatus);

		Gm.raceCountDownStarted = Get<RaceStartFlag>("Race_Starting_Point").triggerSwitch = false;
		bot.Break(false);
		Frames(2);
		Assert.False(bot.breakStatus || bot.axelStatus);

		Hit("Bot/Rider", "Ground", 1f);
		Assert.Null(GameObject.Find("Bot"));
		// Unity's bool conversion on a destroyed component is false, so this proves the bot was
		// destroyed.
		Assert.False(bot);
	}
}
