/*
 * Fills an NGUI grid inside a scroll view with one prefab row per available game, read from either
 * a host array or the Photon room list. Each refresh empties the grid, adds the rows, sizes the
 * cells from the first row and scrolls back to the top.
 */
using UnityEngine;

/// <summary>
/// This class represents the entire list of games.
/// </summary>
public class GamesList : MonoBehaviour
{
	public UIScrollView scrollView;
	public UIGrid grid;
	public GameObject prefabElement;
	
	private Transform transformGrid;
	private GameObject goGrid;
	
	
	void Awake(){
		transformGrid = grid.transform;
		goGrid = grid.gameObject;
	}
	
	/// <summary>
	/// Rebuilds the list from Photon every time the object becomes active.
	/// </summary>
	void OnEnable(){
		RefreshPhotonList();
	}
	
	
	public void RefreshList (HostData[] hosts)
	{
		Debug.Log("Refresh Game List and Show");
		RemoveAllElements();
		HostData hostTemp  = null;
		// A null array leaves the grid empty after the clear above.
		if (hosts != null){
			for (int i = 0; i < hosts.Length; ++i){
				hostTemp = hosts[i];
				GameObject bgoTemp = (NGUITools.AddChild (goGrid, prefabElement));
				bgoTemp.GetComponent<Network_Game>().Fill(hostTemp);
			}
		}
		// With rows present, the cell height is the first widget's height plus 10 (a widget 80
		// high gives 90); with no rows it falls back to 100.
		grid.cellHeight = (grid.GetChild(0) != null) ? ((grid.GetComponentInChildren<UIWidget>().height) + 10) : 100;
		grid.repositionNow = true;
		scrollView.ResetPosition();
	}
	
	
	
	public void RefreshPhotonList(){
		Debug.Log("Refresh Game List and Show");
		RemoveAllElements();
		RoomInfo[] hostsArray  = PhotonNetwork.GetRoomList();
		RoomInfo hostTemp  = null;
		if (hostsArray != null){
			for (int i = 0; i < hostsArray.Length; ++i){
				hostTemp = hostsArray[i];
				GameObject bgoTemp = (NGUITools.AddChild (goGrid, prefabElement));
				bgoTemp.GetComponent<BrowseObject>().Fill(hostTemp);
			}
		}
		grid.cellHeight = (grid.GetChild(0) != null) ? ((grid.GetComponentInChildren<UIWidget>().height) + 10) : 100;
		grid.repositionNow = true;
		scrollView.ResetPosition();
	}
	
	
	public void RemoveAllElements(){
		Debug.Log(transformGrid);
		// Always takes child 0, so each pass removes the current first row until the grid reports
		// no children.
		while (transformGrid.childCount > 0){
			NGUITools.Destroy(transformGrid.GetChild(0).gameObject);
		}
	}
}
