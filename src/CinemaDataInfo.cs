/*
 * Enums naming the element kinds and actions used in cinema data.
 */
using UnityEngine;

public enum CINE_ELEMENT_TYPE
{
	Unit,
	Effect,
	Talk,
	Sound,
	Camera
}

public enum CINE_ACTION_TYPE
{
	Create,
	Move,
	Animate,
	Delete
}
