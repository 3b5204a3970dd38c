using UnityEngine;

[System.Serializable]
public class InputManager : MonoBehaviour {
	public GameManager gameManager;
	/// <summary>
	/// Finger id of the one touch being followed, or -1 when none is. A newly begun touch is
	/// adopted only while this is -1, so any other fingers are ignored.
	/// </summary>
	private int touchID = -1;
	private Vector2 touchOrigin;
	private float touchTime;
	/// <summary>
	/// Set once the finger strays more than 25 pixels from touchOrigin, or set at once while
	/// paused. A dragged touch is never treated as a tap on release.
	/// </summary>
	private bool touchDragged = false;

	private float lastTouchPosition;
	private float touchDeltaPosition;
	/// <summary>
	/// Ring buffers of the last five frame times and vertical finger moves, written at index tick
	/// and summed on release to get the fling speed.
	/// </summary>
	private float[] deltaTimeArray = new float[5];
	private float[] deltaPositionArray = new float[5];

	private float totalDeltaTime;
	private float totalDeltaPosition;
	private int tick = 0;
	private Vector3 worldPosition;
	private float speed = 3f;
	private float dragSpeed = 2f;
	/// <summary>
	/// Camera velocity along y per second. It is subtracted from the camera y, so positive values
	/// move the camera down.
	/// </summary>
	private float momentum = 0f;

	private int upperHUDsize = 150;
	private int lowerHUDsize = 116;

	/// <summary>
	/// Between the two rest values the camera coasts, past them it is pulled back, and past the
	/// extents it is clamped. Awake and later calls shift these values.
	/// </summary>
	private int topCameraExtent = 1995;
	private int topCameraRest = 910;
	private int bottomCameraRest = 910;
	private int bottomCameraExtent = -205;

	public int adBannerYSize;

	private GameObject activeSelection;

	private Transform cameraTransform;

	private int i;
	private int j;
	private int hiddenDebugButtonCount;

	public virtual void Awake () {
		cameraTransform = Camera.main.transform;
		// The orthographic size depends only on the aspect ratio, so the visible world width stays
		// fixed while the visible height varies between screens.
		Camera.main.orthographicSize = 756.666f/Camera.main.aspect;
		Debug.Log("Screen Width is: "+Screen.width+" and Screen Height is: "+Screen.height);
		Debug.Log("Aspect Ratio is: "+Camera.main.aspect+" and Ortho Size is: "+Camera.main.orthographicSize);
		adBannerYSize = 100;
		// This object and both rest positions shift by the same rounded offset. For example, an
		// orthographic size of 1235 gives round(100*1.05727)=106, which moves topCameraRest to
		// 1016.
		float yAdjustment = Mathf.Round((Camera.main.orthographicSize - 1135)*1.05727f);
		Vector3 position = transform.position;
		position.y = position.y + yAdjustment;
		transform.position = position;
		topCameraRest = topCameraRest + (int)yAdjustment;
		bottomCameraRest = bottomCameraRest + (int)yAdjustment;
		gameManager.cameraRestPosition = topCameraRest;
		// HUD heights are given for a screen 960 pixels tall and scaled to the real height; a
		// screen 1920 pixels tall makes the upper band 300.
		upperHUDsize = (int)(upperHUDsize*(Screen.height/960f));
		lowerHUDsize = (int)(lowerHUDsize*(Screen.height/960f));
		gameManager.guiSize = 640f/Screen.width;
		// Both factors shrink on wider screens. On a screen 1280 pixels wide, dragSpeed becomes 1
		// world unit per pixel of finger travel.
		speed = speed*(640f/Screen.width);
		dragSpeed = dragSpeed*(640f/Screen.width);
	}

