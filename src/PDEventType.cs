/*
 * Properties an event can target: alpha, color, position, scale and rotation.
 */
using UnityEngine;

public enum PDEventType
{ 
	Alpha							=  0, 
	Color							=  1, 
	Position						=  2, 
	Scale							=  3, 
	Rotation						=  4,
}; 
