/*
 * Plays the sprites of one chosen DetailImage entry as a looping flipbook, moving on one frame
 * every 0.5 seconds. SetIndex picks the entry and shows its first frame at once, and TimerInit
 * restarts the half-second wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryDetailPopUp : MonoBehaviour
{
    public Image m_image;
    public Text m_content;
    public DetailImage[] m_tipImage;

    private float m_timer = 0f;
    private int m_index = 0;
    private int m_selectIndex = 0;

    void Update()
    {
        m_timer += Time.deltaTime;

        if (m_timer > 0.5f)
        {
            m_image.sprite = m_tipImage[m_selectIndex].m_image[m_index];

            // The index wraps to 0 after the last sprite, so a three-sprite entry shows 0, 1, 2, 0
            // and so on.
            if (++m_index >= m_tipImage[m_selectIndex].m_image.Length)
            {
                m_index = 0;
            }

            m_timer = 0;
        }
    }

    public void SetIndex(int index)
    {
        m_selectIndex = index;
        m_index = 0;
        m_image.sprite = m_tipImage[m_selectIndex].m_image[m_index];
    }

    public void SetText(string text)
    {
        m_content.text = text;
    }

    public void TimerInit()
    {
        m_timer = 0f;
    }
}
