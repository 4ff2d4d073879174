using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the player's saved data and keeps it across scenes. SaveBinaryData writes it to a binary
/// file under Application.persistentDataPath; it is read back when the game starts.
/// </summary>
public class DataManager : MonoBehaviour
{
	public static DataManager control;

	public int coin;
	public int gems;

	//owned cycle ids, and for each its four part levels [wheels, chain, brake, suspension]
	public List<string> cycleIds;
	public Dictionary<string, int[]> cycles;

	//seven outfit parts, each a list of owned dress numbers
	public List<List<int>> playerDressCollection;

	public int playerLegue;
	public float leagueProgress;
	public string playerName = "Player";

	//"SP" single player or "MP" multiplayer, and the race chosen in the menu
	public string raceType = "SP";
	public string currentRace = "Hills";
	public int currentTrackNumber = 1;

	void Awake()
	{
		if (control == null)
		{
			DontDestroyOnLoad(gameObject);
			control = this;
			LoadBinaryData();
		}
		else if (control != this)
		{
			Destroy(gameObject);
		}
	}

	string DataPath()
	{
		return Path.Combine(Application.persistentDataPath, "playerInfo.dat");
	}

	public void SaveBinaryData()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using (BinaryWriter w = new BinaryWriter(File.Create(DataPath())))
		{
			w.Write(coin);
			w.Write(gems);
			w.Write(cycleIds.Count);
			foreach (string id in cycleIds)
			{
				w.Write(id);
			}
			w.Write(cycles.Count);
			foreach (KeyValuePair<string, int[]> cycle in cycles)
			{
				w.Write(cycle.Key);
				w.Write(cycle.Value.Length);
				foreach (int level in cycle.Value)
				{
					w.Write(level);
				}
			}
			w.Write(playerDressCollection.Count);
			foreach (List<int> dresses in playerDressCollection)
			{
				w.Write(dresses.Count);
				foreach (int dress in dresses)
				{
					w.Write(dress);
				}
			}
			w.Write(playerLegue);
			w.Write(leagueProgress);
			w.Write(playerName);
			w.Write(raceType);
			w.Write(currentRace);
			w.Write(currentTrackNumber);
		}
	}

	void LoadBinaryData()
	{
		cycleIds = new List<string>();
		cycles = new Dictionary<string, int[]>();
		playerDressCollection = new List<List<int>>();

		// A new player owns cycle C1 at level 1 and dress 1 of each part.
		if (!File.Exists(DataPath()))
		{
			cycleIds.Add("C1");
			cycles.Add("C1", new int[] { 1, 1, 1, 1 });
			for (int i = 0; i < 7; i++)
			{
				playerDressCollection.Add(new List<int> { 1 });
			}
			return;
		}

		using (BinaryReader r = new BinaryReader(File.OpenRead(DataPath())))
		{
			coin = r.ReadInt32();
			gems = r.ReadInt32();
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				cycleIds.Add(r.ReadString());
			}
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				string id = r.ReadString();
				int[] levels = new int[r.ReadInt32()];
				for (int i = 0; i < levels.Length; i++)
				{
					levels[i] = r.ReadInt32();
				}
				cycles.Add(id, levels);
			}
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				List<int> dresses = new List<int>();
				for (int d = r.ReadInt32(); d > 0; d--)
				{
					dresses.Add(r.ReadInt32());
				}
				playerDressCollection.Add(dresses);
			}
			playerLegue = r.ReadInt32();
			leagueProgress = r.ReadSingle();
			playerName = r.ReadString();
			raceType = r.ReadString();
			currentRace = r.ReadString();
			currentTrackNumber = r.ReadInt32();
		}
	}
}
