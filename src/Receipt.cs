/// <summary>
/// Object contains information about Google Play receipt.
/// </summary>
public class Receipt {

    public string Store, TransactionID, Payload;

    public Receipt() {
        // The default constructor sets all three fields to empty strings rather than null.
        Store = TransactionID = Payload = string.Empty;
    }

    public Receipt(string store, string transactionID, string payload) {
        Store = store; TransactionID = transactionID; Payload = payload;
    }
}
