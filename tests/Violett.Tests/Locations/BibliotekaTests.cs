/*
 * Checks the Biblioteka location; Build fills BibliotekaScene with the symbol puzzle, three books
 * with six pages and six weathers each, the mole manager with three boxes and three moles, and the
 * levitating candy. Each test loads the scene with Build and with the cutscenes it needs, often
 * setting variables in the same callback so they are already in place when the scene loads. The
 * tests then click, drag or play cutscenes and step frames through EngineHost. Finally they check
 * the adventure variables, the puzzle objects' states and the positions of boxes and candy.
 */
using UnityEngine;
using Xunit;

namespace Violett.Tests
{
	public class BibliotekaTests : GameTest
	{
		/// <summary>
		/// Both are variable ids; the cutscenes below pass 10 to Marker through Levels.Evaluate,
		/// and the tests then read 7 from it.
		/// </summary>
		const int Symbole = 30223, Marker = 30144;
		/// <summary>
		/// Good marks the symbols to click: indexes 0, 1, 2, 4 and 6, five out of ten.
		/// </summary>
		static readonly bool[] Good = { true, true, true, false, true, false, true, false, false, false };

		/// <summary>
		/// Symbols lie in a row 2 apart along x, from -9 at index 0 to 9 at index 9.
		/// </summary>
		static Vector3 SymbolAt(int i) { return new Vector3(-9f + 2f * i, 1f, 4f); }

		// The symbols, the books and the moles' boxes as the Biblioteka scene holds them.
		static void Build(Level l)
		{
			// Build is only passed to Load<BibliotekaScene>, so the cast holds in these tests.
			BibliotekaScene scene = (BibliotekaScene)l.Scene;
			BibliotekaSymbole symbole = scene.minigraSymbole = Levels.Part("Symbole", Vector3.zero).AddComponent<BibliotekaSymbole>();
			symbole.broadcastCollider = new System.Collections.Generic.List<BroadcastCollider>();
			symbole.redSymbols = new GameObject[10];
			symbole.yellowSymbols = new GameObject[10];
			// Each symbol gets a clickable collider plus a red and a yellow object at the same
			// point.
			for (int i = 0; i < 10; i++)
			{
				symbole.broadcastCollider.Add(Levels.Clickable("Symbol" + i, SymbolAt(i), new Vector3(1.5f, 1f, 1.5f)));
				symbole.redSymbols[i] = Levels.Part("Red" + i, SymbolAt(i), "red");
				symbole.yellowSymbols[i] = Levels.Part("Yellow" + i, SymbolAt(i), "yellow");
				// Making the single clip the default lets a Play call without a clip name play it.
				symbole.redSymbols[i].animation.clip = symbole.redSymbols[i].animation.GetClip("red");
				symbole.yellowSymbols[i].animation.clip = symbole.yellowSymbols[i].animation.GetClip("yellow");
			}
			scene.minigraKsiegi = Levels.Part("Ksiegi", Vector3.zero).AddComponent<BibliotekaKsiegi>();
			MoleManager moles = scene.moleManager = Levels.Part("MoleManager", Vector3.zero).AddComponent<MoleManager>();
			moles.box = new GameObject[3];
			moles.boxShadow = new GameObject[3];
			moles.boxSpawn = new Transform[3];
			moles.boxTarget = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				// Boxes are clickable and start at their spawn points; their targets lie 2 units
				// further along -z, at z = -8.
				moles.box[i] = Levels.Clickable("Box" + i, new Vector3(-6f + 3f * i, 1f, -6f), Vector3.one).gameObject;
				moles.boxShadow[i] = Levels.Part("BoxShadow" + i, Vector3.zero);
				moles.boxSpawn[i] = Levels.Part("BoxSpawn" + i, new Vector3(-6f + 3f * i, 1f, -6f)).transform;
				moles.boxTarget[i] = Levels.Part("BoxTarget" + i, new Vector3(-6f + 3f * i, 1f, -8f)).transform;
				moles.box[i].AddComponent<MaterialRenderQueue>();
			}
			// BuildMoles needs moles.box and moles.boxShadow filled, since it hands box i and
			// shadow i to agent i.
			BuildMoles(moles);
			BuildBooks(scene.minigraKsiegi);
			BibliotekaCukierek candy = Levels.Item<BibliotekaCukierek>(CandyItem, new Vector3(8f, 1f, 8f), Vector3.one);
			candy.startPosition = Levels.Part("CandyStart", new Vector3(8f, 1f, 8f)).transform;
			candy.candy = Levels.Part("Candy", candy.transform.position, "Hide", "Show", "Idle");
			candy.pathMover = candy.gameObject.AddComponent<CurvePathMover>();
			candy.pathMover.looker = candy.gameObject.AddComponent<CurvePathLooker>();
			// Three paths run from the origin to CandyEnd(i).
			candy.path = new CurvePaths[3];
			for (int i = 0; i < 3; i++)
			{
				candy.path[i] = Levels.Part("CandyPath" + i, Vector3.zero).AddComponent<CurvePaths>();
				foreach (Vector3 at in new[] { Vector3.zero, CandyEnd(i) })
				{
					WayPoint point = Levels.Part("CandyPoint", at).AddComponent<WayPoint>();
					// A speed of 100 on every waypoint keeps a flight short enough for the candy
					// test's 300-frame wait.
					point.speed = 100f;
					candy.path[i].waypoints.Add(point);
				}
			}
		}

