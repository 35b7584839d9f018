/*
 * A serializable deck record holding an id, a name and two lists of long ids.
 */
using UnityEngine;
using System.Collections.Generic;

#region Deck
[System.Serializable]
public struct DeckInfo
{
	public int did;
	public string name;
	public List<long> hs;
	public List<long> us;

}
#endregion
