using UnityEngine;

/// <summary>
/// Turns a screen touch into a unit shooting direction from the player. Shots are kept out of the
/// band within m_swipeMinimumAngle of horizontal.
/// </summary>
public class DirectionCalculator : MonoBehaviour
{
    //카메라 높이 : 20.68
	//가로는 카메라의 크기는 다음 Math.tan(FOV * 0.5 ) * 카메라의 높이 *2
	//세로는 다음 Math.tan(FOV * 0.5 ) * 카메라의 높이 * 2 * 디바이드(가로 / 세로)
	
    public Camera m_gameCamera;        //The camera we're using to make this direction calculation
    public RectTransform	 m_bottomUI;
    public float m_swipeMinimumAngle;  //Minimum angle we have to swipe to execute our movement (i.e.  a swipe)

    private Vector2 m_TouchPos;
	private Vector2 m_swipeDirection;	//Direction of shoot maintained as field rather than passing around
	private Vector2 m_playerPosition;	//Player position for shoot direction
	/// <summary>
	/// Only a touch-down sets this; drag and shoot calls return zero until one happens.
	/// </summary>
	private bool	m_isfocus	= false;

	/// <summary>
	/// 터치 시작 지점에 따라 발사 방향을 결정한다. <br />
	/// v		: 스와이프 좌표, Vector2.zero를 입력하여 발사 (Right, Left)
	/// </summary>
	public Vector2 GetDownLineDirection(Vector2 v, Vector2 playerPosition)
	{
		m_playerPosition = playerPosition;

		m_isfocus = true;
		
		//터치값 넣기
		m_TouchPos = SwipeScreenToWorldPoint(v);
		
		return GetSwipeDirection();
	}

	/// <summary>
	/// 터치 시작 지점에 따라 발사 방향을 결정한다. <br />
	/// v		: 스와이프 좌표, Vector2.zero를 입력하여 발사 (Right, Left)
	/// </summary>
	public Vector2 GetDragLineDirection(Vector2 v, Vector2 playerPosition)
	{
		m_playerPosition = playerPosition;
		
		//강제 버튼 터치라서 포커스 넘기기
		if (!m_isfocus) {
			return Vector2.zero;
		}
		
		//BottomUI 영역을 넘어가려면 포커스 해제하기
		else if (v.y <= m_bottomUI.rect.height)
		{
			// Dragging down into the bottom UI's height drops focus. Firing then stays off until
			// the next touch-down.
			m_isfocus = false;
			return Vector2.zero;
		}
		
		m_TouchPos = SwipeScreenToWorldPoint(v);
		
		return GetSwipeDirection();
	}
	
	/// <summary>
	/// 좌표값 안에있을 때 발사 유지하기
	/// </summary>
	public Vector2 GetShootDirection(Vector2 v, Vector2 playerPosition)
	{
		m_playerPosition = playerPosition;
		
		if (!m_isfocus) {
			return Vector2.zero;
		}
		
		// 플레이어 좌표값과 터치 포지션의 거리를 비교해서 너무 가까우면 return
		// 멀티터치의 이상 동작 방지
		if (Vector2.Distance(playerPosition, m_TouchPos) < 5.0f)
		{
			// This uses the touch stored by the last down or drag call, not v. A touch within 5
			// world units of the player gives zero.
			return Vector2.zero;
		}
		
		return GetSwipeDirection();
	}
    /// <summary>
    /// 계산된 방향(방향 저장해놓고 리턴하기)
    /// </summary>
    public Vector2 GetSwipeDirection()
    {
        Vector2 prevDirection = m_swipeDirection;
		
		//플레이어 좌표값과 터치 좌표값을 비교해서 방향 판단, 정규화 (총알 연사 속도에 따른 오브젝트 임팩트 방지
		m_swipeDirection =((m_TouchPos) - m_playerPosition).normalized;

		//fire bullet angle calculation
        float theta = Mathf.Atan2(m_swipeDirection.y, m_swipeDirection.x) * Mathf.Rad2Deg;

        // Angles strictly between the minimum and 180 minus the minimum pass unchanged. Flatter or
        // downward angles snap to the edge on the side x points to. Exactly 0 degrees is left as
        // is, including the zero vector from a touch on the player.
        if (theta > m_swipeMinimumAngle && theta < (180 - m_swipeMinimumAngle))
        {
            //Skip this calculation if angle is larger than the minimum
			//m_swipeDirection.x 과 m_swipeDirection.y 값은 normalized  된 값
        }
        else if (!Mathf.Approximately(theta, 0))
        {
            if (m_swipeDirection.x > 0)
            {
                // For example, with 15 degrees, a direction at 5 or at -40 degrees becomes about
                // (0.966, 0.259).
                prevDirection.x = Mathf.Cos(m_swipeMinimumAngle * Mathf.Deg2Rad);
                prevDirection.y = Mathf.Sin(m_swipeMinimumAngle * Mathf.Deg2Rad);
            }
            else
            {
                prevDirection.x = Mathf.Cos((180 - m_swipeMinimumAngle) * Mathf.Deg2Rad);
                prevDirection.y = Mathf.Sin((180 - m_swipeMinimumAngle) * Mathf.Deg2Rad);
            }

            // Both components were just replaced, so nothing from the previous direction carries
            // over.
            m_swipeDirection = prevDirection;
        }

        return m_swipeDirection;
    }

    /// <summary>
    /// 스와이프 좌표를 월드 좌표로 구하기
    /// </summary>
    private Vector2 SwipeScreenToWorldPoint(Vector2 v)
    {
        Vector3 swipeWorldPosition = m_gameCamera.ScreenToWorldPoint(v);
        return swipeWorldPosition.XY();
    }

    /// <summary>
    /// 무기 shootType에 따라서 발사 각도 보정을 설정한다.
    /// </summary>
    public void SetMinimumAngle(int weaponShootType)
    {
        //weaponShootType   에따른 발사 각도
        //1 rifle : 각도 15도
        if (weaponShootType == ShootType.NORMAL)
        {
            // Shoot types other than these three keep the previous minimum angle.
            m_swipeMinimumAngle = 15f;
        }

        //2 heavy : 각도 30도
        else if (weaponShootType == ShootType.RADIAL)
        {
            m_swipeMinimumAngle = 30f;
        }

        //3 Machine : 각도 15도
        else if (weaponShootType == ShootType.SHAKE)
        {
            m_swipeMinimumAngle = 15f;
        }
    }

}
