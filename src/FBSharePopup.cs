public class FBSharePopup : Popup {
}
