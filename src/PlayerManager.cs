using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses the garage's rider dummy in the saved outfit: the newest dress of each part the player owns.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public static PlayerManager instance;

	//the dummy's seven outfit parts, in the order of DataManager.playerDressCollection
	public SpriteRenderer[] dummyParts;

	//dress number n shows dressSprites[n - 1]
	public Sprite[] dressSprites;

	void Awake()
	{
		instance = this;
	}

	public void LoadPlayerOutfit()
	{
		for (int i = 0; i < dummyParts.Length; i++)
		{
			List<int> dresses = DataManager.control.playerDressCollection[i];
			dummyParts[i].sprite = dressSprites[dresses[dresses.Count - 1] - 1];
		}
	}
}
