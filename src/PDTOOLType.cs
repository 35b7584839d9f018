/*
 * Three tool actions numbered 0 to 2: load, add and save.
 */
using UnityEngine;

public enum PDTOOLType
{ 
	LOAD							=  0, 
	ADD								=  1, 
	SAVE							=  2,
}; 
