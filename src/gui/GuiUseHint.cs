/*
 * Pins a hint icon over a world point by mapping it each frame from the main camera's screen space
 * into the GUI camera. Show sets the icon, target and callback and resets the look. Update then
 * fades and enlarges the icon, stops it after a fixed time and calls the finish handler.
 */
using UnityEngine;
using System;

public class GuiUseHint : MonoBehaviour
{
  public Renderer[] rens;
  public Sprite sprite;

  public Animation anim;

[NonSerialized]
  public BaseAdventureItem item;

  protected System.Action<GuiUseHint> onFinishedHandler;

  protected float elapsed;
  protected bool isRunning;
  protected Material[] mats;
  protected Vector3 targetPos;
  protected Vector3 hintWorldPos;
  protected Camera sourceCam;
  protected Camera cam;
  protected int repeated;

  public float speed = 1.0f;
  public float startScale = 0.3f;
  public float alphaScale = 1.0f;

  /// <summary>
  /// Gathers renderers (from children if none are assigned) and all their materials, so SetAlpha
  /// can fade every part.
  /// </summary>
  private void Awake()
  {
    isRunning = false;
    elapsed = 0f;

    if (rens.Length == 0)
        rens = gameObject.GetComponentsInChildren<Renderer>(false);

    if (sprite == null)
      sprite = GetComponent<Sprite>();
    if (anim == null)
      anim = GetComponent<Animation>();
    System.Collections.Generic.List<Material> matsList = new System.Collections.Generic.List<Material>();
    foreach (Renderer r in rens)
      foreach (Material m in r.materials)
        matsList.Add(m);
    mats = matsList.ToArray();
    sourceCam = Camera.main;
    cam = AdventureScene.Instance.gameUI.cam;
  }

  protected virtual void SetAlpha(float alpha)
  {
    for(int i=0;i<mats.Length;i++)
    {
      Color c = mats[i].color;
      c.a = alpha * alphaScale;
      mats[i].color = c;
    }
  }

  protected void SetScale(float scale)
  {
    // The result is always scaled by startScale: with startScale 0.3, a scale of 1.5 gives 0.45.
    transform.localScale = new Vector3(scale, scale, scale) * startScale;
  }

  private void SetFrame(AdventureItemHintIcon icon)
  {
    // Ignore and Arrow keep the current frame. Every other icon uses its enum value minus one as
    // the frame index.
    if (icon == AdventureItemHintIcon.Ignore || icon == AdventureItemHintIcon.Arrow)
      return;
    sprite.ChangeFrame2((int)icon - 1, Vector3.zero, true);
  }

  public void Show(AdventureItemHintIcon icon, Vector3 worldPos, System.Action<GuiUseHint> onFinished, float speed = 1f)
  {
    if (DebuggerLog.Cursors)
      Debug.Log("SHOW HINT " + icon);
    this.speed = speed;
    onFinishedHandler = onFinished;
    elapsed = 0;
    isRunning = true;
    hintWorldPos = worldPos;
    // This calculation is suitable for perspective cameras
    targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(hintWorldPos));
    targetPos.z = 5.0f;
    transform.position = targetPos;
    SetFrame(icon);
    repeated = 0;
    Restart();
  }

  protected virtual void Restart()
  {
    SetAlpha(1);
    SetScale(1);
    if (anim != null)
    {
      anim.Rewind();
      anim.Play();
    }
  }

  protected virtual void Update()
  {
    if (!isRunning)
      return;

    // Its a new approach to tackle viewport missmatch >> Screen.width/Screen.height
    targetPos = cam.ScreenToWorldPoint(sourceCam.WorldToScreenPoint(hintWorldPos));
    targetPos.z = 5.0f;
    transform.position = targetPos;
    // Lerp clamps at 1. At speed 1, alpha is 0.5 and scale 1.25 after 0.5 s, and they reach 0 and
    // 1.5 after 1 s, though the hint keeps running until 2.167.
    elapsed += Time.deltaTime * speed;
    const float MAX_DURATION = 2.167f; // 2.167 * 30fps = 65.01frames
    if (elapsed > MAX_DURATION)
    {
      elapsed = MAX_DURATION;
      isRunning = false;
    }
    float a = Mathf.Lerp(1, 0, elapsed);
    float s = Mathf.Lerp(1, 1.5f, elapsed);
    SetAlpha(a);
    SetScale(s);

    // Runs only on the frame the hint stops, because later Updates return early while isRunning is
    // false.
    if (!isRunning && onFinishedHandler != null)
    {
      if (anim != null)
        anim.Stop();
      onFinishedHandler(this);
    }    
  }

  protected virtual void LateUpdate()
  { ; }
}
