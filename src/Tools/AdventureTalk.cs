/*
 * Shows a speech cloud and a talk animation next to a socket object's head, projecting that point
 * from the main camera into the UI camera's space. StartTalk plays optional audio, fills in
 * missing camera and cloud references from AdventureScene, computes four mirrored cloud offsets
 * and starts the cloud's ease-in. TalkCloud reports finished animations through CloudFinished: the
 * end of ease-in starts the talk animation, and the end of ease-out hides the cloud. While
 * playing, Update ends the talk phase once time and sound allow it, re-projects the head each
 * frame, lets the cloud choose an orientation and eases the position toward that orientation's
 * offset.
 */
using UnityEngine;

public class AdventureTalk : MonoBehaviour {
    public string itemId;
    public GameObject socket = null;
    public Animation talkAnimation = null;
    public float talkLength = 0.0f;
    public float cloudScale;
    public bool relative;
    public Vector3 offsetLocal = Vector3.zero;
    public Vector3 headOffset = Vector3.zero;
    public Camera cam = null;
    public Camera cameraUI = null;
    public TalkCloud talkCloud = null;
    public float minimumTalkLength = 1.25f;
    [HideInInspector]
    public Vector3[] offsetPosition = null;
    [HideInInspector]
    public TalkState State = TalkState.EaseIn;
    public CloudOrientation defaultOrientation = CloudOrientation.TopLeft;
    bool isPlaying;
    float scaleUI;
    SoundPlayer sndPlayer;
    Vector3 headPosition;

    public bool IsPlaying {
        get { return isPlaying; }
    }

