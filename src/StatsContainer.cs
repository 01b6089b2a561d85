using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one list per column; a record lives in the deathmatch list or exactly one team list,
/// depending on mode and team when it was added.
/// </summary>
public class StatsContainer : MonoBehaviour
{
	/// <summary>
	/// Wyswietlanie statystyk 
	/// </summary>
	public List<PlayerStats_Net> deathMatch = new List<PlayerStats_Net>();
	public List<PlayerStats_Net> teamRedMatch = new List<PlayerStats_Net>();
	public List<PlayerStats_Net> teamBlueMatch = new List<PlayerStats_Net>();
	public Transform CenterColumn;
	public Transform LeftColumn;
	public Transform RightColumn;
	// zmienne szerokosci dla rozstawienia panelow wynikow na krawedz ekranu
	public Camera camera;
	float width;

	void Start()
	{
		// ukryj panel
		Show(false);
		Vector3 Canvasarea = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 Canvasarea1 = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		// This chained assignment also overwrites Canvasarea.x, so width ends up as the world x of
		// the top-right screen corner.
		width = Canvasarea.x = Canvasarea1.x;
		// Side columns are pushed outward by that width from wherever they were placed in the
		// scene.
		LeftColumn.Translate(new Vector3(-width, 0, 0));
		RightColumn.Translate(new Vector3(width, 0, 0));
	}
	// przelacz wyswietlanie wynikow
	public void Show(bool show)
	{
		CenterColumn.gameObject.SetActive(show);
		LeftColumn.gameObject.SetActive(show);
		RightColumn.gameObject.SetActive(show);
	}

	/// <summary>
	/// Tworzy i wpisuje wiersz nowego gracza do tabeli wynikow
	/// </summary>
	public void CreateAndFill(Player player, PlayerStats_Net record)
	{
		// The record keeps a back reference so it can reach this container later.
		record.Container = this;

		bool deathmatch = false; // zmienna sprawdza czy mamy do czynienia z trybem deathmatch
		if (GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.Deathmatch) {
			deathmatch = true;//tryb deathmatch
		}else if(GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.TeamDeathmatch) {
			deathmatch = false; //tryb druzynowy
		}
		else {
			Debug.LogError("ERROR 1002 zly typ gry: "+ GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType());
		}
		//uzupelniamy pola o zmienne z Player
		record.m_player = player;
		// Two-way link: the player also points at its row so later stat changes can update it.
		record.m_player.scoreField = record;

		record.m_playerOwner = player.PhotonView.owner;
		record.playerName.text = record.m_playerOwner.name;
		record.kills_value.text = player.KillCount.ToString();
		record.deaths_value.text = player.DeathCount.ToString();
		
		//zapisujemy szerokosc i wysokosc pojedynczego wiersza (sprite powinien byc taki sam dla wszystkich)
		record.m_height = record.GetComponent<UISprite>().height;
		record.m_width = record.GetComponent<UISprite>().width;
		//odswiezamy widok 
		record.Refresh();
		//zmienia nazwe obiektu na odpowiednią dla uzytkownika
		record.name = "Score_" + record.m_playerOwner.name+"_ID_"+record.m_playerOwner.ID;
		//wyswietlanie stastyk gracza w kolorze zielonym
		if (player.isLocalPlayer) {
			record.playerName.color = Color.green;
		}else {
			record.playerName.color = Color.red;
		}
		// An unknown game mode falls through here with deathmatch false, so the row lands in a
		// team column.
		if (deathmatch) {
			record.transform.parent = CenterColumn; //ustawiamy jako potomka kolumny
			record.transform.position = Vector3.zero;
			deathMatch.Add(record);
		} else if (player.Team == Sides.USA) {
			record.transform.parent = LeftColumn; //w zaleznosci od wybranego teamu
			teamBlueMatch.Add(record);
		} else {
			record.transform.parent = RightColumn;
			teamRedMatch.Add(record);
		}
		SortRecords(); //sortujemy wyswietlanie wynikow
	}

	/// <summary>
	/// Sortuje wiersze wynikow w odpowiedniej kolejnosci
	/// </summary>
	public void SortDeathMatch()
	{			
		// Order comes from PlayerStats_Net's own comparison, so it must implement IComparable or
		// Sort throws.
		deathMatch.Sort(); //sortujemy według kolejności ustalonej w PlayerStats

		// Fixed 45-unit spacing, not m_height; row i sits at y = -45*i, e.g. the third row at -90.
		float h = 45; //wysokosc pojedynczego wiersza (powinna byc taka sama dla wszystkich)
		for (int i = 0; i < deathMatch.Count; ++i)
		{
			deathMatch[i].transform.localPosition = Vector3.zero - new Vector3(0, i * h , 0);
		}
	}

