/*
 * Equipment contract: two bool checks on firing and on other equipment, and a Shoot along a
 * Vector2 returning bool.
 */
using UnityEngine;

public interface IPlayerEquipment
{
    bool CanShooting();
    bool CanOtherEquipment();
    bool Shoot(Vector2 direction);
}
