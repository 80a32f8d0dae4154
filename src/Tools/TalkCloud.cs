/*
 * One cloud is shared by the talks: StartTalk gives it to a talk and ends the talk that held it,
 * PlayCloudAnimation plays an ease clip, Update calls the talk's CloudFinished when its time is
 * up, and Hide releases the cloud. The talk drives position and orientation through
 * UpdatePosition, CalculateStartOrientation and CheckForOrientations, which test the cloud's far
 * corner against the screen.
 */
using UnityEngine;

/// <summary>
/// The speech cloud of the gui: eases in over the speaker, follows it while the talk plays, eases out.
/// Its sprite has a frame for each CloudOrientation, in the order of the enum.
/// </summary>
public class TalkCloud : MonoBehaviour {
    public Animation cloudAnimation = null;
    public string easeInAnimation = "cloud_in";
    public string easeOutAnimation = "cloud_out";
    public float easeTime = 0.25f;
    public Sprite sprite = null;
    public float screenMargin = 0.02f;
    public float zOffset = 1.0f;
    public CloudOrientation orientation = CloudOrientation.TopLeft;

    AdventureTalk talk;
    bool animating;
    AdventureTalk.TalkState animState;
    float animEnd;

    void Start() {
        if (sprite == null) {
            sprite = GetComponent<Sprite>();
        }
        if (cloudAnimation == null) {
            cloudAnimation = GetComponent<Animation>();
        }
        if (talk == null) {
            // A cloud with no talk hides itself; StartTalk activates it again.
            gameObject.SetActive(false);
        }
    }

    public void StartTalk(AdventureTalk talk) {
        if (this.talk != null && this.talk != talk && this.talk.IsPlaying) {
            // Only one cloud: the talk that had it ends now.
            AdventureTalk previous = this.talk;
            this.talk = null;
            animating = false;
            // The previous talk is told its cloud eased out only after the field is cleared and
            // the animation stopped, so Update cannot report to it later.
            previous.CloudFinished(AdventureTalk.TalkState.EaseOut);
        }
        this.talk = talk;
        animating = false;
        gameObject.SetActive(true);
    }

    public void PlayCloudAnimation(AdventureTalk.TalkState state) {
        animState = state;
        animating = true;
        float length = easeTime;
        string clip = state == AdventureTalk.TalkState.EaseOut ? easeOutAnimation : easeInAnimation;
        if (cloudAnimation != null && cloudAnimation[clip] != null) {
            cloudAnimation.Play(clip);
            // The clip's own length replaces easeTime; without that clip the timer still runs for
            // easeTime, so CloudFinished is still called.
            length = cloudAnimation[clip].length;
        }
        animEnd = Time.time + length;
    }

    void Update() {
        if (animating && Time.time >= animEnd) {
            animating = false;
            if (talk != null) {
                talk.CloudFinished(animState);
            }
        }
    }

    public void Hide() {
        animating = false;
        talk = null;
        gameObject.SetActive(false);
    }

    public void CalculateStartOrientation() {
        SetOrientation(FindOrientation(talk.defaultOrientation));
    }

    public void CheckForOrientations() {
        if (!Fits(orientation)) {
            SetOrientation(FindOrientation(orientation));
        }
    }

    public void UpdatePosition() {
        Vector3 pos = talk.transform.position;
        pos.z += zOffset;
        transform.position = pos;
        float scale = talk.ScaleUI;
        transform.localScale = new Vector3(scale, scale, scale);
    }

    CloudOrientation FindOrientation(CloudOrientation preferred) {
        if (Fits(preferred)) {
            return preferred;
        }
        // When the preferred side does not fit, the first of the four enum values that fits is
        // taken; if none fits, the preferred one stays.
        for (int i = 0; i < 4; i++) {
            if (Fits((CloudOrientation)i)) {
                return (CloudOrientation)i;
            }
        }
        return preferred;
    }

    // The cloud reaches as far again from its centre as its centre is from the speaker's head.
    bool Fits(CloudOrientation o) {
        if (talk == null || talk.offsetPosition == null || talk.CameraUI == null) {
            // Without the talk's offsets or camera every orientation counts as fitting.
            return true;
        }
        // For example, an offset of (1,1,0) from the head tests the point (2,2,0) from it,
        // projected to viewport coordinates.
        Vector3 corner = talk.HeadPosition + talk.offsetPosition[(int)o] * 2.0f;
        Vector3 vp = talk.CameraUI.WorldToViewportPoint(corner);
        // With a margin of 0.02 the point must lie between 0.02 and 0.98 of the screen in both x
        // and y.
        return vp.x >= screenMargin && vp.x <= 1.0f - screenMargin && vp.y >= screenMargin && vp.y <= 1.0f - screenMargin;
    }

    void SetOrientation(CloudOrientation o) {
        orientation = o;
        if (sprite != null) {
            sprite.ChangeFrame((int)o, true, false);
        }
    }
}
