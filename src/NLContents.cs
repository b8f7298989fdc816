/*
 * Base class for each screen handled as content. It holds that screen's serialized settings,
 * exposes them read-only and defines the lifecycle hooks that subclasses override. ContentActive
 * and ContentDeactive switch the GameObject and isActive together. The subclasses shown here call
 * the base at the start of activation and at the end of deactivation, so their own cleanup runs
 * while the object is still active.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// NLコンテンツ基底クラス
/// </summary>
public abstract class NLContents : MonoBehaviour
{
	/// <summary>
	/// Set to true by ContentActive and to false by ContentDeactive; read through IsActive.
	/// </summary>
	protected bool isActive;	// 表示中か
	
	[SerializeField]
	protected ContentTypes contentType;
	public bool IsActive
	{
		get { return isActive; }
	}
	public ContentTypes ContentType
	{
		get { return contentType; }
	}
	
	[SerializeField]
	protected int tabNumber;	// タブ番号
	public int TabNumber
	{
		get { return tabNumber; }
	}
	
	[SerializeField]
	protected string contentName;	// コンテンツ名(ヘッダー・ヘルプ)
	public string ContentName
	{
		get { return contentName; }
	}
	
	[SerializeField]
	protected bool resetStack;	// スタックをクリアするか
	public bool ResetStack
	{
		get { return resetStack; }
	}
	
	[SerializeField]
	protected bool isStack;	// スタックしていいか
	public bool IsStack
	{
		get { return isStack; }
	}
	
	[SerializeField]
	protected bool showHeader;	// ヘッダーを表示するか
	public bool ShowHeader
	{
		get { return showHeader; }
	}
	
	[SerializeField]
	protected bool showHeaderReturnButton;	// ヘッダーの戻るボタンを表示するか
	public bool ShowHeaderReturnButton
	{
		get { return showHeaderReturnButton; }
	}
	
	[SerializeField]
	protected bool isContentsSlider;	// スライダーの一部のコンテンツか
	public bool IsContentsSlider
	{
		get { return isContentsSlider; }
	}
	
	[SerializeField]
	protected bool modalContents;	// モーダルコンテンツか
	public bool ModalContents
	{
		get { return modalContents; }
	}
	
	[SerializeField]
	protected bool isDeactiveProcess;	// 非表示時にDeactiveProcessを実行するか
	public bool IsDeactiveProcess
	{
		get { return isDeactiveProcess; }
	}
	
	/// <summary>
	/// コンテンツ表示
	/// </summary>
	/// <param name="arg">引数</param>
	public virtual void ContentActive( ContentsArgument arg = null )
	{
		gameObject.SetActive(true);
		isActive = true;
	}
		
	/// <summary>
	/// コンテンツ非表示
	/// </summary>
	/// <param name="nextContent">移行先のコンテンツタイプ</param>
	public virtual void ContentDeactive( ContentTypes nextContent )
	{
		isActive = false;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 非表示時の演出
	/// </summary>
	public virtual IEnumerator DeactiveProcess( ContentTypes nextContent )
	{
		// This default coroutine ends at once. Subclasses can override it to yield through an exit
		// effect before hiding.
		yield break;
	}
	
	/// <summary>
	/// 他のコンテンツからのデータを受け取りたい場合に呼ぶ
	/// </summary>
	/// <param name="arg">引数</param>
	public virtual void ContentCooperation( ContentsArgument arg = null )
	{}
	
	/// <summary>
	/// モーダルにしたコンテンツに表示されていたコンテンツの引数を返す
	/// </summary>
	/// <returns>コンテンツの引数</returns>
	public virtual ContentsArgument ReturnContentsArgument()
	{
		// Defaults to null, so a content with nothing to restore hands back no argument.
		return null;
	}
}
