using UnityEngine;

// The Intro scene: the splash, then the loading bar while LevelIntroLoaderController loads the Game scene.
public static class IntroScene {
	
	public static void Build() {
		Transform ui = SceneBuilder.Obj("IntroUIRoot", null, new Vector3(0f, -10000f, 0f)).transform;
		LevelIntroLoaderController loader = SceneBuilder.Add<LevelIntroLoaderController>("LevelIntroLoader", ui);
		SceneBuilder.Label("Logo", loader.transform, "MIREVEL");
		loader.loadingTextureTween = SceneBuilder.Group("Loading", loader.transform);
		SceneBuilder.Label("Label", loader.loadingTextureTween.transform, "CARREGANDO...");
		loader.loadingScaleObject = SceneBuilder.Obj("LoadingBar", loader.loadingTextureTween.transform).transform;
		loader.loadingScaleObject.localScale = new Vector3(0f, 1f, 1f);
		SceneBuilder.Fill(loader);
	}
}
