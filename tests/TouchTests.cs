using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start's touches, as Unity's event system gives them to the play screen.
public class TouchTests : TestBase
{
	[Fact]
	public void ADisabledButtonAndAShowingClockTakeNoTouch()
	{
		csPlayerSecure.GetInstance().SetString("CharacterActiveLevel_1", "1");
		SceneManager.LoadScene("ScenePlayGame");
		EngineLoop.Run(0.1f);
		// Skill 1 hits for 10 and breaks round 1's car; its clock then covers the button.
		Program.Run("click SkillButton1");
		string hitPoint = csCarController.instance.mCarHitPoint.ToString();
		Program.Run("click SkillButton1");
		Assert.Equal(hitPoint, csCarController.instance.mCarHitPoint.ToString());
		Assert.Equal("1", csCharacterController.instance.mCharCarFinishCount.ToString());

		for (int i = 0; i < 3; i++) Program.Run("click MissionPanelShowAdButton");
		Program.Run("click MissionPanelRewordGemButton");
		Program.Run("click MissionPanelRewordGemButton");
		Assert.Equal("800", csCharacterController.instance.mCharacterGem.ToString());
	}
}
