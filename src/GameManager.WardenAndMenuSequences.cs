/*
 * Runs timed game sequences and the shop and floor menu accordion animations as hand-written
 * enumerators that a Unity coroutine steps through. Each generator captures the GameManager (and a
 * row index where needed), and GetEnumerator hands out a fresh enumerator, so every run starts
 * from state 0. MoveNext switches on _state: the default branch is the first step, and Yield or
 * YieldDefault stores the state at which the next call resumes. The timed sequences pause by
 * yielding WaitForSeconds, while the two expand enumerators yield every frame and poll
 * realtimeSinceStartup against waitUntil. All of them read and write GameManager fields directly,
 * and the expand pair share expandedIndex, canPurchaseMenuItem and the scroll view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	[Serializable]
	internal sealed class DeadWardenSequenceGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager gameManager;

		public DeadWardenSequenceGenerator(GameManager self_)
		{
			gameManager = self_;
		}

		/// <summary>
		/// Builds a new enumerator on each call, so two coroutines started from one generator keep
		/// separate states.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DeadWardenSequenceEnumerator(gameManager);
		}

		[Serializable]
		internal sealed class DeadWardenSequenceEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager gameManager;

			public DeadWardenSequenceEnumerator(GameManager self_)
			{
				gameManager = self_;
			}

			/// <summary>
			/// The first call clears haveWarden and waits 3 seconds once game time is past 15
			/// seconds, otherwise 15 seconds. The resumed call (state 2 or 3) fills the message
			/// from data.deadWardenText, opens the dead-warden menu and ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
					case 3:
						gameManager.deadWardenMessage.text = gameManager.data.deadWardenText;
						gameManager.EnableMenu("menuDeadWarden");
						// State 1 makes any later MoveNext return false at once, while the false
						// returned here ends the coroutine now.
						YieldDefault(1);
						return false;
				}
				gameManager.haveWarden = false;
				if (Time.time > 15)
				{
					return Yield(2, new WaitForSeconds(3f));
				}
				return Yield(3, new WaitForSeconds(15f));
			}
		}
	}

	[Serializable]
	internal sealed class RateGameGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager gameManager;

		public RateGameGenerator(GameManager self_)
		{
			gameManager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RateGameEnumerator(gameManager);
		}

		[Serializable]
		internal sealed class RateGameEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager gameManager;

			public RateGameEnumerator(GameManager self_)
			{
				gameManager = self_;
			}

			/// <summary>
			/// The first step closes the open menu, records the rating flag and opens the store
			/// page, then waits one real second. The resumed step plays the cash sound and calls
			/// UpdateBux(3), then ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						gameManager.audio.PlayOneShot(gameManager.cashSound, 1f);
						gameManager.UpdateBux(3);
						YieldDefault(1);
						return false;
				}
				gameManager.DisableMenu();
				// Save writes the flag at once rather than waiting for the application to quit.
				PlayerPrefs.SetInt("PlayerRatedGame", 1);
				PlayerPrefs.Save();
				Application.OpenURL("market://details?id=com.example.warden");
				return Yield(2, new WaitForSeconds(1f));
			}
		}
	}

	[Serializable]
	internal sealed class HirePrisonerGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager gameManager;

		public HirePrisonerGenerator(GameManager self_)
		{
			gameManager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new HirePrisonerEnumerator(gameManager);
		}

		[Serializable]
		internal sealed class HirePrisonerEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager gameManager;

			public HirePrisonerEnumerator(GameManager self_)
			{
				gameManager = self_;
			}

			/// <summary>
			/// The first step moves the front prisoner of prisonersForHire into prisonersToSpawn;
			/// with an empty hire list it only plays the denied sound. Only during tutorial step 1
			/// does it wait: it advances the tutorial, closes the menu, and after 5 seconds (state
			/// 2) advances it again. Every other path finishes within the first call.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						gameManager.StartCoroutine_Auto(gameManager.AdvanceTutorial());
						YieldDefault(1);
						return false;
				}
				if (gameManager.prisonersForHire.Count > 0)
				{
					gameManager.prisonersToSpawn.Add(gameManager.prisonersForHire[0]);
					// The spawn time is set two seconds ahead, so hiring at Time.time 100 gives
					// 102.
					gameManager.prisonerSpawnTimer = Time.time + 2;
					// The prisoner is added to the spawn list before being removed here, so
					// UpdateHireMenu already sees the shortened list.
					gameManager.prisonersForHire.RemoveAt(0);
					gameManager.UpdateHireMenu();
					if (gameManager.tutorialActive && gameManager.tutorialStep == 1)
					{
						gameManager.StartCoroutine_Auto(gameManager.AdvanceTutorial());
						gameManager.DisableMenu();
						return Yield(2, new WaitForSeconds(5f));
					}
					// Outside tutorial step 1, the affinity tutorial starts once prisoners exist,
					// unless it is already complete or tutorials are disabled.
					if (gameManager.numPrisoners > 0 && !gameManager.prisonerAffinityTutorialComplete && !gameManager.tutorialDisabled)
					{
						gameManager.PrisonerAffinityTutorial();
					}
				}
				else
				{
					gameManager.audio.PlayOneShot(gameManager.deniedSound, 1f);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ExpandPurchaseItemGenerator : GenericGenerator<object>
	{
		/// <summary>
		/// Row of the purchase list this run opens; choosing the row that is already open closes it
		/// instead.
		/// </summary>
		internal int index;

		internal GameManager gameManager;

		public ExpandPurchaseItemGenerator(int index, GameManager self_)
		{
			this.index = index;
			gameManager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ExpandPurchaseItemEnumerator(index, gameManager);
		}

		[Serializable]
		internal sealed class ExpandPurchaseItemEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal float waitUntil;

			internal int index;

			internal GameManager gameManager;

			public ExpandPurchaseItemEnumerator(int index, GameManager self_)
			{
				this.index = index;
				gameManager = self_;
			}

			/// <summary>
			/// All purchase buttons stay disabled until Finish, so the rows cannot be clicked while
			/// they move. With no row open it expands straight away. Otherwise it snaps the open
			/// row back to its collapsed sizes, shrinks the scroll background and waits 0.1 s. For
			/// example, with row 2 open, clicking row 5 collapses 2 and then expands 5, while
			/// clicking row 2 only collapses it.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						return WaitForCollapse();
					case 3:
						return WaitForExpand();
				}
				waitUntil = 0f;
				// Cleared while rows move and set back in Finish after Refresh.
				gameManager.panelScrollView.widgetsAreStatic = false;
				for (int i = 0; i < gameManager.purchaseButton.Length; i++)
				{
					gameManager.purchaseButton[i].isEnabled = false;
				}
				if (gameManager.expandedIndex == -1)
				{
					return ToggleItem();
				}
				int previous = gameManager.expandedIndex;
				NGUITools.SetActive(gameManager.purchaseExpanded[previous], false);

				Vector3 contentPosition = gameManager.purchaseMenuContent.localPosition;
				contentPosition.y = 0;
				gameManager.purchaseMenuContent.localPosition = contentPosition;

				Vector3 buttonScale = gameManager.purchaseButtonBackground[previous].transform.localScale;
				buttonScale.y = 30;
				gameManager.purchaseButtonBackground[previous].transform.localScale = buttonScale;

				Vector3 colliderSize = gameManager.purchaseButtonCollider[previous].size;
				colliderSize.y = 120;
				gameManager.purchaseButtonCollider[previous].size = colliderSize;

				Vector3 colliderCenter = gameManager.purchaseButtonCollider[previous].center;
				colliderCenter.y = -26;
				gameManager.purchaseButtonCollider[previous].center = colliderCenter;

				Vector3 backgroundScale = gameManager.scrollView_Background.localScale;
				backgroundScale.y = 2140;
				gameManager.scrollView_Background.localScale = backgroundScale;

				// Rows below the collapsed one are moved back under purchaseMenu so they stop
				// following purchaseMenuContent, which ToggleItem later tweens.
				for (int i = previous + 1; i < gameManager.purchaseGroup.Length; i++)
				{
					gameManager.purchaseGroup[i].parent = gameManager.purchaseMenu.transform;
				}
				gameManager.canPurchaseMenuItem = false;
				// realtimeSinceStartup is unaffected by Time.timeScale, so the wait still runs out
				// while the game is paused.
				waitUntil = Time.realtimeSinceStartup + 0.1f;
				return WaitForCollapse();
			}

			/// <summary>
			/// Polled once per frame in state 2 until the 0.1 s collapse wait ends; expandedIndex
			/// still holds the collapsed row here, which lets ToggleItem tell a close from a
			/// switch.
			/// </summary>
			private bool WaitForCollapse()
			{
				if (Time.realtimeSinceStartup < waitUntil)
				{
					return YieldDefault(2);
				}
				if (gameManager.tutorialActive)
				{
					NGUITools.SetActive(gameManager.tutorialHighlightShop, true);
				}
				return ToggleItem();
			}

			/// <summary>
			/// A different row is expanded: rows below it are moved under purchaseMenuContent so
			/// the 0.3 s tween shifts them down 147 together, and the background grows from 2140 to
			/// 2296. The same row is closed by setting expandedIndex to -1 and springing the panel
			/// back within range.
			/// </summary>
			private bool ToggleItem()
			{
				if (index != gameManager.expandedIndex)
				{
					gameManager.expandedIndex = index;
					if (gameManager.tutorialActive)
					{
						NGUITools.SetActive(gameManager.tutorialHighlightShop, false);
					}
					// Must run before the TweenPosition below, or the lower rows would stay in
					// place and overlap the opened row.
					for (int i = index + 1; i < gameManager.purchaseGroup.Length; i++)
					{
						gameManager.purchaseGroup[i].parent = gameManager.purchaseMenuContent;
					}

					Vector3 backgroundScale = gameManager.scrollView_Background.localScale;
					backgroundScale.y = 2296;
					gameManager.scrollView_Background.localScale = backgroundScale;

					TweenPosition.Begin(gameManager.purchaseMenuContent.gameObject, 0.3f, new Vector3(0, -147, 0));
					TweenScale.Begin(gameManager.purchaseButtonBackground[index], 0.3f, new Vector3(360, 147, 1));

					Vector3 colliderSize = gameManager.purchaseButtonCollider[index].size;
					colliderSize.y = 240;
					gameManager.purchaseButtonCollider[index].size = colliderSize;

					Vector3 colliderCenter = gameManager.purchaseButtonCollider[index].center;
					colliderCenter.y = -85;
					gameManager.purchaseButtonCollider[index].center = colliderCenter;

					// The 0.3 s wait matches the tween duration, so the details appear only after
					// the row has finished growing.
					waitUntil = Time.realtimeSinceStartup + 0.3f;
					return WaitForExpand();
				}

				gameManager.expandedIndex = -1;
				// With an ad banner 100 high this is 1585 - 50 = 1535, multiplied by the panel's y
				// scale before it is compared with the panel position.
				float lowerBoundCoord = 1585 - gameManager.inputManager.adBannerYSize / 2;
				float panelScale = gameManager.panelScrollView.transform.localScale.y;
				if (gameManager.scrollViewPanelObject.transform.localPosition.y > lowerBoundCoord * panelScale)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, lowerBoundCoord * panelScale, 0), 8f);
				}
				return Finish();
			}

			/// <summary>
			/// Polled in state 3 until the expand tween ends, then scrolls the panel only as far as
			/// needed to bring the opened row into view.
			/// </summary>
			private bool WaitForExpand()
			{
				if (Time.realtimeSinceStartup < waitUntil)
				{
					return YieldDefault(3);
				}
				NGUITools.SetActive(gameManager.purchaseExpanded[index], true);
				// For index 3 and a banner 100 high, upper = 420 + 25 - 81.97 = 363.03 and lower =
				// 420 - 250 - 50 = 120.
				float upperBoundCoord = 140 * index + 25 - gameManager.inputManager.adBannerYSize / 1.22f;
				float lowerBoundCoord = 140 * index - 250 - gameManager.inputManager.adBannerYSize / 2;
				Debug.Log("lowerBoundCoord is " + lowerBoundCoord + " and upperBoundCoord is " + upperBoundCoord + " and index is " + index);
				if (upperBoundCoord > 1600)
				{
					upperBoundCoord = 1600;
				}
				if (lowerBoundCoord < 0)
				{
					lowerBoundCoord = 0;
				}
				// The coordinates become scroll fractions of the background height minus 540. With
				// a background of 2296 the divisor is 1756, giving about 0.207 and 0.068 for the
				// example, so a scrollValue of 0.3 springs the panel to the upper coordinate.
				float upperBoundScroll = upperBoundCoord / (gameManager.scrollView_Background.localScale.y - 540);
				float lowerBoundScroll = lowerBoundCoord / (gameManager.scrollView_Background.localScale.y - 540);
				Debug.Log("Menu position is " + gameManager.scrollViewBar.scrollValue + " or " + (gameManager.scrollViewBar.scrollValue * gameManager.scrollView_Background.localScale.y));
				float panelScale = gameManager.panelScrollView.transform.localScale.y;
				if (gameManager.scrollViewBar.scrollValue < lowerBoundScroll)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, lowerBoundCoord * panelScale, 0), 8f);
				}
				else if (gameManager.scrollViewBar.scrollValue > upperBoundScroll)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, upperBoundCoord * panelScale, 0), 8f);
				}
				// The buy button pulses and purchase is allowed only when the upgrade is
				// affordable and not marked notApplicable; otherwise its sprite is set to plain
				// white.
				if (gameManager.data.upgrades[index].price <= gameManager.bux && !gameManager.data.upgrades[index].notApplicable)
				{
					gameManager.canPurchaseMenuItem = true;
					gameManager.StartCoroutine_Auto(gameManager.TweenButton(gameManager.purchaseBuyButtonBackground[index]));
				}
				else
				{
					((UISprite)gameManager.purchaseBuyButtonBackground[index].GetComponent(typeof(UISprite))).color = Color.white;
				}
				return Finish();
			}

			/// <summary>
			/// Shared exit of every path: re-enables the buttons, refreshes the panel, restores
			/// widgetsAreStatic and parks in state 1 so the coroutine ends.
			/// </summary>
			private bool Finish()
			{
				for (int i = 0; i < gameManager.purchaseButton.Length; i++)
				{
					gameManager.purchaseButton[i].isEnabled = true;
				}
				gameManager.panelScrollView.Refresh();
				gameManager.panelScrollView.widgetsAreStatic = true;
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ExpandFloorOptionGenerator : GenericGenerator<object>
	{
		internal int index;

		internal GameManager gameManager;

		public ExpandFloorOptionGenerator(int index, GameManager self_)
		{
			this.index = index;
			gameManager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ExpandFloorOptionEnumerator(index, gameManager);
		}

		[Serializable]
		internal sealed class ExpandFloorOptionEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal float waitUntil;

			internal int index;

			internal GameManager gameManager;

			public ExpandFloorOptionEnumerator(int index, GameManager self_)
			{
				this.index = index;
				gameManager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						return WaitForCollapse();
					case 3:
						return WaitForExpand();
				}
				waitUntil = 0f;
				gameManager.panelScrollView.widgetsAreStatic = false;
				for (int i = 0; i < gameManager.floorOptionButton.Length; i++)
				{
					gameManager.floorOptionButton[i].isEnabled = false;
				}
				if (gameManager.expandedIndex == -1)
				{
					return ToggleOption();
				}
				int previous = gameManager.expandedIndex;
				NGUITools.SetActive(gameManager.floorMenuExpanded[previous], false);

				Vector3 buttonScale = gameManager.floorMenuButtonImage[previous].transform.localScale;
				buttonScale.y = 10;
				gameManager.floorMenuButtonImage[previous].transform.localScale = buttonScale;

				Vector3 colliderSize = gameManager.floorOptionButtonCollider[previous].size;
				colliderSize.y = 120;
				gameManager.floorOptionButtonCollider[previous].size = colliderSize;

				Vector3 colliderCenter = gameManager.floorOptionButtonCollider[previous].center;
				colliderCenter.y = -26;
				gameManager.floorOptionButtonCollider[previous].center = colliderCenter;

				Vector3 contentPosition = gameManager.floorOptionContent.transform.localPosition;
				contentPosition.y = 0;
				gameManager.floorOptionContent.transform.localPosition = contentPosition;

				for (int i = previous + 1; i < gameManager.floorOption.Length; i++)
				{
					gameManager.floorOption[i].parent = gameManager.floorMenu.transform;
				}

				Vector3 backgroundScale = gameManager.scrollView_Background.localScale;
				// Mirrors ToggleOption: row 0 added messageSize - 10, others 140, so a message
				// size of 300 adds and later removes 290.
				if (previous != 0)
				{
					backgroundScale.y = gameManager.scrollView_Background.localScale.y - 140;
				}
				else
				{
					backgroundScale.y = gameManager.scrollView_Background.localScale.y - (gameManager.wardensQuartersMessageSize - 10);
				}
				gameManager.scrollView_Background.localScale = backgroundScale;

				gameManager.canPurchaseMenuItem = false;
				waitUntil = Time.realtimeSinceStartup + 0.1f;
				return WaitForCollapse();
			}

			/// <summary>
			/// expandedIndex is still the row just collapsed. Closing row 0 springs the panel to 65
			/// if the scroll is past the threshold for the current offer setting; switching away
			/// from row 0 springs it to 350.
			/// </summary>
			private bool WaitForCollapse()
			{
				if (Time.realtimeSinceStartup < waitUntil)
				{
					return YieldDefault(2);
				}
				if (gameManager.expandedIndex == index)
				{
					if (index == 0)
					{
						if ((!gameManager.showWardensQuartersOffer && gameManager.scrollViewBar.scrollValue > 0.106557f) || (gameManager.showWardensQuartersOffer && gameManager.scrollViewBar.scrollValue > 0.087838f))
						{
							SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, 65, 0), 8f);
						}
					}
				}
				else if (gameManager.expandedIndex == 0)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, 350, 0), 8f);
				}
				return ToggleOption();
			}

			private bool ToggleOption()
			{
				if (index != gameManager.expandedIndex)
				{
					gameManager.expandedIndex = index;
					for (int i = index + 1; i < gameManager.floorOption.Length; i++)
					{
						gameManager.floorOption[i].parent = gameManager.floorOptionContent.transform;
					}
					// Row 0 grows by the message size instead of the fixed 147 used for the other
					// rows.
					if (gameManager.expandedIndex != 0)
					{
						Vector3 backgroundScale = gameManager.scrollView_Background.localScale;
						backgroundScale.y = gameManager.scrollView_Background.localScale.y + 140;
						gameManager.scrollView_Background.localScale = backgroundScale;

						TweenPosition.Begin(gameManager.floorOptionContent, 0.3f, new Vector3(0, -147, 0));
						TweenScale.Begin(gameManager.floorMenuButtonImage[index], 0.3f, new Vector3(360, 147, 1));

						Vector3 colliderSize = gameManager.floorOptionButtonCollider[index].size;
						colliderSize.y = 240;
						gameManager.floorOptionButtonCollider[index].size = colliderSize;

						Vector3 colliderCenter = gameManager.floorOptionButtonCollider[index].center;
						colliderCenter.y = -85;
						gameManager.floorOptionButtonCollider[index].center = colliderCenter;
					}
					else
					{
						// With a message size of 300, the background grows by 290, the content
						// tweens to -300, the image scales to 290 high, and the collider becomes
						// 375 high centred at 30 - 187.5 = -157.5.
						int messageSize = gameManager.wardensQuartersMessageSize;

						Vector3 backgroundScale = gameManager.scrollView_Background.localScale;
						backgroundScale.y = gameManager.scrollView_Background.localScale.y + (messageSize - 10);
						gameManager.scrollView_Background.localScale = backgroundScale;

						TweenPosition.Begin(gameManager.floorOptionContent, 0.3f, new Vector3(0, -messageSize, 0));
						TweenScale.Begin(gameManager.floorMenuButtonImage[index], 0.3f, new Vector3(360, -10 + messageSize, 1));

						Vector3 colliderSize = gameManager.floorOptionButtonCollider[gameManager.expandedIndex].size;
						colliderSize.y = 75 + messageSize;
						gameManager.floorOptionButtonCollider[gameManager.expandedIndex].size = colliderSize;

						Vector3 colliderCenter = gameManager.floorOptionButtonCollider[gameManager.expandedIndex].center;
						colliderCenter.y = 30 - (75 + messageSize) * 0.5f;
						gameManager.floorOptionButtonCollider[gameManager.expandedIndex].center = colliderCenter;
					}
					waitUntil = Time.realtimeSinceStartup + 0.3f;
					return WaitForExpand();
				}

				gameManager.expandedIndex = -1;
				float lowerBoundCoord;
				// The resting bound depends on whether the offer row is shown, e.g. 185 - 50 = 135
				// with the offer and a banner 100 high.
				if (!gameManager.showWardensQuartersOffer)
				{
					lowerBoundCoord = 45 - gameManager.inputManager.adBannerYSize / 2;
				}
				else
				{
					lowerBoundCoord = 185 - gameManager.inputManager.adBannerYSize / 2;
				}
				float panelScale = gameManager.panelScrollView.transform.localScale.y;
				if (gameManager.scrollViewPanelObject.transform.localPosition.y > lowerBoundCoord * panelScale)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, lowerBoundCoord * panelScale, 0), 8f);
				}
				return Finish();
			}

			private bool WaitForExpand()
			{
				if (Time.realtimeSinceStartup < waitUntil)
				{
					return YieldDefault(3);
				}
				NGUITools.SetActive(gameManager.floorMenuExpanded[index], true);
				// When the offer is hidden, indices are shifted down by one before positions are
				// computed, and the upper limit drops from 360 to 220.
				int offerOffset = gameManager.showWardensQuartersOffer ? 0 : 1;
				float upperBoundCoord = 140 * (index - offerOffset) + 25 - gameManager.inputManager.adBannerYSize / 1.22f;
				// With the offer shown, index 2 and a banner 100 high: upper = 280 + 25 - 81.97 =
				// 223.03 (below the 360 limit), and lower = 280 - 250 - 50 = -20, clamped to 0.
				float lowerBoundCoord = 140 * (index - offerOffset) - 250 - gameManager.inputManager.adBannerYSize / 2;
				Debug.Log("lowerBoundCoord is " + lowerBoundCoord + " and upperBoundCoord is " + upperBoundCoord + " and index is " + (index - offerOffset));
				int upperLimit = 220 + (gameManager.showWardensQuartersOffer ? 140 : 0);
				if (upperBoundCoord > upperLimit)
				{
					upperBoundCoord = upperLimit;
				}
				if (lowerBoundCoord < 0)
				{
					lowerBoundCoord = 0;
				}
				float upperBoundScroll = upperBoundCoord / (gameManager.scrollView_Background.localScale.y - 540);
				float lowerBoundScroll = lowerBoundCoord / (gameManager.scrollView_Background.localScale.y - 540);
				Debug.Log("Menu position is " + gameManager.scrollViewBar.scrollValue + " or " + (gameManager.scrollViewBar.scrollValue * gameManager.scrollView_Background.localScale.y));
				float panelScale = gameManager.panelScrollView.transform.localScale.y;
				if (gameManager.scrollViewBar.scrollValue < lowerBoundScroll)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, lowerBoundCoord * panelScale, 0), 8f);
				}
				else if (gameManager.scrollViewBar.scrollValue > upperBoundScroll)
				{
					SpringPanel.Begin(gameManager.scrollViewPanelObject, new Vector3(0, upperBoundCoord * panelScale, 0), 8f);
				}
				// Only rows 1 to 4 set floorTypeCost; for any other index the previous value is
				// left as it was.
				switch (index)
				{
					case 1:
						gameManager.floorTypeCost = gameManager.cellFloorCost;
						break;
					case 2:
						gameManager.floorTypeCost = gameManager.shopFloorCost;
						break;
					case 3:
						gameManager.floorTypeCost = gameManager.infirmaryFloorCost;
						break;
					case 4:
						gameManager.floorTypeCost = gameManager.gymFloorCost;
						break;
				}
				// Row 0 becomes buyable through billing support and loaded product data. Other
				// rows need floorTypeCost + baseFloorCost within money, and row 4 also needs more
				// than three floors.
				if (index == 0 && gameManager.billingSupported && gameManager.haveProductData)
				{
					gameManager.canPurchaseMenuItem = true;
					gameManager.StartCoroutine_Auto(gameManager.TweenButton(gameManager.floorMenuBuyButtonImage[index]));
				}
				else if (gameManager.floorTypeCost + gameManager.baseFloorCost <= gameManager.money && (index < 4 || gameManager.numFloors > 3))
				{
					gameManager.canPurchaseMenuItem = true;
					gameManager.StartCoroutine_Auto(gameManager.TweenButton(gameManager.floorMenuBuyButtonImage[index]));
				}
				else
				{
					((UISprite)gameManager.floorMenuBuyButtonImage[index].GetComponent(typeof(UISprite))).color = Color.white;
				}
				return Finish();
			}

			private bool Finish()
			{
				for (int i = 0; i < gameManager.floorOptionButton.Length; i++)
				{
					gameManager.floorOptionButton[i].isEnabled = true;
				}
				gameManager.panelScrollView.Refresh();
				gameManager.panelScrollView.widgetsAreStatic = true;
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class RiotSequenceGenerator : GenericGenerator<WaitForSeconds>
	{
		internal GameManager gameManager;

		public RiotSequenceGenerator(GameManager self_)
		{
			gameManager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RiotSequenceEnumerator(gameManager);
		}

		[Serializable]
		internal sealed class RiotSequenceEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager gameManager;

			public RiotSequenceEnumerator(GameManager self_)
			{
				gameManager = self_;
			}

			/// <summary>
			/// The first call turns every prisoner hostile and adds one to each rap sheet's
			/// instigation count, then waits 20 seconds. After the wait, a warden is queued for
			/// spawning only if none is present, and haveWarden is set so a later riot does not
			/// queue a second one while it stays true.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						if (!gameManager.haveWarden)
						{
							gameManager.guardsToSpawn.Add(gameManager.data.warden);
							gameManager.haveWarden = true;
							Debug.Log("Spawning Warden...");
						}
						YieldDefault(1);
						return false;
				}
				for (int i = 0; i < gameManager.prisonerList.Count; i++)
				{
					gameManager.prisonerList[i].GoHostile(true);
					gameManager.prisonerList[i].rapSheet.numInstigations = gameManager.prisonerList[i].rapSheet.numInstigations + 1;
				}
				return Yield(2, new WaitForSeconds(20f));
			}
		}
	}
}
