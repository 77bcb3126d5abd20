/// <summary>
/// Seven component kinds numbered 0 to 6; SYSTEM is the default value.
/// </summary>
public enum EZombieComponentType
{
	SYSTEM,
	MOVEMENT,
	HEALTH,
	SIZE,
	LOOK,
	DIE,
	SPECIFICITY
}
