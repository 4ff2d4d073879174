/*
 * Drives the garage scene through GarageManager's button handlers and the content pager, then
 * checks the texts, panel states, balances and part levels that result. Each test opens the garage
 * through the base class, sets coins, gems or levels on DataManager.control directly, and reads
 * the screen back by GameObject paths, most under the bicycle panel. Paging goes through the Next
 * and Previous helpers below. Scene changes take frames, since a load only happens at the end of a
 * frame. Part levels sit at index 0 wheels, 1 chain, 2 brake and 3 suspension.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	const string P = "Canvas_Garage/Panel_Bicycle/";

	// The Next and Previous buttons call the garage's handler, then move the page.
	static void Next(GarageManager garage)
	{
		garage.NextButtonAction();
		Get<ScrollSnapRect>("Panel_Content").NextScreen();
	}

	static void Previous(GarageManager garage)
	{
		garage.PreviousButtonAction();
		Get<ScrollSnapRect>("Panel_Content").PreviousScreen();
	}

	[Fact]
	public void ShowsEachBikeWithItsPriceLevelsAndBalances()
	{
		GarageManager garage = Garage();
		Data.coin = 1234;
		Data.gems = 56;
		Frames(1);
		Assert.Equal(new[] { "Rookie", "1/20", "3400", "1234", "56" }, new[] { Text(P + "Text_CycleName"), Text(P + "Text_Level_Wheels"), Text(P + "Text_Cost_Wheels"), Text("Canvas_Garage/Text_Coins"), Text("Canvas_Garage/Text_Gems") });
		Assert.False(Active(P + "Panel_Locked"));

		Next(garage);
		// Page 1 is Racer, locked and priced 5000 in coins, so the coin icon and the unavailable
		// neon show and Upgrade All is hidden.
		Assert.Equal(new[] { "Racer", "5000", "1/20" }, new[] { Text(P + "Text_CycleName"), Text(P + "Text_Price"), Text(P + "Text_Level_Suspension") });
		Assert.True(Active(P + "Panel_Locked") && Active(P + "Icon_Coin") && Active(P + "Neon_Unavailable"));
		Assert.False(Active(P + "Icon_Gem") || Active(P + "Button_UpgradeAll"));

		Next(garage);
		// Page 2 is Thunder, priced 50 in gems.
		Assert.Equal(new[] { "Thunder", "50" }, new[] { Text(P + "Text_CycleName"), Text(P + "Text_Price") });
		Assert.True(Active(P + "Icon_Gem"));

		Previous(garage);
		Previous(garage);
		Previous(garage);
		// Three steps back from page 2 stop at page 0, the owned Rookie.
		Assert.Equal("Rookie", Text(P + "Text_CycleName"));
		Assert.Equal(0, Get<ScrollSnapRect>("Panel_Content")._currentPage);
		Assert.True(Active(P + "Button_UpgradeAll") && Active(P + "Neon_Available"));

		Get<ScrollSnapRect>("Panel_Content")._currentPage = 4;
		Next(garage);
		Assert.Equal("Neon", Text(P + "Text_CycleName"));
	}

	[Fact]
	public void CostsFollowTheLevelRule()
	{
		// A locked bike shows factor 2, on opening as on paging.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Garage");
		// The first frame ends with the garage loaded and awoken, but Start waits for the next
		// frame, so the page is set before the garage's scripts have had Start or Update.
		Frames(1);
		Get<ScrollSnapRect>("Panel_Content")._currentPage = 1;
		Frames(1);
		// A locked bike's brake shows 3400 whether the garage opens on it or pages to it; 1700 ×
		// 2.
		Assert.Equal("3400", Text(P + "Text_Cost_Brake"));

		// An owned part shows the cost of the next level and is charged that.
		Data.cycles["C1"][2] = 3;
		GarageManager garage = Get<GarageManager>("GarageManager");
		Previous(garage);
		// Level 3 shows 6800 = 1700 × (3 + 1); the other costs here fit the same rule: level 1
		// costs 3400, level 2 5100, level 19 34000.
		Assert.Equal("6800", Text(P + "Text_Cost_Brake"));
		// One coin short leaves the level at 3; the exact amount empties the balance and raises it
		// to 4.
		Data.coin = 6799;
		garage.UpgreatBreak(0);
		Assert.Equal(3, Data.cycles["C1"][2]);
		Data.coin = 6800;
		garage.UpgreatBreak(0);
		Assert.Equal(new[] { 0, 4 }, new[] { Data.coin, Data.cycles["C1"][2] });
	}

	[Fact]
	public void UpgradesAPartForCoinsUpToTheCap()
	{
		GarageManager garage = Garage();
		garage.UpgreatWeels(0);
		Assert.Equal(1, Data.cycles["C1"][0]);

		Data.coin = 3700;
		// From level 1 at 3400, 3700 coins leave 300 and the next cost shows 5100.
		garage.UpgreatChainAndGear(0);
		Assert.Equal(new[] { 2, 300 }, new[] { Data.cycles["C1"][1], Data.coin });
		Assert.Equal(new[] { "2/20", "5100" }, new[] { Text(P + "Text_Level_Chain"), Text(P + "Text_Cost_Chain") });

		Data.cycles["C1"][3] = 19;
		Data.coin = 40000;
		// Level 19 to 20 costs 34000, leaving 6000; at 20 the texts read MAX and Completed, and a
		// further call changes nothing.
		garage.UpgreatSuspension(0);
		Assert.Equal(new[] { 20, 6000 }, new[] { Data.cycles["C1"][3], Data.coin });
		Assert.Equal(new[] { "MAX", "Completed" }, new[] { Text(P + "Text_Level_Suspension"), Text(P + "Text_Cost_Suspension") });

		garage.UpgreatSuspension(0);
		Assert.Equal(new[] { 20, 6000 }, new[] { Data.cycles["C1"][3], Data.coin });
	}

	[Fact]
	public void BuysBikesForCoinsOrGemsAndUpgradesAllForGems()
	{
		GarageManager garage = Garage();
		Next(garage);
		Data.coin = 4999;
		// Racer costs 5000 coins: 4999 buys nothing, 5000 buys it with every part at level 1.
		garage.OnNewCyclePurchase();
		Assert.DoesNotContain("C2", Data.cycleIds);
		Data.coin = 5000;
		garage.OnNewCyclePurchase();
		Assert.Equal(new[] { 1, 1, 1, 1 }, Data.cycles["C2"]);
		Assert.Equal(0, Data.coin);
		Assert.True(Active(P + "Button_UpgradeAll") && !Active(P + "Panel_Locked"));

		Next(garage);
		Data.gems = 60;
		garage.OnNewCyclePurchase();
		Assert.Contains("C3", Data.cycleIds);
		Assert.Equal(10, Data.gems);

		// Upgrade All at 50 gems fails on 10, lifts all four parts to 20 on exactly 50, and takes
		// nothing once they are at the cap.
		garage.UpgreadAll(50);
		Assert.Equal(new[] { 1, 1, 1, 1 }, Data.cycles["C3"]);
		Data.gems = 50;
		garage.UpgreadAll(50);
		Assert.Equal(new[] { 20, 20, 20, 20 }, Data.cycles["C3"]);
		Assert.Equal(0, Data.gems);
		Assert.Equal("MAX", Text(P + "Text_Level_Brake"));

		Data.gems = 50;
		garage.UpgreadAll(50);
		Assert.Equal(50, Data.gems);
	}

	[Fact]
	public void OutfitPanelShowsTheSavedOutfitOnTheDummy()
	{
		// Set before the garage opens; entry 3 is expected on the helmet, while the shoes keep
		// Dress 1.
		Data.playerDressCollection[0].Add(3);
		GarageManager garage = Garage();
		Assert.Equal("Dress 3", Get<SpriteRenderer>("Canvas_Garage/PlayerDummy/Helmet").sprite.name);
		Assert.Equal("Dress 1", Get<SpriteRenderer>("Canvas_Garage/PlayerDummy/Shoes").sprite.name);

		garage.OpenPlayerOutfits();
		Assert.True(Active("Canvas_Garage/Panel_Outfits") && Active("Canvas_Garage/PlayerDummy"));
		Assert.False(Active("Canvas_Garage/Panel_Bicycle"));
		garage.ClosePlayerOutfit();
		Assert.False(Active("Canvas_Garage/Panel_Outfits") || Active("Canvas_Garage/PlayerDummy"));
		Assert.True(Active("Canvas_Garage/Panel_Bicycle"));
	}

	[Fact]
	public void StartsAnOwnedBikesRaceAndGoesBackThroughTheLoadingScreen()
	{
		GarageManager garage = Garage();
		Next(garage);
		// Racer is not owned, so the scene stays; Rookie is, and the loading screen follows one
		// frame later, the hills race the next, with C1 saved as the chosen bike.
		garage.StartMatchMaking();
		Frames(1);
		Assert.Equal("Garage", Scene);

		Previous(garage);
		garage.StartMatchMaking();
		Frames(1);
		Assert.Equal("LoadingScreen", Scene);
		Frames(1);
		Assert.Equal("GS_SP_Hills", Scene);
		Assert.Equal("C1", PlayerPrefs.GetString("playerChoosedCycle", null));

		// Back and quitting matchmaking both lead to the main menu two frames later.
		Garage().ButtonActionBack();
		Frames(2);
		Assert.Equal("MainMenu", Scene);
		Garage().QuiteMatchMaking();
		Frames(2);
		Assert.Equal("MainMenu", Scene);
	}
}
