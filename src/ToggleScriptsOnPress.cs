/*
 * While pressed, enables the activate components and disables the deactivate ones, and swaps them
 * back on release.
 */
using UnityEngine;

public class ToggleScriptsOnPress : MonoBehaviour
{
    public MonoBehaviour[] activate;
    public MonoBehaviour[] deactivate;

    void OnPress(bool isDown)
    {
        if (isDown == true)
        {
            Activate(activate);
            // Deactivation runs second, so a component listed in both arrays ends disabled on
            // press and on release.
            Deactivate(deactivate);
        }
        else
        {
            Activate(deactivate);
            Deactivate(activate);
        }
    }

    private void Activate(MonoBehaviour[] components)
    {
        for (int i = 0; i < components.Length; ++i)
        {
            components[i].enabled = true;
        }
    }

    private void Deactivate(MonoBehaviour[] components)
    {
        for (int i = 0; i < components.Length; ++i)
        {
            components[i].enabled = false;
        }
    }
}
