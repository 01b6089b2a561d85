/*
 * Spawns a prefab from PrefabsManager, either at the world origin or at a target's position and
 * rotation and parented to it, then applies the scale and optional tag and keeps the instance so a
 * later load can destroy it. Start loads once when loadOnStart is set, and Update reloads whenever
 * Reload is set.
 */
using UnityEngine;

public class ModelLoader : MonoBehaviour
{
    public Transform loadTo;
    public PrefabsManager.PrefabTypes currentModel = PrefabsManager.PrefabTypes.NONE;
    public Vector3 scale = new Vector3(1, 1, 1);
    public bool loadOnStart;
    public bool destroyPrevious;
    public bool Reload;
    public bool MultiplayerMode;
    public string tag;

    [SerializeField]
    private GameObject previousModel;

	void Start ()
    {
        if(loadOnStart) Load(currentModel,loadTo, destroyPrevious);
	}

	public void Load(PrefabsManager.PrefabTypes prefabType, Transform loadTo = null, bool destroyPrevious = false)
    {
        // Cleared first, so one Reload request causes one load, even when the type is NONE.
        Reload = false;

        if (destroyPrevious && previousModel != null)
            Destroy(previousModel);

        // With NONE the old model may still be destroyed, but currentModel keeps its value.
        if (prefabType == PrefabsManager.PrefabTypes.NONE)
            return;

        currentModel = prefabType;
        if (loadTo == null)
        {
            GameObject model = (GameObject)Instantiate(PrefabsManager.Instance.GetPrefab(prefabType), new Vector3(0, 0, 0),
                Quaternion.identity);
            model.transform.localScale = scale;
            if (!string.IsNullOrEmpty(tag)) model.tag = tag;
            previousModel = model;
        }else
        {
            GameObject model = (GameObject)Instantiate(PrefabsManager.Instance.GetPrefab(prefabType), loadTo.position,
                loadTo.rotation);
            model.transform.parent = loadTo;
            // Scale is set after parenting, so it is relative to loadTo.
            model.transform.localScale = scale;
            if (!string.IsNullOrEmpty(tag)) model.tag = tag;
            previousModel = model;
        }
    }

    private void Update()
    {
        if (Reload) Load(currentModel, loadTo, destroyPrevious);
    }
}
