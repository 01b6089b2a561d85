/*
 * Drives the main menu by switching which menu panel GameObject is active, and by starting levels
 * or the multiplayer connection from button callbacks. Start maps each MenuType except EMPTY to
 * its panel in a dictionary. OpenOneWindow then shows the chosen panel, hides every other mapped
 * one, and tracks currentMenu and previousMenu so GoBack can return one step. The mission popup is
 * handled as an overlay that opens and closes without touching the other panels. Awake stores the
 * first instance in the static Instance, resets the time scale and uses the game state to choose
 * which SetActiveOnEnable setup runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class MenuManager : MonoBehaviour
{
    /// <summary>
    /// EMPTY means nothing is open; it has no panel in the dictionary, so passing it to
    /// OpenOneWindow hides all mapped panels.
    /// </summary>
    public enum MenuType
    {
        START,
        OPTIONS,
        NETWORK,
        MISSIONS,
        MISSION_POPUP,
        EMPTY
    }

    public GameObject HUD_Root;
    public GameObject startMenu;
    public GameObject optionsMenu;
    public GameObject missionsMenu;
    public GameObject missionPopupWindow;
    public GameObject networkWindow;
    public string url_FACEBOOK = "https://www.facebook.com/";
    public string url_TWITTER = "https://www.twitter.com/";
    public GameObject userName;
    public GameObject roomBrowseMenu;
    public GameObject roomMultitypesMenu;
    public GameObject btn_HostGame;
    public GameObject btn_RefreshHosts;
    public UILabel waiting;
    public UILabel errorConnect;
    public GamesList gameList;
    /// <summary>
    /// currentMenu stays EMPTY until a panel is first opened, so the first OpenOneWindow call
    /// records EMPTY as previousMenu.
    /// </summary>
    public MenuType currentMenu = MenuType.EMPTY;
    public MenuType previousMenu = MenuType.EMPTY;
    public MenuType currentOverlayWindow = MenuType.EMPTY;

    /// <summary>
    /// Filled in Start, so window calls made before Start find no panels and change nothing
    /// visible.
    /// </summary>
    private Dictionary<MenuType, GameObject> menus = new Dictionary<MenuType, GameObject>();

    /// <summary>
    /// Only the first MenuManager to wake is stored here; SubmitName reads the waiting label and
    /// name entry through this reference rather than through this.
    /// </summary>
    public static MenuManager Instance;

    public SetActiveOnEnable[] setups;

    private void Awake()
    {
        LevelsLoader.currentLevel = Levels.Menu_Main;

        if (Instance == null)
        {
            Instance = this;
        }

        // Resets the time scale to 1 so the menu is not left frozen if a previous scene set it to
        // 0.
        Time.timeScale = 1f;

        // Needs at least two setups: index 0 is enabled for the start state and index 1 for the
        // missions state, and enabling a SetActiveOnEnable applies its lists. Any other state
        // leaves both as they are.
        if (null != this.setups && this.setups.Length >= 2)
        {
            if (Game.currentState == GameStates.MAIN_MENU_START)
            {
                this.setups[0].enabled = true;
                this.setups[1].enabled = false;

                Debug.Log(Game.currentState);

            }
            else
            {
                if (Game.currentState == GameStates.MAIN_MENU_MISSIONS)
                {
                    this.setups[0].enabled = false;
                    this.setups[1].enabled = true;

                    Debug.Log(Game.currentState);

                }
            }
        }

    }

    void Start()
    {
        // The mission popup is mapped too, so opening any full panel through OpenOneWindow also
        // hides it.
        menus[MenuType.START] = startMenu;
        menus[MenuType.OPTIONS] = optionsMenu;
        menus[MenuType.NETWORK] = networkWindow;
        menus[MenuType.MISSIONS] = missionsMenu;
        menus[MenuType.MISSION_POPUP] = missionPopupWindow;
    }

    #region Seting Up the Network
	#region More Togles Usage

	public void OpenMultitypesMenu()
	{
		roomMultitypesMenu.SetActive (true);
	}

	#endregion
	#region Toggling Windows
	private void OpenOneWindow(MenuType menuType)
    {

        // Reopening the panel that is already open returns here; going on would set previousMenu
        // to that same panel and GoBack would not step back.
        if (currentMenu == menuType)
            return;

        // Both branches leave previousMenu equal to the old currentMenu. Example: with START open,
        // OpenOptionsMenu gives previous START and current OPTIONS; GoBack then opens START and
        // records OPTIONS as previous.
        previousMenu = (currentMenu != previousMenu) ? currentMenu : previousMenu;
        
        
        currentMenu = menuType;

        // A mapped panel is set active only when its key matches; no key matches EMPTY, so
        // OpenOneWindow(EMPTY) hides them all.
        foreach (var menu in menus)
        {
            if (menu.Key == menuType)
            {
                menu.Value.SetActive(true);
                currentMenu = menuType;
            }
            else
            {
                menu.Value.SetActive(false);

            }
        }


    }

    /// <summary>
    /// Activates the matching panel without hiding the others and records it as
    /// currentOverlayWindow; a type with no panel does nothing.
    /// </summary>
    private void OpenOverlayWindow(MenuType menuType)
    {

        foreach (var menu in menus)
        {
            if (menu.Key == menuType)
            {
                menu.Value.SetActive(true);
                currentOverlayWindow = menuType;

            }
        }
    }

    /// <summary>
    /// currentOverlayWindow is reset to EMPTY only when the type has a mapped panel.
    /// </summary>
    private void CloseOverlayWindow(MenuType menuType)
    {

        foreach (var menu in menus)
        {
            if (menu.Key == menuType)
            {
                menu.Value.SetActive(false);
                currentOverlayWindow = MenuType.EMPTY;

            }
        }
    }

    #endregion
    public void OnFacebook()
    {
        if (this.url_FACEBOOK != null &&
            (this.url_FACEBOOK.Contains("www.")
             || this.url_FACEBOOK.Contains("http")))
            Application.OpenURL(this.url_FACEBOOK);
        else
            Debug.Log("Set proper address");
    }

    public void OnTwitter()
    {
        if (this.url_TWITTER != null &&
            (this.url_TWITTER.Contains("www.")
             || this.url_TWITTER.Contains("http")))
            Application.OpenURL(this.url_TWITTER);
        else
            Debug.Log("Set proper address");
    }

    public void OpenMissionsMenu()
    {
        Debug.Log("OpenMissionsMenu");
        OpenOneWindow(MenuType.MISSIONS);
    }

    public void OpenOptionsMenu()
    {
        Debug.Log("OpenOptionsMenu");
        OpenOneWindow(MenuType.OPTIONS);
    }

    public void Exit()
    {

        Debug.Log("EXIT");
        Application.Quit();
    }

    public void OpenNetworkMenu()
    {
        Debug.Log("OpenOptionsMenu");
        OpenOneWindow(MenuType.NETWORK);
        // Resets the network panel to its host layout: name entry, game list and waiting label
        // hidden, host and refresh buttons shown. The activeSelf checks skip SetActive calls that
        // would change nothing.
        if (userName.activeSelf)
		   userName.SetActive (false);
		if (!btn_HostGame.activeSelf)
			btn_HostGame.SetActive (true);
		if (!btn_RefreshHosts.activeSelf)
			btn_RefreshHosts.SetActive (true);
		if (gameList.gameObject.activeSelf)
			gameList.gameObject.SetActive (false);
		if (waiting.gameObject.activeSelf)
			waiting.gameObject.SetActive (false);
    }
    
    	public void OpenUserName()
	{
		// Switches the same panel to name entry, the reverse of the OpenNetworkMenu layout; the
		// waiting label is left as it is.
		if (!userName.activeSelf)
            userName.SetActive (true);
		if (btn_HostGame.activeSelf)
			btn_HostGame.SetActive (false);
		if (btn_RefreshHosts.activeSelf)
			btn_RefreshHosts.SetActive (false);
		if (gameList.gameObject.activeSelf)
			gameList.gameObject.SetActive (false);
		
	}

    public void OpenRoomBrowseMenu()
    {
        roomBrowseMenu.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Toggles the two optional objects first, then reopens previousMenu; if previousMenu is EMPTY,
    /// every mapped panel is hidden.
    /// </summary>
    public void GoBack(GameObject activate, GameObject deactivate)
    {
        Debug.Log("BackToStartMenu");

        if (activate != null)
            activate.SetActive(true);
        if (deactivate != null)
            deactivate.SetActive(false);

        OpenOneWindow(previousMenu);

    }


	

    public void OnMission1USA()
    {
        Debug.Log("OnMission1USA");

    }

    public void StartMultiplayerArena()
    {
        LevelsLoader.currentLevel = Levels.Multiplayer_Arena;
        LevelsLoader.LoadLevel(LevelsLoader.currentLevel);
    }

    private void FillAndOpenMissionWindow()
    {

        OpenOverlayWindow(MenuType.MISSION_POPUP);



    }

    public void OnClickPlayMission()
    {
        Debug.Log("PLAY Mission CLICKED");
        Debug.Log(LevelsLoader.currentLevel);
        // Loads whatever level LevelsLoader.currentLevel holds. Awake and
        // MissionScreenElements.OnDisable both set it to Menu_Main, so it must be set to a mission
        // before the click to start one.
        if (LevelsLoader.currentLevel != Levels.UNDEFINED)
        {
            LevelsLoader.LoadLevel(LevelsLoader.currentLevel);
        }
        else
        {
            Debug.Log("LevelsLoader.Instance.currentLevel == NULL");
        }
    }


    public void CloseMissionWindow()
    {
        CloseOverlayWindow(MenuType.MISSION_POPUP);
    }

    public void SubmitName()
    {
        // UIInput.current is the NGUI input that raised the current event, so this works only when
        // called from an input's submit callback.
        Debug.Log(UIInput.current.value);
        if (!string.IsNullOrEmpty(UIInput.current.value))
        {
            
            // A non-empty name is stored, the waiting label replaces the name entry and the
            // multiplayer connection starts; an empty name only logs.
            Game_Resources.PlayerName = UIInput.current.value;
            Instance.waiting.gameObject.SetActive(true);
            Instance.userName.SetActive(false);
            Debug.Log ("Connect()");
            MultiplayerConnector.Instance.Connect();
        }
        else
        {
            Debug.Log ("PASS USERNAME");
        }
    }
}
