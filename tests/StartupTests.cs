using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void LevelStartsInTheMenu()
	{
		Game.Start();
		Assert.NotNull(GeneralManager.getInstance());
		Assert.True(TimeController.getInstance() != null);
		Game.AssertNoExceptions();
	}
}
