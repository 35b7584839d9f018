/*
 * Contract for managers that are started with a maximum player count.
 */
using UnityEngine;

public interface GameWorldManagerInterface
{
	void StartManager(int nMaxPlayer);
}
