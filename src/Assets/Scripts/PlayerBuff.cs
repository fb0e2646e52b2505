/*
 * Buffs GameController grants for a duration; TimeSlowm slows ring movement.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public enum PlayerBuff
	{
		Shield = 0,
		TimeSlowm = 1
	}
}
