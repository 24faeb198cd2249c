// The console host: it plays the Unity engine's part (loads the scenes, sets the Inspector values,
// sends Awake, Start and Update) and the user's (one button press or frame a line of input).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var objects = new List<GameObject>();
var paint = new Material { name = "Paint" };
Material[] lamps = { new Material { name = "Headlamps" }, new Material { name = "Taillamps" } };
// Keyed by the field name after its five-letter "_anim" prefix, so "_animDoorR" is stored as
// "DoorR". PrintAnimators prints animators under these keys.
var animators = new Dictionary<string, Animator>();
// All of these stay null until the sceneLoaded handler builds the GameplayAR scene.
Car car = null;
HelpScreen help = null;
InfoScreen info = null;
LightSwitch lightSwitch = null;
GameManager gameManager = null;
Text popupText = null;
GameObject lights = null;
GameObject[] pages = null;

// LoadingManager's Start triggers this handler before the Loading object is added to objects. So
// the Awake and Start passes below reach only the scene's objects, and the later "wait" frames
// reach Loading as well.
SceneManager.sceneLoaded += (scene, mode) =>
{
	Console.WriteLine($"scene {scene.name} loaded ({mode})");
	if (scene.name != "GameplayAR")
		return;
	// These lightmaps are set before any Awake is sent, which is the same order the tests use
	// before LightSwitch's Awake.
	LightmapSettings.lightmaps = new[] { Lightmap("Scene0"), Lightmap("Scene1") };

	car = Add<Car>("Car");
	Set(car, "_carPaintMaterial", paint);
	Set(car, "_colors", new[] { new Color(1, 1, 1), new Color(0.8f, 0, 0), new Color(0, 0.2f, 0.6f) });
	Set(car, "_colorNames", new[] { "White", "Red", "Blue" });
	Set(car, "_carLights", lamps);
	// The assignment inside the argument keeps the Lights object, so PrintCar can report whether
	// it is active.
	Set(car, "_lights", lights = Add<Transform>("Lights").gameObject);
	foreach (string field in new[] { "_animDoorR", "_animDoorL", "_animDoorRBack", "_animDoorLBack", "_animTrunk" })
		Set(car, field, animators[field.Substring(5)] = Add<Animator>(field.Substring(5)));

	help = Add<HelpScreen>("HelpScreen");
	// The three pages are kept for PrintHelp. The help screen itself starts inactive.
	Set(help, "_pages", pages = Enumerable.Range(0, 3).Select(i => Add<Transform>("Page" + i).gameObject).ToArray());
	help.gameObject.SetActive(false);

	info = Add<InfoScreen>("InfoScreen");
	info.urlMarkers = "https://example.com/markers.pdf";
	info._urlOfficialSite = "https://example.com/";
	info._urlOfficialSiteCivic = "https://example.com/civic";
	info._urlOfficialSiteFit = "https://example.com/fit";
	info._urlOfficialSiteHrv = "https://example.com/hrv";

	// popupText is kept so that PrintPopup can read whatever InformationPopup writes into it.
	Set(Add<InformationPopup>("InformationPopup"), "_txtInfo", popupText = Add<Text>("TxtInfo"));
	lightSwitch = Add<LightSwitch>("LightSwitch");
	lightSwitch.lightmapTexturesOff = new[] { OffTextures("Off0"), OffTextures("Off1") };
	gameManager = Add<GameManager>("GameManager");

	// Every object gets Awake before any object gets Start, as in the engine. Within each pass,
	// objects run in creation order.
	foreach (GameObject o in objects)
		o.SendMessage("Awake");
	foreach (GameObject o in objects)
		o.SendMessage("Start");
	PrintCar();
};

var loading = new GameObject("Loading");
loading.AddComponent<LoadingManager>();
loading.SendMessage("Start");
objects.Add(loading);

