using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the game afresh from the example's scenes, with its own save folder.
public abstract class GameTest : IDisposable
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bicycle-race-test-" + Guid.NewGuid());

	protected GameTest()
	{
		Application.persistentDataPath = dataPath;
		UnityPurchasing.pays = false;
		Scenes.Register();
		Engine.Start("MainMenu");
		Frames(1);
	}

	public void Dispose()
	{
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	protected static DataManager Data { get { return DataManager.control; } }
	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static GameManager Gm { get { return Get<GameManager>("GameManager"); } }
	protected static CycleControl Bike { get { return Get<Player>("Player").cc; } }

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	protected static T Get<T>(string path)
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	protected static bool Active(string path)
	{
		return GameObject.Find(path).activeSelf;
	}

	protected static string Text(string path)
	{
		return Get<Text>(path).text;
	}

	protected static void Open(string scene)
	{
		SceneManager.LoadScene(scene);
		Frames(2);
	}

	protected static GarageManager Garage()
	{
		Open("Garage");
		return Get<GarageManager>("GarageManager");
	}

	// A collision of one object with another, as the physics engine reports it.
	protected static void Hit(string path, string other, float speed)
	{
		GameObject.Find(path).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find(other), relativeVelocity = new Vector2(speed, 0f) });
	}

	// From the garage, as the race button does; the loading screen opens the race.
	protected static void Race(string raceType = "SP")
	{
		Data.raceType = raceType;
		Garage().StartMatchMaking();
		Frames(6);
	}
}
