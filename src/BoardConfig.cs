/*
 * Holds shared animation durations; HexAnimation reads the appear and collect values as coroutine
 * lengths.
 */
using UnityEngine;

public class BoardConfig
{
	public const float gravityDrop = 0.15f;
	public const float borderOn = 0.2f;
	public const float borderOff = 0.2f;
	public const float collect = 0.15f;
	public const float appear_DEF_ANIM = 0.1f;
	public const float disappear_DEF_ANIM = 0.1f;
	public const float pressed_DEF_ANIM = 0.1f;
}
