/*
 * Runs the dining-room mini-game's menus and progress. Start logs the screen to Google Analytics,
 * shows only the bib menu, schedules a hand hint after six seconds and draws the progress bar
 * full. The public methods are entry points for other scene scripts; the drink scripts in this
 * document, for example, call updateProgressBar and makeNoItemsActive. The four is*ItemActive
 * flags are the shared state: the make*ItemsActive methods set them, and ButtonDown reads them to
 * flip the open menu between its two pages of four items. Once updateProgressBar brings progress
 * to 1, it schedules the end.
 */
using UnityEngine;

public class DiningRoomScript : MonoBehaviour {

	/// <summary>
	/// Fetched in Start from CurrBarObj; an updateProgressBar call that arrives before Start has
	/// run would find it null.
	/// </summary>
	private BarBehaviour CurrBar;
	public GameObject CurrBarObj;
	/// <summary>
	/// Accumulated progress from 0 upward, held at 1 once reached; the bar displays 1 minus this
	/// value.
	/// </summary>
	private float progessValue;
	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;
	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	public tk2dSprite bibMenu;
	/// <summary>
	/// While a menu is open, exactly one of the four is*ItemActive flags is true. After
	/// makeNoItemsActive, none is.
	/// </summary>
	private bool isBibItemActive;
	public tk2dSprite[] bibs;
	/// <summary>
	/// Page index of the bib menu: 0 shows items 0–3 and 1 shows items 4–7.
	/// </summary>
	private int bibCount;

	private bool isBowlItemActive;
	public tk2dSprite bowlMenu;
	public tk2dSprite[] bowls;
    private int bowlCount;

	private bool isFoodItemActive;
	public tk2dSprite foodMenu;
	public tk2dSprite[] foods;
    private int foodCount;

	private bool isDrinkItemActive;
	public tk2dSprite drinkMenu;
	public tk2dSprite[] drinks;
    private int drinkCount;

    public GameObject popEnd;
    public GameObject PopHomeWCB;

    public GoogleAnalyticsV3 googleAnalytics;

	// Use this for initialization
	void Start () {

		// The analytics session is started and the screen logged before any other setup.
		googleAnalytics.StartSession();
		googleAnalytics.LogScreen("Dining Room");

		// Each menu starts on its first page; bibCount is not reset here and relies on its field
		// default of 0.
		bowlCount = 0;
        foodCount = 0;
        drinkCount = 0;

		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();

		// Invoke finds MoveHandTut by its name, so renaming that method silently stops the
		// six-second hint.
		Invoke("MoveHandTut", 6f);

		// Start opens on the bib menu, setting its flag and showing its menu object together, as
		// every make*ItemsActive method does.
		isBibItemActive = true;
		isBowlItemActive = false;
		isFoodItemActive = false;
        isDrinkItemActive = false;

		bibMenu.gameObject.SetActive(true);
		bowlMenu.gameObject.SetActive(false);
		foodMenu.gameObject.SetActive(false);
        drinkMenu.gameObject.SetActive(false);

        popEnd.gameObject.SetActive(false);

		// CurrBar must be fetched before updateProgressBar(0f), which draws the bar full (1 - 0 =
		// 1).
		CurrBar = CurrBarObj.GetComponent<BarBehaviour>();
		updateProgressBar(0f);

	}

