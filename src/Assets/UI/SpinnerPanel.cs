/*
 * Shows or hides this panel by toggling its GameObject's active state.
 */
using UnityEngine;

public class SpinnerPanel : MonoBehaviour
{
    public void Display()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
