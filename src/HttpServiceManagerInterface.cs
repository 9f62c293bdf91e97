public interface HttpServiceManagerInterface {
	void HttpServiceManagerDidReceiveData(JSONObject jsonObj, string serviceName);
	void HttpServiceManagerDidFailWithError(string error, string serviceName);
}
