/*
 * Matchmaking for the two multiplayer modes. A mode button reads the Photon room list and joins
 * the first room of that mode that is not full and has used less than three quarters of its round
 * time. If no room qualifies, it creates a new room with a random name and a one-entry map queue
 * for that mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplayerChoseMenu : Photon.MonoBehaviour {

	/// <summary>
	/// Reused on every room creation, so it is cleared before each entry is added.
	/// </summary>
	private List<MapQueueEntry> m_MapQueue = new List<MapQueueEntry>();
	
	public MultiplayerChoseMenu()
	{
	}

	private void AddMapToQueue( string map, MultiplayerMode mode )
	{
		MapQueueEntry entry = new MapQueueEntry();
		entry.Name = map;
		entry.Mode = mode;
		m_MapQueue.Add(entry);
	}

	public void ClickDeathMatch(){
		
		createRoomLogic(MultiplayerMode.Deathmatch);
		
	}

	public void ClickTeamDeathMatch(){
			createRoomLogic(MultiplayerMode.TeamDeathmatch);
	}
	
	private void createRoomLogic(MultiplayerMode mode){
			RoomInfo[] hostsArray  = PhotonNetwork.GetRoomList();
						
			// A null room list does nothing at all; an empty list creates a room straight away.
			if(hostsArray != null){
				if(hostsArray.Length == 0){
					CreateNewRoom(mode);
				}else{
						float timeMatch = GlobalVariables.DEATH_MATCH_ROUND_TIME;
						if(mode == MultiplayerMode.TeamDeathmatch)
							timeMatch = GlobalVariables.TEAM_DEATH_MATCH_ROUND_TIME;
					
						bool joinRoom = false;	
						RoomInfo hostsGame  = null;
						
						
						List<string> roomNotPass = new List<string>();
						
						for (int i =0; i <hostsArray.Length; i++){
								hostsGame  = hostsArray[i];
								
								// Room property "C1" holds the room's mode; rooms of the other
								// mode are skipped.
								if((MultiplayerMode)hostsGame.customProperties["C1"] != mode){
									continue;
								}
								
								// Elapsed time is Photon time minus the room's "STL" start value.
								// With a 300 s round the cutoff is 225 s, so a room started 200 s
								// ago can be joined while one started 240 s ago is passed over.
								if((PhotonNetwork.time - (double)hostsGame.customProperties["STL"]) < timeMatch*0.75f){
									
									if(hostsGame.playerCount < ServerOptions.MaxPlayers){		
											joinRoom = true;	
											Debug.LogError("join room " + mode);
											PhotonNetwork.JoinRoom(hostsGame.name);
											break;
									}else{
											// Only full rooms that are still in time are recorded;
											// their names are later passed to CreateNewRoom as
											// names to avoid.
											roomNotPass.Add(hostsGame.name);
											continue;
									}
								}
						}
						
						
						if(!joinRoom){
							CreateNewRoom(mode,roomNotPass);
						}
						
				}
			}
	}
	
	/// <summary>
	/// Without a name list, the first random name is used unchecked. With a list, up to 1000 fresh
	/// names from DFH_0 to DFH_499999 are tried, and the first one absent from the list is kept.
	/// Only the rooms collected in createRoomLogic are checked, not every room on the server.
	/// </summary>
	private void CreateNewRoom(MultiplayerMode mode, List<string> existRoomNames = null){
			bool unikalName = true;
					
			string newName = "DFH_"+Random.Range(0,500000);
			
			if(existRoomNames != null){
				unikalName = false;
				
				for (int i =0; i < 1000; i++){
					newName = "DFH_"+Random.Range(0,500000);
					if(!existRoomNames.Contains(newName)){
						unikalName = true;
						break;
					}
				}
			}
			
			Debug.LogError("create room: "+newName +"   " +mode);
			if(unikalName){  //Nie ma powtorek nazw pokoi
					if(mode == MultiplayerMode.Deathmatch){
						// Both branches queue the same arena level and differ only in the mode
						// stored in the entry and in the ServerOptions call that creates the room.
						m_MapQueue.Clear();
						AddMapToQueue(Levels.Multiplayer_Arena.ToString(), MultiplayerMode.Deathmatch);
						ServerOptions.CreateRoomDeathMatch(newName, MapQueue.ListToString(m_MapQueue));
					}else{
						m_MapQueue.Clear();
						AddMapToQueue(Levels.Multiplayer_Arena.ToString(), MultiplayerMode.TeamDeathmatch);
						ServerOptions.CreateRoomTeamDeathMatch(newName, MapQueue.ListToString(m_MapQueue));
					}
			} else {
					Debug.LogError("ERROR 2000 Cant create room nie ma unikalnej nazwy");
			}
	}
	
	void OnJoinedRoom() {
	}
}