		/// <summary>
		/// CandyItem and MoleItem are item ids, with MoleItem + i for mole i, and MoleItem also
		/// keys the first mole's state variable; Pac, OnUse and TakeBox are cutscene ids.
		/// </summary>
		const int CandyItem = 1249, MoleItem = 1203, Pac = 58, OnUse = 55, TakeBox = 61;
		/// <summary>
		/// Moles stand 3 apart along x at z = 0; CandyEnd(2) is (2, 1, 8).
		/// </summary>
		static Vector3 MoleAt(int i) { return new Vector3(-6f + 3f * i, 1f, 0f); }
		static Vector3 CandyEnd(int i) { return new Vector3(-4f + 3f * i, 1f, 8f); }

		// The three moles: an NPC each (its collider, sound, particles and idle) and its agent, whose clips the cutscenes and
		// its own box-carrying clips play, with the events the moles' animations send.
		static void BuildMoles(MoleManager moles)
		{
			moles.molAgent = new MolusikAgent[3];
			moles.molNPC = new MolusikNPC[3];
			for (int i = 0; i < 3; i++)
			{
				MolusikNPC npc = moles.molNPC[i] = Levels.Item<MolusikNPC>(MoleItem + i, MoleAt(i), Vector3.one);
				npc.manager = moles;
				// moldId, boxVarId and the array index are all i, so mole i, agent i and box i
				// belong together.
				npc.moldId = i;
				npc.molSfx = Levels.Sound("MolSfx" + i, 1f);
				npc.particle = npc.gameObject.AddComponent<ParticleSystem>();
				npc.gameObject.AddComponent<NPCIdleController>();
				MolusikAgent agent = moles.molAgent[i] = Levels.Part("MolAgent" + i, MoleAt(i), "mol_run", "mol_dinner", "mol_take_box", "mol_box_put_" + i).AddComponent<MolusikAgent>();
				// Unity sends these events by function name to the agent's GameObject: TakeBox
				// halfway through the take clip, then PutBox halfway through and PlayAgain at the
				// end of the mole's own put clip.
				agent.animation.GetClip("mol_take_box").AddEvent(new AnimationEvent { time = 0.5f, functionName = "TakeBox" });
				agent.animation.GetClip("mol_box_put_" + i).AddEvent(new AnimationEvent { time = 0.5f, functionName = "PutBox" });
				agent.animation.GetClip("mol_box_put_" + i).AddEvent(new AnimationEvent { time = 1f, functionName = "PlayAgain" });
				// mol is a separate part's Animation holding the named clips the agent plays.
				agent.mol = Levels.Part("Mol" + i, MoleAt(i), "Lot", "ZabieranieKlocka", "LatanieZKlockiem", "UkladanieKlockow", "Run", "Siedzenie", "JedzenieWLocie", "Wychylanie", "Hide").animation;
				agent.npc = npc;
				agent.boxVarId = i;
				agent.boxObject = moles.box[i];
				agent.boxShadow = moles.boxShadow[i];
				// The mole test expects the carried box to hang from this socket.
				agent.boxSocket = Levels.Part("BoxSocket" + i, MoleAt(i));
			}
		}

