/*
 * The tests drive each script the way the host does: they build the component on a new GameObject,
 * set its private fields by reflection and send engine messages by name. They then check
 * materials, animator triggers, active flags, lightmaps and console output. xUnit creates a new
 * class instance for each test, so every test gets fresh paint, lamps and animators. The tests run
 * one at a time because the scripts share static state.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts share the engine's static state (Time, LightmapSettings, standard output, static events).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	// Inspector fields are private: the engine's loader sets them by reflection, as this does.
	private static T Make<T>(params (string field, object value)[] fields) where T : Component, new()
	{
		T component = new GameObject(typeof(T).Name).AddComponent<T>();
		foreach ((string field, object value) in fields)
			typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
		return component;
	}

	private readonly Material paint = new Material();
	private readonly Material[] lamps = { new Material(), new Material() };
	private readonly Color[] colors = { new Color(1, 1, 1), new Color(1, 0, 0), new Color(0, 0, 1) };
	/// <summary>
	/// MakeCar fills this array so that tests can inspect the same animators the car holds.
	/// </summary>
	private readonly Animator[] doors = new Animator[4];
	private readonly Animator trunk = Make<Animator>();

	private Car MakeCar(GameObject lights, bool bothBackDoors = true)
	{
		for (int i = 0; i < doors.Length; i++)
			doors[i] = i < 3 || bothBackDoors ? Make<Animator>() : null;
		// _colorNames is not set here, and _lights may be null.
		return Make<Car>(("_carPaintMaterial", paint), ("_colors", colors), ("_carLights", lamps), ("_lights", lights),
			("_animDoorR", doors[0]), ("_animDoorL", doors[1]), ("_animDoorRBack", doors[2]), ("_animDoorLBack", doors[3]),
			("_animTrunk", trunk));
	}

	[Fact]
	public void SetColorPaintsTheSharedMaterialAndThrowsOutsideThePalette()
	{
		Car car = MakeCar(null);
		car.SetColor(1);
		Assert.Equal(colors[1], paint.color);
		// The palette has three colours, so index 3 must throw.
		Assert.Throws<System.IndexOutOfRangeException>(() => car.SetColor(3));
	}

	[Fact]
	public void NightLightsTheLampsAndTheLightsObjectAndStartTurnsBackToDay()
	{
		GameObject lights = new GameObject("Lights");
		Car car = MakeCar(lights);
		car.SetDayLight(false);
		Assert.All(lamps, m => Assert.True(m.IsKeywordEnabled("_EMISSION")));
		Assert.True(lights.activeSelf);

		// Start is sent directly here to check that it returns the car to day.
		car.gameObject.SendMessage("Start");
		Assert.All(lamps, m => Assert.False(m.IsKeywordEnabled("_EMISSION")));
		Assert.False(lights.activeSelf);

		// A second car built on the same lamp materials still lights them even though it has no
		// Lights object.
		MakeCar(null).SetDayLight(false);
		Assert.All(lamps, m => Assert.True(m.IsKeywordEnabled("_EMISSION")));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DoorsAndTrunkAnimateOpenThenClose(bool bothBackDoors)
	{
		Car car = MakeCar(null, bothBackDoors);
		car.AnimateDoors(true);
		car.AnimateTrunk(true);
		Assert.True(doors[0].GetBool("Open") && doors[1].GetBool("Open") && trunk.GetBool("Open"));
		// The right back door opens only when both back-door animators exist.
		Assert.Equal(bothBackDoors, doors[2].GetBool("Open"));

		car.AnimateDoors(false);
		car.AnimateTrunk(false);
		Assert.True(doors[0].GetBool("Close") && doors[1].GetBool("Close") && trunk.GetBool("Close"));
		Assert.Equal(bothBackDoors, doors[2].GetBool("Close"));
	}

	[Fact]
	public void RestartShowsTheHiddenCarInTheGivenState()
	{
		Car car = MakeCar(null);
		car.SetColor(2);
		car.AnimateDoors(true);
		car.Hide();
		Assert.False(car.gameObject.activeSelf);

		// The call means night, colour 2, doors opened and trunk closed. The doors must show
		// "Opened" with the earlier Open trigger cleared.
		car.Restart(false, 2, true, false);
		Assert.True(car.gameObject.activeSelf);
		Assert.Equal(colors[2], paint.color);
		Assert.All(lamps, m => Assert.True(m.IsKeywordEnabled("_EMISSION")));
		Assert.All(doors, d => Assert.True(d.GetBool("Opened") && !d.GetBool("Open") && !d.GetBool("Close")));
		Assert.True(trunk.GetBool("Closed"));
	}

	[Fact]
	public void HelpShowsOnePageAtATimeFromTheFirst()
	{
		GameObject[] pages = { new GameObject("0"), new GameObject("1"), new GameObject("2") };
		HelpScreen help = Make<HelpScreen>(("_pages", pages));
		help.Show();
		Assert.True(help.gameObject.activeSelf);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(pages, p => p.activeSelf));
		help.NextPage();
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(pages, p => p.activeSelf));
		help.Back();
		Assert.False(help.gameObject.activeSelf);
		help.Show();
		// After Back, Show starts again from the first page.
		Assert.True(pages[0].activeSelf && !pages[1].activeSelf);
	}

	[Fact]
	public void InfoButtonsOpenTheirOwnUrls()
	{
		InfoScreen info = Make<InfoScreen>();
		info.urlMarkers = "m";
		info._urlOfficialSite = "s";
		info._urlOfficialSiteCivic = "c";
		info._urlOfficialSiteFit = "f";
		info._urlOfficialSiteHrv = "h";
		TextWriter stdout = System.Console.Out;
		StringWriter output = new StringWriter();
		// Console output is captured for the OpenURL lines. The finally block restores standard
		// output even if a call throws.
		System.Console.SetOut(output);
		try
		{
			info.DownloadMarkers();
			info.GoToOfficialSite();
			info.GoToOfficialSiteCivic();
			info.GoToOfficialSiteFit();
			info.GoToOfficialSiteHrv();
		}
		finally
		{
			System.Console.SetOut(stdout);
		}
		// Carriage returns are stripped so the comparison works with any platform's line ending.
		Assert.Equal("OpenURL: m\nOpenURL: s\nOpenURL: c\nOpenURL: f\nOpenURL: h\n", output.ToString().Replace("\r", ""));
		info.Back();
		Assert.False(info.gameObject.activeSelf);
	}

	[Fact]
	public void LightSwitchAlternatesTheOffSetAndTheScenesOwn()
	{
		LightmapData[] scene = { new LightmapData(), new LightmapData() };
		LightmapSettings.lightmaps = scene;
		LightSwitch lightSwitch = Make<LightSwitch>();
		lightSwitch.lightmapTexturesOff = new[]
		{
			new LightSwitch.LightmapTexture { lightmapDir = new Texture2D(), lightmapLight = new Texture2D() },
			new LightSwitch.LightmapTexture { lightmapDir = new Texture2D(), lightmapLight = new Texture2D() },
		};
		// The scene's lightmaps are set before Awake is sent.
		lightSwitch.gameObject.SendMessage("Awake");

		lightSwitch.Switch();
		for (int i = 0; i < scene.Length; i++)
		{
			// Assert.Same checks reference identity, and lightmapLight must land in lightmapColor.
			Assert.Same(lightSwitch.lightmapTexturesOff[i].lightmapDir, LightmapSettings.lightmaps[i].lightmapDir);
			Assert.Same(lightSwitch.lightmapTexturesOff[i].lightmapLight, LightmapSettings.lightmaps[i].lightmapColor);
		}
		lightSwitch.Switch();
		// A second Switch must bring back the very same array object.
		Assert.Same(scene, LightmapSettings.lightmaps);
	}

	[Fact]
	public void LoadingAsksForTheGameplaySceneAdditively()
	{
		string loaded = null;
		// The mode starts as Single so that the assertion proves Additive was actually passed.
		LoadSceneMode loadedMode = LoadSceneMode.Single;
		System.Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => { loaded = scene.name; loadedMode = mode; };
		SceneManager.sceneLoaded += onLoaded;
		try
		{
			Make<LoadingManager>().gameObject.SendMessage("Start");
		}
		finally
		{
			// The static event handler is removed so that later tests do not record into it.
			SceneManager.sceneLoaded -= onLoaded;
		}
		Assert.Equal("GameplayAR", loaded);
		Assert.Equal(LoadSceneMode.Additive, loadedMode);
	}

	[Fact]
	public void SelectedCarsFactsRotateInThePopupUntilItIsDestroyed()
	{
		Text text = Make<Text>();
		InformationPopup popup = Make<InformationPopup>(("_txtInfo", text));
		// The private _infoFit facts are read so that the popup's text can be checked against
		// them.
		string[] fit = (string[])typeof(InformationPopup).GetField("_infoFit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
		GameManager gameManager = Make<GameManager>();
		popup.gameObject.SendMessage("Awake");
		try
		{
			Time.deltaTime = 3;
			popup.gameObject.SendMessage("Update");
			// Selecting car 1 must show one of the _infoFit facts.
			gameManager.SelectCar(1);
			string first = text.text;
			Assert.Contains(first, fit);

			Time.deltaTime = 3;
			popup.gameObject.SendMessage("Update");
			Assert.Contains(text.text, fit);
			Assert.NotEqual(first, text.text);

			// Selecting car 7 must leave the text among the fit facts.
			gameManager.SelectCar(7);
			Assert.Contains(text.text, fit);
		}
		finally
		{
			// OnDestroy runs in the finally block so the popup's listener does not outlive the
			// test. The text must then stay unchanged on a later SelectCar.
			popup.gameObject.SendMessage("OnDestroy");
		}
		string shown = text.text;
		gameManager.SelectCar(0);
		Assert.Equal(shown, text.text);
	}
}
