/*
 * Zigzags the owner across the board. The first leg moves it to row 1 of its current column. After
 * that, each leg advances the row and shifts the column by the size factor in m_direction. When a
 * leg would cross minColumn or maxColumn, it is shortened and the direction flips. Speed is scaled
 * by m_factor so that the vertical part of the velocity always equals m_speed, whatever the leg's
 * slant. z is set for sorting as in the linear mover.
 */
using System.Collections;
using UnityEngine;

class ZombieMoveSideway : ZombieMoveBase
{
    public bool arrived { set; get; }

    public int minColumn { set; get; }
    public int maxColumn { set; get; }

    private Vector3 m_nextPosition;
    private Vector2 m_normalizedVector;
    private float m_speed;
    private float m_factor;
    private int m_direction;

    private bool m_first;

    public ZombieMoveSideway(ZombieController owner, float speed)
        : base(owner)
    {
        m_speed = speed;
        arrived = true;
        // The initial horizontal direction is chosen at random, left (-1) or right (1).
        m_direction = Util.RandomBool() ? -1 : 1;

        m_first = true;
    }

    public override void Operation()
    {
        base.Operation();
    }

    private void InternalMove()
    {
        Vector3 _currentPosition = m_owner.transform.position;
        // Multiplying by m_factor (1/|y| of the unit vector) makes the y velocity equal m_speed.
        // For example, direction (0.6, 0.8) gives factor 1.25 and velocity (0.75, 1) × speed.
        Vector2 _translationDistance = m_normalizedVector * m_factor;
        Vector2 _translationVector = _translationDistance * m_speed * GameManager.GetDeltaTime();

        if (Vector2.Distance(_currentPosition.XY(), m_nextPosition.XY()) >= _translationVector.magnitude)
        {
            _currentPosition = _currentPosition.XY() + _translationVector;
        }
        else
        {
            _currentPosition = m_nextPosition;
            arrived = true;
        }

        //同時に呼ばれてもソートできるように、僅かな座標をつける
        _currentPosition.z = m_owner.columnNumber * 0.001f + (_currentPosition.y * 0.1f);

        m_owner.transform.position = _currentPosition;
    }

    public override IEnumerator Move()
    {
        while (true)
        {
            if (!arrived)
            {
                //横まで歩く
                InternalMove();
            }
            else if (m_first) 
            {
                //最初は上に上がる
                m_owner.rowNumber = 1;
                // The first leg only sets the row to 1 and keeps the column, so the zombie moves
                // straight to that row.
                m_nextPosition = m_boardSystem.GetPosition(m_owner.rowNumber, m_owner.columnNumber);
                m_normalizedVector = (m_nextPosition.XY() - m_owner.transform.position.XY()).normalized;
                m_factor = Mathf.Abs(1 / m_normalizedVector.y);

                arrived = false;

                m_first = false;
            }
            else
            {
                //横方向判定
                int _row = m_owner.GetSizeFactor();
                int _column = m_owner.GetSizeFactor() * m_direction;

                // Shortening the leg keeps the row and column steps equal. For example, column 1,
                // minColumn 0, step -2: the column change becomes -1, the row change becomes 1,
                // and the direction turns to +1.
                if ((m_owner.columnNumber + _column) < minColumn)
                {
                    _column = (m_owner.columnNumber - minColumn) * m_direction;
                    _row = m_owner.columnNumber - minColumn;
                    m_direction *= -1;
                }
                else if ((m_owner.columnNumber + _column) > maxColumn)
                {
                    // This mirrors the minColumn case. For example, column 4, maxColumn 5, step
                    // +2: the column change becomes +1 and the row change becomes 1.
                    _column = (maxColumn - m_owner.columnNumber) * m_direction;
                    _row = maxColumn - m_owner.columnNumber;
                    m_direction *= -1;
                }

                // The row always increases, so the zigzag keeps moving forward.
                m_owner.rowNumber += _row;
                m_owner.columnNumber += _column;
                m_nextPosition = m_boardSystem.GetPosition(m_owner.rowNumber, m_owner.columnNumber);
                m_normalizedVector = (m_nextPosition.XY() - m_owner.transform.position.XY()).normalized;
                m_factor = Mathf.Abs(1 / m_normalizedVector.y);

                arrived = false;
            }

            yield return null;
        }
    }
}
