/*
 * Opens a message box with a callback, presses No, and checks that the callback received false and
 * the box closed, running half a second of frames after each step.
 */
using UnityEngine;
using Xunit;

public class UITests
{
	[Fact]
	public void MessageBoxButtonAnswersTheCallback()
	{
		Frames.Boot();
		bool? answer = null;
		UI.OpenMessageBox("Title", "Body", false, (yes) => answer = yes);
		EngineHost.Run(0.5f);
		Assert.True(UI.IsVisiblePanel<UIPanel_Message>());

		UI.GetPanel<UIPanel_Message>().OnButton_NO();
		EngineHost.Run(0.5f);
		Assert.Equal(false, answer);
		Assert.False(UI.IsVisiblePanel<UIPanel_Message>());
	}
}
