/*
 * Opens a fixed more-games web page when a click calls OnClicked.
 */
using UnityEngine;

namespace TalroDor
{
    public class OpenMoreGames : MonoBehaviour
    {
        public void OnClicked()
        {
            Application.OpenURL("http://more-games.example/");
        }
    }
}
