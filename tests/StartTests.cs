using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void LaunchWritesDefaultsThenShowsSavedValues()
	{
		Launch();
		Assert.Equal(Scenes.Main, Application.loadedLevelName);
		PlayerState first = ES2.Load<PlayerState>("pSt.hurr");
		Assert.Equal((0, 0, false), (first.money, first.highscore, first.tutorialFinished));
		Assert.Contains("Top: TOP: 0", Phone.Screen());
		Assert.Equal(6, ES2.LoadDictionary<WeaponType, WeaponState>("wnDic").Values.Count(w => w.selected && w.level == 1));
		Assert.True(ES2.LoadDictionary<SkinID, SkinState>("ssDic")[SkinID.baronDeBasic].selected);

		Launch(new PlayerState { money = 120, highscore = 900, tutorialFinished = true });
		string screen = Phone.Screen();
		Assert.Contains("Top: TOP: 900", screen);
		Assert.Contains("Money: 120", screen);
	}
}
