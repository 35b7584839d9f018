/*
 * Names the kinds of animation event; Max comes last.
 */
using UnityEngine;

public enum E_ANIM_EVENT_TYPE
{
	None,
	Effect,
	Sound,
	Max
}
