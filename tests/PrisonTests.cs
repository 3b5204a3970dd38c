/*
 * xUnit tests that run a tutorial-skipped prison over game time and check its income, activities,
 * fights, deaths, leaders and ratings. Prison builds the starting game by hiring offers. Build and
 * Close drive the floor menu and any menus that hold the game still, while Send and Clip check
 * where characters go and which animation plays. Most tests set a timer or field on the manager or
 * on a character to bring an event forward, wait, and compare money, counters or screen text with
 * values worked from the manager's own fields.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The prison running by itself: income, milestones, work, gym and rest, infirmary, fights, deaths,
/// escapes, riots and chat bubbles, on a new game with the tutorial skipped and people hired.
/// </summary>
public class PrisonTests
{
	// A new game with the tutorial skipped, and the first offers hired (prisoners first, then
	// guards) from the hire menu.
	static Play Prison(int prisoners, int guards)
	{
		Play play = Play.TutorialSkipped();
		// All prisoners are hired before ViewGuards switches to the guard offers, so the order of
		// the loops matters.
		play.Do("wait 3", "PeopleButton");
		for (int i = 0; i < prisoners; i++)
			play.Do("GetPrisoner");
		if (guards > 0)
			play.Do("ViewGuards");
		for (int i = 0; i < guards; i++)
			play.Do("HireGuard");
		// The wait of 10 lets the hired people walk in before a test reads them.
		play.Do("DisableMenu", "wait 10");
		return play;
	}

	static void Wait(Play play, float seconds)
	{
		// InvariantCulture keeps the decimal point a dot, so 0.5 becomes "wait 0.5" whatever the
		// machine's culture.
		play.Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
	}

	// Selects a character by a tap and sends it to a station by a second tap.
	static void Send(Play play, Component who, Component station)
	{
		play.Tap(who);
		// The first tap must leave the character selected, or the second tap would not send it.
		Assert.Same(who.gameObject, play.Manager.activeSelection);
		play.Tap(station, 40);
	}

	// Opens the floor menu from the sign on the roof and buys floors of these menu rows.
	static void Build(Play play, params int[] floorTypes)
	{
		play.Tap(GameObject.Find("New Floor Sign").transform);
		foreach (int type in floorTypes)
			play.Do("FloorMenu" + type + "_BuyButton");
		play.Do("DisableMenu", "DisableMenu", "wait 1");
	}

	// Closes menus as the player does until none holds the game still.
	static void Close(Play play)
	{
		// A timeScale of 0 means a menu is holding the game still. At most five presses are made,
		// so a menu that never closes cannot loop forever.
		for (int i = 0; i < 5 && Time.timeScale == 0; i++)
			play.Do("DisableMenu");
	}

	/// <summary>
	/// Reads the name of the clip the character's anim is playing. The tests match its ending, such
	/// as _Death.
	/// </summary>
	static string Clip(Component c) { return Play.Get<tk2dSpriteAnimator>(c, "anim").CurrentClip.name; }

	[Fact]
	public void EveryTenSecondsInmatesPayTheirBonusLessAThirtiethOfThePayroll()
	{
		using (Play play = Prison(2, 1))
		{
			GameManager m = play.Manager;
			Assert.Equal(2, m.numPrisoners);
			Assert.True(m.payroll > 0, "the hired guard is on the payroll");
			// Waits until just past the next upkeep tick, so the following 10 s hold exactly one
			// tick.
			Wait(play, m.upkeepTimer - Time.time + 0.05f);
			float before = play.Get<float>("money");
			int bonuses = play.Get<int>("prisonerBonusesThisMilestone");
			Wait(play, 10);
			// One tick pays prisonerBonus per inmate and takes a thirtieth of the payroll by
			// integer division. For example, a bonus of 100 and a payroll of 450 give 200 - 15 =
			// 185.
			int upkeep = 2 * play.Get<int>("prisonerBonus") - m.payroll / 30;
			Assert.Equal(before + upkeep, play.Get<float>("money"));
			// A rise of 200 for two inmates means a bonus of 100 each.
			Assert.Equal(bonuses + 200, play.Get<int>("prisonerBonusesThisMilestone"));
			Assert.Contains("MoneyLabel: " + play.Get<float>("money").ToString("n0"), play.Screen());
		}
	}

	[Fact]
	public void TheMilestoneMenuReportsThePeriodAndClosingItStartsTheNext()
	{
		using (Play play = Prison(2, 1))
		{
			GameManager m = play.Manager;
			// The first report comes 302 s after the tutorial; bring it forward.
			m.milestoneTimer = Time.time + 25;
			play.Until(() => play.Get<bool>("menuMilestone"), 30);
			int bonuses = play.Get<int>("prisonerBonusesThisMilestone"), wages = play.Get<int>("guardWagesThisMilestone");
			// Net revenue is bonuses less wages. The menu shows its absolute value, so a loss
			// appears without a minus sign.
			Assert.Equal((float)(bonuses - wages), play.Get<float>("netRevenueThisMilestone"));
			string screen = play.Screen();
			Assert.Contains("MilestoneMenu_Prisoners: 2", screen);
			// The count of 2 is the warden plus the hired guard.
			Assert.Contains("MilestoneMenu_Guards: 2", screen);
			Assert.Contains("MilestoneMenu_PrisonerBudget: " + bonuses.ToString("n0"), screen);
			Assert.Contains("MilestoneMenu_GuardPayroll: " + wages.ToString("n0"), screen);
			Assert.Contains("MilestoneMenu_NetRevenue: " + Math.Abs(bonuses - wages).ToString("n0"), screen);
			play.Do("DisableMenu");
			Assert.Equal(0, play.Get<int>("prisonerBonusesThisMilestone"));
			// Closing the menu starts the next period 600 ahead, compared to 2 decimal places.
			Assert.Equal(Time.time + 600, m.milestoneTimer, 2);
		}
	}

	[Fact]
	public void AWorkBenchRoutineMakesPlatesRestsInTheCellAndMoneyBagsPayWhenTapped()
	{
		using (Play play = Prison(1, 0))
		{
			GameManager m = play.Manager;
			Prisoner p = m.prisonerList[0];
			Cell cell = m.cells[0];
			WorkBench bench = m.workBenches[0];
			Send(play, p, cell);
			play.Until(() => p.inCell, 20);
			play.Tap(cell, 40);
			// Button 1 on the cell's menu chooses its occupant, and the bench tap sends it there.
			play.Do("ActionMenuButton1");
			play.Tap(bench);
			play.Until(() => m.numPlatesMadeThisMilestone > 2, 40);
			Assert.True(p.usingRoutine && p.atWorkBench);
			// Plate income is plates times the bench's licensePlateValue. For example, 3 plates at
			// 50 give 150.
			Assert.Equal(m.numPlatesMadeThisMilestone * bench.licensePlateValue, m.licensePlateIncomeThisMilestone, 1);
			// Worn out, the prisoner snoozes and walks back to the cell, where pacing restores
			// energy and conduct by the cell's gains.
			play.Until(() => p.energy == 0, 60);
			Transform snooze = Play.Get<Transform[]>(p, "snoozePool")[0];
			// The first snooze sprite rising more than 150 above the prisoner shows that it is
			// asleep.
			play.Until(() => snooze.position.y > p.transform.position.y + 150, 10);
			play.Until(() => p.inCell, 60);
			float energy = p.energy, conduct = p.conduct;
			play.Until(() => p.energy > energy, 10);
			// One step of pacing raises energy by exactly energyGain, and conduct by conductGain,
			// capped at maxConduct.
			Assert.Equal(energy + cell.energyGain, p.energy);
			Assert.Equal(Math.Min(conduct + cell.conductGain, p.maxConduct), p.conduct);

			// A bag pops out of the bench as a lucky plate makes it; a tap picks it up.
			bench.moneyBagPool[0].position = new Vector3(bench.transform.position.x, bench.transform.position.y - 10, -40);
			// The bag is placed just below the bench and popped with 4800, the amount the tap
			// later pays.
			bench.moneyBagScriptPool[0].PopOut(4800);
			Wait(play, 0.5f);
			Assert.Contains("[MoneyBag] MoneyBag(Clone)", play.Screen());
			// The next upkeep tick must be over a second away and the prisoner off the bench, so
			// no other money lands between the two reads.
			play.Until(() => m.upkeepTimer > Time.time + 1 && !p.atWorkBench, 10);
			float before = play.Get<float>("money");
			play.Tap(bench.moneyBagPool[0]);
			Assert.Equal(before + 4800, play.Get<float>("money"));
			Assert.Contains("MoneyBagText(Clone): $4,800", play.Screen());
			Wait(play, 2.5f);
			// After 2.5 s the bag is back in its pool with spawned false.
			Assert.False(bench.moneyBagScriptPool[0].spawned);
		}
	}

	[Fact]
	public void AWeightBenchMountsOnAnimationCompletedPumpsStrengthAndDismounts()
	{
		using (Play play = Prison(1, 0))
		{
			GameManager m = play.Manager;
			// Rows 1, 3 and 4 are bought, and the gym ends up at floor index 5.
			Build(play, 1, 3, 4);
			Assert.Equal("Floor Gym", m.floor[5].floorType);
			Prisoner p = m.prisonerList[0];
			WeightBench bench = m.weightBenches[0];
			Send(play, p, bench);
			play.Until(() => p.atWeightBench, 60);
			float strength = p.maxStrength;
			Assert.EndsWith("_Gym1_Mount", Clip(p));
			play.Until(() => Clip(p).EndsWith("_Gym1_Pump"), 3);
			play.Until(() => p.maxStrength > strength, 5);
			// maxStrength rises by one strengthGain, compared to 3 decimal places.
			Assert.Equal(strength + bench.strengthGain, p.maxStrength, 3);
			play.Tap(bench);
			play.Do("ActionMenuButton1");
			Assert.EndsWith("_Gym1_Dismount", Clip(p));
			// The bench stays taken while the dismount plays, and it empties within 3.
			Assert.False(bench.isEmpty);
			play.Until(() => bench.isEmpty, 3);
			Assert.False(p.atWeightBench);
			Assert.EndsWith("_Idle_Look", Clip(p));
			// Dying later, he stays down where he fell: the dismount has no say in it.
			Vector3 fell = p.transform.position;
			p.TakeDamage(1000, WeaponType.Generic);
			Wait(play, 3.2f);
			Assert.EndsWith("_Death", Clip(p));
			// An unchanged x shows that nothing moved the body after the death.
			Assert.Equal(fell.x, p.transform.position.x);
		}
	}

	[Fact]
	public void HurtPrisonersAndGuardsHealInInfirmaryBedsAtTheHealCost()
	{
		using (Play play = Prison(1, 1))
		{
			GameManager m = play.Manager;
			Build(play, 3);
			Prisoner p = m.prisonerList[0];
			Guard g = m.guardList[1];
			// Play.Set writes health straight to 20 without going through TakeDamage.
			Play.Set(p, "health", 20f);
			Play.Set(g, "health", 20f);
			Send(play, p, m.infirmaryBeds[0]);
			Send(play, g, m.infirmaryBeds[1]);
			play.Until(() => p.atInfirmaryBed && g.atInfirmaryBed, 40);
			// The next upkeep tick must be more than 8 away, so none falls in the 6 s below and
			// money changes only by heals.
			play.Until(() => m.upkeepTimer > Time.time + 8, 10);
			Play.Set(m, "money", 100000f);
			int heals = m.numHealsThisMilestone;
			float health = p.health, guardHealth = g.health;
			Wait(play, 6);
			int healed = m.numHealsThisMilestone - heals;
			// Two beds each heal every 2 s, so 6 s give at least 4 heals.
			Assert.True(healed >= 4, "each bed heals every 2 s");
			// Each heal costs healCost. For example, 5 heals at 10 take 50 from 100000.
			Assert.Equal(100000f - healed * m.healCost, play.Get<float>("money"));
			Assert.True(p.health > health && g.health > guardHealth);

			// Healed, the guard gets up; dying later, he stays down.
			g.health = g.maxHealth;
			// At full health the guard leaves the bed.
			play.Until(() => m.infirmaryBeds[1].isEmpty, 5);
			g.TakeDamage(1000, WeaponType.Generic);
			Wait(play, 3.2f);
			Assert.EndsWith("_Death", Clip(g));
		}
	}

	[Fact]
	public void HostilePrisonersPunchOnTheClipsEventsAndGuardsSubdueThemLeavingBlood()
	{
		using (Play play = Prison(3, 2))
		{
			GameManager m = play.Manager;
			Prisoner p = m.prisonerList[1];
			int punches = 0;
			tk2dSpriteAnimator anim = Play.Get<tk2dSpriteAnimator>(p, "anim");
			// The wrapper calls the handler it replaced, so counting Punch events leaves the
			// game's own handling unchanged.
			Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> handler = anim.AnimationEventTriggered;
			anim.AnimationEventTriggered = (a, clip, frame) => { punches += clip.GetFrame(frame).eventInfo == "Punch" ? 1 : 0; handler(a, clip, frame); };
			// Everyone's total health is taken before the fight, so any damage shows as a drop.
			float total = m.prisonerList.Sum(x => x.health) + m.guardList.Sum(x => x.health);
			play.Tap(p);
			play.Do("ActionMenuHostile");
			Assert.True(p.isHostile);
			play.Until(() => p.subdued, 30);
			Assert.True(punches > 0);
			Assert.False(p.isHostile);
			Assert.True(m.prisonerList.Sum(x => x.health) + m.guardList.Sum(x => x.health) < total);
			Assert.True(m.bloodPuddleIndex > 0);
			// The first blood puddle lies at y 90.
			Assert.Equal(90f, m.bloodPuddlePool[0].position.y);
		}
	}

	[Fact]
	public void DeathsCostAndLeaveSkeletonsAndADeadWardenStartsARiotAndAnEscape()
	{
		using (Play play = Prison(2, 0))
		{
			GameManager m = play.Manager;
			Prisoner killer = m.prisonerList[0], victim = m.prisonerList[1];
			// At 3 health the victim dies to the killer's first blows.
			Play.Set(victim, "health", 3f);
			play.Tap(killer);
			play.Do("ActionMenuHostile");
			// A destroyed Unity object converts to false, so !victim waits for its destruction.
			play.Until(() => !victim, 20);
			Assert.Equal(1, play.Get<int>("numSkeletons"));
			Assert.Equal(1, m.numDeathsThisMilestone);
			Assert.Equal(2000, m.deathCost);
			Assert.Contains("MoneyBagText(Clone): -$2,000", play.Screen());

			// The warden falls to the next fight: the riot menu, then every inmate rises, and with
			// no guard left the killer runs for the door.
			Guard warden = m.guardList[0];
			Play.Set(warden, "health", 3f);
			// The killer is subdued after the first fight and must recover before it can be made
			// hostile again.
			play.Until(() => killer.subdued, 20);
			play.Until(() => !killer.subdued, 10);
			play.Tap(killer);
			play.Do("ActionMenuHostile");
			play.Until(() => play.Get<bool>("menuDeadWarden"), 30);
			Assert.False(warden);
			Assert.Contains("DeadWardenMenu_Message: " + play.Get<Data>("data").deadWardenText, play.Screen());
			play.Do("DisableMenu");
			Play.Set(m, "money", 100000f);
			int bonuses = play.Get<int>("prisonerBonusesThisMilestone");
			play.Until(() => !killer, 30);
			// Money changes only by one death cost plus any bonuses paid in the meantime.
			Assert.Equal(100000f - m.deathCost + play.Get<int>("prisonerBonusesThisMilestone") - bonuses, play.Get<float>("money"));
			// The skeleton count stays at 1 through the warden's death and the killer's removal,
			// while the deaths reach 2.
			Assert.Equal(1, play.Get<int>("numSkeletons"));
			Assert.Contains("Destroying gameobject for prisoner " + killer.inmateName, play.Log);
			Assert.Equal(2, m.numDeathsThisMilestone);
			// Afterwards a warden is again the only guard.
			play.Until(() => m.guardList.Count == 1 && m.guardList[0].isWarden, 30);
		}
	}

	[Fact]
	public void AChatBubbleOpensThePrisonersNextMessage()
	{
		using (Play play = Prison(2, 0))
		{
			GameManager m = play.Manager;
			play.Until(() => m.chatBubble.gameObject.activeSelf, 30);
			Prisoner p = m.chatBubblePrisoner;
			play.Tap(m.chatBubble);
			Assert.True(m.menuChatBubble);
			// The expected text uses the key for the prisoner's ID and message 0. Newlines appear
			// as " / " in the screen text.
			string message = play.Get<Data>("data").textManager.GetText("PRISONER_" + p.ID + "_MESSAGE_0");
			Assert.Contains("ChatBubbleMenu_Message: " + message.Replace("\n", " / "), play.Screen());
			// Opening the bubble moves the prisoner's message index on to 1.
			Assert.Equal(1, p.chatBubbleMessageIndex);
		}
	}

	[Fact]
	public void LeadersRiseOnTheirTimerOnlyPastThreeFloorsAndOnePerFiveFloors()
	{
		using (Play play = Prison(3, 0))
		{
			GameManager m = play.Manager;
			foreach (Prisoner p in m.prisonerList)
				p.leadership = 100;
			// With leaderTimer set to now, the timer fires within the short wait. On the starting
			// floors nobody rises, and the timer is moved more than 300 ahead.
			m.leaderTimer = Time.time;
			Wait(play, 0.1f);
			Assert.True(m.leaderTimer > Time.time + 300);
			Assert.DoesNotContain(m.prisonerList, p => p.isLeader);
			Build(play, 1, 1);
			// After two more floors, three firings with full leadership still produce only one
			// leader.
			for (int i = 0; i < 3; i++)
			{
				foreach (Prisoner p in m.prisonerList)
					p.leadership = 100;
				m.leaderTimer = Time.time;
				Wait(play, 0.1f);
			}
			Prisoner leader = Assert.Single(m.prisonerList, p => p.isLeader);
			Assert.True(Play.Get<GameObject>(leader, "leaderIcon").activeSelf);
		}
	}

	[Fact]
	public void MilestonesRateTheWardensQuartersPrisonTowardsSuperMaxAndDeathsTakeItAway()
	{
		using (Play play = Prison(1, 0))
		{
			GameManager m = play.Manager;
			// The Warden's Quarters end up at floor index 8.
			play.BuyWardensQuarters();
			Close(play);
			Assert.Equal("Floor Wardens Quarters", m.floor[8].floorType);
			Data data = play.Get<Data>("data");
			// Each full rating moves the percentage halfway to 1 plus 0.03 (shown floored): 0.5,
			// 0.78, 0.92, 0.99 and then past 0.99, which snaps to 1.
			foreach (string percent in new[] { "78%", "91%", "99%", "100%" })
			{
				// Plate income of 8 x 60000, with milestoneTimer set to now, brings a report with
				// a full rating.
				m.licensePlateIncomeThisMilestone = 8 * 60000;
				m.milestoneTimer = Time.time;
				Wait(play, 0.1f);
				Assert.Contains("MilestoneMenu_SuperMaxPercent: " + percent, play.Screen());
				play.Do("DisableMenu");
				// The last report is followed by the granted message, so Close is skipped there
				// and the message is read below.
				if (percent != "100%")
					Close(play);
			}
			Assert.True(m.metalDetectorUnlocked && play.Get<GameObject>("metalDetector").activeSelf);
			Assert.Contains("MessageMenu_MessageBody: " + (data.superMaxTextGrantedInitial + data.eventWardenName).Replace("\n", " / "), play.Screen());
			Close(play);

			// Twelve deaths outweigh even the capped rating (1.15 - 12 x 0.1 < 0): a rating of 0
			// takes the percentage halfway down, to 0.53, and the status is revoked.
			m.licensePlateIncomeThisMilestone = 8 * 60000 + 12 * m.deathCost;
			m.numDeathsThisMilestone = 12;
			m.milestoneTimer = Time.time;
			Wait(play, 0.1f);
			Assert.Equal(0.53f, m.superMaxPercent, 3);
			Assert.Contains("MilestoneMenu_SuperMax_Deaths: 12", play.Screen());
			play.Do("DisableMenu");
			Assert.Contains("MessageMenu_MessageBody: " + (data.superMaxTextDenied + data.eventWardenName).Replace("\n", " / "), play.Screen());
		}
	}

	[Fact]
	public void DamageGrowsWithStrengthASubduedPrisonerCalmsAndDeathComesOnceWithAtMost15Skeletons()
	{
		using (Play play = Prison(2, 0))
		{
			GameManager m = play.Manager;
			Prisoner a = m.prisonerList[0];
			a.strength = 154;
			Assert.Equal(3f, a.Damage(WeaponType.Fist));
			Assert.Equal(36f, a.Damage(WeaponType.Shiv));
			Assert.Equal(50f, a.Damage(WeaponType.Gun));

			play.Tap(a);
			play.Do("ActionMenuHostile");
			// A fifth of maxHealth subdues. One point less leaves it hostile, the last point
			// subdues it, and TakeDamage returns true while it lives.
			int toSubdue = (int)(a.maxHealth / 5);
			Assert.True(a.TakeDamage(toSubdue - 1, WeaponType.Baton));
			Assert.True(a.isHostile);
			a.conduct = 10;
			Assert.True(a.TakeDamage(1, WeaponType.Baton));
			Assert.True(!a.isHostile && a.subdued);
			// Subduing adds a quarter of maxConduct to conduct. For example, 10 + 100 / 4 = 35.
			Assert.Equal(10 + a.maxConduct / 4, a.conduct);

			// TakeDamage returns false for the killing blow and again for a blow on the already
			// dead, yet the death is counted once.
			Assert.False(a.TakeDamage(1000, WeaponType.Generic));
			Assert.False(a.TakeDamage(1000, WeaponType.Generic));
			play.Until(() => !a, 5);
			Assert.Equal(1, m.numPrisoners);
			Assert.Equal(1, m.numDeathsThisMilestone);
			for (int i = 0; i < 20; i++)
				m.CreateSkeleton(PrisonerType.Wily);
			// Twenty calls leave only 15 skeleton objects.
			Assert.Equal(15, Engine.Objects.Count(o => o.name.StartsWith("Skeleton")));
		}
	}

	[Fact]
	public void TheRoamingMedicWalksToTheHurtAndHealsThemForItsOwnFee()
	{
		using (Play play = Prison(1, 0))
		{
			GameManager m = play.Manager;
			Build(play, 3);
			// Shop purchases 9 to 11 and three upgrades of the bed produce exactly one medic.
			play.Do("ShopButton", "Purchase9_BuyButton", "Purchase10_BuyButton", "Purchase11_BuyButton", "DisableMenu");
			play.Tap(m.infirmaryBeds[1]);
			play.Do("Upgrade0_Button", "Upgrade1_Button", "Upgrade2_Button", "DisableMenu");
			Medic medic = Assert.Single(m.medicList);
			Prisoner p = m.prisonerList[0];
			Play.Set(p, "health", 20f);
			play.Until(() => m.numHealsThisMilestone > 0, 30);
			play.Until(() => m.upkeepTimer > Time.time + 8, 10);
			Play.Set(m, "money", 100000f);
			int heals = m.numHealsThisMilestone;
			float health = p.health;
			Wait(play, 6);
			// Each heal adds 3 health and costs 60 money.
			Assert.Equal(health + 3 * (m.numHealsThisMilestone - heals), p.health);
			Assert.Equal(100000f - 60 * (m.numHealsThisMilestone - heals), play.Get<float>("money"));
			// Fired while treating him, the medic gives his patient back to the others.
			Assert.Contains(p, m.prisonerPatientList);
			// The bed is still selected from the upgrades, so Upgrade2 on its menu fires the
			// medic.
			Assert.Same(m.infirmaryBeds[1].gameObject, m.activeSelection);
			play.Do("ActionMenuUpgradeButton", "Upgrade2_Button", "DisableMenu");
			Assert.True(medic.fired);
			// Firing the medic empties prisonerPatientList.
			Assert.Empty(m.prisonerPatientList);
		}
	}
}
