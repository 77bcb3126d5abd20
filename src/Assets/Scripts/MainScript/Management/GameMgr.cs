/*
 * A persistent singleton that letterboxes every camera to a 9:16 area when it starts and again
 * after each scene load. If the screen is wider than 9:16, it shrinks each camera's viewport
 * horizontally and places scissor cameras in the left and right bars. If it is taller, it does the
 * same vertically with bars at the top and bottom.
 */
using UnityEngine;

public class GameMgr : MonoBehaviour {

    public static GameMgr self = null;

    public GameObject m_objBackScissor;

    void Awake()
    {
        // A later copy removes both its component and its GameObject, so only the first instance
        // survives scene changes.
        if (self)
        {
            Destroy(this);
            Destroy(this.gameObject);
        }
        else
        {
            self = this;
            DontDestroyOnLoad(gameObject);
            UpdateResolution();
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        // Only the surviving instance reapplies the letterbox after a new scene loads its cameras.
        if (self == this)
            UpdateResolution();
    }

    void UpdateResolution()
    {
        Camera[] rarrCamArr = Camera.allCameras;

        // Both values are in 9:16 units. For 1080x1920 both come to 120, so neither branch runs
        // and the cameras stay untouched.
        float rfScreenWidth = Screen.width / 9.0f;
        float rfScreenHeight = Screen.height / 16.0f;

        if (rfScreenWidth > rfScreenHeight)
        {
            // 가로 잘라내기. 폰이 길어서 좌우가 잘림.
            float rfGap = (rfScreenWidth - rfScreenHeight) * 0.5f;
            // Example for 1440x1920: 160 against 120 gives a gap of 20, and 20/160 = 0.125. Each
            // side bar is 12.5% wide, and the camera keeps the middle 75%, which is 1080 px and
            // exactly 9:16.
            rfGap /= rfScreenWidth;

            for (int i = 0; i < rarrCamArr.Length; ++i)
            {
                Camera rCamera = rarrCamArr[i];
                // Screen.width * rfGap / Screen.width is simply rfGap. Each camera's existing rect
                // is scaled into the middle band, so split-screen layouts keep their proportions.
                rCamera.rect = new Rect(
                    Screen.width * rfGap / Screen.width + rCamera.rect.x * (1.0f - 2.0f * rfGap),
                    rCamera.rect.y
                    , rCamera.rect.width * (1.0f - 2.0f * rfGap)
                    , rCamera.rect.height
                    );
            }

            // The camera list was captured before these are created, so the scissor cameras
            // themselves are not letterboxed.
            GameObject rObjLeftBackScissor = Instantiate(m_objBackScissor);
            rObjLeftBackScissor.GetComponent<Camera>().rect = new Rect(0.0f, 0.0f, Screen.width * rfGap / Screen.width, 1.0f);

            GameObject rObjRightBackScissor = Instantiate(m_objBackScissor);
            rObjRightBackScissor.GetComponent<Camera>().rect = new Rect((Screen.width - Screen.width * rfGap) / Screen.width, 0.0f, Screen.width * rfGap / Screen.width, 1.0f);
        }
        else if (rfScreenWidth < rfScreenHeight)
        {
            // 세로 잘라내기. 화면비가 낮다면 상하 짤림.
            float rfGap = (rfScreenHeight - rfScreenWidth) * 0.5f;
            // Example for 1080x2400: 120 against 150 gives a gap of 15, and 15/150 = 0.1. The top
            // and bottom bars are each 10% tall.
            rfGap /= rfScreenHeight;

            for (int i = 0; i < rarrCamArr.Length; ++i)
            {
                Camera rCamera = rarrCamArr[i];
                rCamera.rect = new Rect(
                    rCamera.rect.x
                    , Screen.height * rfGap / Screen.height + rCamera.rect.y * (1.0f - 2.0f * rfGap)
                    , rCamera.rect.width
                    , rCamera.rect.height * (1.0f - 2.0f * rfGap)
                    );
            }

            GameObject rObjDownBackScissor = Instantiate(m_objBackScissor);
            rObjDownBackScissor.GetComponent<Camera>().rect = new Rect(0.0f, 0.0f, 1.0f, Screen.height * rfGap / Screen.height);

            GameObject rObjUpBackScissor = Instantiate(m_objBackScissor);
            rObjUpBackScissor.GetComponent<Camera>().rect = new Rect(0.0f, (Screen.height - Screen.height * rfGap) / Screen.height, 1.0f, Screen.height * rfGap / Screen.height);
        }
    }
}
