// The start: does the engine's part that the scene files would. It builds the levels in code, loads
// the first, then runs frames and takes typed commands from standard input, one a line.
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {

	public static void Main () {
		Start("Game01");
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				// Reflection wraps an exception thrown inside an invoked script method in a
				// TargetInvocationException, so the inner message is the one worth printing; after
				// any failure the loop goes on to the next line.
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	// Starts afresh: the levels in build order, the level loaded, and a new persistent-data object
	// beside it, which keeps itself across loads.
	public static void Start (string level) {
		// Reset also destroys the kept persistent object, so each Start begins with a single one;
		// the list order is the build index, so Game01 is 0, Game01game is 1 and Game02 is 2, and
		// an unknown name gives index -1, which makes Load throw.
		Engine.Reset();
		Engine.levels.Add(("Game01", BuildMenu));
		Engine.levels.Add(("Game01game", BuildJail));
		Engine.levels.Add(("Game02", BuildGame02));
		Engine.Load(Engine.levels.FindIndex(l => l.name == level));
		// Made after Load, because Load destroys every object that is not yet kept, and this one
		// marks itself kept only when its Awake runs in the first frame.
		PersistentDataController persistentData = Make<PersistentDataController>("PersistentData", null);
		persistentData.gameObject.tag = "PersistentData";
		persistentData.prefix = "Game01";
	}

	public static GameObject Find (string name) {
		// Searches live objects, inactive ones included, and takes the first of that name; if none
		// matches it throws, and Main prints the message.
		return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static void Command (string[] words) {
		// An empty line gives no words, so FirstOrDefault yields null and the help text is
		// printed.
		switch (words.FirstOrDefault()) {
		case "wait":
			// Runs whole frames of 1/60 second, at least one: "wait 0.5" runs 30 frames.
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "click":
			if (!Engine.Click(Find(words[1]))) Console.WriteLine("nothing on " + words[1] + " takes a click");
			break;
		case "set":
			// The first component with a public field of that name takes the value; properties are
			// not reached, and Convert.ChangeType only handles simple types such as int, float,
			// bool and string, so an object reference or enum field throws and the message is
			// printed.
			foreach (Component c in Find(words[1]).GetComponents(typeof(Component))) {
				FieldInfo field = c.GetType().GetField(words[2]);
				if (field == null) continue;
				field.SetValue(c, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
				return;
			}
			Console.WriteLine("no field " + words[2] + " on " + words[1]);
			break;
		case "call":
			string[] args = words.Skip(3).ToArray();
			foreach (Component c in Find(words[1]).GetComponents(typeof(Component))) {
				// The first component that has a public method with that name and exactly that
				// many parameters wins; each argument string is converted to its parameter's type
				// as in set.
				MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == args.Length);
				if (method == null) continue;
				object result = method.Invoke(c, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
				// A method that returns IEnumerator does nothing until stepped, so it is started
				// as a coroutine here rather than printed.
				if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
				else if (method.ReturnType != typeof(void)) Console.WriteLine(result);
				return;
			}
			Console.WriteLine("no method " + words[2] + " with " + args.Length + " arguments on " + words[1]);
			break;
		case "load":
			// Only queues the level; it is built at the end of the next frame, so a wait must
			// follow before its objects exist.
			Application.LoadLevel(words[1]);
			break;
		case "show":
			Show(words.Length > 1 ? words[1] : null);
			break;
		default:
			Console.WriteLine("commands: wait S | click NAME | set NAME FIELD VALUE | call NAME METHOD [ARG...] | load LEVEL | show [NAME]");
			break;
		}
	}

	// Each active object, or the one named with the public fields of its scripts.
	static void Show (string name) {
		// With no name, every active object is listed; with a name, each object of that name is
		// listed whether active or not, followed by its script fields.
		foreach (GameObject o in Engine.objects.Where(o => name == null ? o.activeInHierarchy : o.name == name)) {
			string line = o.name + " at " + o.transform.position + " scale " + o.transform.localScale;
			foreach (Component c in o.GetComponents(typeof(Component))) {
				// The first matching arm wins, so tk2dAnimatedSprite must come before tk2dSprite,
				// which it derives from; in the other order an animated sprite would lose its clip
				// name.
				line += c switch {
					tk2dTextMesh text => " text \"" + text.shownText + "\"",
					tk2dAnimatedSprite sprite => " clip " + sprite.clipName + " colour " + sprite.color,
					tk2dSprite sprite => " colour " + sprite.color,
					tk2dSpriteAnimator animator => " clip " + animator.clipName,
					Collider collider => " collider " + (collider.enabled ? "on" : "off"),
					Renderer renderer => " renderer " + (renderer.enabled ? "on" : "off"),
					_ => "",
				};
			}
			Console.WriteLine(line);
			if (name == null) continue;
			foreach (Component c in o.GetComponents(typeof(Component))) {
				// Public fields declared in UnityEngine types, such as enabled, name and
				// gameObject, are left out so only the scripts' own fields show.
				foreach (FieldInfo field in c.GetType().GetFields().Where(f => f.DeclaringType.Namespace != "UnityEngine")) {
					Console.WriteLine("  " + c.GetType().Name + "." + field.Name + " = " + field.GetValue(c));
				}
			}
		}
	}

	static GameObject Make (string name, GameObject parent) {
		GameObject o = new GameObject(name);
		// Setting parent adds this transform to the parent's children, which is what
		// activeInHierarchy, position and GetComponentsInChildren follow.
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static T Make<T> (string name, GameObject parent) where T : Component, new() {
		return Make(name, parent).AddComponent<T>();
	}

	// Each AudioClip field of the level's scripts gets a clip named after the field.
	static void Clips () {
		// Every MonoBehaviour in the level, the kept persistent object included, gets fresh clips;
		// since each clip is named after its field, the sound lines printed by AudioSource show
		// the field name.
		foreach (Component c in Engine.objects.SelectMany(o => o.GetComponents(typeof(MonoBehaviour)))) {
			foreach (FieldInfo field in c.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
				field.SetValue(c, new AudioClip { name = field.Name });
			}
		}
	}

	/// <summary>
	/// Stands in for the menu scene: the intro holds the three logos, the welcome screen holds
	/// three option buttons and the mascot, and the menu controller holds the loading text.
	/// </summary>
	static void BuildMenu () {
		Game01WelcomeSequenceController intro = Make<Game01WelcomeSequenceController>("Intro", null);
		intro.ellelioLogo = Make<tk2dSprite>("Logo1", intro.gameObject);
		intro.gardarelLogo = Make<tk2dSprite>("Logo2", intro.gameObject);
		intro.jimmyjumboLogo = Make<tk2dSprite>("Logo3", intro.gameObject);
		Game01WelcomeScreenController welcome = Make<Game01WelcomeScreenController>("WelcomeScreen", null);
		// Inactive, so neither it nor its children get Awake, Start or Update until something
		// activates it.
		welcome.gameObject.SetActive(false);
		intro.welcomeScreenController = welcome;
		string[] messages = { "easy", "medium", "hard" };
		welcome.optionButtons = new Game01GenericButtonController[messages.Length];
		for (int i = 0; i < messages.Length; i++) {
			welcome.optionButtons[i] = Make<Game01GenericButtonController>("Option" + (i + 1), welcome.gameObject);
			welcome.optionButtons[i].returnedMessage = messages[i];
			// Engine.Click refuses objects without an enabled Collider, so each button needs one
			// to be clicked.
			welcome.optionButtons[i].gameObject.AddComponent<Collider>();
		}
		Game01JimmyJumboWelcomeScreenController mascot = Make<Game01JimmyJumboWelcomeScreenController>("Mascot", welcome.gameObject);
		mascot.eyesSprite = Make<tk2dAnimatedSprite>("Eyes", mascot.gameObject);
		mascot.noseSprite = Make<tk2dAnimatedSprite>("Nose", mascot.gameObject);
		Game01MenuGameController menu = Make<Game01MenuGameController>("Menu", null);
		menu.welcomeScreenController = welcome;
		menu.loadingText = Make<tk2dTextMesh>("LoadingText", menu.gameObject);
		Clips();
	}

	static void BuildJail () {
		Game01JailAreaController jail = Make<Game01JailAreaController>("Jail", null);
		jail.numberOfActiveCages = 4;
		jail.cageObjects = new GameObject[4];
		for (int i = 0; i < jail.cageObjects.Length; i++) {
			Game01ElephantCageController cage = Make<Game01ElephantCageController>("Cage" + i, jail.gameObject);
			// Place values 1, 2, 4 and 8 for Cage0 to Cage3, so the selected cages add up to a
			// number from 0 to 15.
			cage.numericValue = 1 << i;
			// The cage's own sprite sits on the cage object, so its clip shows under CageN, while
			// the elephant's is on the child ElephantN.
			cage.cageSprite = cage.gameObject.AddComponent<tk2dAnimatedSprite>();
			cage.gameObject.AddComponent<Collider>();
			cage.gameObject.AddComponent<Renderer>();
			cage.elephantSprite = Make<tk2dAnimatedSprite>("Elephant" + i, cage.gameObject);
			cage.hint = Make<tk2dTextMesh>("CageHint" + i, cage.gameObject);
			jail.cageObjects[i] = cage.gameObject;
		}
		jail.mikeyMonkey = Make<tk2dAnimatedSprite>("Monkey", jail.gameObject);
		jail.mikeyMonkeySoldier = Make<Game01MonkeySoldierController>("Soldier", jail.gameObject);
		// The soldier's three poses are child objects, each carrying an Animation whose Play lasts
		// 0.5 seconds.
		jail.mikeyMonkeySoldier.monkeyBad = Make<Animation>("Bad", jail.mikeyMonkeySoldier.gameObject).gameObject;
		jail.mikeyMonkeySoldier.monkeyWait = Make<Animation>("Wait", jail.mikeyMonkeySoldier.gameObject).gameObject;
		jail.mikeyMonkeySoldier.monkeyPush = Make<Animation>("Push", jail.mikeyMonkeySoldier.gameObject).gameObject;
		Game01MachineController machine = Make<Game01MachineController>("Machine", null);
		machine.displayArea = Make<tk2dTextMesh>("Display", machine.gameObject);
		GameObject okButton = Make<Game01OkButtonController>("OkButton", null).gameObject;
		okButton.AddComponent<tk2dAnimatedSprite>();
		okButton.AddComponent<Collider>();
		Make<tk2dAnimatedSprite>("OkText", okButton);
		Make<Game01PointsController>("Points", null).gameObject.AddComponent<tk2dTextMesh>();
		Game01RoundScreenController roundScreen = Make<Game01RoundScreenController>("RoundScreen", null);
		roundScreen.textMessage = Make<tk2dTextMesh>("Message", roundScreen.gameObject);
		roundScreen.textRoundMessage = Make<tk2dTextMesh>("Round", roundScreen.gameObject);
		// The timer itself has no sprite; its bar is a child named Bar.
		Make<tk2dAnimatedSprite>("Bar", Make<Game01TimerController>("Timer", null).gameObject);
		Make<Game01RestartButtonController>("Restart", null).gameObject.AddComponent<Collider>();
		Clips();
	}

	static void BuildGame02 () {
		Game02DisplayController display = Make<Game02DisplayController>("Display", null);
		display.digitSize = 1f;
		display.digitDistance = 0.2f;
		display.digits = new Game02DisplayDigitController[4];
		for (int i = 0; i < display.digits.Length; i++) {
			GameObject digit = Make<tk2dTextMesh>("Digit" + i, display.gameObject).gameObject;
			display.digits[i] = digit.AddComponent<Game02DisplayDigitController>();
			// The same place values as the cages: Digit0 counts 1, Digit3 counts 8.
			display.digits[i].decimalValue = 1 << i;
			Make<tk2dTextMesh>("DigitHint" + i, digit);
		}
		Game02DoorController door = Make<Game02DoorController>("Door", null);
		door.leftShutter = Make("LeftShutter", door.gameObject);
		door.rightShutter = Make("RightShutter", door.gameObject);
		door.doorLight = Make<tk2dSpriteAnimator>("DoorLight", door.gameObject);
		// Door gets an AudioSource, so sounds played through its audio property print its name.
		door.gameObject.AddComponent<AudioSource>();
		Clips();
	}
}