	public virtual void Update () {
		foreach (Touch touch in Input.touches) {
			//if touch is new.
			if (touch.phase == TouchPhase.Began && touchID == -1) {
				touchID = touch.fingerId;
				touchOrigin = touch.position;
				touchTime = Time.time;
				touchDragged = false;
				totalDeltaTime = 0;
				totalDeltaPosition = 0;
				tick = 0;
				momentum = 0;
				lastTouchPosition = touch.position.y;
				for (i = 0; i < 5; i++) {
						deltaTimeArray[i] = 0;
						deltaPositionArray[i] = 0;
				}
				// While paused, marking the touch as dragged keeps its release from being handled
				// as a tap.
				if (gameManager.gamePaused) touchDragged = true;
			}

			//if tracked touch has ended.
			if (touch.fingerId == touchID) {
				if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
					// touchID is cleared first, so the tracking block further down skips this
					// final frame.
					touchID = -1;			
					// A release past a rest position gives momentum proportional to the overshoot.
					// With topCameraRest 910, y 1010 and speed 3, momentum is 300 and the camera
					// glides back down.
					if (cameraTransform.position.y < bottomCameraRest && !gameManager.gamePaused) {
						momentum = (cameraTransform.position.y - bottomCameraRest) * speed;
					}
					else if (cameraTransform.position.y > topCameraRest && !gameManager.gamePaused) {
						momentum = (cameraTransform.position.y - topCameraRest) * speed;
					}
					else if (!gameManager.gamePaused) {
						// Unwritten buffer slots are zero, so a touch shorter than five frames
						// just sums fewer samples. The result is in pixels per second.
						for (i = 0; i<5; i++) {
							totalDeltaTime += deltaTimeArray[i];
							totalDeltaPosition += deltaPositionArray[i];
						}
						momentum = totalDeltaPosition/totalDeltaTime;
						// Flicks slower than 1000 in either direction leave no glide. For example,
						// 120 pixels over 0.08 seconds gives 1500, which is kept.
						if (!(Mathf.Abs(momentum) >= 1000)) momentum = 0;
					}	
					//if touch did not start inside HUD, and did not end up dragging the screen, check for targets.
					if (!touchDragged && !gameManager.gamePaused) {
						// Only touchOrigin is tested. A tap that starts inside the upper or lower
						// HUD band is never sent into the world.
						if (touchOrigin.y > lowerHUDsize && touchOrigin.y < Screen.height - upperHUDsize) {
							Ray ray = Camera.main.ScreenPointToRay(new Vector3(touchOrigin.x, touchOrigin.y));
							RaycastHit[] hits = null;
							float criticalDistance = 0;
							hits = Physics.RaycastAll(ray, 2500);
							// RaycastAll does not order its hits, so they are sorted nearest first
							// with CompareHits.
							System.Array.Sort(hits, CompareHits);
							RaycastHit hit = new RaycastHit();
							if (hits.Length > 0) {
								hit = hits[0];
								//forward detection exceptions for controls/characters that are designed to be targeted.
								for (i = hits.Length-1; i > -1; i--) {
									if (hits[i].transform.gameObject.tag != "Untagged" && hits[i].transform.gameObject != activeSelection) hit = hits[i];
								}
								if (!gameManager.tutorialActive){
									switch (hit.transform.gameObject.tag) {
											case "Guard":
												// Tapping the guard that is already selected
												// deselects it; tapping any other guard replaces the
												// selection.
												hit.transform.gameObject.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);
												if (activeSelection == hit.transform.gameObject) activeSelection = null;
												else activeSelection = hit.transform.gameObject;
												break;
											case "Prisoner":
													if (activeSelection == hit.transform.gameObject) {
														hit.transform.gameObject.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);
														activeSelection = null;
													}
													else if (activeSelection && activeSelection.tag == "Guard" && !((Prisoner)hit.transform.gameObject.GetComponent(typeof(Prisoner))).inCustody) {
														activeSelection.SendMessage("FollowPrisoner", (Prisoner)hit.transform.gameObject.GetComponent(typeof(Prisoner)), SendMessageOptions.DontRequireReceiver);
														activeSelection = null;		
													}
													else {
														hit.transform.gameObject.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);
														activeSelection = hit.transform.gameObject;
													}
													break;
											case "Cell":
											case "WorkBench":
											case "WeightBench":
											case "InfirmaryBed":
											case "ElectricChair":
													// The first tap on a station selects it, except an
													// ElectricChair. A second tap on it deselects it. A
													// selected character is sent to the tap point and
													// told the station, but a hostile selected prisoner
													// is sent Touched instead. An empty selected station
													// is replaced by the new one, and otherwise the
													// selected station receives the hit transform.
													criticalDistance = hit.distance;
													worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchOrigin.x, touchOrigin.y, criticalDistance));
													if (!activeSelection) {
														if (hit.transform.tag != "ElectricChair") {
															activeSelection = hit.transform.gameObject;
															activeSelection.SendMessage("ToggleActiveCharacter", true, SendMessageOptions.DontRequireReceiver);
														}
													}
													else if (activeSelection == hit.transform.gameObject) {
														activeSelection.SendMessage("ToggleActiveCharacter", false, SendMessageOptions.DontRequireReceiver);
														activeSelection = null;
													}
													else if (activeSelection.tag == "Prisoner" && ((Prisoner)activeSelection.GetComponent(typeof(Prisoner))).isHostile) {
														activeSelection.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);
														activeSelection = null;
													}
													else if (activeSelection.tag == "Prisoner" || activeSelection.tag == "Guard") {
														activeSelection.SendMessage("UpdateTargetPosition", worldPosition, SendMessageOptions.DontRequireReceiver);
														activeSelection.SendMessage("StationSelected", hit.transform, SendMessageOptions.DontRequireReceiver);
														activeSelection = null;
													}
													else if ((activeSelection.tag == "Cell" && ((Cell)activeSelection.GetComponent(typeof(Cell))).prisoners.Count == 0) || (activeSelection.tag == "WorkBench" && ((WorkBench)activeSelection.GetComponent(typeof(WorkBench))).isEmpty) || (activeSelection.tag == "InfirmaryBed" && ((InfirmaryBed)activeSelection.GetComponent(typeof(InfirmaryBed))).isEmpty) || (activeSelection.tag == "WeightBench" && ((WeightBench)activeSelection.GetComponent(typeof(WeightBench))).isEmpty)) {
														if (hit.transform.tag != "ElectricChair") {
															activeSelection = hit.transform.gameObject;
															activeSelection.SendMessage("ToggleActiveCharacter", true, SendMessageOptions.DontRequireReceiver);
														}
														else activeSelection = null;
													}
													else {
														activeSelection.SendMessage("UpdateTargetPosition", hit.transform, SendMessageOptions.DontRequireReceiver);
														activeSelection = null;
													}
													break;
											case "NewFloorSign":
													gameManager.EnableMenu("menuFloor");
													break;
											case "HiddenDebugButton":
													hiddenDebugButtonCount++;
													// Because this tests for equality, debug options are
													// enabled exactly once, on the tenth tap; later taps
													// only keep counting.
													if (hiddenDebugButtonCount == 10) {
														gameManager.EnableDebugOptions(true);
													}
													break;
											case "MenuMask":
													// The tap is absorbed and the selection is left as
													// it was.
													break;
											case "FloorButton":
													criticalDistance = hit.distance;
													worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchOrigin.x, touchOrigin.y, criticalDistance));
													gameManager.ModifyFloorMenu(worldPosition);
													break;
											case "FloorLevelButton":
													criticalDistance = hit.distance;
													worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchOrigin.x, touchOrigin.y, criticalDistance));
													gameManager.UpgradeFloorMenu(worldPosition);
													break;
											case "MoneyBag":
													StartCoroutine(((MoneyBag)hit.transform.gameObject.GetComponent(typeof(MoneyBag))).PickUp());
													break;
											case "ChatBubble":
													// ChatBubble and SearchIcon objects carry no script
													// themselves; the Prisoner or Guard component is
													// read from their parent.
													StartCoroutine(((Prisoner)hit.transform.parent.GetComponent(typeof(Prisoner))).TouchedChatBubble());
													break;
											case "SearchIcon":
													((Guard)hit.transform.parent.GetComponent(typeof(Guard))).TouchedSearchIcon();
													break;
											default:
													// Any other tag, including Untagged: a hostile
													// selected prisoner is sent Touched, any other
													// selection moves to the tap point, and the
													// selection is cleared either way.
													criticalDistance = hit.distance;
													worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchOrigin.x, touchOrigin.y, criticalDistance));
													if (activeSelection) {
														if (activeSelection.tag == "Prisoner" && ((Prisoner)activeSelection.GetComponent(typeof(Prisoner))).isHostile) activeSelection.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);
														else activeSelection.SendMessage("UpdateTargetPosition", worldPosition, SendMessageOptions.DontRequireReceiver);
														activeSelection = null;	
													}
													break;
									}
									// Every tag except ChatBubble reports the selection to
									// gameManager, even when it did not change.
									if (hit.transform.tag != "ChatBubble") gameManager.UpdateActiveSelection(activeSelection);
								}//End touch commands for normal gameplay.
								else {//Start touch commands for tutorial.
									// In the tutorial, a tap acts only when it matches the current
									// tutorialStep; other taps do nothing.
									switch (hit.transform.gameObject.tag) {
										case "Prisoner":
													if (gameManager.tutorialStep == 4 || gameManager.tutorialStep == 8) {
														hit.transform.gameObject.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);
														activeSelection = hit.transform.gameObject;
														gameManager.UpdateActiveSelection(activeSelection);
														if (gameManager.tutorialStep == 4) StartCoroutine(gameManager.AdvanceTutorial());
													}
													break;
										case "Cell":
													// At step 5 the selected prisoner is sent to the
													// cell, and the cell then becomes the selection.
													if (gameManager.tutorialStep == 5 && activeSelection.tag == "Prisoner") {
														criticalDistance = hit.distance;
														worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchOrigin.x, touchOrigin.y, criticalDistance));
														activeSelection.SendMessage("UpdateTargetPosition", worldPosition, SendMessageOptions.DontRequireReceiver);
														activeSelection.SendMessage("StationSelected", hit.transform, SendMessageOptions.DontRequireReceiver);
														activeSelection = hit.transform.gameObject;
														gameManager.UpdateActiveSelection(activeSelection);
														StartCoroutine(gameManager.AdvanceTutorial());
													}
													else if (gameManager.tutorialStep == 21) {
														// Step 21 accepts only a cell whose world y is below
														// 100.
														if (hit.transform.position.y < 100) {
															activeSelection = hit.transform.gameObject;
															activeSelection.SendMessage("ToggleActiveCharacter", true, SendMessageOptions.DontRequireReceiver);
															gameManager.UpdateActiveSelection(activeSelection);
															StartCoroutine(gameManager.AdvanceTutorial());
														}
													}
													break;
										case "WorkBench":
													// Step 7 hands the bench to the selected cell and
													// selects the bench, but does not advance the
													// tutorial.
													if (gameManager.tutorialStep == 7 && activeSelection && activeSelection.tag == "Cell") {
														criticalDistance = hit.distance;
														worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchOrigin.x, touchOrigin.y, criticalDistance));
														activeSelection.SendMessage("UpdateTargetPosition", hit.transform, SendMessageOptions.DontRequireReceiver);
														activeSelection = hit.transform.gameObject;
														gameManager.UpdateActiveSelection(activeSelection);
													}
													else if (gameManager.tutorialStep == 10 && activeSelection && activeSelection.tag == "WorkBench") {
														activeSelection.SendMessage("ToggleActiveCharacter", false, SendMessageOptions.DontRequireReceiver);
														activeSelection = null;
														gameManager.UpdateActiveSelection(activeSelection);
														StartCoroutine(gameManager.AdvanceTutorial());
													}
													break;
										case "SearchIcon":
													if (gameManager.tutorialStep == 39) StartCoroutine(gameManager.AdvanceTutorial());
													break;
									}
								}
							}
						}
						else {
							Debug.Log("Touched outside of world space.");
						}
					}
				}
			}

			if (touch.fingerId == touchID) {
				// This also runs on the frame the touch began, when the delta is 0 because
				// lastTouchPosition was just set.
				touchDeltaPosition = touch.position.y - lastTouchPosition;
				deltaTimeArray[tick] = Time.deltaTime;
				deltaPositionArray[tick] = touchDeltaPosition;
				tick++;
				// tick wraps from 4 back to 0, so the buffers always hold the latest five frames.
				if (tick > 4) tick = 0;

				if (Mathf.Abs(touchOrigin.y - touch.position.y) > 25 || Mathf.Abs(touchOrigin.x - touch.position.x) > 25) {
					touchDragged = true;
				}

				if (!gameManager.gamePaused) {
					// The camera moves against the finger: a finger moving up 10 pixels with
					// dragSpeed 2 lowers the camera y by 20.
					SetCameraY(cameraTransform.position.y - (touchDeltaPosition*dragSpeed));
				}
				lastTouchPosition = touch.position.y;
			}
		}
		//momentum
		if (Mathf.Abs(momentum) > 0) {
			if (momentum > 10000) momentum = 10000;
			else if (momentum < -10000) momentum = -10000;
			if (!gameManager.gamePaused) {
				SetCameraY(cameraTransform.position.y - (momentum*Time.deltaTime));
				// Below 15, momentum stops. The camera snaps to a rest value if it is within 5
				// units of one.
				if (Mathf.Abs(momentum) < 15) {
					momentum = 0;
					if (Mathf.Abs(cameraTransform.position.y - bottomCameraRest) < 5) SetCameraY(bottomCameraRest);
					else if (Mathf.Abs(cameraTransform.position.y - topCameraRest) < 5) SetCameraY(topCameraRest);
				}
				else if (cameraTransform.position.y < bottomCameraRest) {
					// Within 500 units past a rest value, momentum is recomputed each frame from
					// the overshoot, so the pull fades as the camera nears rest until it drops
					// below 15 and snaps. Farther out, a fixed 1500 is used.
					if (cameraTransform.position.y >= bottomCameraRest-500) momentum = (cameraTransform.position.y - bottomCameraRest) * speed;
					else momentum = -1500;
				}
				else if (cameraTransform.position.y > topCameraRest) {
					if (cameraTransform.position.y <= topCameraRest+500) momentum = (cameraTransform.position.y - topCameraRest) * speed;
					else momentum = 1500;
				}
				else if (cameraTransform.position.y > bottomCameraRest && cameraTransform.position.y < topCameraRest) momentum = momentum*.95f;
			}
		}

		// These hard clamps run every frame, even while paused.
		if (cameraTransform.position.y < bottomCameraExtent) {
			SetCameraY(bottomCameraExtent);
		}
		if (cameraTransform.position.y > topCameraExtent) {
			SetCameraY(topCameraExtent);
		}		
	}//close update.

	private void SetCameraY (float y) {
		Vector3 cameraPosition = cameraTransform.position;
		cameraPosition.y = y;
		cameraTransform.position = cameraPosition;
	}

	/// <summary>
	/// numFloors is not read. Each call raises both the top extent and the top rest by 375, the
	/// same step per floor used in SetCameraPositionForMoveFloorMenu.
	/// </summary>
	public virtual void UpdateTopCameraExtent (object numFloors) {
		topCameraExtent = topCameraExtent + 375;
		topCameraRest = topCameraRest + 375;
	}
	
	/// <summary>
	/// Orders hits by ascending distance for Array.Sort.
	/// </summary>
	public virtual int CompareHits (RaycastHit x, RaycastHit y) {
		return x.distance.CompareTo(y.distance);
	}
	
	/// <summary>
	/// The old selection is cleared first so it gets its false toggle. Characters receive
	/// ToggleActiveSelection and stations receive ToggleActiveCharacter. newObject must not be
	/// null, because its tag is read.
	/// </summary>
	public virtual void SetActiveSelection (GameObject newObject) {
		if (activeSelection) this.ClearActiveSelection();
		activeSelection = newObject;
		if (activeSelection.tag == "Prisoner" || activeSelection.tag == "Guard") activeSelection.SendMessage("ToggleActiveSelection", true, SendMessageOptions.DontRequireReceiver);
		else activeSelection.SendMessage("ToggleActiveCharacter", true, SendMessageOptions.DontRequireReceiver);
		gameManager.UpdateActiveSelection(activeSelection);
	}
	
	public virtual void ClearActiveSelection () {
		if (activeSelection) {
			if (activeSelection.tag == "Prisoner" || activeSelection.tag == "Guard") {
				activeSelection.SendMessage("ToggleActiveSelection", false, SendMessageOptions.DontRequireReceiver);
				activeSelection = null;
			}
			else {
				activeSelection.SendMessage("ToggleActiveCharacter", false, SendMessageOptions.DontRequireReceiver);
				activeSelection = null;
			}
		}
		// Reports to gameManager even when nothing was selected.
		gameManager.UpdateActiveSelection(activeSelection);		
	}
	
	/// <summary>
	/// Resets the fling state but leaves touchID, so a touch in progress keeps being tracked.
	/// </summary>
	public virtual void ZeroMomentum () {
		totalDeltaTime = 0;
		totalDeltaPosition = 0;
		tick = 0;
		momentum = 0;
		for (i = 0; i < 5; i++) {
				deltaTimeArray[i] = 0;
				deltaPositionArray[i] = 0;
		}
	}

	public virtual void SetCameraPositionForMoveFloorMenu(int thisFloor) {
		// Keeps the camera inside a window for the given floor. For floor 3 the window is 460 to
		// 1660, and a camera at 1800 is moved to 1660.
		if (cameraTransform.position.y > 910+((thisFloor-1)*375)) {
			SetCameraY(910+((thisFloor-1)*375));
		}
		if (cameraTransform.position.y < -290+((thisFloor-1)*375)) {
			SetCameraY(-290+((thisFloor-1)*375));
		}		
	}
	
	public virtual void IncrementBottomCameraExtent () {
		// Each call lowers the bottom clamp by 80 units.
		bottomCameraExtent = bottomCameraExtent - 80;
	}

	public virtual void Main() {
	}
}
