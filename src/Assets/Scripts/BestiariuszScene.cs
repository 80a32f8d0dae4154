/*
 * Drives a page-turning book scene. Awake lists the unlocked pages, and Start scales the book,
 * hooks up input and a TextBuffer, and plays the opening clip. Click and Drag turn horizontal
 * swipes into the "1stPage" (back) and "2ndPage" (forward) clips, with a speed taken from the
 * swipe velocity. PageStarter either starts those clips or reverses a turn already in motion.
 * Update watches the animation's start and end edges: at the start PageChanger swaps textures and
 * blocker objects, and at the end the page index and buffer advance. Back fades out and loads
 * "menu".
 */
using System.Collections.Generic;
using UnityEngine;

public class BestiariuszScene : MonoBehaviour
{
	private const int LOAD_PAGES_AT_START = 21;

	private const int LOAD_PAGES_DURING = 21;

	public SoundSystem soundSystem;

	public Fade fade;

	public Camera cam;

	public GameObject ksiega;

	public Button back;

	public ButtonBase pad;

	public Material matLewy;

	public Material matPrawy;

	public GameObject[] zaslepy;

	public GameObject[] zaslepyLeft;

	public GameObject[] zaslepyRight;

	public string[] pages;

	/// <summary>
	/// Holds the clip last requested while idle; Update hands it to PageChanger when that clip
	/// begins playing.
	/// </summary>
	private string ututu = string.Empty;

	private float screenWid;

	private float power;

	private bool autodrag;

	private float LastPos;

	private float FirstPos;

	private bool StartDrag;

	private TextBuffer buffer;

	private Anim a;

	private int page;

	private void CalcSize()
	{
		// Divides the book's x and y scale by the larger viewport extent of all its renderers
		// combined, so it fills the viewport on that axis. For example, an extent of 0.5 doubles
		// the scale.
		Renderer[] componentsInChildren = ksiega.gameObject.GetComponentsInChildren<Renderer>();
		Bounds bounds = componentsInChildren[0].bounds;
		for (int i = 1; i < componentsInChildren.Length; i++)
		{
			bounds.Encapsulate(componentsInChildren[i].bounds);
		}
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		min = Camera.main.WorldToViewportPoint(bounds.min);
		max = Camera.main.WorldToViewportPoint(bounds.max);
		float width = max.x - min.x;
		float height = max.y - min.y;
		float size = Mathf.Max(width, height);
		Vector3 localScale = ksiega.transform.localScale;
		localScale.x /= size;
		localScale.y /= size;
		ksiega.transform.localScale = localScale;
	}

	public void Button_Back(InputPhase inputPhase, ButtonBase button)
	{
		// Ignored while a page turn is playing.
		if (inputPhase == InputPhase.InputBegan && !a.animation.isPlaying)
		{
			if (a.curentName == "1stPage")
			{
				matPrawy.mainTexture = matLewy.mainTexture;
			}
			if (page == 0)
			{
				BonesVisible(zaslepy, false);
			}
			a.Change("Zamkniecie", 0f);
			TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
			fade.FadeFinished += Unload;
			fade.FadeOut(1.5f);
			soundSystem = null;
			SoundSystem.LeaveLocation();
		}
	}

