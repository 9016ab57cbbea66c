/*
 * Checks the game rules on the race scene's components: each mission's pass conditions, what the
 * completed-mission count opens and moves on the course, the lap wrap, traffic density and the
 * wrong-way crash, gem and kit spawning, gem prices for a life, health and a continue, and the
 * game-over tally. Each test starts fresh and races from the menu, then sets fields on HUDValues,
 * GameLogics and LevelLogic directly and reads what the game makes of them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary> The rules the track jobs rest on: missions, tiers, laps and traffic, pickups, prices, the tally. </summary>
public class RuleTests
{
	[Fact]
	public void EachMissionPassesAtItsThresholdsAndFailsWhenOneFallsShort()
	{
		Start();
		Race();
		LevelLogic level = Get<LevelLogic>("LevelLogic");
		// Per mission, its conditions in the order the lost panel lists them: C no collision, Ln lives, Gn gems,
		// V1 the combat vehicle, V2 the truck.
		string[] missions = { "", "", "C", "L2", "C L2", "C L3", "C G120", "L2 G140", "L2 G160 C", "C V1", "L2 V1", "C G160 V1",
			"L2 G180 V1", "V1", "C G200 V1", "L2 C V1", "L2 G250 V1", "L2 V2", "C G300 V2", "C L3 V2", "G300 L3 V2", "L3 V2",
			"G350 L2 C V2", "G500 V2", "G400 L3 C V2" };
		// One pass per mission from 1 to 25: broken -1 checks the pass with every condition met,
		// then each index in turn breaks only that condition.
		for(int n = 1; n <= 25; n++)
		{
			// RemoveEmptyEntries turns the empty strings of missions 1 and 2 into no conditions,
			// so only their passing case runs.
			string[] need = missions[n - 1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Constants.currentAcheivementNumber = n;
			for(int broken = -1; broken < need.Length; broken++)
			{
				// What no condition asks for is at its worst, so only the listed ones can matter.
				(Hud.life, Hud.gem, level.collisionInfo.minorColls, Constants.currentVehicleName) = (1, 0, 1, "Military_Vehicle");
				for(int i = 0; i < need.Length; i++)
				{
					// The number after the letter, one lower for the broken condition: G120 broken
					// gives 119 gems and L2 broken gives 1 life; C and V carry no number and get
					// 0.
					int value = need[i].Length > 1 ? int.Parse(need[i].Substring(1)) - (i == broken ? 1 : 0) : 0;
					switch(need[i][0])
					{
						case 'C': level.collisionInfo.minorColls = i == broken ? 1 : 0; break;
						case 'L': Hud.life = value; break;
						case 'G': Hud.gem = value; break;
						// V1 needs MilitaryCombat and V2 GAZ-66; a broken V keeps the default
						// Military_Vehicle.
						case 'V': Constants.currentVehicleName = i == broken ? "Military_Vehicle" : need[i] == "V1" ? "MilitaryCombat" : "GAZ-66"; break;
					}
				}
				// Rows are hidden before each check, so the count below sees only the rows this
				// call shows.
				Array.ForEach(level.LostConditions, row => row.SetActive(false));
				Assert.True(level.checkAcheivement() == (broken < 0), "mission " + n + " broken " + broken);
				if(broken < 0)
					continue;
				// On a failure one row shows per condition, in listed order, with a cross-box for
				// the broken one and tick-boxes for the rest.
				Assert.Equal(need.Length, level.LostConditions.Count(row => row.activeSelf));
				for(int i = 0; i < need.Length; i++)
					Assert.Equal(i == broken ? "cross-box" : "tick-box", level.LostConditions[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName);
			}
		}
	}

	[Fact]
	public void TheMissionsTierOpensTrackAndSetsTheEndGroundWaypointsAndSections()
	{
		// Two tiers: 5 completions (mission 6) open one extra track, lift end point and ground to
		// 0.5, give 81 waypoints and sections 16 and 20; 14 completions (mission 15) open two,
		// lift them to 1, give 82 waypoints and sections 16 to 28.
		foreach((int mission, int tracks, float y, int points, string sections) in new[] { (6, 1, 0.5f, 81, "16 20"), (15, 2, 1f, 82, "16 20 24 28") })
		{
			Start();
			// Saving mission - 1 completions makes that mission current once scene 0 is loaded
			// again.
			PlayerPrefs.SetInt("AcheivementsCompleted", mission - 1);
			EngineHost.LoadScene(0);
			Race();
			LevelLogic level = Get<LevelLogic>("LevelLogic");
			Assert.Equal(tracks, level.additionalTracks.Count(t => t.activeSelf));
			Assert.Equal(new Vector3(0, y, 0), level.endPoint.transform.position);
			Assert.Equal(y, level.ground.transform.position.y);
			Assert.Equal(points, Logic.maxWayPoint);
			Assert.Equal(sections, string.Join(" ", Find("Sections").transform.Cast<Transform>().Select(t => t.name)));
		}
	}

	[Fact]
	public void TheLapWrapsDensityFallsWithDistanceAndWrongWayCrashes()
	{
		Start();
		Race("Hard");
		// Picking tilt lets the race run, as the race stands until an input is chosen.
		Run("tap HUD tiltPressed");
		// Placed just past waypoint 79, the car passes 80, the last one; the next point wraps to
		// 1, the progress slider is full and no life is lost.
		Place(79);
		Run("wait 1");
		Assert.Equal("80", Logic.currentPoint.name);
		Assert.Equal("1", Logic.nextPoint.name);
		Assert.Equal(1, Logic.cooperSlider.value);
		Assert.Equal(3, Hud.life);

		// Hard starts at 7 and is 4 at both 2100 and 9000; Easy is still 7 at 2100.
		foreach((string level, float distance, int density) in new[] { ("Hard", 0f, 7), ("Hard", 2100f, 4), ("Hard", 9000f, 4), ("Easy", 2100f, 7) })
		{
			PlayerPrefs.SetString(Constants.PREF_COMPLEXITY_LEVEL, level);
			// Each row first resets the density under its own saved level, then
			// updateTrafficDensity runs with that row's distance.
			Logic.SetTrafficDensity();
			Logic.distanceTravelled = distance;
			Logic.updateTrafficDensity();
			Assert.Equal(density, Logic.trafficDensity);
		}

		Place(10);
		// Moving the car 60 back from past waypoint 10 puts it behind the point it last passed,
		// which costs a life within 0.1 s.
		Car.transform.position -= new Vector3(0, 0, 60);
		Run("wait 0.1");
		Assert.Equal(2, Hud.life);
	}

	[Fact]
	public void GemsComeFromAPoolInTurnAndKitsOnlyAfterAHit()
	{
		Start();
		Race();
		Run("tap HUD tiltPressed");
		(Logic.gemDensity, Logic.heartDensity) = (1, 1);
		Run("wait 10");
		Assert.Equal(0, EngineHost.Errors);
		// After ten seconds there are exactly six gem objects, at least one active and more than
		// 100 ahead of the car, and no health kits while the car is undamaged.
		Assert.Equal(6, EngineHost.Objects().Count(g => g.tag == "Gem"));
		Assert.Contains(EngineHost.Objects(), g => g.tag == "Gem" && g.activeSelf && g.transform.position.z > Car.transform.position.z + 100);
		Assert.DoesNotContain(EngineHost.Objects(), g => g.tag == "Health");

		// Two minor collisions let kits appear; each kit collected takes one away, so the count
		// ends at 2 minus the kits, never below 0.
		Logic.carState.minorColls = 2;
		Run("wait 10");
		Assert.True(Hud.healthKitCollected > 0);
		Assert.Equal(Math.Max(0, 2 - Hud.healthKitCollected), Logic.carState.minorColls);
		// Two RecoverHealth messages clear whatever the kits left.
		Car.SendMessage("RecoverHealth");
		Car.SendMessage("RecoverHealth");
		Assert.Equal(0, Logic.carState.minorColls);
	}

	[Fact]
	public void LivesHealthAndContinuingCostGemsOnlyWhenTheyCanBePaid()
	{
		Start();
		Race();
		// One life lost leaves 2, so a life can be bought.
		Hud.decreaseLife();
		// 69 gems is one short of the 70 a life costs: the button is disabled and the tap changes
		// nothing.
		Hud.gem = 69;
		Run("tap HUD buyLife");
		Assert.False(Hud.LifeBtn.isEnabled);
		Assert.Equal((2, 69), (Hud.life, Hud.gem));
		// At 70 the button is enabled by the next frame; the purchase restores 3 lives and spends
		// all 70, saved as 0.
		Hud.gem = 70;
		Run("wait 0.05");
		Assert.True(Hud.LifeBtn.isEnabled);
		Run("tap HUD buyLife");
		Assert.Equal((3, 0, 0), (Hud.life, Hud.gem, PlayerPrefs.GetInt("GEMS")));
		Assert.False(Shown("HUD/BuyLife"));
		// With lives full the BuyLife button is hidden, so a tap with 100 gems spends nothing.
		Hud.gem = 100;
		Run("tap HUD buyLife");
		Assert.Equal(100, Hud.gem);

		Logic.carState.minorColls = 2;
		Hud.buyHealthBtn.SetActive(true);
		// Health costs 30: 29 gems buy nothing, while 30 clear both collisions and leave 0.
		Hud.gem = 29;
		Run("tap HUD buyHealth");
		Assert.Equal((2, 29), (Logic.carState.minorColls, Hud.gem));
		Hud.gem = 30;
		Run("wait 0.05", "tap HUD buyHealth");
		Assert.Equal((0, 0), (Logic.carState.minorColls, Hud.gem));
		Assert.False(Shown("HUD/BuyHealth"));

		Hud.life = 1;
		Hud.gem = 50;
		// Losing the last life brings the continue offer; continuing spends all 50 gems and gives
		// back one life, shown in lives[0].
		Hud.decreaseLife();
		Run("tap HUD ContinueWithGems");
		Assert.Equal((1, 0), (Hud.life, Hud.gem));
		Assert.True(Hud.lives[0].activeSelf);
	}

	[Fact]
	public void GameOverTalliesToTheDistancePlusAHundredAPickup()
	{
		Start();
		Race();
		Run("tap HUD tiltPressed");
		// 40 gems saved from earlier runs, 3 picked up in this one: the tally counts the 3.
		Hud.gem = 40;
		// Each gemCount message counts one pickup in this run.
		for(int i = 0; i < 3; i++)
			Find("HUD").SendMessage("gemCount");
		Run("wait 0.7");
		(Hud.healthKitCollected, Logic.distanceTravelled, Hud.life) = (1, 250, 1);
		Run("wait 0.05");
		Hud.decreaseLife();
		Run("tap HUD CancelContinue");
		GameOver tally = Hud.gameOverMenu.GetComponent<GameOver>();
		// Right after the tap the labels are still counting up; 0.1 s later they settle at 250 m
		// and 650 = 250 + 100 * (3 gems + 1 kit), and the game-over sound is not playing by then.
		Assert.Equal(("100 m", "3", "1", "150"), (tally.distanceLabel.text, tally.gemsLabel.text, tally.healthLabel.text, tally.TotalScoreLabel.text));
		Run("wait 0.1");
		Assert.Equal(("250 m", "650"), (tally.distanceLabel.text, tally.TotalScoreLabel.text));
		Assert.False(Hud.gameOverMenu.GetComponent<AudioSource>().isPlaying);
	}
}
