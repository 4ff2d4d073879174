/*
 * Tests the main menu through the shared fixture, covering league progress and level-up rewards,
 * in-app purchases with payment off and on, and saving the player's data and reading it back. Each
 * test changes Data and checks it directly or after Engine.Start reloads MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void LeagueProgressLevelsUpUnlocksADressAndIsSaved()
	{
		LeageManager league = Get<LeageManager>("LeaguePanel");
		// Two steps of 0.6 add up to 1.2. The first only fills the bar. The second passes 1,
		// raises the league from 0 to 1 and resets progress to 0, so the extra 0.2 is not carried
		// over.
		league.SetProgress(0.6f);
		Assert.Equal(new[] { 0.6f, 0.6f }, new[] { Data.leagueProgress, Get<UnityEngine.UI.Image>("LeaguePanel/Image_Progress").fillAmount });
		league.SetProgress(0.6f);
		Assert.Equal(1, Data.playerLegue);
		Assert.Equal(0f, Data.leagueProgress);
		Assert.Equal("Silver", Text("LeaguePanel/Text_LeagueName"));
		Assert.True(Get<AudioSource>("AudioManager/LevelUpFX").isPlaying && Get<Animator>("LeaguePanel/LeagesImage").enabled);
		Assert.True(Active("LeaguePanel/LeagueUpParticles"));
		// Every dress list gains 2 beside the starting 1 on this level-up.
		Assert.All(Data.playerDressCollection, dresses => Assert.Equal(new List<int> { 1, 2 }, dresses));

		// The last league has no next one, so nothing is unlocked.
		Data.playerLegue = 5;
		Data.leagueProgress = 0.9f;
		// Here 0.9 plus 0.2 passes 1, so league 5 becomes 6, and a further step leaves it at 6.
		league.SetProgress(0.2f);
		Assert.Equal(6, Data.playerLegue);
		Assert.DoesNotContain(7, Data.playerDressCollection[0]);
		league.SetProgress(0.2f);
		Assert.Equal(6, Data.playerLegue);

		Engine.Start("MainMenu");
		Frames(310);
		Assert.Equal(6, Get<LeageManager>("LeaguePanel").league);
	}

	[Fact]
	public void PurchasesAreUnpaidHereAndRestoreIsOnlyForApple()
	{
		IAPManager.Instance.Buy100Gems();
		IAPManager.Instance.BuyBundle();
		IAPManager.Instance.RestorePurchases();
		// Without UnityPurchasing.pays set, none of the three calls adds currency or the C11 bike.
		Assert.Equal(new[] { 0, 0 }, new[] { Data.gems, Data.coin });
		Assert.DoesNotContain("C11", Data.cycleIds);
	}

	[Theory]
	[InlineData("Buy100Gems", 100, 0)]
	[InlineData("Buy250Gems", 250, 0)]
	[InlineData("Buy500Gems", 500, 0)]
	[InlineData("Buy1000Gems", 1000, 0)]
	[InlineData("Buy2500Gems", 2500, 0)]
	[InlineData("Buy5000Gems", 5000, 0)]
	[InlineData("Buy30000Coins300Gems", 300, 30000)]
	[InlineData("Buy100000Coins1500Gems", 1500, 100000)]
	public void APaidProductGrantsItsGemsAndCoins(string buy, int gems, int coins)
	{
		UnityPurchasing.pays = true;
		// Each row names an IAPManager method that is called through reflection. For example,
		// Buy30000Coins300Gems expects 300 gems and 30000 coins.
		typeof(IAPManager).GetMethod(buy).Invoke(IAPManager.Instance, null);
		Engine.Start("MainMenu");
		Frames(1);
		Assert.Equal(new[] { gems, coins }, new[] { Data.gems, Data.coin });
	}

	[Fact]
	public void APaidBundleGrantsABikeADressAndCurrency()
	{
		UnityPurchasing.pays = true;
		IAPManager.Instance.BuyBundle();
		// The bundle adds bike C11 with all four part levels at 1, dress 7 in every list, 150 gems
		// and 2500 coins.
		Assert.Equal(new[] { 1, 1, 1, 1 }, Data.cycles["C11"]);
		Assert.Contains("C11", Data.cycleIds);
		Assert.All(Data.playerDressCollection, dresses => Assert.Contains(7, dresses));
		Assert.Equal(new[] { 150, 2500 }, new[] { Data.gems, Data.coin });
	}

	[Fact]
	public void SavedDataIsThereAgainAfterARestart()
	{
		// The starting state is bike C1 at level 1 in all four parts, with seven dress lists that
		// each hold only 1.
		Assert.Equal(new[] { "C1" }, Data.cycleIds);
		Assert.Equal(new[] { 1, 1, 1, 1 }, Data.cycles["C1"]);
		Assert.Equal(7, Data.playerDressCollection.Count);
		Assert.All(Data.playerDressCollection, dresses => Assert.Equal(new List<int> { 1 }, dresses));

		Data.coin = 4321;
		Data.gems = 12;
		Data.cycleIds.Add("C2");
		Data.cycles.Add("C2", new[] { 2, 3, 4, 5 });
		Data.playerDressCollection[3].Add(4);
		Data.playerLegue = 2;
		Data.leagueProgress = 0.25f;
		Data.playerName = "Ann";
		Data.raceType = "MP";
		Data.currentTrackNumber = 2;
		Data.SaveBinaryData();
		DataManager before = Data;

		Engine.Start("MainMenu");
		Frames(1);
		// NotSame shows the restart built a new DataManager, so the values below come back from
		// the save.
		Assert.NotSame(before, Data);
		Assert.Equal(new[] { 4321, 12, 2, 2 }, new[] { Data.coin, Data.gems, Data.playerLegue, Data.currentTrackNumber });
		Assert.Equal(new[] { "C1", "C2" }, Data.cycleIds);
		Assert.Equal(new[] { 2, 3, 4, 5 }, Data.cycles["C2"]);
		Assert.Equal(new List<int> { 1, 4 }, Data.playerDressCollection[3]);
		Assert.Equal(0.25f, Data.leagueProgress);
		// currentRace was never set here, yet it reads Hills after loading.
		Assert.Equal(new[] { "Ann", "MP", "Hills" }, new[] { Data.playerName, Data.raceType, Data.currentRace });
	}
}
