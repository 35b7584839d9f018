// Stand-in for NGUI's UIEventTrigger: a press runs its onPress delegates, the release its onRelease delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	// The trigger whose delegates are running.
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	// NGUI's press message: true when the touch goes down, false when it is released.
	public void OnPress(bool pressed)
	{
		if (current != null)
			return;
		current = this;
		try
		{
			EventDelegate.Execute(pressed ? onPress : onRelease);
		}
		finally
		{
			current = null;
		}
	}
}
