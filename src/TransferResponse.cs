/// <summary>
/// 引き継ぎのレスポンスデータ (transfer): the restored player's user id and player id, as sign-up answers them.
/// </summary>
public class TransferResponse : UserEntryResponse
{
}
