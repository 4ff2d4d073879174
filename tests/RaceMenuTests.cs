/*
 * Tests the in-race menu and pop-ups: Escape pause, the audio and music toggles saved to
 * PlayerPrefs, restart, exit, the R and P keys, respawn after a crash, and the race ending when
 * stamina runs out.
 */
using UnityEngine;
using Xunit;

public class RaceMenuTests : GameTest
{
	const string Menu = "UI_Game/Canvas_InGameMenu";
	const string PopUp = "UI_Game/Canvas_PopUpDialog/";

	/// <summary>
	/// Holds the key for exactly one frame and releases it without advancing, so each press is seen
	/// once and the next Frames call sees the release.
	/// </summary>
	static void Tap(KeyCode key)
	{
		Input.Press(key);
		Frames(1);
		Input.Release(key);
	}

	[Fact]
	public void EscapePausesAndResumesAndTheTogglesSetMusicAndSound()
	{
		Race();
		Get<UnityEngine.UI.Toggle>(Menu + "/Toggle_Audio").isOn = false;
		Gm.ButtonActionSetAudio();
		Assert.Equal(0f, PlayerPrefs.GetFloat("gameAudioSts", 1f));
		Tap(KeyCode.Escape);
		Assert.True(Active(Menu));
		Assert.False(Get<AudioSource>("AudioManager/Button Press").isPlaying);
		Assert.Equal(0f, Time.timeScale);
		// Throttle while timeScale is 0 does not advance the gears, so after 300 frames the bike
		// is still in gear 1.
		Get<InputManager>("InputManager").AxelClick();
		Frames(300);
		Assert.Equal(1, Bike.currentGear);
		Tap(KeyCode.Escape);
		Assert.False(Active(Menu));
		Assert.Equal(1f, Time.timeScale);

		Get<UnityEngine.UI.Toggle>(Menu + "/Toggle_Music").isOn = false;
		Gm.ButtonActionSetMusic();
		Assert.Equal(0f, Get<AudioSource>("AudioManager/In Game BG Music").volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("gameMusicSts", 1f));
	}

	[Fact]
	public void RestartExitAndTheRAndPKeysLeaveThroughTheLoadingScreen()
	{
		Race();
		Gm.RestartGame();
		Frames(2);
		Assert.Equal("GS_SP_Hills", Scene);

		Frames(2);
		Get<RaceStartFlag>("Race_Starting_Point").triggerSwitch = false;
		Tap(KeyCode.P);
		Assert.True(Get<RaceStartFlag>("Race_Starting_Point").triggerSwitch);

		GameObject.Find("Player").transform.position = new Vector3(25f, 0f, 0f);
		Gm.PauseGame();
		Gm.ExitGame();
		// Exiting stores the player's x, here 25, under distance, restores the time scale and
		// swaps the in-game music for the menu music.
		Assert.Equal(25f, PlayerPrefs.GetFloat("distance", 0f));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<AudioSource>("AudioManager/BG Music").isPlaying);
		Assert.False(Get<AudioSource>("AudioManager/In Game BG Music").isPlaying);
		Frames(2);
		Assert.Equal("GameResult", Scene);

		Race();
		Tap(KeyCode.Escape);
		Tap(KeyCode.R);
		Frames(1);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ARiderDownRespawnsAfterTheRewardedAd()
	{
		Race();
		Hit("Player", "Ground", 3f);
		Assert.False(Bike.canRideable || Active("UI_Game/Canvas_Joystick"));
		Assert.True(Active(PopUp + "Panel_PlayerDownMain"));
		Frames(160);
		Assert.True(Active(PopUp + "Panel_PlayerDown"));
		Assert.False(Active(PopUp + "Panel_PlayerDownMain"));

		Get<Player>("Player").playerStamina = 40f;
		Bike.GetComponentInChildren<Rigidbody2D>().MoveRotation(120f);
		Gm.Respawn();
		Assert.True(Bike.canRideable && Active("UI_Game/Canvas_Joystick"));
		Assert.False(Active(PopUp + "Panel_PlayerDown") || Gm.isRespawnCounterStop);
		// Respawn undoes the 40 and 120 set above: stamina goes back to 100, the player goes to
		// height 12 and the bike's rotation returns to 0.
		Assert.Equal(new[] { 100f, 12f, 0f }, new[] { Get<Player>("Player").playerStamina, GameObject.Find("Player").transform.position.y, Bike.GetComponentInChildren<Rigidbody2D>().rotation });
	}

	[Fact]
	public void RunningOutOfStaminaEndsTheRace()
	{
		Race();
		Player player = Get<Player>("Player");
		player.playerStamina = 0.05f;
		Frames(30);
		// Standing still does not drain stamina, so the 0.05 only runs out once the throttle is
		// on.
		Assert.Equal(0.05f, player.playerStamina);
		Get<InputManager>("InputManager").AxelClick();
		Frames(10);
		Assert.Equal(0f, player.playerStamina);
		Assert.True(Active(PopUp + "Panel_Out_Of_Stamina"));
		Frames(180);
		Assert.Equal("GameResult", Scene);
	}
}
