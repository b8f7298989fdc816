/// <summary>
/// 通信結果
/// The outcome of one request: the parsed reply (Data), or the kind of failure. A transport failure
/// has ErrorCode other than None; a reply with result NG has ErrorCode ResultError and the server's
/// code in ResponseErrorCode.
/// </summary>
public class NLResponse<T> where T : APIResponse, new()
{
	public NLHTTPError ErrorCode { get; private set; }
	public APIErrorCode ResponseErrorCode { get; private set; }
	public T Data { get; private set; }

	public NLResponse(T data, NLHTTPError errorCode)
	{
		Data = data;
		ErrorCode = errorCode;
		ResponseErrorCode = data == null ? APIErrorCode.None : data.ErrorCode;
	}

	/// <summary>
	/// エラーか
	/// </summary>
	public bool IsError
	{
		get { return ErrorCode != NLHTTPError.None; }
	}

	/// <summary>
	/// タイトルへ戻るエラーか (通信エラー、またはサーバー側の致命的なエラー)
	/// </summary>
	public bool IsFatalError
	{
		get {
			if (ErrorCode == NLHTTPError.None)
			{
				return false;
			}
			if (ErrorCode != NLHTTPError.ResultError)
			{
				return true;
			}
			switch (ResponseErrorCode)
			{
				case APIErrorCode.Another:
				case APIErrorCode.DB:
				case APIErrorCode.Parameter:
				case APIErrorCode.Hash:
				case APIErrorCode.Inconsistent:
				case APIErrorCode.Maintenance:
				case APIErrorCode.ServiceEnd:
				case APIErrorCode.Account:
				case APIErrorCode.PHPError:
					return true;
			}
			return false;
		}
	}
}
