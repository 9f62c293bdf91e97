// Stand-in for the JSONObject library: parses the text with System.Text.Json and gives it back as JSON.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject {
	private JsonNode node;

	public JSONObject(string json){
		node = JsonNode.Parse(json);
	}

	public override string ToString(){
		return node == null ? "null" : node.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}
}
