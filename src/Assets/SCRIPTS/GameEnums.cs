/*
 * Shared game enumerations; only ECharacter sets explicit values, starting at 1, while the others
 * count from 0.
 */
using UnityEngine;

public enum ECharacter
{
    Boy = 1,
    Girl = 2
}

public enum ECharacterShirt
{
    StripeBlue,
    StripeRed,
    StripeYellow
}

public enum EPowerUpsIndex
{
	Shield,
	Magnet
}

public enum ELevelNames
{
	Level1,
	Level2,
	Level3,
	Level4,
	Level5
}

public enum EPlayerControlTypes
{
	TimeControlled,
	UserControlled
}