		// The three books (lower, right, upper): two page colliders each, swiped sideways; six pages with their flip
		// clips, and a weather for each page; the moth's page and the candy that fall from them.
		static void BuildBooks(BibliotekaKsiegi ksiegi)
		{
			KsiegaItem[] books = new KsiegaItem[3];
			for (int b = 0; b < 3; b++)
			{
				// Books lie at x = -6, 0 and 6 along z = -3, and each book's two colliders sit one
				// unit to its left and right.
				Vector3 at = new Vector3(-6f + 6f * b, 1f, -3f);
				KsiegaItem book = books[b] = Levels.Part("Ksiega" + b, at).AddComponent<KsiegaItem>();
				// ItemIds 1210, 1211 and 1212 belong to the lower, right and upper book; Id is the
				// same number as a string.
				book.ItemId = 1210 + b;
				book.Id = book.ItemId.ToString();
				book.ksiegaId = b;
				book.main = ksiegi;
				book.gestureType = GestureType.Swipe;
				book.Colliders = new[] { Levels.Clickable("KsiegaLeft" + b, at + Vector3.left, new Vector3(2f, 1f, 2f)), Levels.Clickable("KsiegaRight" + b, at + Vector3.right, new Vector3(2f, 1f, 2f)) };
				string swipe = book.ItemId == 1210 ? "KsiegaDolna_SwipeDirection" : book.ItemId == 1211 ? "KsiegaPrawa_SwipeDirection" : "KsiegaGorna_SwipeDirection";
				// The entries pair angles from 45 to 135 degrees with varValue 0 and angles from
				// 225 to 315 with varValue 1, both on the book's own swipe variable.
				book.angleData = new System.Collections.Generic.List<AdventureItem.AngleData> {
					new AdventureItem.AngleData { length = 1f, variable = swipe, varValue = 0, minAngle = 45f, maxAngle = 135f },
					new AdventureItem.AngleData { length = 1f, variable = swipe, varValue = 1, minAngle = 225f, maxAngle = 315f } };
				KsiegaData data = book.ksiega = book.gameObject.AddComponent<KsiegaData>();
				data.main = ksiegi;
				// KsiegaData and BibliotekaPogoda refer to each other through animacja and
				// ksiegaData, and both point back to ksiegi.
				BibliotekaPogoda weather = data.animacja = book.gameObject.AddComponent<BibliotekaPogoda>();
				weather.ksiegaData = data;
				weather.ksiegi = ksiegi;
				weather.weather = new BibliotekaPogoda.Weather[6];
				data.model = new KsiegaModel[6];
				for (int p = 0; p < 6; p++)
				{
					// animationClips keeps the order Start, Flip, End, and each page has a weather
					// of the same index with Start, Idle and End.
					GameObject page = Levels.Part("Page" + b + p, at, "Start", "Flip", "End");
					// Each page gets its own Diffuse material.
					page.renderer.material = new Material(Shader.Find("Diffuse"));
					data.model[p] = new KsiegaModel { kartka = page, ksiegaData = data, animationClips = new[] { page.animation.GetClip("Start"), page.animation.GetClip("Flip"), page.animation.GetClip("End") } };
					GameObject sky = Levels.Part("Weather" + b + p, at, "Start", "Idle", "End");
					// dropObj is empty, so no weather has anything to drop.
					weather.weather[p] = new BibliotekaPogoda.Weather { parent = sky, main = weather, dropObj = new GameObject[0], animationClip = new[] { sky.animation.GetClip("Start"), sky.animation.GetClip("Idle"), sky.animation.GetClip("End") } };
				}
			}
			ksiegi.ksiega_dolna = books[0];
			ksiegi.ksiega_prawa = books[1];
			ksiegi.ksiega_gorna = books[2];
			// kartkaMol, kartkaCollider and cukierek all start inactive; the swipe test expects
			// kartkaMol active right after the first flip.
			ksiegi.kartkaMol = Levels.Part("KartkaMol", Vector3.zero, "Kartka_spada", "Kartka_spada_dalej");
			ksiegi.kartkaMol.AddComponent<MaterialRenderQueue>();
			ksiegi.kartkaMol.SetActive(false);
			ksiegi.kartkaFall = new Material(Shader.Find("Diffuse"));
			// kartkaNormal keeps the material the page part already had, while kartkaFall is a
			// separate Diffuse one.
			ksiegi.kartkaNormal = ksiegi.kartkaMol.renderer.material;
			ksiegi.kartkaCollider = Levels.Part("KartkaCollider", Vector3.zero);
			ksiegi.kartkaCollider.SetActive(false);
			ksiegi.cukierek = Levels.Part("Cukierek", Vector3.zero, "Cukierek_3");
			ksiegi.cukierek.SetActive(false);
		}