	/// <summary>
	/// A tap that began with nothing playing turns back or forward depending on which screen half
	/// it hit. Releasing during a turn lets it finish at speed 1.
	/// </summary>
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			float x = Input.mousePosition.x;
			FirstPos = x;
			LastPos = x;
			if (!a.animation.isPlaying)
			{
				StartDrag = false;
			}
			else
			{
				StartDrag = true;
			}
		}
		if (inputPhase != InputPhase.InputEnded)
		{
			return;
		}
		if (a.animation.isPlaying)
		{
			// A slow release before the clip's midpoint reverses into the opposite turn, so the
			// page falls back. A flick (autodrag) keeps going.
			if (!autodrag && a.animation[a.curentName].time < a.animation[a.curentName].length * 0.5f)
			{
				if (a.curentName == "2ndPage")
				{
					PageStarter("1stPage");
				}
				else if (a.curentName == "1stPage")
				{
					PageStarter("2ndPage");
				}
			}
			LastPos = 0f;
			power = 1f;
			a.animation[a.curentName].speed = power;
		}
		else if (!StartDrag)
		{
			autodrag = true;
			if (LastPos < screenWid)
			{
				PageStarter("1stPage");
				a.animation[a.curentName].speed = 1f;
			}
			else if (LastPos >= screenWid)
			{
				PageStarter("2ndPage");
				a.animation[a.curentName].speed = 1f;
			}
		}
		StartDrag = false;
	}

	public void Drag(Vector3 position, ButtonBase button)
	{
		float x = Input.mousePosition.x;
		if (!StartDrag)
		{
			// Movement under 25 px from the press point still counts as a tap, not a drag.
			if (Mathf.Abs(x - FirstPos) < 25f)
			{
				return;
			}
			StartDrag = true;
		}
		// Power is scaled by 600 px/s: 30 px in a 0.05 s frame gives 1. Above 3 the swipe counts
		// as a flick, and playback speed is capped at 2.5.
		power = Mathf.Abs(x - LastPos) / (Time.deltaTime * 600f);
		if (power > 3f)
		{
			autodrag = true;
		}
		if (power <= 3f)
		{
			autodrag = false;
		}
		if (power > 2.5f)
		{
			power = 2.5f;
		}
		// Moving left turns forward; moving right turns back.
		if (x < LastPos)
		{
			PageStarter("2ndPage");
			a.animation[a.curentName].speed = power;
		}
		else if (x > LastPos)
		{
			PageStarter("1stPage");
			a.animation[a.curentName].speed = power;
		}
		else if (x == LastPos && a.animation.isPlaying)
		{
			// Holding still eases the clip speed toward 0, so the page hangs under the finger.
			a.animation[a.curentName].speed = Mathf.Lerp(a.animation[a.curentName].speed, 0f, 2f * Time.deltaTime);
		}
		LastPos = x;
	}

	/// <summary>
	/// When idle, this refuses to turn back from page 0 or forward from the last page. While a turn
	/// plays, it reverses into the named clip instead.
	/// </summary>
	private void PageStarter(string name)
	{
		if (!a.animation.isPlaying)
		{
			// Called first so that a turn which has just finished is committed to page before the
			// bounds checks.
			Update();
			ututu = name;
			if (name == "1stPage")
			{
				if (page == 0)
				{
					return;
				}
				if ((name == a.startName | a.startName != a.curentName) && a.curentName != "2ndPage")
				{
					matPrawy.mainTexture = matLewy.mainTexture;
				}
			}
			if (name == "2ndPage")
			{
				if (page == pages.Length - 1)
				{
					return;
				}
				if ((name == a.startName | a.startName == "Otwieranie" | a.startName != a.curentName) && a.curentName != "1stPage")
				{
					matLewy.mainTexture = matPrawy.mainTexture;
				}
			}
			a.Change(name, 0f);
		}
		else
		{
			a.ChangeInMotion(name);
		}
	}

	/// <summary>
	/// Runs once as a turn begins. It toggles the blockers near the first and last pages and loads
	/// the incoming page texture from the head of the buffer.
	/// </summary>
	private void PageChanger(string name)
	{
		if (name == "1stPage")
		{
			if (page == 1)
			{
				BonesVisible(zaslepyLeft, false);
			}
			if (page == pages.Length - 2)
			{
				BonesVisible(zaslepyRight, true);
			}
			if (name == a.startName | a.startName != a.curentName)
			{
				matLewy.mainTexture = buffer.GetTexture(TextBuffer.Direction.Left);
			}
		}
		if (!(name == "2ndPage"))
		{
			return;
		}
		if (page == pages.Length - 2)
		{
			BonesVisible(zaslepyRight, false);
		}
		if (page == 1)
		{
			BonesVisible(zaslepyLeft, true);
		}
		BonesVisible(zaslepy, true);
		if (name == a.startName | a.startName == "Otwieranie" | a.startName != a.curentName)
		{
			matPrawy.mainTexture = buffer.GetTexture(TextBuffer.Direction.Right);
		}
	}

	private void BonesVisible(GameObject[] Bones, bool state)
	{
		GameObject[] array = Bones;
		foreach (GameObject gameObject in array)
		{
			gameObject.SetActive(state);
		}
	}

	private void Awake()
	{
		Platform.Initialize();
		ViolettPlayerPrefs.BeginCommitGroup();
		Localization.Instance.ChangeLanguage(ViolettPlayerPrefs.LanguageID);
		ViolettPlayerPrefs.EndCommitGroup();
		List<string> list = new List<string>();
		// The list holds papier{n}, 1-based, for each unlocked page, followed by "pusta". For
		// example, unlocked pages 0 and 2 give papier1, papier3, pusta. So the array is never
		// empty and its last entry is always "pusta".
		for (int i = 0; i < ViolettPlayerPrefs.BestiaryPageCount; i++)
		{
			if (ViolettPlayerPrefs.IsBestiaryPageAvailable(i))
			{
				list.Add(string.Format("papier{0}", i + 1));
			}
		}
		list.Add("pusta");
		pages = list.ToArray();
	}

	private void Start()
	{
		CalcSize();
		fade.FadeIn(1f);
		screenWid = (float)Screen.width * 0.5f;
		back.OnClick += Button_Back;
		pad.OnDrag += Drag;
		pad.OnClick += Click;
		// Preloads up to 21 textures on each side of the current page.
		buffer = new TextBuffer(21, pages);
		a = new Anim(ksiega.animation);
		a.Change("Otwieranie", 0f);
		power = 1f;
		a.animation[a.curentName].speed = power;
		OpenAtPage(0);
		soundSystem.OnInitialize();
	}

	private void OpenAtPage(int page)
	{
		this.page = page;
		if (page < 1)
		{
			BonesVisible(zaslepyLeft, false);
			BonesVisible(zaslepy, false);
		}
		if (page > pages.Length - 2)
		{
			BonesVisible(zaslepyRight, false);
		}
		if (page >= 1)
		{
			// The left buffer holds page-1 counting down, the right buffer page+1 counting up, and
			// the current page is loaded on its own.
			matLewy.mainTexture = buffer.LoadTextures(TextBuffer.Direction.Left, page - 1, 21);
		}
		matPrawy.mainTexture = buffer.LoadTextures(page);
		if (page <= pages.Length - 2)
		{
			buffer.LoadTextures(TextBuffer.Direction.Right, page + 1, 21);
		}
	}

	private void Unload(FadeType fadeType)
	{
		if (fadeType == FadeType.FadeOut)
		{
			fade.FadeFinished -= Unload;
			Application.LoadLevel("menu");
		}
	}

	private void Update()
	{
		if (TraceCollider.Instance.IsEnabled && Input.GetKey(KeyCode.Escape))
		{
			Button_Back(InputPhase.InputBegan, null);
		}
		// Start edge of a turn: runing goes true, so PageChanger runs once per turn.
		if (a.animation.isPlaying & !a.runing && !a.runing)
		{
			PageChanger(ututu);
			a.runing = true;
		}
		// End edge: page changes only if the finished clip is the one the turn started with. A
		// turn reversed mid-way leaves page and buffer untouched.
		if (!a.animation.isPlaying && a.runing)
		{
			if (a.startName == "1stPage" && a.curentName == a.startName)
			{
				page--;
				// page-1 is where the left buffer resumes loading if it runs dry.
				buffer.Move(TextBuffer.Direction.Left, page - 1);
			}
			if (a.startName == "2ndPage" && a.curentName == a.startName)
			{
				page++;
				buffer.Move(TextBuffer.Direction.Right, page + 1);
			}
			a.runing = false;
		}
	}
}
