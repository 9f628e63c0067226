/// <summary>
/// The payload contained inside the Unity Purchase "Receipt" for Google Play receipts.
/// </summary>
public class PayloadAndroid {
    public string json, signature;

    public PayloadAndroid() {
        // Both fields start as empty strings rather than null.
        json = signature = string.Empty;
    }

    public PayloadAndroid(string _json, string _signature) {
        json = _json; signature = _signature;
    }
}
