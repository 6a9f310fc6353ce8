/*
 * After the Play constructor starts the scene, MainMenuState sits at the bottom of the state
 * stack, a userLogin event has been recorded and the tutorial bundle is cached.
 */
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class StartTests : Play {
	[Fact]
	public void startEntersTheMainMenuAfterLoginAndBundles () {
		Assert.IsType<MainMenuState>(States.stack[0]);
		Assert.Contains("userLogin @", events);
		Assert.NotNull(Global.instance.resourcesCache.getAssetBundle(AssetBundleType.tutorial));
	}
}
