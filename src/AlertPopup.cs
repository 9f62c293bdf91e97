using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message built in code under the given parent. Hiding it destroys it.
/// </summary>
public class AlertPopup : Popup {
	
	public static AlertPopup Show(string title, string message, RectTransform parent){
		AlertPopup alert = new GameObject("AlertPopup").AddComponent<AlertPopup>();
		alert.transform.SetParent(parent);
		addText(alert.transform, "AlertTitle", title);
		addText(alert.transform, "AlertMessage", message);
		alert.Show(false);
		return alert;
	}
	
	static void addText(Transform parent, string name, string text){
		GameObject textObj = new GameObject(name);
		textObj.transform.SetParent(parent);
		textObj.AddComponent<Text>().text = text;
	}
	
	protected override void DidHide(){
		Destroy(gameObject);
	}
}
