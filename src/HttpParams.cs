/*
 * Collects request parameters and renders them either as a URL query string or as a form body.
 */
using UnityEngine;
using System.Collections.Generic;

public class HttpParams {
	
	private Dictionary<string, object> dictParams = new Dictionary<string, object>();
	
	public void Add(string key, object value){
		// Dictionary.Add throws if the key is already present.
		dictParams.Add(key, value);
	}
	
	public void Remove(string key){
		dictParams.Remove(key);
	}
	
	public override string ToString ()
	{
		string result = string.Empty;
		foreach(KeyValuePair<string, object>itr in dictParams){
			// The first pair starts with "?" and later pairs with "&". Values are URL-escaped and
			// keys are left as they are. For example, {a:1, b:2} gives "?a=1&b=2", and no
			// parameters give an empty string.
			result += (result == string.Empty ? "?" : "&")+itr.Key+"="+WWW.EscapeURL(itr.Value.ToString());
		}
		return result;
	}
	
	public WWWForm formData(){
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, object>itr in dictParams){
			// Each value is sent as its ToString text.
			form.AddField(itr.Key, itr.Value.ToString());
		}
		return form;
	}
}
