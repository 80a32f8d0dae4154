/*
 * Builds a Wyspa island level in code and plays it through cutscenes and frames to check the
 * weather, the lift, the jumps, the boat rides, the flies game and the scene's expression
 * evaluator. Build wires the WyspaScene to Violett's WyspaController, the boats, the lift, the
 * bridges and the weather changer. The small helpers below it make the sub-objects Build attaches.
 * Each test loads the level with Build and the shared Cutscenes table, starts a cutscene by id,
 * and runs frames until a controller state or game variable is reached within a frame budget.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class WyspaTests : GameTest
	{
		/// <summary>
		/// Game variable ids, read and set through AdventureManager.
		/// </summary>
		const int ViolettStan = 30308, Muchy = 30320, FlyFallen = 30291, GameOver = 30292;
		/// <summary>
		/// Wyspa, Diva and Labedzie are item ids given to Levels.Item and to the cutscenes; Pogoda
		/// and LabedzieStan are variable ids. The evaluator theory also uses Labedzie as a variable
		/// id.
		/// </summary>
		const int Wyspa = 2400, Diva = 2401, Labedzie = 2434, Pogoda = 30303, LabedzieStan = 30310;

		// 50: Diva gets the wind melody and sings it; 60: she gets the summer one and sings the next.
		static readonly Cut[] Cutscenes =
		{
			Levels.Root(50, "Diva_Wiatr", Wyspa, AdventureCutsceneMode.Utility, null,
				Levels.Call(51, Wyspa, "OnMusicGivenToDiva", (int)WyspaPogoda.WIND), Levels.Call(52, Wyspa, "ChangeWeatherToLastGivenMusic")),
			Levels.Root(60, "Diva_Lato", Wyspa, AdventureCutsceneMode.Utility, null,
				Levels.Call(61, Wyspa, "OnMusicGivenToDiva", (int)WyspaPogoda.SUMMER), Levels.Call(62, Wyspa, "NextWeather")),
			// The rides (WyspaScene's calls to the controller): 70 onto the lift, 71 the force jump, 72/73 onto and off the
			// grasshopper boat over its bridge, 74 into the small boat, 75/76 out of and into the grasshopper boat along its paths.
			Levels.Root(70, "Winda", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(80, Wyspa, "AttachToElevator")),
			Levels.Root(71, "Skok", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(81, Wyspa, "ForceJump", 0)),
			Levels.Root(72, "Konik_Wsiada", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(82, Wyspa, "GoIntoGrasshopperBoat2")),
			Levels.Root(73, "Konik_Wysiada", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(83, Wyspa, "GoOutGrasshopperBoat2")),
			Levels.Root(74, "Lodka", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(84, Wyspa, "SitDownSmallBoat")),
			Levels.Root(75, "Konik_Wyjscie", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(95, Wyspa, "AttachToGrasshopperBoat"), Levels.Call(97, Wyspa, "GoOutGrasshopperBoat")),
			Levels.Root(76, "Konik_Wejscie", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(96, Wyspa, "GoIntoGrasshopperBoat")),
			// The flies game: 45 starts it, 90-92 each throw a fly down by telekinesis; 48, 53, 55 (a fly fallen) and 47 (the game over) mark variables (expression 10 is 1).
			Levels.Root(45, "Muchy_Start", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Call(85, Wyspa, "OnTelekinesisGameStarted")),
			Levels.Root(90, "Mucha1", 2420, AdventureCutsceneMode.Utility, null, Levels.Call(86, 2420, "OnFlyTelekinesed")),
			Levels.Root(91, "Mucha2", 2421, AdventureCutsceneMode.Utility, null, Levels.Call(87, 2421, "OnFlyTelekinesed")),
			Levels.Root(92, "Mucha3", 2422, AdventureCutsceneMode.Utility, null, Levels.Call(88, 2422, "OnFlyTelekinesed")),
			Levels.Root(48, "Mucha1_Spadla", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Evaluate(93, FlyFallen, 10)),
			Levels.Root(47, "Muchy_Koniec", Wyspa, AdventureCutsceneMode.Utility, null, Levels.Evaluate(94, GameOver, 10)),
		};

		/// <summary>
		/// The cast on the next line requires the loaded scene to be a WyspaScene, so Build only
		/// fits levels loaded with Levels.Load&lt;WyspaScene&gt;.
		/// </summary>
		static void Build(Level l)
		{
			WyspaScene scene = (WyspaScene)l.Scene;
			scene.ItemId = Wyspa;
			scene.gameObject.AddComponent<Camera>();
			scene.Violett = l.Controller;
			// A single "Sounds" transform serves as the flies position, the altar position and
			// both sound slots.
			scene.FliesPosition = scene.AltarPosition = scene.BzyczenieSound = scene.AltarSound2 = Levels.Part("Sounds", Vector3.zero).transform;
			scene.AltarSound = Levels.Sound("AltarSound", 1f);
			scene.Water = new MeshCollider[0];
			// Setting parent to null moves the MUCHY clickable to the scene root, at z 9 like the
			// flies.
			Levels.Clickable("MUCHY", new Vector3(0f, 0f, 9f), Vector3.one).transform.parent = null;

			scene.Diva = Levels.Item<DivaNPC>(Diva, new Vector3(-6f, 1f, 6f), Vector3.one);
			Handler<AnimationHandler>(scene.Diva.gameObject, "Idle1", "Idle2");
			// Fly places each fly at x = itemId - 2421, so flies 2420, 2421 and 2422 stand at x
			// -1, 0 and 1.
			scene.Fly1 = Fly(2420, scene); scene.Fly2 = Fly(2421, scene); scene.Fly3 = Fly(2422, scene);
			scene.AllFlies = Levels.Item<AdventureItem>(2423, new Vector3(0f, 1f, 9f), Vector3.one);

			scene.Swans = Handler<Swans>(Levels.Item<AdventureItem>(Labedzie, new Vector3(6f, 1f, -6f), Vector3.one).gameObject,
				"Labadzie_poz_idle 0", "Labadzie_poz_idle 1", "Labadzie_poz_idle 2", "Labadzie_poz_idle 3", "Labadzie_poz_odplywaja");
			scene.Swans.MeshAnimations1 = Swan(); scene.Swans.MeshAnimations2 = Swan(); scene.Swans.MeshAnimations3 = Swan();
			scene.Swans.SwansAttack = Levels.Sound("SwansAttack", 1f);

			// Violett's controller with the grasshopper boat, the small boat and the elevator; the rides start from the level's cutscenes.
			WyspaController controller = scene.MyController = l.Hero.gameObject.AddComponent<WyspaController>();
			// The CurvePathMover is added already disabled.
			l.Hero.gameObject.AddComponent<CurvePathMover>().enabled = false;
			controller.Scene = scene;
			// The seats fix the tests' expected positions: Violett sitting in the grasshopper boat
			// ends at z -5, and in the small boat at (5, 0, 3).
			controller.grasshopperBoat = Boat("Konik", BoatType.Grasshopper, controller, new Vector3(0f, 0f, -5f));
			controller.smallBoat = Boat("Lodka", BoatType.Small, controller, new Vector3(5f, 0f, 3f));
			// One Elevator serves as both elevator and Winda, and its part carries the down and up
			// clips that the lift test plays.
			controller.elevator = controller.Winda = Levels.Part("Winda", Vector3.zero, "Winda_w_dol", "Winda_w_gore").AddComponent<Elevator>();
			controller.elevator.Anim = controller.elevator.animation;
			controller.elevator.Controller = controller;
			// The lift socket at (5, 0, 5) is where the lift test expects Violett while the lift
			// goes down.
			controller.elevator.ViolettSocket = Levels.Part("WindaSocket", new Vector3(5f, 0f, 5f)).transform;
			ElevatorAnimations liftClips = controller.elevator.gameObject.AddComponent<ElevatorAnimations>();
			liftClips.HandledAnimation = controller.elevator.Anim;
			liftClips.Elevator = controller.elevator;
			SmallboatJumpBridge smallBridge = controller.smallboatJumpBridge = Levels.Part("LodkaMostek", Vector3.zero).AddComponent<SmallboatJumpBridge>();
			// The small boat's jump and sit targets share one transform at (5, 0, 4).
			smallBridge.jumpTargetTransform = smallBridge.sitTargetTransform = Levels.Part("LodkaSkok", new Vector3(5f, 0f, 4f)).transform;
			controller.forceJumpBridge = Levels.Part("SkokMostek", Vector3.zero).AddComponent<ForceJumpBridge>();
			controller.forceJumpBridge.Controller = controller;
			// The force jump path runs from the origin to x -4, which is where the force jump test
			// expects Violett to land.
			controller.JumpLeft = Levels.CurvePath("SkokLewo", Vector3.zero, new Vector3(-4f, 0f, 0f));
			// Both rocks are the same item 2429, so the force jump test can read SkalkaPrawa's
			// collider.
			controller.SkalkaPrawa = controller.SkalkaLewa = Levels.Item<AdventureItem>(2429, new Vector3(-8f, 1f, 0f), Vector3.one);
			GrasshopperBoatJumpBridge bridge = controller.grasshopperBoatJumpBridge = Levels.Part("KonikMostek", Vector3.zero).AddComponent<GrasshopperBoatJumpBridge>();
			bridge.ControllerWyspa = controller;
			// Standing and standing back share one transform at z -3, the z the jump-off case
			// expects. The sit transform is shared by the bridge and the boat at z -5.
			bridge.standTransform = bridge.standBackTransform = Levels.Part("KonikStoi", new Vector3(0f, 0f, -3f)).transform;
			bridge.sitTransform = controller.grasshopperBoat.TransformForViolett = Levels.Part("KonikSiedzi", new Vector3(0f, 0f, -5f)).transform;
			controller.grasshopperBoat.JumpBridge = bridge;
			controller.smallBoat.TransformForViolett = Levels.Part("LodkaSiedzi", new Vector3(5f, 0f, 3f)).transform;

			WeatherChanger weather = scene.Weather = Levels.Part("Weather", Vector3.zero).AddComponent<WeatherChanger>();
			weather.Scene = scene;
			weather.AmbientMaterial = new Material(Shader.Find("Diffuse"));
			weather.materialSources = new Renderer[0];
			weather.Lights = new Light[0];
			weather.ViolettLight = Levels.Part("ViolettLight", Vector3.zero).AddComponent<Light>();
			weather.Thunderbolts = new Piorun[4];
			weather.piorun = new GameObject[4];
			// Four thunderbolts, each a "blysk" part, stored both as GameObjects in piorun and as
			// Piorun components in Thunderbolts at the same index.
			for (int i = 0; i < 4; i++) weather.Thunderbolts[i] = (weather.piorun[i] = Levels.Part("Piorun" + i, Vector3.zero, "blysk")).AddComponent<Piorun>();
			weather.pogoda = new GameObject[5];
			// Five weather parts, each with show and hide clips and a MaterialRenderQueue.
			for (int i = 0; i < 5; i++) (weather.pogoda[i] = Levels.Part("Pogoda" + i, Vector3.zero, "pogoda_show", "pogoda_hide")).AddComponent<MaterialRenderQueue>();
			weather.Altar = Levels.Part("Oltarz", Vector3.zero, "Kamienie_rozbicie");
			weather.ThunderboltSound = Levels.Sound("Grzmot", 1f);
			weather.SoundBzyczenieMuch = Levels.Part("Bzyczenie", Vector3.zero).AddComponent<AudioSource>();
			weather.RainParticleEmitterDeszczowa = Levels.Part("Deszcz", Vector3.zero).AddComponent<ParticleEmitter>();
			weather.RainParticleEmitterBurzowa = Levels.Part("Burza", Vector3.zero).AddComponent<ParticleEmitter>();
			weather.FlaresParticleEmitterPromien = Levels.Part("Promien", Vector3.zero).AddComponent<ParticleEmitter>();
		}

		// A boat whose in and out paths run from its seat to the shore 2 units further along z, over two parts.
		static Boat Boat(string name, BoatType type, WyspaController controller, Vector3 seat)
		{
			// The in and out paths are built the same way. With seat (0, 0, -5), part 0 runs from
			// z -5 to -4 and part 1 from -4 to -3, so getting out ends near z -3, as the haven
			// test expects.
			Boat boat = Levels.Part(name, Vector3.zero).AddComponent<Boat>();
			boat.boatType = type;
			boat.Controller = controller;
			boat.InPathPart0 = Path(name + "In0", seat, seat + Vector3.forward);
			boat.InPathPart1 = Path(name + "In1", seat + Vector3.forward, seat + 2f * Vector3.forward);
			boat.OutPathPart0 = Path(name + "Out0", seat, seat + Vector3.forward);
			boat.OutPathPart1 = Path(name + "Out1", seat + Vector3.forward, seat + 2f * Vector3.forward);
			return boat;
		}

		/// <summary>
		/// A two-point path: transforms named name+"a" at from and name+"b" at to.
		/// </summary>
		static Transform[] Path(string name, Vector3 from, Vector3 to)
		{
			return new[] { Levels.Part(name + "a", from).transform, Levels.Part(name + "b", to).transform };
		}

		/// <summary>
		/// Adds a T to the object and gives it the clips that Levels.Clips sets up on that same
		/// object.
		/// </summary>
		static T Handler<T>(GameObject go, params string[] clips) where T : AnimationHandler
		{
			T handler = go.AddComponent<T>();
			handler.HandledAnimation = Levels.Clips(go, clips);
			return handler;
		}

		/// <summary>
		/// Each call makes its own "Labedz" part at the origin, so the three swans get separate
		/// mesh animation handlers.
		/// </summary>
		static SwanMeshAnimations Swan()
		{
			return Handler<SwanMeshAnimations>(Levels.Part("Labedz", Vector3.zero), "Idle1", "Idle2", "Idle4", "Plywanie", "Wkurzenie");
		}

		static FlyItem Fly(int itemId, WyspaScene scene)
		{
			// Sits at the fly's x and at z 9, next to the MUCHY clickable.
			FlyItem fly = Levels.Item<FlyItem>(itemId, new Vector3(itemId - 2421, 1f, 9f), Vector3.one);
			fly.Scene = scene;
			// The falling end is the fly's own transform. The telekinesis test compares the
			// position animations' transform against it after the fall.
			fly.fallingEndPos = fly.transform;
			fly.PositionAnimations = FlyAnimations(fly, "Pozycja");
			fly.Level2Animations = FlyAnimations(fly, "Poziom2");
			return fly;
		}

		static FlyPositionAnimations FlyAnimations(FlyItem fly, string name)
		{
			// Placed at the fly's current position with the arrive, leave, two position and three
			// falling clips.
			FlyPositionAnimations animations = Handler<FlyPositionAnimations>(Levels.Part(name, fly.transform.position), "Wlatuje", "Wylatuje", "Pozycja 1", "Pozycja 2", "Spada 1", "Spada 2", "Spada 3");
			animations.Fly = fly;
			return animations;
		}

		/// <summary>
		/// Cutscene 50 gives the wind melody and changes the weather to it. Storm is expected, and
		/// the storm clears the swans from the pass.
		/// </summary>
		[Fact]
		public void Divas_melodies_change_the_weather_and_the_storm_drives_the_swans_away()
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			WyspaScene scene = (WyspaScene)AdventureScene.Instance;
			// The level starts sunny with the swans in the way.
			Assert.Equal(WyspaPogoda.Sloneczna, scene.Weather.GetPogodaType());
			Assert.True(scene.AreSwansBlockingPass());

			CutsceneManager.Instance.PlayCutscene(50);
			// RunUntil's result is asserted, so the test fails if the cutscene is still playing
			// after 300 frames.
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.Equal(WyspaPogoda.Burzowa, scene.Weather.GetPogodaType());
			Assert.Equal((int)WyspaPogoda.Burzowa, AdventureManager.Instance.GetVariable(Pogoda));
			Assert.Equal(1, AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_WIND));
			// Expression 294 reads 1 once the wind melody is in.
			Assert.Equal(1, scene.sceneEvaluator.EvaluateExpression(294));
			// The swans leave over later frames, not at once, and their state variable is then 1.
			Assert.True(EngineHost.RunUntil(() => !scene.AreSwansBlockingPass(), 300));
			Assert.Equal(1, AdventureManager.Instance.GetVariable(LabedzieStan));

			CutsceneManager.Instance.PlayCutscene(60);
			Assert.True(EngineHost.RunUntil(() => !CutsceneManager.Instance.IsPlaying, 300));
			Assert.Equal((int)WyspaPogoda.Pochmurna, AdventureManager.Instance.GetVariable(Pogoda));	// the dark melody, which she knows from the start
			Assert.Equal(1, AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_SUMMER));
			AssertNoExceptions();
		}
	
		/// <summary>
		/// Cutscene 70 attaches Violett to the lift. Playing its down clip shrinks her gradually at
		/// the socket, and at the bottom the controller passes to the small boat's bridge.
		/// </summary>
		[Fact]
		public void The_lift_going_down_shrinks_Violett_and_hands_her_to_the_small_boats_bridge()
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			WyspaController controller = ((WyspaScene)AdventureScene.Instance).MyController;
			CutsceneManager.Instance.PlayCutscene(70);
			Assert.True(EngineHost.RunUntil(() => controller.State == ControllerState.Elevator, 60));
			controller.elevator.Anim.Play("Winda_w_dol");
			EngineHost.Frames(10);
			// After 10 frames of the down clip she is mid-shrink, between 0.1 and 0.95 of her
			// scale.
			Assert.InRange(Levels.Current.Hero.Scale, 0.1f, 0.95f);
			Assert.Equal(new Vector3(5f, 0f, 5f), Levels.Current.Hero.transform.position);
			Assert.True(EngineHost.RunUntil(() => controller.State == ControllerState.SmallboatJumpBridge, 120));
			Assert.True(controller.elevator.IsDown());
			// Once handed on, she is below a tenth of her scale.
			Assert.InRange(Levels.Current.Hero.Scale, 0f, 0.1f);
			AssertNoExceptions();
		}

		/// <summary>
		/// Cutscene 71 forces the jump, and the controller returns to the walk surface at the end
		/// of the JumpLeft path.
		/// </summary>
		[Fact]
		public void A_force_jump_flies_Violett_over_to_the_right_rock()
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			WyspaController controller = ((WyspaScene)AdventureScene.Instance).MyController;
			CutsceneManager.Instance.PlayCutscene(71);
			Assert.True(EngineHost.RunUntil(() => controller.State == ControllerState.ForceJump, 60));
			Assert.True(EngineHost.RunUntil(() => controller.State == ControllerState.Walkmesh, 300));
			// Compared to one decimal place, so any x from -4.05 to -3.95 passes.
			Assert.Equal(-4f, Levels.Current.Hero.transform.position.x, 1);
			Assert.Equal(4, AdventureManager.Instance.GetVariable(ViolettStan));
			Assert.True(controller.SkalkaPrawa.GetComponent<Collider>().enabled);
			AssertNoExceptions();
		}

		// Over its bridge Violett jumps onto the grasshopper boat and sits on it, or jumps off it onto the walk surface.
		[Theory]
		[InlineData(72, ControllerState.Boat, 5, -5f)]
		[InlineData(73, ControllerState.Walkmesh, 0, -3f)]
		public void Violett_jumps_onto_and_off_the_grasshopper_boat(int cutscene, ControllerState state, int violettStan, float z)
		{
			// Both cases first pass through the SmallboatJumpBridge state; the second wait then
			// checks the state each case ends in.
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			WyspaController controller = ((WyspaScene)AdventureScene.Instance).MyController;
			CutsceneManager.Instance.PlayCutscene(cutscene);
			Assert.True(EngineHost.RunUntil(() => controller.State == ControllerState.SmallboatJumpBridge, 60));
			Assert.True(EngineHost.RunUntil(() => controller.State == state, 300));
			EngineHost.Frames(10);
			Assert.Equal(violettStan, AdventureManager.Instance.GetVariable(ViolettStan));
			// Precision 0 rounds to whole units, so z -5 for sitting and -3 for standing.
			Assert.Equal(z, Levels.Current.Hero.transform.position.z, 0);
			AssertNoExceptions();
		}

		/// <summary>
		/// Cutscene 74 seats Violett in the small boat, shrunk to the lift's small-boat scale at
		/// the boat's seat (5, 0, 3).
		/// </summary>
		[Fact]
		public void Violett_sits_down_in_the_small_boat_at_its_size()
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			CutsceneManager.Instance.PlayCutscene(74);
			EngineHost.Frames(10);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(ViolettStan));
			Assert.Equal(Elevator._SMALLBOAT_SCALE, Levels.Current.Hero.Scale);
			Assert.Equal(new Vector3(5f, 0f, 3f), Levels.Current.Hero.transform.position);
			AssertNoExceptions();
		}

		// The boat has come to the haven: Violett gets out along its out paths onto the walk surface, then back in, and it sets off.
		[Fact]
		public void Violett_gets_out_of_the_grasshopper_boat_and_back_in_along_its_paths()
		{
			// Extends Build with what the grasshopper boat needs for its transport sequence: item
			// id 2430, the idle and departure clips, a motor sound and a particle part.
			Levels.Load<WyspaScene>(Location.Wyspa, l =>
			{
				Build(l);
				GameObject boat = ((WyspaScene)l.Scene).MyController.grasshopperBoat.gameObject;
				boat.AddComponent<AdventureItem>().ItemId = 2430;
				GrasshopperBoatAnimations clips = Handler<GrasshopperBoatAnimations>(boat, GrasshopperBoatAnimations.CLIP_IDLE, GrasshopperBoatAnimations.CLIP_ODPLYWA);
				clips.MotorekSound = Levels.Sound("Motorek", 1f);
				clips.KliwaterParticles = Levels.Part("Kliwater", Vector3.zero);
				clips.KliwaterParticles.AddComponent<ParticleEmitter>();
			}, Cutscenes);
			WyspaController controller = ((WyspaScene)AdventureScene.Instance).MyController;
			Transform hero = Levels.Current.Hero.transform;
			// Cutscene 75 attaches Violett to the boat, then walks her out along the out paths.
			// She ends around z -3, two units along z from the seat at -5.
			CutsceneManager.Instance.PlayCutscene(75);
			Assert.True(EngineHost.RunUntil(() => controller.State == ControllerState.Walkmesh, 600));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(ViolettStan));
			Assert.InRange(hero.position.z, -3.2f, -2.8f);

			// Cutscene 76 walks her back in along the in paths. The wait ends once the boat's
			// animations report the transport sequence going on.
			CutsceneManager.Instance.PlayCutscene(76);
			Assert.True(EngineHost.RunUntil(() => controller.grasshopperBoat.GetComponent<GrasshopperBoatAnimations>().TransportSequenceContinues, 600));
			Assert.Equal(ControllerState.Boat, controller.State);
			Assert.Equal(AttachedToState.Idle, controller.grasshopperBoat.State);
			Assert.Equal(5, AdventureManager.Instance.GetVariable(ViolettStan));
			// Her position is checked one frame after the states, at the seat (0, 0, -5).
			EngineHost.Frame();
			Assert.Equal(new Vector3(0f, 0f, -5f), hero.position);
			AssertNoExceptions();
		}

		/// <summary>
		/// Cutscene 45 starts the game. Cutscenes 90 to 92 each throw one fly down, and the game
		/// ends only after all three.
		/// </summary>
		[Fact]
		public void Flies_thrown_down_by_telekinesis_fall_and_end_the_flies_game()
		{
			Levels.Load<WyspaScene>(Location.Wyspa, Build, Cutscenes);
			WyspaScene scene = (WyspaScene)AdventureScene.Instance;
			CutsceneManager.Instance.PlayCutscene(45);
			EngineHost.Frames(5);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Muchy));
			// GameOver is cleared here, so the wait for 1 further down can only pass once the game
			// sets it again.
			AdventureManager.Instance.SetVariable(GameOver, 0);
			CutsceneManager.Instance.PlayCutscene(90);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(FlyFallen) == 1, 300));
			// After one fly falls the game is still on (Muchy stays 1), and that fly's position
			// animations rest at its falling end.
			Assert.True(scene.Fly1.Telekinesed);
			Assert.Equal(scene.Fly1.fallingEndPos.position, scene.Fly1.PositionAnimations.transform.position);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(Muchy));
			CutsceneManager.Instance.PlayCutscene(91);
			EngineHost.Frames(5);
			CutsceneManager.Instance.PlayCutscene(92);
			// The third throw ends the game: Muchy drops to 0 and the buzzing source is muted.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(GameOver) == 1, 300));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(Muchy));
			Assert.True(scene.Weather.SoundBzyczenieMuch.mute);
			AssertNoExceptions();
		}

		/// <summary>
		/// Each row sets one variable and reads one expression: 235 gives 1 for Pogoda 1 and 0 for
		/// 4, 294 gives 1 for Labedzie 3 and 0 for 0, and 333 gives 1 for LabedzieStan 1.
		/// </summary>
		[Theory]
		[InlineData(235, Pogoda, 1, 1)]
		[InlineData(235, Pogoda, 4, 0)]
		[InlineData(294, Labedzie, 3, 1)]
		[InlineData(294, Labedzie, 0, 0)]
		[InlineData(333, LabedzieStan, 1, 1)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// Loaded without the cutscene table, since no cutscene is played.
			Levels.Load<WyspaScene>(Location.Wyspa, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
