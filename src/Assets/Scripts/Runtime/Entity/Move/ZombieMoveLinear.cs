/*
 * Walks the owner down the board one step at a time. Each step raises rowNumber by 2 × size
 * factor, then slides toward that board position at m_speed. It snaps onto the target when less
 * than one frame of travel remains. Meanwhile the vfx and shadow sway sideways between the
 * animation limits to fake a walk. z is rewritten every frame for draw sorting.
 */
using System.Collections;
using UnityEngine;

public class ZombieMoveLinear : ZombieMoveBase
{
	private Vector3 m_nextPosition;
	private Vector2 m_normalizedVector;

	public bool arrived { set; get; }

	private float m_speed;

	public ZombieMoveLinear(ZombieController owner, float speed)
		: base(owner)
	{
		m_speed = speed;
		// Starting as arrived makes the first Move iteration pick a target before any movement
		// happens.
		arrived = true;
		m_animationSpeed = 10f;
		
        // InternalMove treats x as the right sway limit and y as the left sway limit.
        m_animationArea = new Vector2(6, -6);

		float _startAnimationX = Random.Range(m_animationArea.x, m_animationArea.y);
		m_owner.m_vfxTransform.localPosition = new Vector3(_startAnimationX, 0f, 0f);
		m_owner.m_shadowTransform.localPosition = new Vector3(_startAnimationX, 0f, 0f);
		// z temporarily mirrors y. InternalMove replaces it with the sorting value on the first
		// frame of movement.
		m_owner.transform.position = new Vector3(m_owner.transform.position.x, m_owner.transform.position.y, m_owner.transform.position.y);

		// m_state 1 sways right (x rising toward 6) and -1 sways left (x falling toward -6). The
		// start direction follows the random offset's sign.
		if (_startAnimationX >= 0f)
		{
			m_state = 1;
		}
		else if (_startAnimationX < 0f)
		{
			m_state = -1;
		}
	}

	private void InternalMove()
	{
		Vector3 _currentPosition = m_owner.transform.position;
		Vector2 _translationDistance = m_normalizedVector * m_speed * GameManager.GetDeltaTime();

		// When the remaining distance is shorter than this frame's step, the owner lands exactly
		// on the target and arrived is set. For example, 0.3 remaining with a 0.5 step snaps.
		if (Vector2.Distance(_currentPosition.XY(), m_nextPosition.XY()) >= _translationDistance.magnitude)
		{
			_currentPosition = _currentPosition.XY() + _translationDistance;
		}
		else
		{
			_currentPosition = m_nextPosition;
			arrived = true;
		}

		//同時に呼ばれてもソートできるように、僅かな座標をつける
		_currentPosition.z = m_owner.columnNumber * 0.001f + (_currentPosition.y * 0.1f);

		// z is column × 0.001 + y × 0.1. For example, column 3 at y 2 gives 0.203, so the column
		// breaks ties between zombies at equal y.
		m_owner.transform.position = _currentPosition;

		//横の歩くアニメーションに変更（m_animationSpeed）
		if (m_state == 1)
		{
			//少しずつ足を動かす
			float _translationAnimation = m_animationSpeed * GameManager.GetDeltaTime();
			Vector3 _animationPosition = m_owner.m_vfxTransform.localPosition;
			_animationPosition.x += _translationAnimation;
			// Past the limit, the offset is clamped to the limit and the sway reverses, so it
			// bounces between the two bounds.
			if (_animationPosition.x > m_animationArea.x)
			{
				_animationPosition.x = m_animationArea.x;
				m_state = -1;
			}
			m_owner.m_vfxTransform.localPosition = _animationPosition;
			m_owner.m_shadowTransform.localPosition = _animationPosition;
		}
		else if (m_state == -1)
		{
			//少しずつ足を動かす
			float _translationAnimation = m_animationSpeed * GameManager.GetDeltaTime();
			Vector3 _animationPosition = m_owner.m_vfxTransform.localPosition;
			_animationPosition.x -= _translationAnimation;
			if (_animationPosition.x < m_animationArea.y)
			{
				_animationPosition.x = m_animationArea.y;
				m_state = 1;
			}
			m_owner.m_vfxTransform.localPosition = _animationPosition;
			m_owner.m_shadowTransform.localPosition = _animationPosition;
		}

	}

	public override IEnumerator Move()
	{
		while (true)
		{
			if (!arrived)
			{
				InternalMove();
			}
			else 
			{
				//行を足す
				m_owner.rowNumber += 2 * m_owner.GetSizeFactor();
				// The target comes from the already advanced row. For example, size factor 1 moves
				// row 4 to row 6. The direction is taken from the current position, not the
				// previous target.
				m_nextPosition = m_boardSystem.GetPosition(m_owner.rowNumber, m_owner.columnNumber);
				m_normalizedVector = (m_nextPosition.XY() - m_owner.transform.position.XY()).normalized;

				arrived = false;
			}

			// One movement step per frame.
			yield return null;
		}
	}

	private float m_animationSpeed;
	
	private Vector2 m_animationArea;
	private int m_state;
}
