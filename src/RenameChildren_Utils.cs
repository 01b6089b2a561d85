/*
 * Editor helper that renames every direct child of container once each time rename is ticked, then
 * clears the flag.
 */
using UnityEngine;


[ExecuteInEditMode]
public class RenameChildren_Utils : MonoBehaviour 
{
    public Transform container;
    public string newName = "New Name";
    public bool prependIndex = false;
    public bool addIndex = true;
    public int startIndex = 1;
    public bool rename = false;


    void RenameChildren()
    {
        if (container == null)
            return;

        int iterator = startIndex;

        for (int i = 0; i < container.childCount; ++i)
        {
            Transform child = container.GetChild(i);

            // Example: with newName Gun, startIndex 1 and both index flags on, the first child
            // becomes 1Gun1 and the second 2Gun2.
            child.name = newName;

            if (prependIndex)
            {
                child.name = iterator.ToString() + newName;
            }

            if (addIndex)
            {
                child.name += iterator.ToString();
            }

            ++iterator;
        }
    }

    void Update()
    {
        if (rename)
        {
            rename = false;
            RenameChildren();
        }
    }
}