	/// <summary>
	/// Sortuje wyswietlanie dla wynikow w trybie druzynowym
	/// </summary>
	public void SortTeamDeathMatch()
	{
		//sortujemy oba kolejno dla drużyny mniej statystyk i wieksze na gorze
		teamBlueMatch.Sort();
		teamRedMatch.Sort();

		// Rows start 25 units lower to leave room for the team name labels.
		Vector3 menuOffset = new Vector3(0, -25, 0); //zwiekszamy miejsce dla nazw druzyn (domyslnie byla zasloniente przez labelki z punktami)
		float h = 45;//wysokosc pojedynczego wiersza (powinna byc taka sama dla wszystkich)
		for (int i = 0; i < teamBlueMatch.Count; ++i)
		{
			// Blue rows shift right by 0.6 of their width; with width 200 that is x = 120, and row
			// 2 sits at y = -90 - 25 = -115.
			teamBlueMatch[i].transform.localPosition = Vector3.zero 
				+ new Vector3(teamBlueMatch[i].m_width*0.6f, 0, 0) //pozycjonujemy lewa krawedz -> stad * 0.6 
				- new Vector3(0, i * h, 0) + menuOffset; //wybieramy indexowany obszar w ktorym sie znajdzie miejsce wiersza
		}
		for (int i = 0; i < teamRedMatch.Count; ++i)
		{
			// Red rows mirror blue, shifting left by the same 0.6 of width.
			teamRedMatch[i].transform.localPosition = Vector3.zero
				- new Vector3(teamRedMatch[i].m_width * 0.6f, 0, 0) //pozycjonujemy prawa krawedz -> stad *-0.6
				- new Vector3(0, i * h, 0) + menuOffset; //wybieramy indexowany obszar w ktorym sie znajdzie miejsce wiersza
		}
	}

	/// <summary>
	/// Wywoluje sortownaie wynikow w odpowiedni sposob
	/// </summary>
	public void SortRecords()
	{
		if (GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.Deathmatch) {
			SortDeathMatch();
		}else if (GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType() == MultiplayerMode.TeamDeathmatch) {
			SortTeamDeathMatch();
		}
		else {
			Debug.LogError("ERROR 1003 zly typ gry: " + GamemodeManager.Instance.GetCurrentGamemode().GetGamemodeType());
		}

	}
	/// <summary>
	/// Usuwa wiersz z wyników i ponownie sortuje resztę
	/// </summary>
	public void RemoveRecord(PlayerStats_Net rec)
	{
		// All three lists are tried, so a record is removed wherever it was filed; one not in any
		// list is left alone, yet the layout is still rebuilt.
		if (deathMatch.Remove(rec)) //jezeli zostal usuniety z tabeli deathmatch znaczy ze grall w nim
		{
			Destroy(rec.gameObject);//wiec usuwamy wiersz z wynikow
		}
		if (teamRedMatch.Remove(rec)) //jezeli zostal usuniety z drużyny czerwonych to grał tylko w tą druzyne
		{
			Destroy(rec.gameObject);//wiec usuwamy wiersz z wynikow
		}
		if (teamBlueMatch.Remove(rec))//jezeli zostal usuniety z drużyny niebieskich to grał tylko w tą druzyne
		{
			Destroy(rec.gameObject);//wiec usuwamy wiersz z wynikow
		}
		SortRecords();//sortujemy na nowo
	} 

	/// <summary>
	/// Pobiera liczbe punktow drużyny blue
	/// </summary>
	public int GetUSAScore()
	{
		// Team score is the sum of kills only; deaths do not subtract. An empty team scores 0.
		int K = 0;//inicjuj punkty
		for (int i = 0; i < teamBlueMatch.Count; ++i)
		{
			K += teamBlueMatch[i].m_Kills; //zwiekszaj punkty za zabity
		}
		return K;

	}
	/// <summary>
	/// Pobiera liczbe punktow drużyny red
	/// </summary>
	public int GetZSRRScore()
	{
		int K = 0; //inicjuj punkty
		for (int i = 0; i < teamRedMatch.Count; ++i)
		{
			K += teamRedMatch[i].m_Kills; //zwiekszaj punkty za zabity
		}
		return K;
	}
}
