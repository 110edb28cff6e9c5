using System.Linq;
using UnityEngine;
using Xunit;

public class LevelModeTest : Booted
{
	[Fact]
	public void Dbg()
	{
		PlayerPrefs.SetString("IsFinishTutorial", "True");
		GameData.load();
		Boot();
		Run("click BTN_UIMAINMENU_LEVEL");
		var objs = Engine.Objects.Where(o => o.activeInHierarchy).Where(o => o.name.StartsWith("level")).Select(o => o.name + ":" + string.Join(",", o.GetComponents<Component>().Select(c => c.GetType().Name)));
		Assert.Equal("", string.Join(" ", objs));
	}
}
