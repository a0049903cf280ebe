// The scenes as the engine would load them: each scene's objects built in code, with the UI events
// wired as the scene editor would. No art: sprites are bare renderers, the fade texture a blank
// placeholder.
using UnityEngine;
using UnityEngine.UI;

static class Scenes {
	/// <summary>
	/// Ground boxes go on layer 8, so the mask 1 &lt;&lt; 8 = 256 lets rays that use it hit only
	/// floors, ceilings and walls.
	/// </summary>
	const int GroundLayer = 8;
	/// <summary>
	/// The camera's start x; Deleterx and Generation Point sit 20 units behind and ahead of it as
	/// children, so they move with it.
	/// </summary>
	const float CameraX = 5.89f;
	static readonly LayerMask ground = 1 << GroundLayer;
	/// <summary>
	/// What the shop sells, and how high above its wearer each item sits.
	/// </summary>
	static readonly (string id, int cost, bool glasses, float height)[] items = { ("Crown", 100, false, 0.7f), ("Shades", 50, true, 0.1f) };

	/// <summary>
	/// Called from Engine.Load on an empty scene. Every scene gets a GUI object with a blank fade
	/// texture first; an unknown name builds only that object.
	/// </summary>
	public static void Build (string name)
	{
		var gui = Make ("GUI").AddComponent<GuiScript> ();
		gui.FadeTexture = new Texture2D ();
		if (name == "Menu")
			Menu (gui);
		else if (name == "Tutorial")
			Tutorial ();
		else if (name == "Game")
			Game (gui);
		else if (name == "TemShop")
			Shop (gui);
	}
	static void Menu (GuiScript gui)
	{
		// The Menu scene has no camera or runner: only the menu script, its controls wired to the
		// GUI object, the music and the ad.
		var menu = Make ("Menu").AddComponent<MenuGuiScript> ();
		menu.gui = gui.gameObject;
		menu.highScoreText = UI<Text> ("Highscore");
		menu.audioToggle = UI<Toggle> ("Sound");
		// Flipping the Sound toggle calls ChangeAudio with its new value.
		menu.audioToggle.onValueChanged.AddListener (gui.ChangeAudio);
		UI<Button> ("Start").onClick.AddListener (gui.ClickStart);
		UI<Button> ("Shop").onClick.AddListener (gui.ClickShop);
		UI<Button> ("Tutorial").onClick.AddListener (gui.ClickTutorial);
		Music ();
		var ad = Make ("Ad").AddComponent<AdScript> ();
		ad.coinReward = 25;
		ad.adButton = UI<Button> ("Watch ad");
		ad.adButton.onClick.AddListener (ad.ShowAd);
		ad.adsReadyText = UI<Text> ("AdsReady");
	}
	static void Tutorial ()
	{
		// Floor and ceiling are 60 wide and centred at x 20, so they span x -10 to 50.
		Ground ("Floor", 20, -3.5f, 60, 1, null);
		Ground ("Ceiling", 20, 3.5f, 60, 1, null);
		var runner = Runner (0);
		// Here the Runner itself carries the sprite; in Game the sprite is the child Body.
		runner.gameObject.AddComponent<SpriteRenderer> ();
		var cursor = Sprite ("Cursor", 3, 0).AddComponent<CursorScript> ();
		cursor.temmie = runner.gameObject;
		cursor.dampedPulse = 1;
	}
	static void Game (GuiScript gui)
	{
		// Game puts the move script on the Runner and the collider, body and interact script on
		// its child Body, and the camera follows the Body.
		var music = Music ();
		var camera = Make ("Main Camera", CameraX, 0).AddComponent<CameraScript> ();
		// Deleterx and Generation Point are made as children of the camera.
		Make ("Deleterx", CameraX - 20, 0, camera.transform);
		var generationPoint = Make ("Generation Point", CameraX + 20, 0, camera.transform);
		var move = Runner (-6);
		move.walkSpeed = 0.1f;
		move.gradualSpeedChange = true;
		move.speedChangeValue = 0.1f;
		// Body is made at the Runner's own world point (-6, -2.5), so its local offset is zero.
		var body = Sprite ("Body", -6, -2.5f, move.transform);
		body.AddComponent<BoxCollider2D> ();
		// The Rigidbody2D makes Body the collider whose overlaps with triggers are reported each
		// frame.
		body.AddComponent<Rigidbody2D> ();
		body.AddComponent<Animator> ();
		body.AddComponent<AudioSource> ();
		var interact = body.AddComponent<TemInteractScript> ();
		interact.mover = move.gameObject;
		interact.coinText = UI<Text> ("Coins");
		interact.scoreText = UI<Text> ("Score");
		interact.guiObject = gui.gameObject;
		interact.BGMSource = music;
		interact.groundMask = ground;
		interact.adMax = 3;
		// Mover and Body point at each other: interact.mover above, move.interactObj here.
		move.interactObj = body;
		Items (body.transform);
		camera.temmie = body;
		camera.temmieMove = move.gameObject;
		camera.smoothing = 0.2f;
		gui.pausedText = UI<Text> ("Paused");
		gui.pausedText.text = "Paused";
		gui.audioSource = music;
		// This is the AudioSource that Runner added to the Runner object.
		gui.temmieSource = move.GetComponent<AudioSource> ();
		gui.player = move.gameObject;
		Sprite ("Hills", 0, 0).AddComponent<BackgroundScript> ().scrollSpeed = 0.5f;
		var sky = Sprite ("Sky", 0, 0).AddComponent<BackgroundScript> ();
		sky.textureScroll = true;
		sky.scrollSpeed = 0.1f;
		var bat = Sprite ("Bat", 3, 1).AddComponent<WiggleScript> ();
		bat.wiggleAmount = 0.5f;
		bat.wiggleSoftness = 0.3f;
		// The first stage is built at -8, spans x -8 to 3, and stays in the scene.
		Stage (-8, "...c2c4c..S", "...........");
		var generator = Make ("Platform Generator", -8, 0).AddComponent<PlatformGeneratorScript> ();
		// Both generator stages are built at x 0 and then taken out of the scene, so they exist
		// only as templates for the generator.
		generator.stages = new[] { Engine.KeepOut (Stage (0, "..W....cc.S", "c2..4.S....")), Engine.KeepOut (Stage (0, "....c.W....", "..2.S...4c.")) };
		// Each width is 11, the width every Stage has.
		generator.width = new[] { 11f, 11f };
		generator.generationPoint = generationPoint.transform;
	}
	static void Shop (GuiScript gui)
	{
		UI<Button> ("Back").onClick.AddListener (gui.BackToMenu);
		UI<ShopGuiScript> ("Shop").CoinText = UI<Text> ("Coins");
		foreach (var item in items) {
			// Each item gets a Buy toggle holding its seller and a Wear toggle that the seller
			// shows as its display.
			var buy = UI<Toggle> ("Buy " + item.id);
			var seller = buy.gameObject.AddComponent<ItemButtonScript> ();
			seller.itemID = item.id;
			seller.coinCost = item.cost;
			seller.glasses = item.glasses;
			seller.enabledDisplay = Choice ("Wear " + item.id, item.id, item.glasses);
			// The listener ignores the new value, so turning Buy on or off both call
			// BuyItem(false).
			buy.onValueChanged.AddListener (isOn => seller.BuyItem (false));
		}
		// The two "None" choices take off the hat or the glasses.
		Choice ("No hat", "None", false);
		Choice ("No glasses", "None", true);
		// A Runner sprite at the origin wears every item.
		Items (Sprite ("Runner", 0, 0).transform);
	}