string line;
// The loop ends at end of input or on "quit". Each line is one command, and its first word selects
// the case.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0)
		continue;
	// A missing argument becomes "". int.Parse then throws FormatException, which the catch below
	// reports.
	string arg = w.Length > 1 ? w[1] : "";
	try
	{
		switch (w[0])
		{
			case "car": gameManager.SelectCar(int.Parse(arg)); PrintPopup(); break;
			case "wait":
				// "wait 0.5" sets half a second of frame time, then runs one Update frame on every
				// object. The invariant culture keeps '.' as the decimal point.
				Time.deltaTime = float.Parse(arg, CultureInfo.InvariantCulture);
				foreach (GameObject o in objects)
					o.SendMessage("Update");
				PrintPopup();
				break;
			case "color": car.SetColor(int.Parse(arg)); PrintCar(); break;
			case "day": case "night": car.SetDayLight(w[0] == "day"); PrintCar(); break;
			case "doors": car.AnimateDoors(IsOpen(arg)); PrintAnimators(); break;
			case "trunk": car.AnimateTrunk(IsOpen(arg)); PrintAnimators(); break;
			case "hide": car.Hide(); PrintCar(); break;
			case "restart":
				// The full form is, for example, "restart night 2 open close". Missing words throw
				// IndexOutOfRangeException, and a bad day or night word throws FormatException.
				car.Restart(arg == "day" || (arg == "night" ? false : throw new FormatException("day or night: " + arg)),
					int.Parse(w[2]), IsOpen(w[3]), IsOpen(w[4]));
				PrintCar();
				PrintAnimators();
				break;
			// "help back" has to come before plain "help", because case guards are tried in order
			// and plain "help" matches any argument.
			case "help" when arg == "back": help.Back(); PrintHelp(); break;
			case "help": help.Show(); PrintHelp(); break;
			case "next": help.NextPage(); PrintHelp(); break;
			case "markers": info.DownloadMarkers(); break;
			// A "site" argument that matches none of these cases falls through to the default
			// case.
			case "site" when arg == "": info.GoToOfficialSite(); break;
			case "site" when arg == "civic": info.GoToOfficialSiteCivic(); break;
			case "site" when arg == "fit": info.GoToOfficialSiteFit(); break;
			case "site" when arg == "hrv": info.GoToOfficialSiteHrv(); break;
			case "info" when arg == "back": info.Back(); Console.WriteLine("info screen " + Shown(info.gameObject)); break;
			case "lights":
				lightSwitch.Switch();
				// An empty slot or a missing colour texture prints as "none".
				Console.WriteLine("lightmaps: " + string.Join(", ", LightmapSettings.lightmaps.Select(d => d?.lightmapColor?.name ?? "none")));
				break;
			default: Console.WriteLine("unknown command: " + line.Trim()); break;
		}
	}
	catch (Exception e)
	{
		// The error is printed and the loop goes on to read the next line.
		Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
	}
}

// Add registers the object so that it receives Awake, Start and Update. The component takes the
// object's name.
T Add<T>(string name) where T : Component, new()
{
	var o = new GameObject(name);
	objects.Add(o);
	return o.AddComponent<T>();
}

// Inspector fields are private: the engine's loader sets them, as this does, by reflection.
void Set(object component, string field, object value)
{
	// Only private instance fields are found. An unknown name makes GetField return null, so
	// SetValue throws NullReferenceException.
	component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
}

LightmapData Lightmap(string name) =>
	new LightmapData { lightmapDir = new Texture2D { name = name + "Dir" }, lightmapColor = new Texture2D { name = name + "Color" } };

LightSwitch.LightmapTexture OffTextures(string name) =>
	new LightSwitch.LightmapTexture { lightmapDir = new Texture2D { name = name + "Dir" }, lightmapLight = new Texture2D { name = name + "Color" } };

// IsOpen accepts "open", "close" or "closed". Anything else throws FormatException.
bool IsOpen(string s) => s == "open" || (s == "close" || s == "closed" ? false : throw new FormatException("open or close: " + s));

string Shown(GameObject o) => o.activeSelf ? "shown" : "hidden";

void PrintCar()
{
	// Color is a struct, so the match needs all four channels to be equal. A paint colour outside
	// the palette gives -1 and prints "unset".
	int color = Array.IndexOf(car.Colors, paint.color);
	Console.WriteLine($"car {Shown(car.gameObject)}, paint {(color < 0 ? "unset" : car.ColorNames[color])}"
		+ $" ({paint.color.r:0.##}, {paint.color.g:0.##}, {paint.color.b:0.##}), lamps "
		+ (lamps.All(m => m.IsKeywordEnabled("_EMISSION")) ? "glowing" : "dark") + ", lights object " + (lights.activeSelf ? "on" : "off"));
}

void PrintAnimators()
{
	// For each animator, this lists which of the four trigger names are set, joined by "+", for
	// example "DoorR: Open".
	Console.WriteLine(string.Join(", ", animators.Select(a =>
		a.Key + ": " + string.Join("+", new[] { "Open", "Close", "Opened", "Closed" }.Where(a.Value.GetBool)))));
}

void PrintHelp()
{
	// The first active page is reported, or "none" if no page is active.
	int page = Array.FindIndex(pages, p => p.activeSelf);
	Console.WriteLine($"help {Shown(help.gameObject)}, page " + (page < 0 ? "none" : page.ToString()));
}

void PrintPopup() => Console.WriteLine("popup: " + popupText.text);
