public class PausePopup : Popup {
}
