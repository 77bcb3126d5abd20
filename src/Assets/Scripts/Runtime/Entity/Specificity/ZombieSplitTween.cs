/*
 * Splits a zombie into two new zombies in the neighbouring columns when it is dismantled.
 * Operation captures the prefab, the board, a split entry per side and the owner's standard-look
 * sprites. DisMantle then spawns both clones at the owner's position and slides them to their
 * target cells with DOTween. During the slide each clone is a collider-less copy of the owner's
 * current sprite, and it only gets components and health and starts running once the tween ends.
 */
using DG.Tweening;
using Eppy;
using UnityEngine;

public class ZombieSplitTween : ZombieSpecificityBase
{
    private Tuple<int, long, float>[] m_parameter;

    private ZombieController m_clonedZombiePrefab;
    private BoardSystem m_boardSystem;
    private Sprite[] m_clonedSprites;

    public ZombieSplitTween(ZombieController owner) : base(owner)
    {
    }

    public override void Operation()
    {
        m_clonedZombiePrefab = ResourceManager.GetPrefabInScene<ZombieController>();
        m_boardSystem = ObjectPoolManager.GetManagedObject<BoardSystem>(0);

        // Item1 is the column offset, Item2 the currency and Item3 the health each clone gets, all
        // copied from the owner.
        m_parameter = new Tuple<int, long, float>[]{
            new Tuple<int, long, float>(1,  m_owner.currency, m_owner.originalHp),
            new Tuple<int, long, float>(-1,  m_owner.currency, m_owner.originalHp)
        };

        ZombieLookStandard _standardLook = m_owner.GetZombieComponent<ZombieLookBase>() as ZombieLookStandard;
        if (!Util.IsNull(_standardLook))
        {
            m_clonedSprites = _standardLook.sprites;
        }
    }

    public override void DisMantle()
    {
        // If Operation never ran, m_parameter is null and nothing is spawned.
        if (!Util.IsNull(m_parameter) && m_parameter.Length > 0)
        {
            StageSystemManager _stageSystemManager = Singleton<StageSystemManager>.instance;
            for (int i = 0; i < m_parameter.Length; ++i)
            {
                Tuple<int, long, float> _parameter = m_parameter[i];
                // Clones always use the properties at id 1, not the owner's id.
                ZombieComponentParameter[] _zombieComponentParameters = _stageSystemManager.zombiePropertiesContainer[1].m_componentParameters.ToArray();

                Vector3 _tmpPosition = m_boardSystem.GetPosition(m_owner.rowNumber, m_owner.columnNumber + _parameter.Item1);
                // Only the horizontal placement follows the target cell; the height stays the
                // owner's.
                _tmpPosition.y = m_owner.transform.position.y;

                ZombieController _zombie = ObjectPoolManager.Instantiate<ZombieController>(
                    m_clonedZombiePrefab,
                    m_owner.transform.position
                    );
                _zombie.columnNumber = m_owner.columnNumber + _parameter.Item1;
                _zombie.currency = _parameter.Item2;
                _zombie.rowNumber = m_owner.rowNumber;

                _zombie.m_renderer.sprite = m_owner.m_renderer.sprite;
                // The collider stays off during the slide so the clone has no collisions before it
                // has components and health.
                _zombie.m_collider.enabled = false;

                Sequence _movingSequence = DOTween.Sequence();
                // Example: the clone with offset −1 of a zombie in column 4 moves over 0.2 seconds
                // to the cell of column 3 in the same row.
                _movingSequence.Append(_zombie.transform.DOMove(_tmpPosition, 0.2f).SetEase(Ease.InOutQuad));
                _movingSequence.OnComplete(() =>
                {
                    // A clone that was recycled or disabled during the slide is skipped.
                    if (_zombie.ActiveSelf)
                    {
                        _zombie.GenerateComponents(_zombieComponentParameters);

                        ZombieLookStandard _standardLook = _zombie.GetZombieComponent<ZombieLookBase>() as ZombieLookStandard;
                        if (!Util.IsNull(_standardLook))
                        {
                            // Replaces the sprite array the new look received, so from the next
                            // animation tick the clone draws the owner's sprites; if the owner had
                            // no standard look the array is null and the clone's animation stops
                            // changing its sprite.
                            _standardLook.sprites = m_clonedSprites;
                        }

                        _zombie.maxHp = _parameter.Item3;
                        _zombie.m_collider.enabled = true;
                        _zombie.Run();
                    }
                });
            }
        }
    }
}
