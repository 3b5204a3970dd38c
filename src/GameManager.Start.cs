/*
 * Builds the game scene in one pass. It caches scene objects and components into fields, loads
 * sound clips, fills menu labels from data.textManager, and applies per-language layout tweaks. It
 * then subscribes the billing, ad, Play Games and AdBuddiz handlers, hides the menus and builds
 * the blood puddle and money bag pools. Finally it sets up floor 1 and the first cell. After short
 * waits it either loads a save or sets up a new prison. Then it unmutes the audio, queues any
 * special guards, saves, and may start the gold star tutorial. Most other GameManager methods use
 * the fields filled here, so they must not run before Start has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class GameManager : MonoBehaviour {
			/// <summary>
			/// Start runs as a coroutine, so the yields below split it across frames. Every
			/// GameObject.Find comes before the large SetActive(false) block further down.
			/// GameObject.Find only returns active objects, so a lookup moved below that block
			/// would get null.
			/// </summary>
			IEnumerator Start () {
			// Time.time counts seconds from app launch, so session length is measured from this
			// value, not from zero.
			sessionStartTime = Time.time;
			
			// Every text lookup below goes through data.textManager, so the Data component must be
			// on this same GameObject.
			data = (Data) gameObject.GetComponent(typeof(Data));
			roofAndSky = GameObject.Find("RoofAndSky").transform;
			floorSign = GameObject.Find("New Floor Sign").transform;
			metalDetector = GameObject.Find("Metal Detector");
			// The light is looked up and coloured before the metal detector is deactivated on the
			// next line, while it can still be found.
			metalDetectorLight = (tk2dSprite)GameObject.Find("Metal Detector Light").GetComponent(typeof(tk2dSprite));
			metalDetectorLight.color = Color.green;
			NGUITools.SetActive( metalDetector, false );
			stairsNub = GameObject.Find("StairsNub").transform;
			stationSelectionOutline = GameObject.Find("Selection Outline Station").transform;
			// The outline's sprite and animator both come from the one outline object.
			stationSelectionOutlineSprite = (tk2dSprite)stationSelectionOutline.gameObject.GetComponent(typeof(tk2dSprite));
			stationSelectionOutlineAnim = (tk2dSpriteAnimator)stationSelectionOutline.gameObject.GetComponent(typeof(tk2dSpriteAnimator));
			
			// Each clip is loaded once here, and every PlayOneShot in the class reuses it, such as
			// cashSound and deniedSound in the search and billing code.
			clickSound = (AudioClip)Resources.Load("Audio/click");
			cashSound = (AudioClip)Resources.Load( "Audio/cashtill" );
			newHireSound = (AudioClip)Resources.Load( "Audio/Alarm2" );
			newSaleSound = (AudioClip)Resources.Load( "Audio/Alarm3" );
			newParoleSound = (AudioClip)Resources.Load( "Audio/phonering" );
			doorbellSound = (AudioClip)Resources.Load( "Audio/doorbell" );
			deniedSound = (AudioClip)Resources.Load( "Audio/denied" );
			constructionSound = (AudioClip)Resources.Load( "Audio/construction" );
			metalDetectorSound = (AudioClip)Resources.Load( "Audio/metaldetectoralarm" );
			chatBubbleSound = (AudioClip)Resources.Load( "Audio/bubble" );
			escapeSound = (AudioClip)Resources.Load( "Audio/air_raid" );
			newMessageSound = (AudioClip)Resources.Load( "Audio/newmessage");
			cellDoorSound = (AudioClip)Resources.Load( "Audio/cell_door_slam");
			metalClickSound = (AudioClip)Resources.Load( "Audio/metalclick");
		
			// The FPS counter is found now and hidden in the block of SetActive calls further
			// down.
			guiFPSCounter = GameObject.Find("FPSCounter");
			moneyLabel = (UILabel)GameObject.Find("MoneyLabel").GetComponent(typeof(UILabel));
			buxLabel = (UILabel)GameObject.Find("BuxLabel").GetComponent(typeof(UILabel));
			
			// The currency panel starts hidden and is hidden in that same block.
			hudCurrency = GameObject.Find("HUDCurrency");
			
			// Buttons:
			peopleButton = GameObject.Find("PeopleButton");
			shopButton = GameObject.Find("ShopButton");
			infoButton = GameObject.Find("InfoButton");
			gameButton = GameObject.Find("GameButton");
			gameCenterButton = GameObject.Find("GameCenterButton");
			debugButton = GameObject.Find("DebugButton");
			
			// Inspector panels: a shared part plus one for guards and one for prisoners. All three
			// start hidden.
			inspectorShared = GameObject.Find("InspectorShared");
			inspectorGuard = GameObject.Find("InspectorGuard");
			inspectorPrisoner = GameObject.Find("InspectorPrisoner");
			
			// Bar pieces used through their transforms are stored as Transform. The Max pieces are
			// stored as GameObject, which SetActive takes directly.
			inspectorHealthBar = GameObject.Find("InspectorHealthBar").transform;
			nameLabel = (UILabel)GameObject.Find("NameLabel").GetComponent(typeof(UILabel));
			
			timeSalaryLabel = (UILabel)GameObject.Find("TimeSalaryLabel").GetComponent(typeof(UILabel));
			inspectorCharacter = (UISprite)GameObject.Find("InspectorCharacter").GetComponent(typeof(UISprite));
			inspectorRoutineIcon = GameObject.Find("InspectorRoutineIcon");
			inspectorLeaderIcon = GameObject.Find("InspectorLeaderIcon");
			
			// The guard bars and prisoner bars are separate sets of scene objects, each with its
			// own Empty and Full pieces.
			inspectorGuardHealthBarEmpty = GameObject.Find("InspectorGuardHealthBarEmpty").transform;
			inspectorGuardHealthBarFull = GameObject.Find("InspectorGuardHealthBarFull").transform;
			inspectorGuardStrengthBarFull = GameObject.Find("InspectorGuardStrengthBarFull").transform;
			inspectorGuardSpeedBarFull = GameObject.Find("InspectorGuardSpeedBarFull").transform;
			
			inspectorPrisonerEnergyBarEmpty = GameObject.Find("InspectorPrisonerEnergyBarEmpty").transform;
			inspectorPrisonerEnergyBarFull = GameObject.Find("InspectorPrisonerEnergyBarFull").transform;
			inspectorPrisonerEnergyBarMaxEmpty = GameObject.Find("InspectorPrisonerEnergyBarMaxEmpty");
			inspectorPrisonerEnergyBarMaxFull = GameObject.Find("InspectorPrisonerEnergyBarMaxFull");
			inspectorPrisonerStrengthBarEmpty = GameObject.Find("InspectorPrisonerStrengthBarEmpty").transform;
			inspectorPrisonerStrengthBarFull = GameObject.Find("InspectorPrisonerStrengthBarFull").transform;
			// The strength minimum marker is stored as a Transform, so the hiding block passes its
			// .gameObject.
			inspectorPrisonerStrengthBarMin = GameObject.Find("InspectorPrisonerStrengthBarMin").transform;
			inspectorPrisonerStrengthBarMaxEmpty = GameObject.Find("InspectorPrisonerStrengthBarMaxEmpty");
			inspectorPrisonerStrengthBarMaxFull = GameObject.Find("InspectorPrisonerStrengthBarMaxFull");
			inspectorPrisonerConductBarEmpty = GameObject.Find("InspectorPrisonerConductBarEmpty").transform;
			inspectorPrisonerConductBarFull = GameObject.Find("InspectorPrisonerConductBarFull").transform;
			inspectorPrisonerConductBarMaxEmpty = GameObject.Find("InspectorPrisonerConductBarMaxEmpty");
			inspectorPrisonerConductBarMaxFull = GameObject.Find("InspectorPrisonerConductBarMaxFull");
			debugBar = GameObject.Find("DebugBar");
			debugBarLabel = (UILabel)GameObject.Find("DebugBarLabel").GetComponent(typeof(UILabel));
			
			actionMenuShared = GameObject.Find("ActionMenuShared");
			
			// The icon object and its UISprite are cached together so the sprite doesn't have to
			// be looked up again.
			actionMenuIcon = GameObject.Find("ActionMenuIcon");
			actionMenuIconSprite = (UISprite)actionMenuIcon.GetComponent(typeof(UISprite));
			
			actionMenuSelected = GameObject.Find("ActionMenuSelected");
			// The Transform of the selection marker is kept alongside the GameObject.
			actionMenuSelectedTransform = actionMenuSelected.transform;
			actionMenuButton1 = GameObject.Find("ActionMenuButton1");
			actionMenuButton2 = GameObject.Find("ActionMenuButton2");
			actionMenuButton3 = GameObject.Find("ActionMenuButton3");
			actionMenuButtonFrames1 = GameObject.Find("ActionMenuButtonFrames1");
			actionMenuButtonFrames2 = GameObject.Find("ActionMenuButtonFrames2");
			actionMenuCharacter1 = (UISprite)GameObject.Find("ActionMenuCharacter1").GetComponent(typeof(UISprite));
			actionMenuCharacter2 = (UISprite)GameObject.Find("ActionMenuCharacter2").GetComponent(typeof(UISprite));
			actionMenuCharacter3 = (UISprite)GameObject.Find("ActionMenuCharacter3").GetComponent(typeof(UISprite));
			actionMenuButtonFireGuard = GameObject.Find("ActionMenuButtonFireGuard");
			actionMenuButtonHostile = GameObject.Find("ActionMenuButtonHostile");
			actionMenuButtonReleasePrisoner = GameObject.Find("ActionMenuButtonReleasePrisoner");
			actionMenuButtonRoutine = GameObject.Find("ActionMenuButtonRoutine");
			// Looks up ActionMenuButtonRoutine a second time, only to get its UIImageButton. It is
			// the same object as actionMenuButtonRoutine.
			actionMenuButtonRoutineImage = (UIImageButton)GameObject.Find("ActionMenuButtonRoutine").GetComponent(typeof(UIImageButton));
			actionMenuButtonUpgrade = GameObject.Find("ActionMenuButtonUpgrade");
			actionMenuButtonDeselect = GameObject.Find("ActionMenuButtonDeselect");
			actionMenuButtonSearch = GameObject.Find("ActionMenuButtonSearch");
			
			// The three alert badges start hidden.
			peopleButtonAlert = GameObject.Find("PeopleButtonAlert");
			shopButtonAlert = GameObject.Find("ShopButtonAlert");
			paroleButtonAlert = GameObject.Find("ParoleButtonAlert");
			
			routineButtonIcon = (UISprite)GameObject.Find("RoutineButtonIcon").GetComponent(typeof(UISprite));
			
			// The scroll view pieces that ExpandFloor uses. The background's y scale sets the
			// scroll range, the bar's scrollValue is compared against that range, and the panel
			// object is what SpringPanel.Begin moves.
			scrollView = GameObject.Find("ScrollView");
			scrollViewPanelObject = GameObject.Find("Panel ScrollView");
			scrollView_Background = GameObject.Find("ScrollView_Background").transform;
			scrollView_MaskLower = (BoxCollider)GameObject.Find("ScrollView_MaskLower").GetComponent(typeof(BoxCollider));
			scrollViewFrame = GameObject.Find("ScrollViewFrame").transform;
			scrollViewBar = (UIScrollBar)GameObject.Find("Scroll Bar").GetComponent(typeof(UIScrollBar));
			
			cancelButtonPanelObject = GameObject.Find("Panel CancelButton");
			
			panelHUD = (UIPanel) GameObject.Find("Panel HUD").GetComponent(typeof(UIPanel));
			// The panel, the draggable panel and springPanel all come from the one "Panel
			// ScrollView" object.
			panelScrollView = (UIPanel)scrollViewPanelObject.GetComponent(typeof(UIPanel));
			panelScrollDraggable = (UIDraggablePanel)scrollViewPanelObject.GetComponent(typeof(UIDraggablePanel));
			panelCancelButton = (UIPanel)cancelButtonPanelObject.GetComponent(typeof(UIPanel));
			panelWorld = (UIPanel)GameObject.Find("NGUI Panel World").GetComponent(typeof(UIPanel));
			
			// tweenMenuPosition comes from the scroll panel. The other three tween components are
			// taken from this GameManager's own GameObject.
			tweenMenuPosition = (TweenPosition)panelScrollView.GetComponent(typeof(TweenPosition));
			tweenPosition = (TweenPosition)this.GetComponent(typeof(TweenPosition));
			tweenScale = (TweenScale)this.GetComponent(typeof(TweenScale));
			tweenColor = (TweenColor)this.GetComponent(typeof(TweenColor));
						
			springPanel = (SpringPanel)scrollViewPanelObject.GetComponent(typeof(SpringPanel));
			
			// MENUS AND ASSOCIATED OBJECTS:
			
			// FLOORS:
			for(int i=1;i<floor.Length;i++) {
				
				// Index 0 of floor is never filled; floors are numbered from 1. Each index up to
				// floor.Length - 1 needs a matching "FloorNumber" and "FloorLevelLabelText" object
				// in the scene.
				floor[i].floorNumber = GameObject.Find ("FloorNumber" + i);
			
				// Every floor number starts hidden, and floor 1's is shown again after the loop.
				NGUITools.SetActive( floor[i].floorNumber, false );
				
				floor[i].floorLevelLabel = GameObject.Find ("FloorLevelLabelText" + i);
				((UILabel)floor[i].floorLevelLabel.GetComponent(typeof(UILabel))).text = (data.textManager.GetText ("FLOOR_LEVEL_TEXT") + "  1");
				NGUITools.SetActive( floor[i].floorLevelLabel, false );
			}

			// Only the first floor's number is visible at start; the loop above hid all of them.
			NGUITools.SetActive( floor[1].floorNumber, true );



			// PAROLE MENU:
			paroleMenu = GameObject.Find("ParoleMenu");
			
			// The parole arrays must already have their size. Slot i reads objects named from i,
			// so slot 2 uses "ParoleRequest2", "ParoleRequest2_Name" and so on.
			for( int i = 0; i < paroleRequestButton.Length; i++) {
				
				paroleRequestButton[i] = GameObject.Find ("ParoleRequest" + i);
				
				paroleRequestName[i] = (UILabel)GameObject.Find ("ParoleRequest" + i + "_Name").GetComponent(typeof(UILabel));
				paroleRequestCrime[i] = (UILabel)GameObject.Find ("ParoleRequest" + i + "_Crime").GetComponent(typeof(UILabel));
				
				paroleRequestImage[i] = (UISprite)GameObject.Find ("ParoleRequest" + i + "_Prisoner").GetComponent(typeof(UISprite));
			}
			
			// The parole menu message label is a single object, separate from the per-request
			// slots.
			paroleMenuMessage = (UILabel)GameObject.Find ("ParoleMenu_Message").GetComponent(typeof(UILabel));
	



			// HIRE MENU:
			hireMenu = GameObject.Find("HireMenu");
			
			// Labels for how many prisoners and guards are available, plus the button that opens
			// the guard list.
			hireMenuPrisonersAvailable = (UILabel)GameObject.Find("HireMenu_PrisonersAvailable").GetComponent(typeof(UILabel));
			hireMenuGuardsAvailable = (UILabel)GameObject.Find("HireMenu_GuardsAvailable").GetComponent(typeof(UILabel));
			viewGuardsButton = (UIButton)GameObject.Find("HireMenu_ButtonViewGuards").GetComponent(typeof(UIButton));
		
		
		
			// EVENT MENU:
			eventMenu = GameObject.Find("EventMenu");
			
			// The reward panel is kept as a GameObject and its message as a UILabel. The three
			// button groups are kept separately.
			eventMenuMessageBody = (UILabel)GameObject.Find("EventMenu_MessageBody").GetComponent(typeof(UILabel));
			eventMenuReward = GameObject.Find("EventMenu_Reward");
			eventMenuRewardMessage = (UILabel)GameObject.Find("EventMenu_RewardMessage").GetComponent(typeof(UILabel));
			
			eventMenuButtonAcceptDecline = GameObject.Find("EventMenu_ButtonAcceptDecline");
			eventMenuButtonOKAccept = GameObject.Find("EventMenu_ButtonOKAccept");
			eventMenuButtonOK = GameObject.Find("EventMenu_ButtonOK");
			// Upper and lower paper transforms for the event menu.
			eventMenuPaperUpper = GameObject.Find("EventMenu_Paper_Upper").transform;
			eventMenuPaperLower = GameObject.Find("EventMenu_Paper_Lower").transform;
			
			
			
			
			// RAP SHEET MENU:
			rapSheetMenu = GameObject.Find("RapSheetMenu");
			
			// Rap sheet fields. The parole buttons are kept as one group object.
			rapSheetName = (UILabel)GameObject.Find("RapSheet_Name").GetComponent(typeof(UILabel));
			rapSheetTime = (UILabel)GameObject.Find("RapSheet_PrisonTime").GetComponent(typeof(UILabel));
			rapSheetFights = (UILabel)GameObject.Find("RapSheet_Fights").GetComponent(typeof(UILabel));
			rapSheetMurders = (UILabel)GameObject.Find("RapSheet_Murders").GetComponent(typeof(UILabel));
			rapSheetCrime = (UILabel)GameObject.Find("RapSheet_Crime").GetComponent(typeof(UILabel));
			rapSheetRemarks = (UILabel)GameObject.Find("RapSheet_Remarks").GetComponent(typeof(UILabel));
			rapSheetParoleButtons = GameObject.Find("RapSheet_Parole_Buttons");
			rapSheetPrisoner = (UISprite)GameObject.Find("RapSheet_Prisoner").GetComponent(typeof(UISprite));
			
			
			// PROFILE:
			profileContent = GameObject.Find("Profile_Content");
			profileButtons = GameObject.Find("Profile_Buttons");
			profilePrisoner = GameObject.Find("Profile_Content_Prisoner");
			profileGuard = GameObject.Find("Profile_Content_Guard");
			
			profileEnergy = GameObject.Find("ProfileEnergy");
			profileStrength = GameObject.Find("ProfileStrength");
			profileConduct =  GameObject.Find("ProfileConduct");
			profileHealth = GameObject.Find("ProfileHealth");
			profileSpeed = GameObject.Find("ProfileSpeed");
			
			profileGuardName = (UILabel)GameObject.Find("ProfileGuard_Name").GetComponent(typeof(UILabel));
			profileGuardNotes = (UILabel)GameObject.Find("ProfileGuard_Notes").GetComponent(typeof(UILabel));
			profileGuardTime = (UILabel)GameObject.Find("ProfileGuard_PrisonTime").GetComponent(typeof(UILabel));
			profileGuardSalary = (UILabel)GameObject.Find("ProfileGuard_Salary").GetComponent(typeof(UILabel));
			profileGuardImage = (UISprite)GameObject.Find("ProfileGuard_Image").GetComponent(typeof(UISprite));
			
			// Each profile bar has a Full and an Empty transform, and conduct, energy and strength
			// also have Max markers kept as GameObjects.
			profileConductBarFull = GameObject.Find("ProfileConductBarFull").transform;			
			profileConductBarEmpty = GameObject.Find("ProfileConductBarEmpty").transform;
			profileConductBarMaxFull = GameObject.Find("ProfileConductBarMaxFull");
			profileConductBarMaxEmpty = GameObject.Find("ProfileConductBarMaxEmpty");
			
			profileEnergyBarFull = GameObject.Find("ProfileEnergyBarFull").transform;			
			profileEnergyBarEmpty = GameObject.Find("ProfileEnergyBarEmpty").transform;
			profileEnergyBarMaxFull = GameObject.Find("ProfileEnergyBarMaxFull");
			profileEnergyBarMaxEmpty = GameObject.Find("ProfileEnergyBarMaxEmpty");
			
			profileStrengthBarFull = GameObject.Find("ProfileStrengthBarFull").transform;
			profileStrengthBarEmpty = GameObject.Find("ProfileStrengthBarEmpty").transform;
			profileStrengthBarMaxFull = GameObject.Find("ProfileStrengthBarMaxFull");
			profileStrengthBarMaxEmpty = GameObject.Find("ProfileStrengthBarMaxEmpty");
			// The strength minimum marker, hidden among the menus further down.
			profileStrengthBarMin = GameObject.Find("ProfileStrengthBarMin");
			
			profileHealthBarFull = GameObject.Find("ProfileHealthBarFull").transform;
			profileHealthBarEmpty = GameObject.Find("ProfileHealthBarEmpty").transform;
						
			profileSpeedBarFull = GameObject.Find("ProfileSpeedBarFull").transform;
			profileSpeedBarEmpty = GameObject.Find("ProfileSpeedBarEmpty").transform;
			
			
			// VIEW GUARD SCREEN:
			viewGuardMenu = GameObject.Find("ViewGuardMenu");
			
			viewGuardName = (UILabel)GameObject.Find("ViewGuard_Name").GetComponent(typeof(UILabel));
			viewGuardNotes = (UILabel)GameObject.Find("ViewGuard_Notes").GetComponent(typeof(UILabel));
			viewGuardSalary = (UILabel)GameObject.Find("ViewGuard_Salary").GetComponent(typeof(UILabel));
			
			viewGuardStrengthBarFull = GameObject.Find("ViewGuardStrengthBarFull").transform;
			viewGuardHealthBarFull = GameObject.Find("ViewGuardHealthBarFull").transform;
			viewGuardSpeedBarFull = GameObject.Find("ViewGuardSpeedBarFull").transform;
			viewGuardMessage = (UILabel)GameObject.Find("ViewGuard_Message").GetComponent(typeof(UILabel));
			viewGuardContent = GameObject.Find("ViewGuard_Content");
		


			// UPGRADES:
			upgradeMenu = GameObject.Find("UpgradeMenu");
			
			// The upgrade arrays are pre-sized. Slot i uses "Upgrade{i}" and its _Name, _Icon,
			// _Stock and _ButtonLabel children.
			for( int i = 0; i < upgradeObject.Length; i++) {
				
				upgradeObject[i] = GameObject.Find ("Upgrade" + i);
				
				upgradeName[i] = (UILabel)GameObject.Find ("Upgrade" + i + "_Name").GetComponent(typeof(UILabel));
				upgradeIcon[i] = (UISprite)GameObject.Find ("Upgrade" + i + "_Icon").GetComponent(typeof(UISprite));
				upgradeStock[i] = (UILabel)GameObject.Find ("Upgrade" + i + "_Stock").GetComponent(typeof(UILabel));
				
				upgradeButtonLabel[i] = (UILabel)GameObject.Find ("Upgrade" + i + "_ButtonLabel").GetComponent(typeof(UILabel));
			}
			
			
			
			purchaseMenu = GameObject.Find("PurchaseMenu");
						
			// "Purchase{i}_Button" supplies both the UIButton and the BoxCollider. The other
			// objects for slot i follow the same naming.
			for( int i = 0; i < purchaseButton.Length; i++) {
				
				purchaseButton[i] = (UIButton)GameObject.Find ("Purchase" + i + "_Button").GetComponent(typeof(UIButton));
				purchaseButtonCollider[i] = (BoxCollider)GameObject.Find ("Purchase" + i + "_Button").GetComponent(typeof(BoxCollider));
				
				purchasePrice[i] = (UILabel)GameObject.Find ("Purchase" + i + "_Price").GetComponent(typeof(UILabel));
				
				purchaseStarIcon[i] = GameObject.Find ("Purchase" + i + "_StarIcon");
				purchaseSaleIcon[i] = GameObject.Find ("Purchase" + i + "_SaleIcon");
				purchaseLocked[i] = GameObject.Find ("Purchase" + i + "_Locked");
				
				purchaseExpanded[i] = GameObject.Find ("Purchase" + i + "_Expanded");
				
				// purchaseGroup[i] is the transform of the whole "Purchase{i}" row.
				purchaseGroup[i] = GameObject.Find ("Purchase" + i).transform;
				
				purchaseButtonBackground[i] = GameObject.Find ("Purchase" + i + "_ExpandedBackground");
				purchaseBuyButtonBackground[i] = GameObject.Find ("Purchase" + i + "_BuyButtonBackground");
			}
			
			purchaseMenuContent = GameObject.Find("PurchaseMenuContent").transform;
			
			
			
			floorMenu = GameObject.Find("FloorMenu");
			
			// These arrays drive ExpandFloor. floorOption rows are reparented, the button
			// colliders resized, the _ExpandedBackground images scaled and the _Expanded groups
			// toggled. Index 0 is the warden's quarters row.
			for( int i = 0; i < floorOption.Length; i++) {
				
				floorOption[i] = GameObject.Find ("FloorOption" + i).transform;
				
				floorOptionButton[i] = (UIButton)GameObject.Find ("FloorOption" + i + "_Button").GetComponent(typeof(UIButton));
				floorOptionButtonCollider[i] = (BoxCollider)GameObject.Find ("FloorOption" + i + "_Button").GetComponent(typeof(BoxCollider));
				
				floorMenuCost[i] = (UILabel)GameObject.Find ("FloorOption" + i + "_FloorCost").GetComponent(typeof(UILabel));
				
				floorMenuButtonImage[i] = GameObject.Find ("FloorOption" + i + "_ExpandedBackground");
				floorMenuBuyButtonImage[i] = GameObject.Find ("FloorOption" + i + "_BuyButtonBackground");
				
				floorMenuExpanded[i] = GameObject.Find ("FloorOption" + i + "_Expanded");
			}
			
			// The container that ExpandFloor tweens down to open space under an expanded row.
			floorOptionContent = GameObject.Find("FloorOptionContent");
			
			// Filled later with the store price by the inventory handler, or with the free text
			// once the warden's quarters are owned.
			wardensQuartersPrice = (UILabel)GameObject.Find ("FloorOption0_WQPrice").GetComponent(typeof(UILabel));
			// The offer message transforms, measured further down to size the warden's quarters
			// row.
			for( int i = 0; i < wardensQuartersMenuMessage.Length; i++) {
				wardensQuartersMenuMessage[i] = GameObject.Find ("WardensQuartersMenu_Message" + i).transform;
			}
			
			for( int i = 0; i < wardensQuartersMenuStar.Length; i++) {
				wardensQuartersMenuStar[i] = GameObject.Find ("WQMenu_StarIcon" + i).transform;
			}
			
			
			// Cached here as its own object, apart from the floor option arrays.
			floorOption4_moneyIcon = GameObject.Find("FloorOption4_MoneyIcon");
			
			moveFloorMenu = GameObject.Find("MoveFloorMenu");
			
			
			debugMenu = GameObject.Find("DebugMenu");
			googlePlayMenu = GameObject.Find("GooglePlayMenu");
			rateGameMenu = GameObject.Find("RateGameMenu");
			facebookMenu = GameObject.Find("FacebookMenu");
			deadWardenMenu = GameObject.Find("DeadWardenMenu");
			deadWardenMessage = (UILabel)GameObject.Find("DeadWardenMenu_Message").GetComponent(typeof(UILabel));
			confirmMenu = GameObject.Find("ConfirmMenu");
			confirmMenuMessage = (UILabel)GameObject.Find("ConfirmMenu_Message").GetComponent(typeof(UILabel));
			
			// Milestone summary labels, filled when a milestone report is shown.
			milestoneMenu = GameObject.Find("MilestoneMenu");
			milestoneMenuBase = GameObject.Find("MilestoneMenuBase").transform;
			
			milestoneMenu_prisoners = (UILabel)GameObject.Find("MilestoneMenu_Prisoners").GetComponent(typeof(UILabel));
			milestoneMenu_prisonerBudget = (UILabel)GameObject.Find("MilestoneMenu_PrisonerBudget").GetComponent(typeof(UILabel));
			milestoneMenu_guards = (UILabel)GameObject.Find("MilestoneMenu_Guards").GetComponent(typeof(UILabel));
			milestoneMenu_guardPayroll = (UILabel)GameObject.Find("MilestoneMenu_GuardPayroll").GetComponent(typeof(UILabel));
			milestoneMenu_licensePlates = (UILabel)GameObject.Find("MilestoneMenu_LicensePlates").GetComponent(typeof(UILabel));
			milestoneMenu_shopIncome = (UILabel)GameObject.Find("MilestoneMenu_ShopIncome").GetComponent(typeof(UILabel));
			milestoneMenu_billableSeconds = (UILabel)GameObject.Find("MilestoneMenu_BillableSeconds").GetComponent(typeof(UILabel));
			milestoneMenu_medicalCosts = (UILabel)GameObject.Find("MilestoneMenu_MedicalCosts").GetComponent(typeof(UILabel));
			milestoneMenu_deaths = (UILabel)GameObject.Find("MilestoneMenu_Deaths").GetComponent(typeof(UILabel));
			milestoneMenu_funeralCosts = (UILabel)GameObject.Find("MilestoneMenu_FuneralCosts").GetComponent(typeof(UILabel));
			milestoneMenu_numContraband = (UILabel)GameObject.Find("MilestoneMenu_Items").GetComponent(typeof(UILabel));
			milestoneMenu_contrabandEarnings = (UILabel)GameObject.Find("MilestoneMenu_ContrabandEarnings").GetComponent(typeof(UILabel));
			milestoneMenu_netRevenue = (UILabel)GameObject.Find("MilestoneMenu_NetRevenue").GetComponent(typeof(UILabel));
			milestoneMenu_label_netRevenue = (UILabel)GameObject.Find("MilestoneMenu_Label_NetRevenue").GetComponent(typeof(UILabel));
			
			// Slot i reads "MilestoneMenu{i}_Label_GainedLost". Their texts are set further down.
			for( int i = 0; i < milestoneMenu_label_gainedLost.Length; i++) {
				milestoneMenu_label_gainedLost[i] = (UILabel)GameObject.Find ("MilestoneMenu" + i + "_Label_GainedLost").GetComponent(typeof(UILabel));
			}
			
			// The super max section has a fill transform, a percent label and three stat labels.
			milestoneMenuSuperMax = GameObject.Find("MilestoneMenuSuperMax");
			milestoneMenu_superMaxFull = GameObject.Find("MilestoneMenu_SuperMaxFull").transform;
			milestoneMenu_superMaxPercent = (UILabel)GameObject.Find("MilestoneMenu_SuperMaxPercent").GetComponent(typeof(UILabel));
			milestoneMenu_superMax_deaths = (UILabel)GameObject.Find("MilestoneMenu_SuperMax_Deaths").GetComponent(typeof(UILabel));
			milestoneMenu_superMax_fights = (UILabel)GameObject.Find("MilestoneMenu_SuperMax_Fights").GetComponent(typeof(UILabel));
			milestoneMenu_superMax_income = (UILabel)GameObject.Find("MilestoneMenu_SuperMax_Income").GetComponent(typeof(UILabel));
			
			
			// messageMenuMessageBody is the label that BuildFloor writes its floor-count messages
			// into.
			messageMenu = GameObject.Find("MessageMenu");
			messageMenuMessageBody = (UILabel)GameObject.Find("MessageMenu_MessageBody").GetComponent(typeof(UILabel));
			messageMenuOKButton = GameObject.Find("MessageMenu_ButtonOK").transform;
			messageMenuPaperUpper = GameObject.Find("MessageMenu_Paper_Upper").transform;
			messageMenuPaperLower = GameObject.Find("MessageMenu_Paper_Lower").transform;
			
			// The short message label is where purchase failures and unavailable-billing notices
			// are written.
			shortMessageMenu = GameObject.Find("ShortMessageMenu");
			shortMessageMenuMessage = (UILabel)GameObject.Find("ShortMessageMenu_Message").GetComponent(typeof(UILabel));
			
			
			
			getStarsMenu = GameObject.Find("GetStarsMenu");
			
			
			// Three price labels. The inventory handler fills them from the store prices of
			// skus[1] to skus[3].
			for( int i = 0; i < getStars_price.Length; i++) {
			
				getStars_price[i] = (UILabel)GameObject.Find ("GetStars_Price" + i).GetComponent(typeof(UILabel));	
			}
			
			
			upgradeFloorMenu = GameObject.Find("UpgradeFloorMenu");
			upgradeFloorMenu_upgradeCost = (UILabel)GameObject.Find("UpgradeFloorMenu_UpgradeCost").GetComponent(typeof(UILabel));
			upgradeFloorMenu_floorLevel = (UILabel)GameObject.Find("UpgradeFloorMenu_FloorLevel").GetComponent(typeof(UILabel));
			upgradeFloorMenu_floorLevelLabel = (UILabel)GameObject.Find("UpgradeFloorMenu_FloorLevelLabel").GetComponent(typeof(UILabel));
			
			// upgradeFloorMenu_label_money and upgradeFloorMenu_moneyLabel point at the same scene
			// object, one as Transform and one as GameObject.
			upgradeFloorMenu_label_money = GameObject.Find("UpgradeFloorMenu_Label_Money").transform;
			upgradeFloorMenu_label_help = (UILabel)GameObject.Find("UpgradeFloorMenu_Label_Help").GetComponent(typeof(UILabel));
			upgradeFloorMenu_buttonUpgrade = GameObject.Find("UpgradeFloorMenu_ButtonUpgrade");
			
			upgradeFloorMenu_moneyLabel = GameObject.Find("UpgradeFloorMenu_Label_Money");
			upgradeFloorMenu_maxUpgradeLabel = GameObject.Find("UpgradeFloorMenu_MaxUpgradeLabel");
			
			
			chatBubbleMenu = GameObject.Find("ChatBubbleMenu");
			chatBubbleMenuMessage = (UILabel)GameObject.Find("ChatBubbleMenu_Message").GetComponent(typeof(UILabel));
			
			
			
			// Tutorial panel, buttons, highlight frames and symbols. All start hidden further
			// down.
			tutorialMenu = GameObject.Find("TutorialMenu");
			tutorialMenuBackground = GameObject.Find("TutorialMenu_Background").transform;
			tutorialMenuMessage = (UILabel)GameObject.Find("TutorialMenu_Message").GetComponent(typeof(UILabel));
			tutorialMenuButtonSkip = GameObject.Find("TutorialMenu_ButtonSkip");
			tutorialMenuButtonNext = GameObject.Find("TutorialMenu_ButtonNext");
			tutorialMenuButtonNextLabel = (UILabel)GameObject.Find("TutorialMenu_ButtonNextLabel").GetComponent(typeof(UILabel));
			
			tutorialMenuNoRoutineIcon = GameObject.Find("TutorialMenu_NoRoutineIcon");
			tutorialHighlightMenu = GameObject.Find("TutorialHighlight_Menu");
			tutorialHighlightHire = GameObject.Find("TutorialHighlight_Hire");
			tutorialHighlightShop = GameObject.Find("TutorialHighlight_PurchaseMenu");
			tutorialHighlightUpgrade = GameObject.Find("TutorialHighlight_Upgrade");
			tutorialHighlightInspector = GameObject.Find("TutorialHighlight_Inspector");
			
			tutorialMenuAffinityContent = GameObject.Find("TutorialMenu_AffinityContent");
			
			
			tutorialMenu_symbol_checkmark = GameObject.Find("TutorialMenu_Symbol_Checkmark");
			tutorialMenu_symbol_heart = GameObject.Find("TutorialMenu_Symbol_Heart");
			tutorialMenu_symbol_hostile = GameObject.Find("TutorialMenu_Symbol_Hostile");
			
			tutorialMenu_character2 = (UISprite)GameObject.Find("TutorialMenu_Character2").GetComponent(typeof(UISprite));

			
			
			
			// Search prompt texts plus two content groups: the normal prompt and the in-progress
			// view.
			searchPromptMenu = GameObject.Find("SearchPromptMenu");
			searchPromptMessage1 = (UILabel)GameObject.Find("SearchPromptMenu_Message1").GetComponent(typeof(UILabel));
			searchPromptMessage2 = (UILabel)GameObject.Find("SearchPromptMenu_Message2").GetComponent(typeof(UILabel));
			searchPromptMoneyLabel = GameObject.Find("SearchPromptMenu_Label_Money").transform;
			
			searchPromptMenuContent = GameObject.Find("SearchPromptMenu_Content");
			searchPromptMenuInProgress = GameObject.Find("SearchPromptMenu_InProgress");
			
			// ShowSearchMenu fills up to five rows and hides the unused ones up to index 4, so
			// five "SearchMenu{i}" rows are expected.
			searchMenu = GameObject.Find("SearchMenu");
			
			for( int i = 0; i < searchMenuResult.Length; i++) {
				searchMenuResult[i] = GameObject.Find( "SearchMenu" + i);
			}
			for( int i = 0; i < searchMenuItem.Length; i++) {
				searchMenuItem[i] = (UILabel)GameObject.Find( "SearchMenu" + i + "_Item").GetComponent(typeof(UILabel));
			}
			for( int i = 0; i < searchMenuReward.Length; i++) {
				searchMenuReward[i] = (UILabel)GameObject.Find( "SearchMenu" + i + "_Reward").GetComponent(typeof(UILabel));
			}
			// searchMenuStarLabel is filled in the money label loop, so it must be at least as
			// long as searchMenuMoneyLabel.
			for( int i = 0; i < searchMenuMoneyLabel.Length; i++) {
				searchMenuMoneyLabel[i] = GameObject.Find( "SearchMenu" + i + "_MoneyLabel");
				searchMenuStarLabel[i] = GameObject.Find( "SearchMenu" + i + "_StarLabel");
			}
			
			// The total label and its money icon, which ShowSearchMenu aligns by the total's
			// width.
			searchMenuTotal = (UILabel)GameObject.Find( "SearchMenu_Total").GetComponent(typeof(UILabel));
			
			searchMenuLabelNone = GameObject.Find ("SearchMenu_Label_None");
			searchMenuTotalMoneyLabel = GameObject.Find ("SearchMenu_Label_Money").transform;
			
			
			
			// Begin setting the static strings (so we don't have text lookups in all our loops)
			menuCellsString = data.textManager.GetText( "MENU_CELLS" );
			// These cached names are reused below as the names of floor options 1 to 4.
			menuShopString = data.textManager.GetText( "MENU_SHOP" );
			menuInfirmaryString = data.textManager.GetText( "MENU_INFIRMARY" );
			menuGymString = data.textManager.GetText( "MENU_GYM" );
			
			// loadingScreenLabel is not looked up in this method, so it must already hold a label
			// when Start runs.
			loadingScreenLabel.text = data.textManager.GetText( "LOADING_SCREEN_LOADING_PRISON" );

			((UILabel)GameObject.Find("New Floor Text").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "BUILD_FLOOR_SIGN" );
			
			// Purchase names come from data.upgrades, so it must hold at least
			// purchaseButton.Length entries. A HELP_UPGRADE_ text key is needed for each index.
			for( int i = 0; i < purchaseButton.Length; i++) {
				((UILabel)GameObject.Find ("Purchase" + i + "_BuyButtonLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("PURCHASE_MENU_BUY");
				((UILabel)GameObject.Find ("Purchase" + i + "_Locked").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("PURCHASE_MENU_LOCKED");
				((UILabel)GameObject.Find ("Purchase" + i + "_Description").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HELP_UPGRADE_" + i);
				((UILabel)GameObject.Find ("Purchase" + i + "_Name").GetComponent(typeof(UILabel))).text = data.upgrades[i].label;
			}
			
			((UILabel)GameObject.Find ("ParoleMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PAROLE_MENU_TITLE");

			// Stored as a string, not written to a label, so it can be placed into the rap sheet
			// later.
			rapSheetMenuTitle = data.textManager.GetText("RAPSHEET_MENU_TITLE");
			((UILabel)GameObject.Find ("RapSheet_ButtonDenyLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_BUTTON_DENY");
			((UILabel)GameObject.Find ("RapSheet_ButtonGrantLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_BUTTON_GRANT");
			((UILabel)GameObject.Find ("RapSheet_CrimeTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_CRIME_TITLE");
			((UILabel)GameObject.Find ("RapSheet_FightsTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_FIGHTS_TITLE");
			((UILabel)GameObject.Find ("RapSheet_MurdersTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_MURDERS_TITLE");
			((UILabel)GameObject.Find ("RapSheet_PrisonTimeTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_SERVED_TITLE");
			((UILabel)GameObject.Find ("RapSheet_RemarksTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("RAPSHEET_REMARKS_TITLE");
			
			((UILabel)GameObject.Find ("ProfileEnergyTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("ENERGY");
			((UILabel)GameObject.Find ("ProfileStrengthTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("STRENGTH");
			((UILabel)GameObject.Find ("ProfileConductTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("CONDUCT");
			((UILabel)GameObject.Find ("ProfileHealthTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HEALTH");
			((UILabel)GameObject.Find ("ProfileSpeedTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("SPEED");
			
			((UILabel)GameObject.Find ("ProfileGuard_NotesTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PROFILE_NOTES_TITLE");
			((UILabel)GameObject.Find ("ProfileGuard_PrisonTimeTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PROFILE_TIME_TITLE");
			((UILabel)GameObject.Find ("ProfileGuard_SalaryTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PROFILE_SALARY_TITLE");
			((UILabel)GameObject.Find ("Profile_ButtonFindLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PROFILE_FIND");
			
			((UILabel)GameObject.Find ("HireMenu_ButtonGetPrisonersLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HIRE_MENU_GETPRISONER");
			((UILabel)GameObject.Find ("HireMenu_ButtonViewGuardsLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HIRE_MENU_VIEWGUARDS");
			((UILabel)GameObject.Find ("ViewGuard_ButtonHireLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HIRE_MENU_HIRE");
			// viewGuardMessage is already a UILabel. GetComponent returns the label on that same
			// object.
			viewGuardMessage.GetComponent<UILabel>().text = data.textManager.GetText("HIRE_MENU_MESSAGE");
						
			
			((UILabel)GameObject.Find ("ViewGuardStrengthTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("STRENGTH");
			((UILabel)GameObject.Find ("ViewGuardHealthTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HEALTH");
			((UILabel)GameObject.Find ("ViewGuardSpeedTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("SPEED");
			
			((UILabel)GameObject.Find ("ViewGuard_NotesTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PROFILE_NOTES_TITLE");
			((UILabel)GameObject.Find ("ViewGuard_SalaryTitle").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PROFILE_SALARY_TITLE");
			
			((UILabel)GameObject.Find ("GameMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "GAME_MENU_TITLE" );
			((UILabel)GameObject.Find ("GameMenu_ButtonGetStarsLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "GAME_MENU_GET_STARS" );
			((UILabel)GameObject.Find ("GameMenu_ButtonStartNewGameLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "GAME_MENU_START_NEW_GAME" );
			((UILabel)GameObject.Find ("GameMenu_ButtonRestoreTransactionsLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "GAME_MENU_RESTORE_PURCHASES" );
			((UILabel)GameObject.Find ("GameMenu_MusicVolumeLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GAME_MENU_MUSIC_VOLUME" );
			
			
			((UILabel)GameObject.Find ("ConfirmMenu_ButtonCancelLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "CONFIRM_MENU_CANCEL" );
			((UILabel)GameObject.Find ("ConfirmMenu_ButtonConfirmLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "CONFIRM_MENU_CONFIRM" );
			
			
			((UILabel)GameObject.Find ("GetStarsMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GETSTARS_MENU_TITLE");

			((UILabel)GameObject.Find ("GetStars0_Name").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GETSTARS_TITLE_0");
			((UILabel)GameObject.Find ("GetStars1_Name").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GETSTARS_TITLE_1");
			((UILabel)GameObject.Find ("GetStars2_Name").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GETSTARS_TITLE_2");
			
			((UILabel)GameObject.Find ("GetStars0_ButtonLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PURCHASE_MENU_BUY");
			((UILabel)GameObject.Find ("GetStars1_ButtonLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PURCHASE_MENU_BUY");
			((UILabel)GameObject.Find ("GetStars2_ButtonLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PURCHASE_MENU_BUY");
			
			((UILabel)GameObject.Find ("DeadWardenMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_IMPORTANT_MESSAGE");
			((UILabel)GameObject.Find ("DeadWardenMenu_Message").GetComponent(typeof(UILabel))).text = data.textManager.GetText("DEADWARDEN_MENU_MESSAGE");
			((UILabel)GameObject.Find ("DeadWardenMenu_ButtonOKLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_BUTTON_OK");
			
			((UILabel)GameObject.Find ("FloorOption0_Name").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_WARDENS_QUARTERS");
			((UILabel)GameObject.Find ("FloorOption1_Name").GetComponent(typeof(UILabel))).text = menuCellsString;
			((UILabel)GameObject.Find ("FloorOption2_Name").GetComponent(typeof(UILabel))).text = menuShopString;
			((UILabel)GameObject.Find ("FloorOption3_Name").GetComponent(typeof(UILabel))).text = menuInfirmaryString;
			((UILabel)GameObject.Find ("FloorOption4_Name").GetComponent(typeof(UILabel))).text = menuGymString;
			// Option 0 (the warden's quarters) shows add-on text in its cost label; its price goes
			// to wardensQuartersPrice instead.
			floorMenuCost[0].text = data.textManager.GetText("FLOOR_MENU_ADD_ON_CONTENT");
			((UILabel)GameObject.Find ("FloorOption0_Description").GetComponent(typeof(UILabel))).text = data.textManager.GetText("WQ_MENU_PURCHASE");
			// Covers every option, including option 0, so that each buy button reads the localized
			// buy text.
			for( int i = 0; i < floorMenuCost.Length ; i++ ) {
				((UILabel)GameObject.Find("FloorOption" + i + "_BuyButtonLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PURCHASE_MENU_BUY");
			}
			// Starts at 1 because option 0's description was already set from WQ_MENU_PURCHASE.
			for( int i = 1; i < floorMenuCost.Length ; i++ ) {
				((UILabel)GameObject.Find("FloorOption" + i + "_Description").GetComponent(typeof(UILabel))).text = data.textManager.GetText("HELP_FLOOR_" + i);
			}			
			
			
			// The offer texts must be set first. The positioning below reads each label's
			// relativeSize, which depends on its text.
			for( int i = 0; i < wardensQuartersMenuMessage.Length ; i++ ) {
				((UILabel)wardensQuartersMenuMessage[i].gameObject.GetComponent(typeof(UILabel))).text = data.textManager.GetText("WARDENS_QUARTERS_OFFER_" + i );
			}
			// Stacks the offer messages downwards, each placed below the one before by a gap plus
			// that label's height (relativeSize.y * 24). For example, if message 0 sits at y = 100
			// and wraps to two lines (relativeSize.y = 2), message 1 goes to 100 - 6 - 48 = 46.
			// Each line reads the position written on the line before, so these must run in this
			// order, after the texts are set.
			wardensQuartersMenuMessage[1].localPosition = new Vector3( wardensQuartersMenuMessage[1].localPosition.x, ( wardensQuartersMenuMessage[0].localPosition.y - 6 ) - ((UILabel)wardensQuartersMenuMessage[0].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24, wardensQuartersMenuMessage[1].localPosition.z );
			wardensQuartersMenuMessage[2].localPosition = new Vector3( wardensQuartersMenuMessage[2].localPosition.x, ( wardensQuartersMenuMessage[1].localPosition.y - 6 ) - ((UILabel)wardensQuartersMenuMessage[1].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24, wardensQuartersMenuMessage[2].localPosition.z );
			// The gap before message 3 is 16 rather than 6.
			wardensQuartersMenuMessage[3].localPosition = new Vector3( wardensQuartersMenuMessage[3].localPosition.x, ( wardensQuartersMenuMessage[2].localPosition.y - 16 ) - ((UILabel)wardensQuartersMenuMessage[2].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24, wardensQuartersMenuMessage[3].localPosition.z );
			wardensQuartersMenuMessage[4].localPosition = new Vector3( wardensQuartersMenuMessage[4].localPosition.x, ( wardensQuartersMenuMessage[3].localPosition.y - 6 ) - ((UILabel)wardensQuartersMenuMessage[3].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24, wardensQuartersMenuMessage[4].localPosition.z );
			wardensQuartersMenuMessage[5].localPosition = new Vector3( wardensQuartersMenuMessage[5].localPosition.x, ( wardensQuartersMenuMessage[4].localPosition.y - 6 ) - ((UILabel)wardensQuartersMenuMessage[4].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24, wardensQuartersMenuMessage[5].localPosition.z );
			wardensQuartersMenuMessage[6].localPosition = new Vector3( wardensQuartersMenuMessage[6].localPosition.x, ( wardensQuartersMenuMessage[5].localPosition.y - 6 ) - ((UILabel)wardensQuartersMenuMessage[5].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24, wardensQuartersMenuMessage[6].localPosition.z );
			// Stars sit 9 units below messages 1, 2, 4, 5 and 6. Messages 0 and 3 get no star, so
			// wardensQuartersMenuStar needs five entries and wardensQuartersMenuMessage at least
			// seven.
			wardensQuartersMenuStar[0].localPosition = new Vector3( wardensQuartersMenuStar[0].localPosition.x, ( wardensQuartersMenuMessage[1].localPosition.y - 9 ), wardensQuartersMenuStar[0].localPosition.z );
			wardensQuartersMenuStar[1].localPosition = new Vector3( wardensQuartersMenuStar[1].localPosition.x, ( wardensQuartersMenuMessage[2].localPosition.y - 9 ), wardensQuartersMenuStar[1].localPosition.z );
			wardensQuartersMenuStar[2].localPosition = new Vector3( wardensQuartersMenuStar[2].localPosition.x, ( wardensQuartersMenuMessage[4].localPosition.y - 9 ), wardensQuartersMenuStar[2].localPosition.z );
			wardensQuartersMenuStar[3].localPosition = new Vector3( wardensQuartersMenuStar[3].localPosition.x, ( wardensQuartersMenuMessage[5].localPosition.y - 9 ), wardensQuartersMenuStar[3].localPosition.z );
			wardensQuartersMenuStar[4].localPosition = new Vector3( wardensQuartersMenuStar[4].localPosition.x, ( wardensQuartersMenuMessage[6].localPosition.y - 9 ), wardensQuartersMenuStar[4].localPosition.z );
			
			// Total height of the offer text is 198 plus the height of all seven labels. With
			// every label on one line (relativeSize.y = 1) this is 198 + 7 * 24 = 366. The cast to
			// int drops any fraction.
			wardensQuartersMessageSize = (int)( 198 + ((UILabel)wardensQuartersMenuMessage[0].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 + ((UILabel)wardensQuartersMenuMessage[1].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 + ((UILabel)wardensQuartersMenuMessage[2].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 + ((UILabel)wardensQuartersMenuMessage[3].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 + ((UILabel)wardensQuartersMenuMessage[4].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 + ((UILabel)wardensQuartersMenuMessage[5].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 + ((UILabel)wardensQuartersMenuMessage[6].gameObject.GetComponent(typeof(UILabel))).relativeSize.y*24 );
			// Pushes the content group down by the message size less 160. With the one-line
			// example above, y = -366 + 160 = -206.
			GameObject.Find ("FloorOption0_ContentGroup").transform.localPosition = new Vector3( GameObject.Find ("FloorOption0_ContentGroup").transform.localPosition.x, ( -wardensQuartersMessageSize ) + 160, GameObject.Find ("FloorOption0_ContentGroup").transform.localPosition.z );
			
			
			((UILabel)GameObject.Find("UpgradeFloorMenu_ButtonMoveFloorLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MOVE_FLOOR");
			((UILabel)GameObject.Find("UpgradeFloorMenu_ButtonUpgradeLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("UPGRADE_FLOOR_MENU_UPGRADE_FLOOR");
			// Stored as a string for building the floor level text later.
			upgradeFloorMenu_LevelLabel = data.textManager.GetText("UPGRADE_FLOOR_MENU_LEVEL");
			((UILabel)GameObject.Find("UpgradeFloorMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("UPGRADE_FLOOR_MENU_TITLE");
			((UILabel)GameObject.Find("UpgradeFloorMenu_MaxUpgradeLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("UPGRADE_FLOOR_MENU_MAXIMUM");
			((UILabel)GameObject.Find("UpgradeFloorMenu_UpgradeCostLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("UPGRADE_FLOOR_MENU_UPGRADE_COST");
			
			((UILabel)GameObject.Find ("EventMenu_ButtonAcceptLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "MENU_ACCEPT" );
			((UILabel)GameObject.Find ("EventMenu_ButtonDeclineLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "MENU_DECLINE" );
			((UILabel)GameObject.Find ("EventMenu_ButtonOKLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "MENU_OK" );
			((UILabel)GameObject.Find ("EventMenu_ButtonOKAcceptLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "MENU_OK" );
			((UILabel)GameObject.Find ("EventMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_IMPORTANT_MESSAGE");
			
			// The reward string is stored, and the gold star icon is cached as an object.
			eventMenuRewardString = data.textManager.GetText("MENU_EVENT_REWARD");
			eventMenuRewardStar = GameObject.Find ("EventMenu_Reward_GoldStarIcon");
			
			
			
			// Read once here. The branches below compare against it.
			var m_language = data.textManager.language;
			
			// Each language has its own spot for the no-routine icon and its own search-prompt
			// money label position. Languages not listed keep the scene's layout and whatever
			// value defaultSearchPromptMoneyLabelPosition already holds.
			if( m_language == Language.English ) {
				// x is set first and y second. The second line reads back the x just written, so
				// together they set both.
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( 160, tutorialMenuNoRoutineIcon.transform.localPosition.y, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( tutorialMenuNoRoutineIcon.transform.localPosition.x, 253, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				defaultSearchPromptMoneyLabelPosition = 74;
			}
			else if( m_language == Language.ChineseSimplified ) {
				// Chinese layout: rate-game messages at scale 28, and the star icon nudged 8 units
				// left of its scene position.
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( 126, tutorialMenuNoRoutineIcon.transform.localPosition.y, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( tutorialMenuNoRoutineIcon.transform.localPosition.x, 256, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				defaultSearchPromptMoneyLabelPosition = 80;
				// concept art-compliant adjustments
				GameObject.Find ("RateGameMenu_Message1").transform.localScale = new Vector3( 28f, 28f, 1f );
				GameObject.Find ("RateGameMenu_Message2").transform.localScale = new Vector3( 28f, 28f, 1f );
				GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition = new Vector3( GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition.x - 8, GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition.y, GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition.z );
			}
			else if( m_language == Language.Japanese ) {
				// Japanese layout: the license plate label is narrowed to 22, the rate-game
				// messages are set to 24 and moved 10 up and 5 down.
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( 147, tutorialMenuNoRoutineIcon.transform.localPosition.y, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( tutorialMenuNoRoutineIcon.transform.localPosition.x, 255, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				defaultSearchPromptMoneyLabelPosition = 80;				
				// concept art-compliant adjustments
				GameObject.Find ("MilestoneMenu_Label_LicensePlates").transform.localScale = new Vector3( 22, GameObject.Find ("MilestoneMenu_Label_LicensePlates").transform.localScale.y, GameObject.Find ("MilestoneMenu_Label_LicensePlates").transform.localScale.z );
				GameObject.Find ("RateGameMenu_Message1").transform.localScale = new Vector3( 24f, 24f, 1f );
				GameObject.Find ("RateGameMenu_Message2").transform.localScale = new Vector3( 24f, 24f, 1f );
				GameObject.Find ("RateGameMenu_Message1").transform.localPosition = new Vector3( GameObject.Find ("RateGameMenu_Message1").transform.localPosition.x, GameObject.Find ("RateGameMenu_Message1").transform.localPosition.y + 10, GameObject.Find ("RateGameMenu_Message1").transform.localPosition.z );
				GameObject.Find ("RateGameMenu_Message2").transform.localPosition = new Vector3( GameObject.Find ("RateGameMenu_Message2").transform.localPosition.x, GameObject.Find ("RateGameMenu_Message2").transform.localPosition.y - 5, GameObject.Find ("RateGameMenu_Message2").transform.localPosition.z );
				// Absolute position here, unlike the relative nudges used for Chinese and Spanish.
				GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition = new Vector3( 55, 152, 1 );
			}
			else if( m_language == Language.Spanish ) {
				// Spanish layout: many labels get fixed scales so the longer text fits, and the
				// rate-game star moves 5 units right.
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( 100, tutorialMenuNoRoutineIcon.transform.localPosition.y, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( tutorialMenuNoRoutineIcon.transform.localPosition.x, 225, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				defaultSearchPromptMoneyLabelPosition = 96;

				// concept art-compliant adjustments
				GameObject.Find ("Purchase12_Name").transform.localScale = new Vector3( 18, GameObject.Find ("Purchase12_Name").transform.localScale.y, GameObject.Find ("Purchase12_Name").transform.localScale.z );
				GameObject.Find ("ParoleMenu_Label_Header").transform.localScale = new Vector3( 28, GameObject.Find ("ParoleMenu_Label_Header").transform.localScale.y, GameObject.Find ("ParoleMenu_Label_Header").transform.localScale.z );
				GameObject.Find("Profile_ButtonFindLabel").transform.localScale = new Vector3( 24, 28, 1 );
				GameObject.Find("ConfirmMenu_ButtonConfirmLabel").transform.localScale = new Vector3( 26, 30, 1 );
				GameObject.Find("ConfirmMenu_ButtonCancelLabel").transform.localScale = new Vector3( 26, 30, 1 );
				GameObject.Find("EventMenu_ButtonAcceptLabel").transform.localScale = new Vector3( 26, 30, 1 );
				GameObject.Find("EventMenu_ButtonDeclineLabel").transform.localScale = new Vector3( 26, 30, 1 );
				GameObject.Find("SearchPromptMenu_Message1").transform.localScale = new Vector3( 28, 32, 1 );
				GameObject.Find("SearchPromptMenu_Message2").transform.localScale = new Vector3( 28, 32, 1 );
				GameObject.Find("SearchMenu_Label_Header").transform.localScale = new Vector3( 26, 32, 1 );
				GameObject.Find ("TutorialMenu_ButtonSkipLabel").transform.localScale = new Vector3( 22, GameObject.Find ("TutorialMenu_ButtonSkipLabel").transform.localScale.y, GameObject.Find ("TutorialMenu_ButtonSkipLabel").transform.localScale.z );
				GameObject.Find ("EventMenu_RewardMessage").transform.localScale = new Vector3( 16, GameObject.Find ("EventMenu_RewardMessage").transform.localScale.y, GameObject.Find ("EventMenu_RewardMessage").transform.localScale.z );
				GameObject.Find("ViewGuard_ButtonHireLabel").transform.localScale = new Vector3( 26, 30, 1 );
				GameObject.Find ("MilestoneMenu_Label_BillableSeconds").transform.localScale = new Vector3( 22, GameObject.Find ("MilestoneMenu_Label_BillableSeconds").transform.localScale.y, GameObject.Find ("MilestoneMenu_Label_BillableSeconds").transform.localScale.z );
				GameObject.Find ("MilestoneMenu_Label_NetRevenue").transform.localScale = new Vector3( 22, GameObject.Find ("MilestoneMenu_Label_NetRevenue").transform.localScale.y, GameObject.Find ("MilestoneMenu_Label_NetRevenue").transform.localScale.z );
				GameObject.Find("MilestoneMenu_Label_Header").transform.localScale = new Vector3( 26, 32, 1 );
				GameObject.Find ("RateGameMenu_Message1").transform.localScale = new Vector3( 28f, 28f, 1f );
				GameObject.Find ("RateGameMenu_Message2").transform.localScale = new Vector3( 28f, 28f, 1f );
				GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition = new Vector3( GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition.x + 5, GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition.y, GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition.z );
				
				// Shrinks the buy-button labels so the Spanish text fits. This loop and the
				// purchase loop follow their array lengths.
				for( int i = 0; i < floorMenuCost.Length ; i++ ) {
					GameObject.Find("FloorOption" + i + "_BuyButtonLabel").transform.localScale = new Vector3( 20, 22, 1 );
				}
				for( int i = 0; i < purchaseButton.Length; i++) {
					GameObject.Find ("Purchase" + i + "_BuyButtonLabel").transform.localScale = new Vector3( 20, 22, 1 );
				}
				// Unlike the loops above, these counts are fixed. GameObject.Find returns null for
				// a missing name and .transform then throws, so the scene must hold GetStars0 to
				// 2, SearchMenu0 to 4 and Upgrade0 to 4.
				for( int i = 0; i < 3; i++) {
					GameObject.Find ("GetStars" + i + "_ButtonLabel").transform.localScale = new Vector3( 20, 22, 1 );
				}
				for( int i = 0; i < 5; i++) {
					GameObject.Find ("SearchMenu" + i + "_Item").transform.localScale = new Vector3( 16, 22, 1 );
				}
				for( int i = 0; i < 5; i++) {
					GameObject.Find ("Upgrade" + i + "_Name").transform.localScale = new Vector3( 18, GameObject.Find ("Upgrade" + i + "_Name").transform.localScale.y, GameObject.Find ("Upgrade" + i + "_Name").transform.localScale.z );
				}
			}
			else if( m_language == Language.Korean ) {
				// Korean layout: like the Japanese one, with the rate-game star placed absolutely
				// at (-80, 140).
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( -95, tutorialMenuNoRoutineIcon.transform.localPosition.y, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				tutorialMenuNoRoutineIcon.transform.localPosition = new Vector3( tutorialMenuNoRoutineIcon.transform.localPosition.x, 228, tutorialMenuNoRoutineIcon.transform.localPosition.z );
				defaultSearchPromptMoneyLabelPosition = 38;
				// concept art-compliant adjustments
				GameObject.Find ("MilestoneMenu_Label_LicensePlates").transform.localScale = new Vector3( 22, GameObject.Find ("MilestoneMenu_Label_LicensePlates").transform.localScale.y, GameObject.Find ("MilestoneMenu_Label_LicensePlates").transform.localScale.z );
				GameObject.Find ("RateGameMenu_Message1").transform.localScale = new Vector3( 24f, 24f, 1f );
				GameObject.Find ("RateGameMenu_Message2").transform.localScale = new Vector3( 24f, 24f, 1f );
				GameObject.Find ("RateGameMenu_Message1").transform.localPosition = new Vector3( GameObject.Find ("RateGameMenu_Message1").transform.localPosition.x, GameObject.Find ("RateGameMenu_Message1").transform.localPosition.y + 10, GameObject.Find ("RateGameMenu_Message1").transform.localPosition.z );
				GameObject.Find ("RateGameMenu_Message2").transform.localPosition = new Vector3( GameObject.Find ("RateGameMenu_Message2").transform.localPosition.x, GameObject.Find ("RateGameMenu_Message2").transform.localPosition.y - 5, GameObject.Find ("RateGameMenu_Message2").transform.localPosition.z );
				GameObject.Find ("RateGameMenu_StarIcon").transform.localPosition = new Vector3( -80, 140, 1 );
			}
			
			
			 
			// Cached the same way as the strings above.
			menuPrisonersString = data.textManager.GetText( "MENU_PRISONERS" );
			// Cached words used when building gained, lost and count texts later.
			menuGainedString = data.textManager.GetText( "MENU_GAINED" );
			menuLostString = data.textManager.GetText( "MENU_LOST" );
			menuForString = data.textManager.GetText( "MENU_FOR" );
			
			// Cached upgrade menu words, so menu updates don't look text up again.
			upgradeMenuStockString = data.textManager.GetText( "MENU_UPGRADE_STOCK" );
			upgradeMenuRemoveString = data.textManager.GetText( "MENU_UPGRADE_REMOVE" );
			upgradeMenuAddString = data.textManager.GetText( "MENU_UPGRADE_ADD" );
			upgradeMenuNoInventoryString = data.textManager.GetText( "MENU_UPGRADE_NO_INVENTORY" );
			upgradeMenuEatString = data.textManager.GetText( "MENU_UPGRADE_EAT" );
			upgradeMenuDrinkString = data.textManager.GetText( "MENU_UPGRADE_DRINK" );
			
			
			((UILabel)GameObject.Find ("MessageMenu_ButtonOKLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "MENU_OK" );
			((UILabel)GameObject.Find ("MessageMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_IMPORTANT_MESSAGE");
			((UILabel)GameObject.Find ("UpgradeMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("PURCHASE_MENU_TITLE");
			((UILabel)GameObject.Find ("MoveFloorMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MOVE_FLOOR_TITLE");
			
			((UILabel)GameObject.Find ("MilestoneMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_TITLE");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_SuperMaxStatus").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_SUPERMAX");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_PrisonerBudget").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_PRISONER_BUDGET");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_GuardPayroll").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_GUARD_PAYROLL");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_ShopIncome").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_SHOP_INCOME");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_MedicalCosts").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_MEDICAL_COSTS");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_FuneralCosts").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_FUNERAL_COSTS");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_Contraband").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_CONTRABAND");

			((UILabel)GameObject.Find ("MilestoneMenu_SuperMax_Label_Deaths").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_MURDERS");
			((UILabel)GameObject.Find ("MilestoneMenu_SuperMax_Label_Fights").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_FIGHTS");
			((UILabel)GameObject.Find ("MilestoneMenu_SuperMax_Label_Income").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_PER_FLOOR");
			
			((UILabel)GameObject.Find ("MilestoneMenu_Label_Prisoners").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_PRISONERS");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_Guards").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_GUARDS");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_LicensePlates").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_LICENSE_PLATES");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_BillableSeconds").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_BILLABLE_SECONDS");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_Deaths").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_DEATHS");
			((UILabel)GameObject.Find ("MilestoneMenu_Label_Items").GetComponent(typeof(UILabel))).text = data.textManager.GetText("MENU_MILESTONE_ITEMS");
			
			// Labels 0 and 2 read "gained" and labels 1, 3 and 4 read "lost", so the array needs
			// at least five entries.
			milestoneMenu_label_gainedLost[0].text = menuGainedString;
			milestoneMenu_label_gainedLost[1].text = menuLostString;
			milestoneMenu_label_gainedLost[2].text = menuGainedString;
			milestoneMenu_label_gainedLost[3].text = menuLostString;
			milestoneMenu_label_gainedLost[4].text = menuLostString;
			
			((UILabel)GameObject.Find ("GooglePlayMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GOOGLEPLAY_MENU_TITLE");
			((UILabel)GameObject.Find ("GooglePlayMenu_ButtonAchievementsLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GOOGLEPLAY_MENU_ACHIEVEMENTS");
			((UILabel)GameObject.Find ("GooglePlayMenu_ButtonLeaderboardsLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText("GOOGLEPLAY_MENU_LEADERBOARDS");
			
			((UILabel)GameObject.Find ("TutorialMenu_ButtonNextLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("TUTORIAL_NEXT");
			((UILabel)GameObject.Find ("TutorialMenu_ButtonSkipLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("TUTORIAL_SKIP");
			
			((UILabel)GameObject.Find ("SearchPromptMenu_ButtonCancelLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("CONFIRM_MENU_CANCEL");
			((UILabel)GameObject.Find ("SearchPromptMenu_ButtonConfirmLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH");
			((UILabel)GameObject.Find ("SearchPromptMenu_ButtonOKLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("MENU_OK");
			((UILabel)GameObject.Find ("SearchPromptMenu_Message_InProgress").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH_IN_PROGRESS");
			
			((UILabel)GameObject.Find ("SearchMenu_Label_Header").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH_RESULTS");
			((UILabel)GameObject.Find ("SearchMenu_Label_Item").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH_ITEM");
			((UILabel)GameObject.Find ("SearchMenu_Label_Reward").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH_REWARD");
			((UILabel)GameObject.Find ("SearchMenu_Label_None").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH_NONE");
			((UILabel)GameObject.Find ("SearchMenu_Label_Total").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("SEARCH_TOTAL");
			
			// Unit abbreviations used when formatting hours and minutes.
			hoursString = data.textManager.GetText("HOURS_ABBREVIATION");
			// Hours and minutes abbreviations, stored like the other cached strings.
			minutesString = data.textManager.GetText("MINUTES_ABBREVIATION");
			
			((UILabel)GameObject.Find ("HireMenu_PrisonersAvailableLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("HIRE_MENU_PRISONERS");
			((UILabel)GameObject.Find ("HireMenu_GuardsAvailableLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText ("HIRE_MENU_GUARDS");
			
			((UILabel)GameObject.Find ("RateGameMenu_Message1").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "RATE_GAME_1" );
			((UILabel)GameObject.Find ("RateGameMenu_Message2").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "RATE_GAME_2" );
			((UILabel)GameObject.Find ("RateGameMenu_ButtonOKLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "MENU_OK" );
			((UILabel)GameObject.Find ("RateGameMenu_ButtonLaterLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "RATE_GAME_LATER" );
			((UILabel)GameObject.Find ("RateGameMenu_ButtonNeverLabel").GetComponent(typeof(UILabel))).text = data.textManager.GetText( "RATE_GAME_NEVER" );
			
			// let Google IAB know when we're done
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			
			// A received ad lowers the HUD. Dismissing or failing goes to the empty
			// adViewFailedToReceiveAdEvent.
			AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
			AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
			AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
			
			// AdBuddiz show, click and hide callbacks.
			AdBuddizManager.didFailToShowAd += DidFailToShowAd;
			AdBuddizManager.didShowAd += DidShowAd;
			AdBuddizManager.didClick += DidClick;
			AdBuddizManager.didHideAd += DidHideAd;
			
			// SKU order: index 0 is read first and 1 to 3 follow. skus must hold at least four
			// entries.
			skus[0] = "com.telnolin.warden.wq001";
			skus[1] = "com.telnolin.warden.stars1";
			skus[2] = "com.telnolin.warden.stars2";
			skus[3] = "com.telnolin.warden.stars3";
			androidKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			// init runs after the skus and the billing handlers are in place.
			// billingSupportedEvent then queries all four product ids.
			GoogleIAB.init(androidKey);
			
			FlurryAndroid.onStartSession( "YOUR_FLURRY_API_KEY", false, false );
			
			Debug.Log("GOOGLE PLAY: Trying to authenticate...");			
			PlayGameServices.authenticate();
			
			// The Play Games results for authentication, achievements and scores arrive through
			// these handlers.
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;
			GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
			GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
			GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
			GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
			GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
			GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
			
			
			// set up game menu sizes:
			GameObject.Find ("GameMenu_Background").transform.localScale = new Vector3( GameObject.Find ("GameMenu_Background").transform.localScale.x, GameObject.Find ("GameMenu_Background").transform.localScale.y - 110, GameObject.Find ("GameMenu_Background").transform.localScale.z );
			GameObject.Find ("GameMenu_Box").transform.localScale = new Vector3( GameObject.Find ("GameMenu_Box").transform.localScale.x, GameObject.Find ("GameMenu_Box").transform.localScale.y - 110, GameObject.Find ("GameMenu_Box").transform.localScale.z );
			GameObject.Find ("GameMenu_MainContent").transform.localPosition = new Vector3( GameObject.Find ("GameMenu_MainContent").transform.localPosition.x, GameObject.Find ("GameMenu_MainContent").transform.localPosition.y - 55, GameObject.Find ("GameMenu_MainContent").transform.localPosition.z );
			
			// musicVolume is not looked up here, so it must already be assigned. It is moved to y
			// -95.
			musicVolume.transform.localPosition = new Vector3( musicVolume.transform.localPosition.x, -95, musicVolume.transform.localPosition.z );
			// The restore-purchases button stays hidden here.
			NGUITools.SetActive( GameObject.Find("GameMenu_ButtonRestorePurchases"), false );
			
			// google play
			((UISprite)GameObject.Find ("GameCenterIcon").GetComponent(typeof(UISprite))).spriteName = "googleplay";
			((UIImageButton)gameCenterButton.GetComponent(typeof(UIImageButton))).normalSprite = "googleplay";
			((UIImageButton)gameCenterButton.GetComponent(typeof(UIImageButton))).pressedSprite = "googleplay";
			((UIImageButton)gameCenterButton.GetComponent(typeof(UIImageButton))).disabledSprite = "googleplay";
			
			
			// setup AdBuddiz
			AdBuddizBinding.SetAndroidPublisherKey( "YOUR_ADBUDDIZ_PUBLISHER_KEY");
			// Ads are cached right after the key is set, ahead of any request to show one.
			AdBuddizBinding.CacheAds();
			
			
			// initialize menus
			NGUITools.SetActive( hudCurrency, false );
			
			// Everything found above that should not show at launch is hidden from here on.
			// Objects hidden here can't be reached by GameObject.Find afterwards.
			NGUITools.SetActive( peopleButton, false );
			NGUITools.SetActive( shopButton, false );
			NGUITools.SetActive( infoButton, false );
			NGUITools.SetActive( gameButton, false );
			NGUITools.SetActive( gameCenterButton, false );
			NGUITools.SetActive( debugButton, false );
			
			NGUITools.SetActive( inspectorShared, false );
			NGUITools.SetActive( inspectorGuard, false );
			NGUITools.SetActive( inspectorPrisoner, false );
			NGUITools.SetActive( inspectorPrisonerStrengthBarMin.gameObject, false );
			
			NGUITools.SetActive( debugBar, false );
			
			NGUITools.SetActive( actionMenuShared, false );
			NGUITools.SetActive( actionMenuButtonUpgrade, false );
			
			NGUITools.SetActive( actionMenuSelected, false );
			
			NGUITools.SetActive( actionMenuButton1, false );
			NGUITools.SetActive( actionMenuButton2, false );
			NGUITools.SetActive( actionMenuButton3, false );
			NGUITools.SetActive( actionMenuButtonFrames1, false );
			NGUITools.SetActive( actionMenuButtonFrames2, false );
			NGUITools.SetActive( actionMenuButtonFireGuard, false );
			NGUITools.SetActive( actionMenuButtonHostile, false );
			NGUITools.SetActive( actionMenuButtonReleasePrisoner, false );
			NGUITools.SetActive( actionMenuButtonRoutine, false );
			NGUITools.SetActive( actionMenuButtonSearch, false );
			
			NGUITools.SetActive( peopleButtonAlert, false );
			NGUITools.SetActive( shopButtonAlert, false );
			NGUITools.SetActive( paroleButtonAlert, false );
			
			// adSpaceLabel is not looked up in this method and must already be assigned.
			NGUITools.SetActive( adSpaceLabel.gameObject, false );
			
			NGUITools.SetActive( scrollView, false );
			NGUITools.SetActive( scrollViewPanelObject, false );
			NGUITools.SetActive( cancelButtonPanelObject, false );
			
			NGUITools.SetActive( paroleMenu, false );
			NGUITools.SetActive( hireMenu, false );
			
			NGUITools.SetActive( eventMenu, false );
			NGUITools.SetActive( rapSheetMenu, false );
			
			NGUITools.SetActive( profileStrengthBarMin, false );
			
			NGUITools.SetActive( upgradeMenu, false );
			NGUITools.SetActive( purchaseMenu, false );
			NGUITools.SetActive( floorMenu, false );
			NGUITools.SetActive( moveFloorMenu, false );
			
			NGUITools.SetActive( confirmMenu, false );
			NGUITools.SetActive( deadWardenMenu, false );
			// gameMenu is not looked up in this method either.
			NGUITools.SetActive( gameMenu, false );
			NGUITools.SetActive( debugMenu, false );
			NGUITools.SetActive( milestoneMenu, false );
			NGUITools.SetActive( messageMenu, false );
			NGUITools.SetActive( shortMessageMenu, false );
			NGUITools.SetActive( getStarsMenu, false );
			NGUITools.SetActive( upgradeFloorMenu, false );
			
			NGUITools.SetActive( chatBubbleMenu, false );
			
			NGUITools.SetActive( googlePlayMenu, false );
			
			NGUITools.SetActive( tutorialMenu, false );
			NGUITools.SetActive( tutorialMenuNoRoutineIcon, false );
			
			NGUITools.SetActive( tutorialHighlightMenu, false );
			NGUITools.SetActive( tutorialHighlightHire, false );
			NGUITools.SetActive( tutorialHighlightShop, false );
			NGUITools.SetActive( tutorialHighlightUpgrade, false );
			NGUITools.SetActive( tutorialHighlightInspector, false );
			
			NGUITools.SetActive( tutorialMenuAffinityContent, false );
			
			NGUITools.SetActive( tutorialMenu_symbol_checkmark, false );
			NGUITools.SetActive( tutorialMenu_symbol_heart, false );
			NGUITools.SetActive( tutorialMenu_symbol_hostile, false );
			
			NGUITools.SetActive( guiFPSCounter, false );
			
			NGUITools.SetActive( searchPromptMenu, false );
			NGUITools.SetActive( searchMenu, false );
			
			NGUITools.SetActive( viewGuardMenu, false );
			
			NGUITools.SetActive( rateGameMenu, false );
			NGUITools.SetActive( facebookMenu, false );
			
			// Every purchase and floor option starts collapsed, so no row shows expanded content
			// before ExpandFloor opens one.
			for( int i = 0; i < purchaseExpanded.Length; i++) {
				NGUITools.SetActive( purchaseExpanded[i], false );
			}
			
			for( int i = 0; i < floorMenuExpanded.Length; i++) {
				NGUITools.SetActive( floorMenuExpanded[i], false );
			}
			
			
			
			// instantiate the blood puddles:
			for( int i = 0; i < bloodPuddlePool.Length; i++) {
				
				// The pool size is fixed by bloodPuddlePool.Length. All puddles start at the
				// origin at z -105 and are reused, not created later.
				bloodPuddlePool[i] = ((GameObject) Instantiate( bloodPuddlePrefab, new Vector3 ( 0, 0, -105 ), transform.rotation )).transform;
				
				// The tk2dSprite of each pooled puddle is cached with it, so it can be tinted or
				// swapped without a lookup.
				bloodPuddleSprite[i] = (tk2dSprite) bloodPuddlePool[i].gameObject.GetComponent(typeof(tk2dSprite));
			}
			
			// money bag text:
			moneyBagTextPrefab = (GameObject) Resources.Load("Prefabs/MoneyBagText"); 
			
			// Every pooled text is parented under the "MoneyBags" object, which is looked up again
			// on each pass of the loop.
			for( int i = 0; i < moneyBagTextPool.Length; i++) {
				
				// just delegating the addChild call to a separate variable as it causes issues to have a statement in this spot.
				GameObject temp = NGUITools.AddChild( GameObject.Find("MoneyBags"), moneyBagTextPrefab);
				
				moneyBagTextPool[i] = temp.transform;
				// Sets the world position after parenting, then a local scale of 80.
				moneyBagTextPool[i].position = new Vector3 ( 0, 0, -20 );
				moneyBagTextPool[i].localScale = new Vector3( 80, 80, 1 );
				
				// The MoneyBagText script is kept in a matching pool, so pool slot i and script
				// slot i belong together.
				moneyBagTextScriptPool[i] = (MoneyBagText) moneyBagTextPool[i].gameObject.GetComponent(typeof(MoneyBagText));
			}
			
			
			// chat bubble:
			chatBubblePrefab = (GameObject) Resources.Load("Prefabs/ChatBubble");
			// A single chat bubble is created at the origin. The warning object is found
			// separately.
			chatBubble = ((GameObject) Instantiate( chatBubblePrefab, new Vector3 ( 0, 0, 0 ), transform.rotation )).transform;
			chatBubbleWarning = GameObject.Find("ChatBubbleWarning");
			
			
			
			
			deathCost = 1000;			// cost of burial
			electricChairCost = 10000;	// cost of execution
			healCost = 150;				// cost to heal a prisoner back to full
			prisonerBonus = 100;		// added to starting budget per prisoner in prison
			
			// The scene's existing cell becomes the first entry in cells.
			cells.Add( (Cell)GameObject.Find("Cell-1").GetComponent(typeof(Cell)));
			
			// A new prison starts with one floor and one cell; loading or AddFloor raise numFloors
			// later.
			numFloors = 1;
			
			// Waypoints are refreshed for 0 and 1, after the first cell is registered and
			// numFloors is set.
			waypoints.UpdateWaypoints(0);
			waypoints.UpdateWaypoints(1);

			// FLOOR:
			{
				// Floor 1 is set up by hand from the scene object: a cells floor at level 1.
				floor[1].floor = GameObject.Find("Floor 1").transform;
				floor[1].floorType = "Floor Cells";
				floor[1].floorLevel = 1;
				// lastSearched starts at -1 rather than 0 for the first floor.
				floor[1].lastSearched = -1;
			}
			
			// instantiate the INSPECTORS:
			inspectorObject = (GameObject) Instantiate( Resources.Load("Prefabs/Inspector"), new Vector3 ( -750, 90, -5 ), Quaternion.identity );
			// The Inspector prefab is created at (-750, 90, -5), and its Inspector component is
			// cached.
			inspector = (Inspector) inspectorObject.GetComponent(typeof(Inspector));
			
			// This wait lets the scene run a frame, so other components' Start methods have run
			// before the save is loaded.
			yield return new WaitForSeconds(0.1f);
			// StartCoroutine runs LoadGame only up to its first yield before returning here, so
			// the loadSuccessful check below sees only what LoadGame set by then. With no save
			// file, loadSuccessful keeps whatever value it already had.
			if (System.IO.File.Exists(Application.persistentDataPath + "/PlayerPrefs.txt"))
				StartCoroutine(LoadGame());
			
			// New-game branch, taken whenever loading did not report success. The prison gets its
			// second floor (the shop), starting money and bux, and the initial upgrades. The
			// tutorial is switched on and the warden is queued to walk in.
			if( !loadSuccessful ) {
				AddFloor( "Floor Shop" );
				
				UpdateMoney(82032038);	// starting cash
				UpdateBux(0);	// starting bux: the first star earned opens the gold star tutorial
				
				// Only new games get the starting upgrades; a loaded game keeps its saved ones.
				CreateInitialUpgrades();
				
				// This should be here because only a new save needs the initial license plate counters and no other
				// decent place to put it. I was going to put it in LoadGame() but it just seemed hacky.
				if(PlayerPrefs.HasKey("LicensePlatesAllSessions"))
				{
					// The license plate totals are kept in PlayerPrefs across sessions and carried
					// into a new prison. The second key is read with GetInt, which gives 0 if it
					// is absent.
					numTotalLicensePlatesMade = PlayerPrefs.GetInt("LicensePlatesAllSessions");
					achievement008increments = PlayerPrefs.GetInt("008IncrementsAllSessions");
				}
				// Turned on only for a new prison. A loaded game keeps its saved tutorial state.
				tutorialActive = true;
				
				// One false entry per rare contraband item. The list has to stay the same length
				// as data.contrabandItemRare.
				for( int i = 0; i < data.contrabandItemRare.Length ; i++)
				{
					rareContrabandData.Add( false );
				}
				
				// The slider runs 0 to 1 while the music volume tops out at 0.5. Volume 0.5 shows
				// as a full slider, and 0.25 shows as 0.5.
				musicVolumeSlider.sliderValue = music.volume / 0.5f;
				
				// A short pause before the warden is queued.
				yield return new WaitForSeconds(0.1f);
				
				// Allow warden to walk into the prison
				guardsToSpawn.Add(data.warden);
				// Set here, so the later haveWarden check doesn't spawn a second warden.
				haveWarden = true;
				UnityEngine.Debug.Log("Spawning Warden...");
				// The tutorial advances on its own coroutine while Start goes on.
				StartCoroutine(AdvanceTutorial());
			}
			
			
			// remove floor sign if all floors unlocked
			if(floorLevelingUnlocked)
				NGUITools.SetActive( floorSign.gameObject, false );
			
			// doneLoading is raised before the three-second wait, so code watching it can start
			// while the sound stays muted.
			doneLoading = true;
			
			// Wait until the game is finishing loading.
			yield return new WaitForSeconds(3);
			
			// Set these back to false for a smooth transition.
			audio.mute = false;
			// The music is unmuted and started only after the three-second wait.
			music.mute = false;
			music.Play();
			
			
			// A loaded game whose save had no warden gets one here. The new-game branch set
			// haveWarden, so it skips this.
			if( !haveWarden ) SpawnWarden();
			
			// Post level load events.
			if(hiredCousin && !superExecutionEventUnlocked && !haveCousin)
			{
				// The branches are an else-if chain, so at most one special guard is queued per
				// start. For example, when the cousin qualifies, the governator is not queued even
				// if it is unlocked.
				guardsToSpawn.Add(data.cousin);
			}
			else if(governatorUnlocked && !haveGovernor)
			{
				guardsToSpawn.Add(data.governator);
			}
			else if(superExecutionEventUnlocked && !haveGovernor)
			{
				guardsToSpawn.Add(data.governor);
			}
			
			
			
			// The event warden's name is copied back from eventWardenName2 whenever the governator
			// is unlocked.
			if(governatorUnlocked)
			{
				// restore eventWardenName
				data.eventWardenName = data.eventWardenName2;
			}
			
			// Saves straight away, so a new prison is written to disk before any play and a loaded
			// one is written back with the spawns queued above.
			SaveGame();
			
			// The gold star tutorial runs only when bux is exactly 1 and neither tutorial flag
			// blocks it.
			if (!tutorialDisabled && !starsTutorialComplete && bux == 1) GoldStarTutorial();
		}
}
