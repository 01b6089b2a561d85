/*
 * Keeps a group of enemies inactive until a Player-tagged collider enters this trigger, then
 * activates them. If OnExitDisable is set, they are deactivated again when a Player-tagged
 * collider leaves, and null slots are skipped.
 */
using UnityEngine;

public class TriggerEnemySpawn : MonoBehaviour
{
    public GameObject[] enemies;

    public bool OnExitDisable;

     /// <summary>
     /// Hides the enemies at start, so enemies placed active in the scene stay hidden until the
     /// trigger fires.
     /// </summary>
     void Start()
     {
         foreach (GameObject enemy in enemies)
         {
             if (enemy != null)
             {
                 enemy.SetActive(false);
             }
         }

     }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(GameTags.Player))
        {
            if (enemies != null)
            {
                foreach (GameObject enemy in enemies)
                {
                    if (enemy != null)
                    {
                        enemy.SetActive(true);
                    }
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(GameTags.Player))
        {
            if (enemies != null)
            {
                // Without OnExitDisable, activated enemies stay active after the player leaves.
                if (OnExitDisable)
                {
                    foreach (GameObject enemy in enemies)
                    {
                        if (enemy != null)
                        {
                            enemy.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
