/*
 * Runs the same spawn sequence as the base maker, then confines a sideways-moving zombie to this
 * maker's column range.
 */
using Eppy;
using UnityEngine;

public class ZombieMoveSidewayMakerController : ZombieMakerController
{
    public int m_minColumnNumber;
    public int m_maxColumnNumber;

    public override ZombieController CreateZombie(Tuple<int, float, long> parameter)
    {
        if (parameter.Item1 == 0) { return null; }
        if (parameter.Item2 <= 0) { return null; }

        ZombieController _zombie = ObjectPoolManager.Instantiate<ZombieController>(
            m_clonedZombiePrefab,
            transform.position
            );
        _zombie.columnNumber = columnNumber;

        StageSystemManager _stageSystemManager = Singleton<StageSystemManager>.instance;
        ZombieComponentParameter[] _zombieComponentParameters = _stageSystemManager.zombiePropertiesContainer[parameter.Item1].m_componentParameters.ToArray();

        _zombie.GenerateComponents(_zombieComponentParameters);
        _zombie.maxHp = parameter.Item2;
        _zombie.currency = parameter.Item3;
        // The cast gives null when the zombie's move component is not a ZombieMoveSideway, and the
        // range is then left unset.
        ZombieMoveSideway _moveSideway = _zombie.GetZombieComponent<ZombieMoveBase>() as ZombieMoveSideway;
        if (_moveSideway != null)
        {
            // Set after GenerateComponents, which creates the move component, and before Run
            // starts the zombie.
            _moveSideway.minColumn = m_minColumnNumber;
            _moveSideway.maxColumn = m_maxColumnNumber;
        }

        _zombie.Run();

        return _zombie;
    }
}
