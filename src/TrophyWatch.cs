/*
 * Shows a trophy's locked overlay and a temporary locked sign. IsLocked switches the overlay,
 * while ShowLockedSign fades the sign in and Update counts down three seconds before fading it
 * out.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyWatch : MonoBehaviour {
    [SerializeField]
    private GameObject lockedLayerImg;
    [SerializeField]
    private GameObject lockedImg;

    private float timeToHideLockSign;

    private bool showingLockedSign;
    private bool isShowingLockedSign {
        get {
            return showingLockedSign;
        }
        set {
            // Any assignment restarts the three-second countdown, so a repeated ShowLockedSign
            // call extends the time the sign stays visible.
            timeToHideLockSign = 3;
            showingLockedSign = value;
            if (showingLockedSign)
                lockedImg.GetComponent<FadeInOut>().FadeIn();
            else
                lockedImg.GetComponent<FadeInOut>().FadeOut();
        }
    }
    
    private bool isLocked = true;
    public bool IsLocked {
        get {
            return isLocked;
        }
        set {
            // The overlay only changes when the value changes; because the trophy starts locked,
            // setting true first does nothing.
            if (isLocked != value) {
                isLocked = value;
                lockedLayerImg.SetActive(isLocked);
            }
        }
    }

    private void Start() {
        lockedImg.SetActive(false);
    }

    private void Update() {
        if (isShowingLockedSign) {
            timeToHideLockSign -= Time.deltaTime;
            if (timeToHideLockSign <= 0)
                isShowingLockedSign = false;
        }
    }

    public void ShowLockedSign() {
        isShowingLockedSign = true;
    }
}