	/// <summary>
	/// The Transform's parent is set after the position and keeps the world position, so x and y
	/// are world coordinates even with a parent.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, Transform parent = null)
	{
		var made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, 0);
		made.transform.parent = parent;
		return made;
	}
	/// <summary>
	/// Each UI element is a bare object at the origin; its name is what Press and Screen find it
	/// by.
	/// </summary>
	static T UI<T> (string name) where T : Component, new() => Make (name).AddComponent<T> ();
	static GameObject Sprite (string name, float x, float y, Transform parent = null)
	{
		var sprite = Make (name, x, y, parent);
		sprite.AddComponent<SpriteRenderer> ();
		return sprite;
	}
	/// <summary>
	/// The box is width by height, centred on x and y.
	/// </summary>
	static GameObject Ground (string name, float x, float y, float width, float height, Transform parent)
	{
		var box = Make (name, x, y, parent).AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		box.gameObject.layer = GroundLayer;
		return box.gameObject;
	}
	static AudioSource Music ()
	{
		// Named "Music" so Screen can find it; it starts playing as it is made.
		var music = Make ("Music").AddComponent<AudioSource> ();
		music.gameObject.AddComponent<BGMSourceScript> ();
		music.Play ();
		return music;
	}
	/// <summary>
	/// The Runner on the floor at x, its rays half a unit from its middle.
	/// </summary>
	static TemMoveScript Runner (float x)
	{
		var runner = Make ("Runner", x, -2.5f);
		runner.AddComponent<AudioSource> ();
		var move = runner.AddComponent<TemMoveScript> ();
		// The rays sit 0.4 units either side of the Runner's middle.
		move.leftRayX = -0.4f;
		move.rightRayX = 0.4f;
		move.gravity = 0.5f;
		move.groundMask = ground;
		return move;
	}
	static void Items (Transform wearer)
	{
		foreach (var item in items) {
			// Each item sits straight above its wearer: for a wearer at y -2.5, the Crown is at
			// -1.8 and the Shades at -2.4.
			var worn = Sprite (item.id, wearer.position.x, wearer.position.y + item.height, wearer).AddComponent<ItemScript> ();
			worn.itemID = item.id;
			worn.glasses = item.glasses;
		}
	}
	static Toggle Choice (string name, string id, bool glasses)
	{
		var toggle = UI<Toggle> (name);
		var display = toggle.gameObject.AddComponent<EnabledDisplayScript> ();
		display.itemID = id;
		display.glasses = glasses;
		toggle.onValueChanged.AddListener (isOn => display.Clicked ());
		return toggle;
	}
	/// <summary>
	/// An 11-wide stage from x: floor and ceiling, and a row along each of what stands on it, a
	/// character a unit: c coin, 2 DoubleCoins, 4 QuadripleCoins, S spike, W wall.
	/// </summary>
	static GameObject Stage (float x, string floor, string ceiling)
	{
		var stage = Make ("Stage", x, 0);
		stage.AddComponent<StageScript> ();
		// A floor centred at x + 5.5 and 11 wide spans x to x + 11; the top of the floor is at -3
		// and the bottom of the ceiling is at 3.
		Ground ("Floor", x + 5.5f, -3.5f, 11, 1, stage.transform);
		Ground ("Ceiling", x + 5.5f, 3.5f, 11, 1, stage.transform);
		// Both strings must have at least 11 characters; cell i is centred at x + i + 0.5.
		for (int i = 0; i < 11; i++) {
			Place (floor [i], x + i + 0.5f, -1, stage.transform);
			Place (ceiling [i], x + i + 0.5f, 1, stage.transform);
		}
		return stage;
	}
	/// <summary>
	/// Side is -1 for the floor row and 1 for the ceiling row; characters other than c, 2, 4, S and
	/// W place nothing.
	/// </summary>
	static void Place (char what, float x, float side, Transform stage)
	{
		if (what == 'W')
			Ground ("Wall", x, side * 2, 1, 2, stage).AddComponent<SpriteRenderer> ();
		var tag = what switch { 'c' => "Coin", '2' => "DoubleCoins", '4' => "QuadripleCoins", 'S' => "Spike", _ => null };
		if (tag == null)
			return;
		var size = what == 'S' ? 0.5f : 0.6f;
		// A 0.5 spike at y -2.75 spans -3 to -2.5 and rests on the floor, while a 0.6 coin at -2.5
		// floats between -2.8 and -2.2. On the ceiling row the same pickups hang mirrored.
		var pickup = Sprite (tag, x, side * (3 - (what == 'S' ? 0.25f : 0.5f)), stage);
		pickup.tag = tag;
		var trigger = pickup.AddComponent<BoxCollider2D> ();
		trigger.size = new Vector2 (size, size);
		// Pickups stay on layer 0, so ground rays miss them; as triggers, their overlaps with Body
		// are reported.
		trigger.isTrigger = true;
	}
}