    /// <summary>
    /// Hides the talk animation until the cloud has finished easing in.
    /// </summary>
    void Start() {
        gameObject.SetActive(true);
        if (talkAnimation != null) {
            talkAnimation.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts talking only on pointer release, not on press.
    /// </summary>
    void Click(InputPhase inputPhase, BroadcastCollider broad) {
        if (inputPhase == InputPhase.Up) {
            StartTalk();
        }
    }

    /// <summary>
    /// Without a socket the call does nothing. talkAnimation is dereferenced without a check, so it
    /// must be assigned.
    /// </summary>
    public void StartTalk(string speech = null) {
        if (socket == null) {
            isPlaying = false;
            return;
        }

        sndPlayer = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, speech);
        if (cam == null) {
            cam = AdventureScene.Instance.mainCamera;
        }
        if (cameraUI == null) {
            cameraUI = AdventureScene.Instance.gameUI.cam;
        }
        if (talkCloud == null) {
            talkCloud = AdventureScene.Instance.gameUI.talkCloud;
        }

        // The cloud size follows the UI camera's zoom; for example, cloudScale 0.1 with
        // orthographic size 5 gives a uniform scale of 0.5.
        scaleUI = cloudScale * CameraUI.orthographicSize;
        talkAnimation.transform.localScale = new Vector3(scaleUI, scaleUI, scaleUI);
        State = TalkState.EaseIn;
        talkAnimation.gameObject.SetActive(false);

        // The cloud is given this talker before the offsets and start position are computed,
        // because CalculateStartPosition asks the cloud to choose its orientation.
        talkCloud.StartTalk(this);

        CalculateOffset();
        CalculateStartPosition();

        talkCloud.PlayCloudAnimation(State);

        isPlaying = true;
    }


    /// <summary>
    /// The Talk state is not handled here; Update ends it.
    /// </summary>
    public void CloudFinished(TalkState talkState) {
        if (talkState == TalkState.EaseIn) {
            PlayTalkAnimation();
        }

        if (talkState == TalkState.EaseOut) {
            TalkEnded();
        }
    }


    /// <summary>
    /// While speech audio is still playing, only minimumTalkLength is added, because Update also
    /// waits for the sound to stop. For example, starting at time 10 gives endTime 11.25, and the
    /// talk lasts until both that time and the sound have passed.
    /// </summary>
    public void PlayTalkAnimation() {
        State = TalkState.Talk;
        talkAnimation.gameObject.SetActive(true);
        talkAnimation.Play();
        talkAnimation.Sample();
        if (sndPlayer != null && sndPlayer.IsPlaying) {
            endTime = Time.time + minimumTalkLength;
        } else {
            endTime = Time.time + talkLength;
        }
    }

    public void TalkAnimationEnded() { 
        State = TalkState.EaseOut;
        talkAnimation.gameObject.SetActive(false);
        talkCloud.PlayCloudAnimation(State);
    }

    /// <summary>
    /// If ease-out is already running it is not restarted; from EaseIn or Talk this jumps straight
    /// to ease-out.
    /// </summary>
    public void StopTalk() {
        if (State != TalkState.EaseOut) {
            TalkAnimationEnded();
        }
    }

    void TalkEnded() {
        talkCloud.Hide();
        isPlaying = false;
    }

    /// <summary>
    /// In relative mode headOffset is in socket space, so the socket's rotation and scale apply;
    /// otherwise it is a world-space offset. Only screen x and y are kept, so the main camera's
    /// depth is dropped before the point is mapped into UI space.
    /// </summary>
    public void UpdatePosition() {
        if (relative) {
            headPosition = socket.transform.TransformPoint(headOffset);
        } else {
            headPosition = socket.transform.position + headOffset;
        }

        Vector2 temp = new Vector2(cam.WorldToScreenPoint(headPosition).x, cam.WorldToScreenPoint(headPosition).y);

        headPosition = cameraUI.ScreenToWorldPoint(temp);
    }

    /// <summary>
    /// The offset is measured as a screen-space distance between the socket and the offset point
    /// and then converted into UI units. The result is socket minus offset point, so its sign is
    /// opposite to offsetLocal.
    /// </summary>
    void CalculateOffset() {
        Vector3 offsetVect = offsetLocal * cloudScale;
        if (relative) {
            Vector2 temp1 = new Vector2(cam.WorldToScreenPoint(socket.transform.position).x, cam.WorldToScreenPoint(socket.transform.position).y);
            Vector2 temp2 = new Vector2(cam.WorldToScreenPoint(socket.transform.TransformPoint(offsetVect)).x, cam.WorldToScreenPoint(socket.transform.TransformPoint(offsetVect)).y);
            offsetVect = cameraUI.ScreenToWorldPoint(temp1) - cameraUI.ScreenToWorldPoint(temp2);
        } else {
            Vector2 temp1 = new Vector2(cam.WorldToScreenPoint(socket.transform.position).x, cam.WorldToScreenPoint(socket.transform.position).y);
            Vector2 temp2 = new Vector2(cam.WorldToScreenPoint(socket.transform.position + offsetLocal).x, cam.WorldToScreenPoint(socket.transform.position + offsetLocal).y);
            offsetVect = cameraUI.ScreenToWorldPoint(temp1) - cameraUI.ScreenToWorldPoint(temp2);
        }

        // The entries are mirrored copies: index 0 negates x and y, index 1 negates y, index 2
        // negates x, and index 3 keeps both.
        offsetPosition = new Vector3[4];
        offsetPosition[0] = new Vector3(-offsetVect.x, -offsetVect.y, offsetVect.z);
        offsetPosition[1] = new Vector3(offsetVect.x, -offsetVect.y, offsetVect.z);
        offsetPosition[2] = new Vector3(-offsetVect.x, offsetVect.y, offsetVect.z);
        offsetPosition[3] = new Vector3(offsetVect.x, offsetVect.y, offsetVect.z);
    }

    /// <summary>
    /// offsetLerp is set straight to the target offset, so the cloud appears in place instead of
    /// sliding in from the previous talk's offset.
    /// </summary>
    void CalculateStartPosition() {
        UpdatePosition();
        talkCloud.CalculateStartOrientation();
        offsetLerp = offsetPosition[(int)talkCloud.orientation];
        LerpPosition();
        talkCloud.UpdatePosition();
    }

    /// <summary>
    /// With audio, the talk ends only when the sound has stopped and endTime has passed; the player
    /// reference is then cleared so the check is not repeated.
    /// </summary>
    public void Update() {
        if (isPlaying) {
            if (State == TalkState.Talk) {
                if (sndPlayer != null) {
                    if (!sndPlayer.IsPlaying && Time.time > endTime) {
                        sndPlayer = null;
                        TalkAnimationEnded();
                    }
                } else {
                    if (Time.time > endTime) {
                        TalkAnimationEnded();
                    }
                }
            }

            UpdatePosition();
            talkCloud.CheckForOrientations();
            LerpPosition();
            talkCloud.UpdatePosition();
        }
    }

    Vector3 offsetLerp;
    /// <summary>
    /// Each frame closes a deltaTime*5 share of the gap; at 60 fps that is about 8%, so orientation
    /// changes glide. The z is fixed at 50 and then 2 is added, placing the object 52 units ahead
    /// of the head point along z.
    /// </summary>
    void LerpPosition() {
        offsetLerp = Vector3.Lerp(offsetLerp, offsetPosition[(int)talkCloud.orientation], Time.deltaTime * 5f);
        offsetLerp.z = 50f;
        gameObject.transform.position = headPosition + offsetLerp + Vector3.forward * 2;
    }

    public Camera CameraUI {
        get { return cameraUI; }
    }

    public Vector3 HeadPosition {
        get { return headPosition; }
    }

    public float ScaleUI {
        get { return scaleUI; }
    }

    public enum TalkState {
        EaseIn = 0,
        EaseOut = 1,
        Talk = 2
    }

    float endTime;

    /// <summary>
    /// Editor-only preview: in non-relative mode offsetLocal is mirrored to match the default
    /// orientation before one icon is drawn for it. In relative mode no mirroring is applied.
    /// </summary>
    void OnDrawGizmosSelected() {
        if (socket != null) {
            Vector3 offsetVect;
            if (relative) {
                offsetVect = socket.transform.TransformPoint(headOffset + offsetLocal);
            } else {
                Vector3 localOff = offsetLocal;
                if (defaultOrientation == CloudOrientation.TopLeft) {
                }
                if (defaultOrientation == CloudOrientation.TopRight) {
                    localOff.x = -localOff.x;
                }
                if (defaultOrientation == CloudOrientation.BottonLeft) {
                    localOff.y = -localOff.y;
                }
                if (defaultOrientation == CloudOrientation.BottonRight) {
                    localOff.x = -localOff.x;
                    localOff.y = -localOff.y;
                }
                offsetVect = socket.transform.position + headOffset + localOff;
            }
            if (defaultOrientation == CloudOrientation.TopLeft) {
                Gizmos.DrawIcon(offsetVect, "chmurka_0.tiff", false);
            }
            if (defaultOrientation == CloudOrientation.TopRight) {
                Gizmos.DrawIcon(offsetVect, "chmurka_1.tiff", false);
            }
            if (defaultOrientation == CloudOrientation.BottonLeft) {
                Gizmos.DrawIcon(offsetVect, "chmurka_2.tiff", false);
            }
            if (defaultOrientation == CloudOrientation.BottonRight) {
                Gizmos.DrawIcon(offsetVect, "chmurka_3.tiff", false);
            }
        }
    }
}
