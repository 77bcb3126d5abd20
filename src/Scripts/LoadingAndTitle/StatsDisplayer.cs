/*
 * Shows the current frame rate, and the lowest one seen since Awake, in a UI text that is updated
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDisplayer : MonoBehaviour
{
    public Text m_debugText;
    private Transform m_transform;
    private int m_worstFps;

    // Use this for initialization
    void Awake()
    {
        this.m_transform = this.GetComponent<Transform>();
        this.m_worstFps = int.MaxValue;
    }

    // Update is called once per frame
    void Update()
    {
        // One over the frame time, rounded up: a 0.016 s frame gives 62.5, shown as 63.
        int _CurrentFps = Mathf.CeilToInt(1 / Time.deltaTime);
        // For a non-negative reading this keeps the smaller of the reading and the worst so far.
        this.m_worstFps = Mathf.Clamp(_CurrentFps, 0, this.m_worstFps);

        string _DebugFormatText = string.Format("FPS: {0}\n", _CurrentFps);
        if (this.m_worstFps == int.MaxValue)
        {
            this.m_debugText.text = _DebugFormatText;
        }
        else
        {
            this.m_debugText.text = string.Format("{0}Worst FPS: {1}", _DebugFormatText, this.m_worstFps);
        }
    }
}