		[Fact]
		public void Clicking_the_five_right_symbols_lights_them_and_solves_the_symbol_puzzle()
		{
			BibliotekaScene scene = null;
			Levels.Load<BibliotekaScene>(Location.Biblioteka, l => { Build(l); scene = (BibliotekaScene)l.Scene; },
				// 49: the symbol's animation that calls back the scene; 4: the puzzle solved.
				Levels.Root(49, "Symbol_Click", -1, AdventureCutsceneMode.Utility, null, Levels.Call(50, -2, "OnSymbolAnimationFinished", 0)),
				Levels.Root(4, "Symbole_Done", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(5, Marker, 10)));
			// Symbole starts at 1, and the test waits for it to reach 2 once the five good symbols
			// are clicked.
			AdventureManager.Instance.SetVariable(Symbole, 1);
			for (int i = 0; i < 10; i++)
			{
				// Only the symbols marked in Good are clicked, in index order.
				if (!Good[i]) continue;
				Levels.ClickWorld(SymbolAt(i));
				// A click lights the red object at once, before any frame runs.
				Assert.True(scene.minigraSymbole.redSymbols[i].activeSelf);
				// Five frames between clicks let cutscene 49's callback run before the next click.
				EngineHost.Frames(5);
			}
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Symbole) == 2, 200));
			Assert.Equal(7, AdventureManager.Instance.GetVariable(Marker));
			// Afterwards yellow shows on symbol 0, a good one, and stays hidden on symbol 3, which
			// is not in Good.
			Assert.True(EngineHost.RunUntil(() => scene.minigraSymbole.yellowSymbols[0].activeSelf, 100));
			Assert.False(scene.minigraSymbole.yellowSymbols[3].activeSelf);
			AssertNoExceptions();
		}

		[Fact]
		public void Swiping_the_lower_book_flips_its_page_drops_the_moths_page_and_plays_the_pages_weather()
		{
			BibliotekaScene scene = null;
			Levels.Load<BibliotekaScene>(Location.Biblioteka, l => { Build(l); scene = (BibliotekaScene)l.Scene; },
				Levels.Root(21, "KsiegaDolna_FlipLeft", 1210, AdventureCutsceneMode.Utility, null, Levels.Call(22, 1210, "OnFlip", 0)));
			// ksiega_dolna is book 0, ItemId 1210.
			KsiegaData book = scene.minigraKsiegi.ksiega_dolna.ksiega;
			// (-5, 1, -3) is book 0's right collider, one unit right of its centre at x = -6; the
			// drag ends 2 units further right.
			Vector3 right = new Vector3(-5f, 1f, -3f);
			Levels.Drag(Camera.main.WorldToScreenPoint(right), Camera.main.WorldToScreenPoint(right + Vector3.right * 2f));
			Assert.Equal(KsiegaData.KsiegaState.Flipping, book.State);
			// Variable 1243 is 1 as soon as the drag returns, together with the flipping state and
			// the shown kartkaMol.
			Assert.Equal(1, AdventureManager.Instance.GetVariable(1243));
			Assert.True(scene.minigraKsiegi.kartkaMol.activeSelf);

			// The page id becomes 1, weather[1] appears, and once the book is back in state None
			// that weather ends.
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable("KsiegaDolna_PageId") == 1, 100));
			Assert.True(EngineHost.RunUntil(() => book.animacja.weather[1].parent.activeSelf, 100));
			Assert.Equal(1, book.animacja.curr_index);
			Assert.True(EngineHost.RunUntil(() => book.State == KsiegaData.KsiegaState.None, 300));
			Assert.True(EngineHost.RunUntil(() => !book.animacja.weather[1].parent.activeSelf, 100));
			AssertNoExceptions();
		}

		// Flip cutscenes 20 + 2 * book (back) and 21 + 2 * book (forward), books: 0 lower, 1 right, 2 upper. The upper book
		// on page 3 or 5 with the right one on 5 or 4 starts the rainbow bridge (13, once: 30208); the lower on 1 or 4 with
		// the right on 4 or 1 the ice bridge (12, once: 30209).
		[Theory]
		[InlineData(new[] { 22, 25, 25, 25 }, 30208)]	// right 5, upper 3
		[InlineData(new[] { 24, 22, 22 }, 30208)]	// upper 5, right 4
		[InlineData(new[] { 21, 22, 22 }, 30209)]	// lower 1, right 4
		[InlineData(new[] { 20, 20, 23 }, 30209)]	// lower 4, right 1
		public void Pairs_of_book_pages_start_the_rainbow_and_ice_bridges(int[] flips, int bridge)
		{
			Cut[] cuts = new Cut[8];
			// For i from 0 to 5, cutscene 20 + i on item 1210 + i / 2 calls OnFlip with 1 - i % 2,
			// so 20, 22 and 24 pass 1 and 21, 23 and 25 pass 0; i = 5, for example, is cutscene 25
			// on item 1212 with 0.
			for (int i = 0; i < 6; i++) cuts[i] = Levels.Root(20 + i, "Flip" + i, 1210 + i / 2, AdventureCutsceneMode.Utility, null, Levels.Call(120 + i, 1210 + i / 2, "OnFlip", 1 - i % 2));
			// Each bridge cutscene passes 10 to its own variable, which the test then reads back
			// as 7.
			cuts[6] = Levels.Root(12, "IceBridge", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(112, 30209, 10));
			cuts[7] = Levels.Root(13, "RainbowBridge", -1, AdventureCutsceneMode.Utility, null, Levels.Evaluate(113, 30208, 10));
			Levels.Load<BibliotekaScene>(Location.Biblioteka, Build, cuts);
			foreach (int flip in flips)
			{
				AdventureScene.Instance.PlayCutscene(flip);
				// 50 frames per flip let each flip finish before the next one starts.
				EngineHost.Frames(50);
			}
			Assert.Equal(7, AdventureManager.Instance.GetVariable(bridge));
			// 30208 + 30209 - bridge is the other bridge's variable (30209 when bridge is 30208),
			// and it must stay 0.
			Assert.Equal(0, AdventureManager.Instance.GetVariable(30208 + 30209 - bridge));
			AssertNoExceptions();
		}

		[Fact]
		public void A_hiding_mole_clicked_goes_to_dinner_and_one_that_takes_a_box_carries_it_to_the_first_free_place()
		{
			MoleManager moles = null;
			// The first mole starts as ChowaSie; TakeBox plays mol_take_box on MolAgent0 through a
			// raw AnimationSceneObject node whose fields are written in order.
			Levels.Load<BibliotekaScene>(Location.Biblioteka, l => { Build(l); moles = ((BibliotekaScene)l.Scene).moleManager; AdventureManager.Instance.SetVariable(MoleItem, (int)MolusikNPC.MolState.ChowaSie); },
				Levels.Root(Pac, "Mol_1_Pac", MoleItem, AdventureCutsceneMode.Utility, null, Levels.Evaluate(Pac + 100, Marker, 10)),
				Levels.Root(OnUse, "Mol_1OnUse", MoleItem, AdventureCutsceneMode.Utility, null, Levels.Call(OnUse + 100, MoleItem, "TakeBox")),
				Levels.Root(TakeBox, "Mol_1_TakeBox", MoleItem, AdventureCutsceneMode.Utility, null,
					Levels.Node(CutsceneType.AnimationSceneObject, TakeBox + 100, 0, w => { w.Write("MolAgent0"); w.Write((int)Violett.Sound.SequencePlayMode.Play); w.Write(1); w.Write("mol_take_box"); w.Write(0); })));
			// At load box 0 lies at its spawn point with its shadow shown.
			Assert.Equal(moles.boxSpawn[0].position, moles.box[0].transform.position);
			Assert.True(moles.boxShadow[0].activeSelf);

			MolusikNPC mole = moles.molNPC[0];
			// The click waits until the mole's collider is enabled.
			Assert.True(EngineHost.RunUntil(() => mole.collider.enabled, 400));
			Levels.ClickWorld(MoleAt(0));
			// The click moves the state from ChowaSie to JeObiad at once, and the Pac cutscene
			// then writes Marker.
			Assert.Equal((int)MolusikNPC.MolState.JeObiad, AdventureManager.Instance.GetVariable(MoleItem));
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(Marker) == 7, 30));

			// OnUse calls TakeBox on the mole item, which the test expects to set variable 30226
			// to 1 and leave 1239 at 0.
			AdventureScene.Instance.PlayCutscene(OnUse);
			EngineHost.Frames(2);
			Assert.Equal(1, AdventureManager.Instance.GetVariable(30226));
			Assert.Equal(0, AdventureManager.Instance.GetVariable(1239));
			Assert.True(EngineHost.RunUntil(() => !moles.boxShadow[0].activeSelf, 100));
			// While carried, the box hangs from the agent's boxSocket with its shadow hidden.
			Assert.Equal(moles.molAgent[0].boxSocket.transform, moles.box[0].transform.parent);
			Assert.True(EngineHost.RunUntil(() => Vector3.Distance(moles.box[0].transform.position, moles.boxTarget[0].position) < 0.05f, 300));
			// Once it reaches boxTarget[0] the box is unparented and the mole's state becomes
			// BawiSie.
			Assert.Null(moles.box[0].transform.parent);
			Assert.Equal((int)MolusikNPC.MolState.BawiSie, AdventureManager.Instance.GetVariable(MoleItem));
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(9, false)]	// the box still lies where it fell
		[InlineData(2, true)]	// the mole has put it in the third place
		public void The_moles_boxes_lie_where_their_variables_say(int place, bool placed)
		{
			MoleManager moles = null;
			// Variable 1240 is set before the scene starts and decides box 1's place: 9 leaves it
			// at boxSpawn[1], while 2 puts it at boxTarget[2].
			Levels.Load<BibliotekaScene>(Location.Biblioteka, l => { Build(l); moles = ((BibliotekaScene)l.Scene).moleManager; AdventureManager.Instance.SetVariable(1240, place); });
			Assert.Equal((placed ? moles.boxTarget[2] : moles.boxSpawn[1]).position, moles.box[1].transform.position);
			Assert.Equal(!placed, moles.boxShadow[1].activeSelf);
			// A placed box shows the Walk cursor, an unplaced one Hand.
			Assert.Equal(placed ? AdventureItemHintIcon.Walk : AdventureItemHintIcon.Hand, moles.box[1].GetComponent<BroadcastCollider>().cursor);
		}

		[Fact]
		public void A_mole_takes_its_box_only_to_a_place_no_saved_box_holds()
		{
			MoleManager moles = null;
			Levels.Load<BibliotekaScene>(Location.Biblioteka, l =>
			{
				Build(l);
				moles = ((BibliotekaScene)l.Scene).moleManager;
				// With 1239 at 1 and 1240 at 0, places 1 and 0 are held by saved boxes, so
				// GetBoxId(2) has to answer 2, the one place left.
				AdventureManager.Instance.SetVariable(1239, 1);
				AdventureManager.Instance.SetVariable(1240, 0);
			});
			Assert.Equal(2, moles.GetBoxId(2));
		}

		[Fact]
		public void The_levitating_candy_flies_its_path_and_hides()
		{
			Levels.Load<BibliotekaScene>(Location.Biblioteka, Build,
				Levels.Root(52, "Talk_Cukierek3", CandyItem, AdventureCutsceneMode.Utility, null, Levels.Call(152, CandyItem, "FlyStart", 2)));
			BibliotekaCukierek candy = Object.FindObjectOfType<BibliotekaCukierek>();
			Assert.False(candy.candy.activeSelf);
			// The variable is set to 1 before the flight, and its return to 0 marks the end of the
			// flight.
			AdventureManager.Instance.SetVariable(CandyItem, 1);
			AdventureScene.Instance.PlayCutscene(52);
			EngineHost.Frame();
			Assert.True(candy.candy.activeSelf);
			Assert.True(EngineHost.RunUntil(() => AdventureManager.Instance.GetVariable(CandyItem) == 0, 300));
			Assert.True(Vector3.Distance(CandyEnd(2), candy.transform.position) < 0.01f);
			AssertNoExceptions();
		}

		[Theory]
		[InlineData(2, Symbole, 0, 1)]
		[InlineData(2, Symbole, 1, 0)]
		[InlineData(13, 30212, 3, 1)]
		[InlineData(13, 30212, 2, 0)]
		[InlineData(16, 30248, 2, 3)]
		public void The_evaluator_answers_from_the_variables(int expression, int variable, int value, int expected)
		{
			// Each row gives an expression id, a variable, its value and the expected answer; for
			// example, expression 16 gives 3 with 30248 at 2.
			Levels.Load<BibliotekaScene>(Location.Biblioteka, Build);
			AdventureManager.Instance.SetVariable(variable, value);
			Assert.Equal(expected, AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expression));
		}
	}
}
