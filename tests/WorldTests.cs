/*
 * Tests the camera rig and scenery: zoom by player speed, the player kept at 10% across both
 * cameras, sky and light following time, and coins spawned ahead.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void CamerasFollowAndZoomWithThePlayerAndTheSkyChangesWithTime()
	{
		Race();
		Camera cam = Camera.main;
		GameObject player = GameObject.Find("Player");
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(20f, 0f);
		Frames(60);
		// Zoom reaches 7 at speed 20 and returns to 6 at rest.
		Assert.Equal(7f, cam.orthographicSize, 1);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
		Frames(30);
		Assert.Equal(6f, cam.orthographicSize, 1);

		player.transform.position = new Vector3(30f, 0f, 0f);
		Frames(300);
		Assert.Equal(0.1f, cam.WorldToViewportPoint(player.transform.position).x, 2);
		Transform background = GameObject.Find("Background Camera").transform;
		Assert.Equal(0.1f, background.GetComponent<Camera>().WorldToViewportPoint(player.transform.position).x, 2);
		Assert.Equal(-3f, background.position.y, 2);

		// The light and the day sky's alpha follow 0.7 + 0.7·sin(0.05 t), and the night sky takes
		// the rest of 1.
		float light = 0.7f + Mathf.Sin(Time.timeSinceLevelLoad * 0.05f) * 0.7f;
		Assert.Equal(light, Get<Light>("Directional light").intensity, 4);
		Assert.Equal(light, Get<SpriteRenderer>("Background/Sky_Day").color.a, 4);
		Assert.Equal(1f - light, Get<SpriteRenderer>("Background/Sky_Night").color.a, 4);
		Assert.Equal(cam.transform.position.x, GameObject.Find("Background").transform.position.x, 2);
	}

	[Fact]
	public void WheelGraphicSpinsAtItsSpeedAndCoinsAppearAhead()
	{
		Race();
		Get<InputManager>("InputManager").AxelClick();
		Bike.GetComponentInChildren<Rigidbody2D>().velocity = new Vector2(3f, 0f);
		Frames(3);
		Rigidbody2D wheel = Get<Rigidbody2D>("Player/Cycle_C1(Clone)/Wheels/Back");
		float before = wheel.rotation;
		Frames(1);
		// Adding 540, taking mod 360 and subtracting 180 wraps the change into -180 to 180, so a
		// raw 350 becomes -10. One frame at 1100 degrees a second is -1100/60.
		Assert.Equal(-1100f / 60f, (wheel.rotation - before + 540f) % 360f - 180f, 2);

		Frames(120);
		Transform layer = GameObject.Find("Layer_Coins").transform;
		Assert.InRange(layer.childCount, 2, 5);
		// Coins sit 30 apart along x, starting 30 ahead of the layer and 30 above it.
		for (int i = 0; i < layer.childCount; i++)
			Assert.Equal(layer.position + new Vector3(30f * (i + 1), 30f, 0f), layer.GetChild(i).position);
	}
}
