/*
 * Runs timed game sequences as coroutines on GameManager, each built from a generator and
 * enumerator pair. GetEnumerator gives a fresh enumerator the same manager, and its MoveNext
 * switches on _state. State 0 runs the opening segment, Yield records the next state plus a
 * WaitForSeconds to wait on, and state 1 is terminal. The sequences cover leaving the tutorial, a
 * tutorial guard search, finishing a timed event, the dead-warden and governor messages, an escape
 * penalty, choosing a chat-bubble prisoner and a strength achievement. All of them read and write
 * shared manager state, mainly its timers, activeEvent, activeEventText and menus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Each GetEnumerator call returns a new enumerator at state 0, so every run of the sequence
	/// starts from the top.
	/// </summary>
	[Serializable]
	internal sealed class EndTutorialGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public EndTutorialGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new EndTutorialEnumerator(manager);
		}

		[Serializable]
		internal sealed class EndTutorialEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager manager;

			public EndTutorialEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				// The first call falls through to the body below. State 2 resumes after the 0.2 s
				// pause, state 3 resumes after the 2 s early-exit pause, and state 1 only reports
				// the end.
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						return LeaveTutorial();
					case 3:
						// Reached only through the early-exit path in LeaveTutorial, after its 2 s
						// wait. It shows the first mission text in the message menu.
						manager.messageMenuMessageBody.text = manager.data.missionText[0];
						manager.paperOffset = 2.5f;
						manager.EnableMenu("menuMessage");
						return Finish();
				}
				// Undoes the tutorial's UI restrictions: every highlight that is still active is
				// hidden, and the locked buttons are enabled again.
				manager.DisableMenu("none");
				if (manager.tutorialHighlightMenu.activeSelf)
				{
					NGUITools.SetActive(manager.tutorialHighlightMenu, false);
				}
				if (manager.tutorialHighlightHire.activeSelf)
				{
					NGUITools.SetActive(manager.tutorialHighlightHire, false);
				}
				if (manager.tutorialHighlightShop.activeSelf)
				{
					NGUITools.SetActive(manager.tutorialHighlightShop, false);
				}
				if (manager.tutorialHighlightInspector.activeSelf)
				{
					NGUITools.SetActive(manager.tutorialHighlightInspector, false);
				}
				((UIImageButton)manager.peopleButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.shopButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.infoButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.gameButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.gameCenterButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
				manager.viewGuardsButton.isEnabled = true;
				((UIImageButton)manager.actionMenuButtonRoutine.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.actionMenuButtonUpgrade.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.actionMenuButtonDeselect.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.actionMenuButtonFireGuard.GetComponent(typeof(UIImageButton))).isEnabled = true;
				((UIImageButton)manager.actionMenuButtonReleasePrisoner.GetComponent(typeof(UIImageButton))).isEnabled = true;
				// These timers are only ever pushed later, to at least one second from now. For
				// example, at Time.time 50 an eventTimer of 30 becomes 51, but an eventTimer of
				// 200 stays 200.
				if (manager.milestoneTimer <= Time.time + 1)
				{
					manager.milestoneTimer = Time.time + 1;
				}
				if (manager.eventTimer <= Time.time + 1)
				{
					manager.eventTimer = Time.time + 1;
				}
				if (manager.completeEventTimer <= Time.time + 1)
				{
					manager.completeEventTimer = Time.time + 1;
				}
				// After 0.2 s, state 2 runs LeaveTutorial.
				return Yield(2, new WaitForSeconds(0.2f));
			}

			/// <summary>
			/// Marks the tutorial inactive and then picks an exit path from tutorialStep. Below 13
			/// it is an early exit that restarts gameplay timers. Steps 26 and 39 replay one
			/// action, and any other step ends straight away.
			/// </summary>
			private bool LeaveTutorial()
			{
				manager.tutorialActive = false;
				if (manager.tutorialStep < 13)
				{
					// Fresh schedule measured from now. At Time.time 100, the milestone fires at
					// 402, a prisoner spawns at 101.5, a guard at 102.5 and the next event at 210.
					manager.milestoneTimer = Time.time + 302;
					manager.createPrisonerTimer = Time.time + 1.5f;
					manager.createGuardTimer = Time.time + 2.5f;
					manager.eventTimer = Time.time + 110;
					// Waits 2 s, then state 3 shows the mission message before Finish.
					return Yield(3, new WaitForSeconds(2f));
				}
				// Only reached at step 13 or above, so these two cases never take the early-exit
				// branch.
				if (manager.tutorialStep == 26)
				{
					manager.inputManager.SetCameraPositionForMoveFloorMenu(manager.modFloor);
					manager.EnableMenu("menuMoveFloor");
				}
				else if (manager.tutorialStep == 39)
				{
					manager.guard.TouchedSearchIcon();
				}
				return Finish();
			}

			/// <summary>
			/// Schedules the next chat bubble 20 s out, but only when the tutorial ended at step
			/// 106 or was disabled. It then ends the sequence.
			/// </summary>
			private bool Finish()
			{
				if (manager.tutorialStep == 106 || manager.tutorialDisabled)
				{
					manager.chatBubbleTimer = Time.time + 20;
				}
				// Moves to terminal state 1. Returning false stops the coroutine without handing
				// Unity a value.
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Moves the tutorial on around a guard search. If the guard is not searching, it bumps
	/// tutorialStep once and advances. Otherwise it advances now and again when the search ends.
	/// </summary>
	[Serializable]
	internal sealed class WaitForGuardSearchGenerator : GenericGenerator<object>
	{
		internal GameManager manager;

		public WaitForGuardSearchGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new WaitForGuardSearchEnumerator(manager);
		}

		[Serializable]
		internal sealed class WaitForGuardSearchEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal GameManager manager;

			public WaitForGuardSearchEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						return WaitWhileSearching();
				}
				// Not searching at the first call: the step is incremented before the single
				// AdvanceTutorial, and the sequence ends.
				if (!manager.guard.searching)
				{
					manager.tutorialStep = manager.tutorialStep + 1;
					manager.StartCoroutine_Auto(manager.AdvanceTutorial());
					YieldDefault(1);
					return false;
				}
				// Searching: AdvanceTutorial runs now and once more when searching turns false, so
				// it runs twice with no step increment here.
				manager.StartCoroutine_Auto(manager.AdvanceTutorial());
				return WaitWhileSearching();
			}

			private bool WaitWhileSearching()
			{
				if (manager.guard.searching)
				{
					// YieldDefault hands Unity null, which resumes the coroutine next frame. State
					// 2 then repeats this check every frame until the search stops.
					return YieldDefault(2);
				}
				manager.StartCoroutine_Auto(manager.AdvanceTutorial());
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class EventCompleteGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public EventCompleteGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new EventCompleteEnumerator(manager);
		}

		[Serializable]
		internal sealed class EventCompleteEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// These fields hold values that must survive between MoveNext calls: the event type, a
			/// loop index and the inspector kill count.
			/// </summary>
			internal EnumEventType eventType;

			internal int i;

			internal int kills;

			internal GameManager manager;

			public EventCompleteEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						return AfterInspectorDeath();
				}
				// Clears the running event and schedules the next one 160 to 189 s from now,
				// because the integer Random.Range excludes 30. At Time.time 1000 the next event
				// falls between 1160 and 1189.
				manager.activeEventInProgress = false;
				manager.eventTimer = Time.time + 160 + UnityEngine.Random.Range(0, 30);
				eventType = manager.activeEvent.eventType;
				if (eventType == EnumEventType.Celebrity)
				{
					// The celebrity event passes only if no celebrity damage was recorded during
					// this milestone.
					if (manager.numCelebrityDamageThisMilestone == 0)
					{
						manager.activeEventComplete = true;
						manager.activeEventText = manager.data.eventCelebrityTextPassed;
						manager.numCelebritiesKeptSafe = manager.numCelebritiesKeptSafe + 1;
						// Progress is the count times 10 percent, reported only while the count is
						// 10 or less. For example, 3 reports 30 and 10 reports 100, and later
						// counts report nothing.
						if (manager.numCelebritiesKeptSafe <= 10)
						{
							manager.ReportAchievement("023", manager.numCelebritiesKeptSafe * 10);
						}
					}
					else
					{
						manager.activeEventComplete = false;
						manager.activeEventText = manager.data.eventCelebrityTextFailed;
					}
					manager.EnableMenu("menuEventComplete");
					// The celebrity flag is cleared whether the event passed or failed.
					if (manager.celebrityPrisoner != null)
					{
						manager.celebrityPrisoner.isCelebrity = false;
					}
				}
				else if (eventType == EnumEventType.Inspection)
				{
					if (manager.inspector.passedInspection)
					{
						manager.activeEventComplete = true;
						manager.activeEventText = manager.data.eventInspectionTextPassed;
						for (i = 0; i < manager.inspector.floors.Count; i++)
						{
							// Achievement 026 is reported once for each floor entry equal to 20,
							// so several matching entries report it several times.
							if (manager.inspector.floors[i] == 20)
							{
								manager.ReportAchievement("026", 100);
							}
						}
						manager.numTotalInspections = manager.numTotalInspections + 1;
						manager.CheckForAchievement021();
					}
					else if (manager.inspector.dead)
					{
						// The kill counter rises only when the player has warden's quarters. The 5
						// s wait then hands over to AfterInspectorDeath, so the menu below is
						// skipped on this path.
						if (manager.haveWardensQuarters)
						{
							manager.numInspectorsKilled = manager.numInspectorsKilled + 1;
						}
						return Yield(2, new WaitForSeconds(5f));
					}
					else
					{
						manager.activeEventComplete = false;
						manager.activeEventText = manager.data.eventInspectionTextFailed;
					}
					manager.EnableMenu("menuEventComplete");
				}
				else if (eventType == EnumEventType.Execution)
				{
					if (manager.executionEventSuccessful)
					{
						manager.activeEventComplete = true;
						manager.activeEventText = manager.data.eventExecutionTextAfterPass;
						manager.numSuccessfulExecutionEvents = manager.numSuccessfulExecutionEvents + 1;
						if (manager.numSuccessfulExecutionEvents <= 10)
						{
							manager.ReportAchievement("022", manager.numSuccessfulExecutionEvents * 10);
						}
					}
					else
					{
						manager.activeEventComplete = false;
						manager.activeEventText = manager.data.eventExecutionTextAfterFail;
					}
					manager.EnableMenu("menuEventComplete");
				}
				else if (eventType == EnumEventType.Trade)
				{
					// Trade always completes: the cash sound plays, numValue1 is taken from money
					// and reward is added as bux. No completion menu opens.
					manager.activeEventComplete = true;
					manager.audio.PlayOneShot(manager.cashSound, 1f);
					manager.UpdateMoney(-manager.activeEvent.numValue1);
					manager.UpdateBux(manager.activeEvent.reward);
					if (manager.activeEvent.numValue1 > 1000000)
					{
						// Checked against the amount paid, so a trade of 1,000,001 or more
						// triggers achievement 025.
						manager.ReportAchievement("025", 100);
					}
				}
				else if (eventType == EnumEventType.Free || eventType == EnumEventType.Badass || eventType == EnumEventType.Crowded)
				{
					// These three types complete and pay their reward without a menu. Any other
					// type reaches Finish with activeEventComplete left as it was.
					manager.activeEventComplete = true;
					manager.audio.PlayOneShot(manager.cashSound, 1f);
					manager.UpdateBux(manager.activeEvent.reward);
				}
				return Finish();
			}

			/// <summary>
			/// Runs 5 s after the inspector died: it deactivates the inspector, counts the event as
			/// complete and picks text by kill count.
			/// </summary>
			private bool AfterInspectorDeath()
			{
				manager.inspector.state = State.Inactive;
				manager.activeEventComplete = true;
				kills = manager.numInspectorsKilled;
				// Zero and one kills share the first text. Five or more kills all use the last
				// text.
				if (kills == 0)
				{
					manager.activeEventText = manager.data.eventInspectionTextDead1;
				}
				else if (kills == 1)
				{
					manager.activeEventText = manager.data.eventInspectionTextDead1;
				}
				else if (kills == 2)
				{
					manager.activeEventText = manager.data.eventInspectionTextDead2;
				}
				else if (kills == 3)
				{
					manager.activeEventText = manager.data.eventInspectionTextDead3;
				}
				else if (kills == 4)
				{
					manager.activeEventText = manager.data.eventInspectionTextDead4;
					// Zeroing the reward here means the fourth kill cannot pass the reward test
					// for achievement 010 in Finish.
					manager.activeEvent.reward = 0;
					manager.ReportAchievement("013", 100);
				}
				else
				{
					manager.activeEventText = manager.data.eventInspectionTextDead5;
				}
				manager.EnableMenu("menuEventComplete");
				return Finish();
			}

			private bool Finish()
			{
				// Any completed event whose reward is at least 5 reports achievement 010, checked
				// after every branch above.
				if (manager.activeEventComplete && manager.activeEvent.reward >= 5)
				{
					manager.ReportAchievement("010", 100);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class EventDeadWardenGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public EventDeadWardenGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new EventDeadWardenEnumerator(manager);
		}

		[Serializable]
		internal sealed class EventDeadWardenEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int i;

			internal GameManager manager;

			public EventDeadWardenEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						manager.EnableMenu("menuDeadWarden");
						YieldDefault(1);
						return false;
				}
				// Ends the running event, switches the warden name to the second one and queues a
				// governator guard to spawn.
				manager.activeEventInProgress = false;
				manager.data.eventWardenName = manager.data.eventWardenName2;
				manager.guardsToSpawn.Add(manager.data.governator);
				// Both timers are only raised, to at least 10 s from now, so no new event starts
				// or completes while the message is pending.
				if (manager.eventTimer < Time.time + 10)
				{
					manager.eventTimer = Time.time + 10;
				}
				if (manager.completeEventTimer < Time.time + 10)
				{
					manager.completeEventTimer = Time.time + 10;
				}
				// On the first death each prisoner gains 25 maxConduct, capped at 250, so 240
				// becomes 250 and 100 becomes 125. On later deaths conduct is only refilled to its
				// maximum.
				if (!manager.governatorUnlocked)
				{
					manager.governatorUnlocked = true;
					manager.deadWardenMessage.text = manager.data.firstDeadGovernorText;
					for (i = 0; i < manager.prisonerList.Count; i++)
					{
						manager.prisonerList[i].maxConduct = manager.prisonerList[i].maxConduct + 25;
						if (manager.prisonerList[i].maxConduct > 250)
						{
							manager.prisonerList[i].maxConduct = 250;
						}
						manager.prisonerList[i].conduct = manager.prisonerList[i].maxConduct;
						manager.prisonerList[i].UpdateConduct(0f);
					}
				}
				else
				{
					manager.deadWardenMessage.text = manager.data.repeatDeadGovernorText;
					for (i = 0; i < manager.prisonerList.Count; i++)
					{
						manager.prisonerList[i].conduct = manager.prisonerList[i].maxConduct;
						manager.prisonerList[i].UpdateConduct(0f);
					}
				}
				// After 3 s, state 2 opens the dead-warden menu and ends.
				return Yield(2, new WaitForSeconds(3f));
			}
		}
	}

	[Serializable]
	internal sealed class EventGovernatorGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public EventGovernatorGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new EventGovernatorEnumerator(manager);
		}

		[Serializable]
		internal sealed class EventGovernatorEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager manager;

			public EventGovernatorEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						manager.messageMenuMessageBody.text = manager.data.govVisitTextGovDead + manager.data.eventWardenName;
						manager.paperOffset = 2.5f;
						manager.EnableMenu("menuMessage");
						YieldDefault(1);
						return false;
				}
				// Waits 20 s, then shows the governor-dead text followed by eventWardenName. That
				// name may have been changed by the dead-warden sequence.
				return Yield(2, new WaitForSeconds(20f));
			}
		}
	}

	[Serializable]
	internal sealed class PrisonerEscapedGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public PrisonerEscapedGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PrisonerEscapedEnumerator(manager);
		}

		[Serializable]
		internal sealed class PrisonerEscapedEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager manager;

			public PrisonerEscapedEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						manager.UpdateMoney(-manager.deathCost);
						manager.ShowDollarAmount(-manager.deathCost, new Vector3(-1150f, 130f, -40f));
						YieldDefault(1);
						return false;
				}
				// The escape sound plays at once. The deathCost charge and its on-screen amount
				// follow 2 s later in state 2.
				manager.audio.PlayOneShot(manager.escapeSound, 1f);
				return Yield(2, new WaitForSeconds(2f));
			}
		}
	}

	[Serializable]
	internal sealed class ChooseChatBubblePrisonerGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public ChooseChatBubblePrisonerGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ChooseChatBubblePrisonerEnumerator(manager);
		}

		[Serializable]
		internal sealed class ChooseChatBubblePrisonerEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// These fields keep the search flags, counters and loop index across the while loops
			/// below.
			/// </summary>
			internal bool found;

			internal int attempts;

			internal bool foundNewMessage;

			internal int counter;

			internal int i;

			internal int lastAttempts;

			internal GameManager manager;

			public ChooseChatBubblePrisonerEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						manager.chatBubbleTimer = Time.time + 10;
						return false;
				}
				found = false;
				attempts = 0;
				foundNewMessage = false;
				counter = 0;
				// The string "null" marks that no prisoner currently owns the bubble. The saved
				// name is looked up in prisonersWithMessages, and when several entries share the
				// name, the last match's index is used.
				if (manager.chatBubblePrisonerName != "null")
				{
					for (i = 0; i < manager.prisonersWithMessages.Count; i++)
					{
						if (manager.prisonersWithMessages[i].inmateName == manager.chatBubblePrisonerName)
						{
							manager.chatBubblePrisonerIndex = i;
							found = true;
						}
					}
					if (!found)
					{
						manager.chatBubblePrisonerName = "null";
						manager.chatBubblePrisonerIndex = -1;
					}
					else if (manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].isHostile || manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].atElectricChair)
					{
						return Yield(2, new WaitForSeconds(0.1f));
					}
				}
				if (manager.prisonersWithMessages.Count > 0)
				{
					// Skipped when the saved prisoner was still found and fit, so the same speaker
					// keeps the bubble.
					while (!found)
					{
						found = true;
						foundNewMessage = false;
						counter = 0;
						// Draws random prisoners until one has no data entry with chatBubbleIndex
						// 4. Each such entry adds to counter, and at counter 5 the last draw is
						// accepted anyway.
						while (!foundNewMessage && counter < 5)
						{
							foundNewMessage = true;
							manager.chatBubblePrisonerIndex = UnityEngine.Random.Range(0, manager.prisonersWithMessages.Count);
							for (i = 0; i < manager.data.commonPrisoners.Length; i++)
							{
								if (manager.data.commonPrisoners[i].ID == manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].ID && manager.data.commonPrisoners[i].chatBubbleIndex == 4)
								{
									foundNewMessage = false;
									counter++;
								}
							}
							for (i = 0; i < manager.data.prisoners.Length; i++)
							{
								if (manager.data.prisoners[i].ID == manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].ID && manager.data.prisoners[i].chatBubbleIndex == 4)
								{
									foundNewMessage = false;
									counter++;
								}
							}
							for (i = 0; i < manager.data.badassPrisoners.Length; i++)
							{
								if (manager.data.badassPrisoners[i].ID == manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].ID && manager.data.badassPrisoners[i].chatBubbleIndex == 4)
								{
									foundNewMessage = false;
									counter++;
								}
							}
						}
						// A hostile or electric-chair pick forces another outer round.
						if (manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].isHostile || manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].atElectricChair)
						{
							found = false;
						}
						if (!found)
						{
							lastAttempts = attempts;
							attempts = lastAttempts + 1;
							// Attempts are counted in each failed round, and the seventh failed
							// round (lastAttempts 6) ends the coroutine. That exit shows no bubble
							// and leaves chatBubbleTimer unchanged.
							if (lastAttempts > 5)
							{
								return false;
							}
						}
						for (i = 0; i < manager.prisonersWithMessages.Count; i++)
						{
							// The prisoner with ID 5 replaces the random pick whenever its common
							// data entry's chatBubbleIndex is not 4. This happens after the
							// hostility check of that round.
							if (manager.prisonersWithMessages[i].ID == 5 && Array.Find(manager.data.commonPrisoners, c => c.ID == 5).chatBubbleIndex != 4)
							{
								manager.chatBubblePrisonerIndex = i;
							}
						}
					}
					// The chosen name is stored so the next run can keep the same speaker. The
					// bubble is then positioned and started.
					manager.chatBubblePrisoner = manager.prisonersWithMessages[manager.chatBubblePrisonerIndex];
					manager.chatBubblePrisonerName = manager.prisonersWithMessages[manager.chatBubblePrisonerIndex].inmateName;
					manager.UpdateChatBubblePosition();
					manager.StartCoroutine_Auto(manager.EnableChatBubble());
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class StrengthAchievementGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager manager;

		public StrengthAchievementGenerator(GameManager self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new StrengthAchievementEnumerator(manager);
		}

		[Serializable]
		internal sealed class StrengthAchievementEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int i;

			internal GameManager manager;

			public StrengthAchievementEnumerator(GameManager self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						if (manager.prisonerList.Count == 0)
						{
							return false;
						}
						for (i = 0; i < manager.prisonerList.Count; i++)
						{
							if (manager.prisonerList[i].maxStrength < 250)
							{
								return false;
							}
						}
						manager.ReportAchievement("014", 100);
						YieldDefault(1);
						return false;
				}
				// After 0.2 s, state 2 reports achievement 014 only if there is at least one
				// prisoner and every prisoner's maxStrength is at least 250. Otherwise it ends
				// with nothing reported.
				return Yield(2, new WaitForSeconds(0.2f));
			}
		}
	}
}
