/*
 * Holds a Text field; its Awake does nothing and returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSceneManager : MonoBehaviour
{
    public Text m_info;

    void Awake()
    {
        return;
    }
}
