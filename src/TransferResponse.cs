// The game's reply class TransferResponse (missing from the first commit), written from its callers and the server stand-in's reply.

/// <summary>
/// 引き継ぎのレスポンスデータ (transfer): the restored player's user id and player id, as sign-up answers them.
/// </summary>
public class TransferResponse : UserEntryResponse
{
}