	void MoveHandTut(){
		handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, 0), new Vector3(0, -0.8f, 0));
	}

    private void ShowHome() {
        PopHomeWCB.gameObject.SetActive(true);
    }
	
	/// <summary>
	/// Adds increment to the progress. The bar shows the remaining part, 1 - progress. For
	/// example, three 0.1 steps leave the bar at 0.7.
	/// </summary>
	public void updateProgressBar(float increment){
		// Once progress has reached 1 the end is scheduled, so later calls stop here.
		if( progessValue>=1 ) return;
		// Example: a progress of 0.95 plus 0.1 gives 1.05. This is clamped to 1 below, so the bar
		// ends at exactly 0.
		progessValue += increment;
		if( progessValue>=1 ){
			progessValue = 1;
			Debug.Log("Game Over");
			// CallGameOverAnim is found by name after 1.5 seconds; the guard at the top keeps
			// later calls from scheduling it again.
			Invoke( "CallGameOverAnim", 1.5f);
		}

		float normalized = 1.0f - progessValue;
		CurrBar.SetBarValue(normalized,false);
	}

	/// <summary>
	/// Receives tk2d UI button events by object name. Left and Right do the same thing: each menu
	/// has only two pages, so stepping either way lands on the other page. Since at most one flag
	/// is true, at most one change method runs per press.
	/// </summary>
	void ButtonDown(tk2dUIItem btn){
		switch( btn.name ){
            case "LeftButton":
			if( isBibItemActive ){
				changeBibItems();
			}
				if( isFoodItemActive ){
                changeFoodItems();
            }
			if( isBowlItemActive ){
                changeBowlItems();
            }
            if (isDrinkItemActive){
                changeDrinkItems();
            }
            break;

            case "RightButton":
            if( isBibItemActive ){
                changeBibItems();
            }
			if( isFoodItemActive ){
                changeFoodItems();
            }
			if( isBowlItemActive ){
                changeBowlItems();
            }
            if (isDrinkItemActive){
                changeDrinkItems();
            }
            break;

            case "dfhrfyhthfd":
            break;

            // Any button name not listed is reported as an error.
            default:
            Debug.LogError (btn.name+" not assaigned yet");
            break;
        }
	}

	private void changeBibItems(){
		// bibCount alternates between 0 and 1. From 0 it becomes 1 and shows items 4–7; from 1 it
		// becomes 2, wraps to 0 and shows items 0–3. The array needs at least eight entries.
		bibCount++;
		if( bibCount>1 ){
			bibCount = 0;
		}

		if( bibCount==0 ){
			bibs[0].gameObject.SetActive(true);
            bibs[1].gameObject.SetActive(true);
            bibs[2].gameObject.SetActive(true);
            bibs[3].gameObject.SetActive(true);
            bibs[4].gameObject.SetActive(false);
            bibs[5].gameObject.SetActive(false);
            bibs[6].gameObject.SetActive(false);
            bibs[7].gameObject.SetActive(false);
		}else{
			bibs[0].gameObject.SetActive(false);
            bibs[1].gameObject.SetActive(false);
            bibs[2].gameObject.SetActive(false);
            bibs[3].gameObject.SetActive(false);
            bibs[4].gameObject.SetActive(true);
            bibs[5].gameObject.SetActive(true);
            bibs[6].gameObject.SetActive(true);
            bibs[7].gameObject.SetActive(true);
		}
	}

    private void changeBowlItems(){
        // The same two-page toggle as changeBibItems, applied to the bowls array.
        bowlCount++;
        if( bowlCount>1 ){
            bowlCount = 0;
        }
        
        if( bowlCount==0 ){
            bowls[0].gameObject.SetActive(true);
            bowls[1].gameObject.SetActive(true);
            bowls[2].gameObject.SetActive(true);
            bowls[3].gameObject.SetActive(true);
            bowls[4].gameObject.SetActive(false);
            bowls[5].gameObject.SetActive(false);
            bowls[6].gameObject.SetActive(false);
            bowls[7].gameObject.SetActive(false);
        }else{
            bowls[0].gameObject.SetActive(false);
            bowls[1].gameObject.SetActive(false);
            bowls[2].gameObject.SetActive(false);
            bowls[3].gameObject.SetActive(false);
            bowls[4].gameObject.SetActive(true);
            bowls[5].gameObject.SetActive(true);
            bowls[6].gameObject.SetActive(true);
            bowls[7].gameObject.SetActive(true);
        }
    }

	private void changeFoodItems(){
        // The same two-page toggle as changeBibItems, applied to the foods array.
        foodCount++;
        if( foodCount>1 ){
            foodCount = 0;
        }
        
        if( foodCount==0 ){
            foods[0].gameObject.SetActive(true);
            foods[1].gameObject.SetActive(true);
            foods[2].gameObject.SetActive(true);
            foods[3].gameObject.SetActive(true);
            foods[4].gameObject.SetActive(false);
            foods[5].gameObject.SetActive(false);
            foods[6].gameObject.SetActive(false);
            foods[7].gameObject.SetActive(false);
        }else{
            foods[0].gameObject.SetActive(false);
            foods[1].gameObject.SetActive(false);
            foods[2].gameObject.SetActive(false);
            foods[3].gameObject.SetActive(false);
            foods[4].gameObject.SetActive(true);
            foods[5].gameObject.SetActive(true);
            foods[6].gameObject.SetActive(true);
            foods[7].gameObject.SetActive(true);
        }
	}

    private void changeDrinkItems(){
        // The same two-page toggle as changeBibItems, applied to the drinks array.
        drinkCount++;
        if( drinkCount>1 ){
            drinkCount = 0;
        }
        
        if( drinkCount==0 ){
            drinks[0].gameObject.SetActive(true);
            drinks[1].gameObject.SetActive(true);
            drinks[2].gameObject.SetActive(true);
            drinks[3].gameObject.SetActive(true);
            drinks[4].gameObject.SetActive(false);
            drinks[5].gameObject.SetActive(false);
            drinks[6].gameObject.SetActive(false);
            drinks[7].gameObject.SetActive(false);
        }else{
            drinks[0].gameObject.SetActive(false);
            drinks[1].gameObject.SetActive(false);
            drinks[2].gameObject.SetActive(false);
            drinks[3].gameObject.SetActive(false);
            drinks[4].gameObject.SetActive(true);
            drinks[5].gameObject.SetActive(true);
            drinks[6].gameObject.SetActive(true);
            drinks[7].gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Opens the bowl menu and closes the other three. Only this menu plays a voice line, the
	/// utensil tutorial.
	/// </summary>
	public void makeBowlItemsActive(){
		soundScript.playUtensilVox();
		isBibItemActive = false;
        isFoodItemActive = false;
        isDrinkItemActive = false;
        isBowlItemActive = true;

        bibMenu.gameObject.SetActive(false);
        foodMenu.gameObject.SetActive(false);
        drinkMenu.gameObject.SetActive(false);
        bowlMenu.gameObject.SetActive(true);
		// Only the second page is hidden. If bowlCount is 0, as it is after Start, the next Left
		// or Right press moves to page 1 and shows items 4–7.
		bowls[4].gameObject.SetActive(false);
        bowls[5].gameObject.SetActive(false);
        bowls[6].gameObject.SetActive(false);
        bowls[7].gameObject.SetActive(false);
	}

	/// <summary>
	/// Same pattern as makeBowlItemsActive, for the food menu and its foods array, with no voice
	/// line.
	/// </summary>
	public void makeFoodItemsActive(){
		isBibItemActive = false;
        isBowlItemActive = false;
        isDrinkItemActive = false;
        isFoodItemActive = true;

        bibMenu.gameObject.SetActive(false);
        bowlMenu.gameObject.SetActive(false);
        drinkMenu.gameObject.SetActive(false);
        foodMenu.gameObject.SetActive(true);
		foods[4].gameObject.SetActive(false);
        foods[5].gameObject.SetActive(false);
        foods[6].gameObject.SetActive(false);
        foods[7].gameObject.SetActive(false);
	}

    /// <summary>
    /// Same pattern as makeBowlItemsActive, for the drink menu and its drinks array, with no voice
    /// line.
    /// </summary>
    public void makeDrinkItemsActive(){
        isBibItemActive = false;
        isBowlItemActive = false;
        isFoodItemActive = false;
        isDrinkItemActive = true;

        bibMenu.gameObject.SetActive(false);
        bowlMenu.gameObject.SetActive(false);
        foodMenu.gameObject.SetActive(false);
        drinkMenu.gameObject.SetActive(true);
        drinks[4].gameObject.SetActive(false);
        drinks[5].gameObject.SetActive(false);
        drinks[6].gameObject.SetActive(false);
        drinks[7].gameObject.SetActive(false);
    }

	/// <summary>
	/// Hides every menu and clears every flag. Left and Right presses then change nothing until a
	/// make*ItemsActive call.
	/// </summary>
	public void makeNoItemsActive(){
		isBibItemActive = false;
		isBowlItemActive = false;
		isFoodItemActive = false;
        isDrinkItemActive = false;

		bibMenu.gameObject.SetActive(false);
        bowlMenu.gameObject.SetActive(false);
        foodMenu.gameObject.SetActive(false);
        drinkMenu.gameObject.SetActive(false);
	}

    private void RetryMiniGame()
    {
        // Reloads the current scene by index, so this script starts again from Start with progress
        // back at 0.
        Application.LoadLevel(Application.loadedLevel);
    }
    private void ExitMiniGame()
    {
		// The target scene name is BabyChooser.GameHome with "_BathRoom" appended; AutoFade
		// performs the black fade.
		AutoFade.LoadLevel(BabyChooser.GameHome+"_BathRoom", 0.75f, 0.75f, Color.black);
    }
}
