/*
 * Serves sprites, materials, textures, particle prefabs and audio clips, either from
 * inspector-assigned references or from asset bundles through LocalAssetLoader. Awake keeps one
 * persistent instance across scene changes. InitialResourceLoad must run as a coroutine before
 * character icons can come from the preloaded sprite set; until then, and if that load fails,
 * GetSlammerIcon returns the no-image icon. Each IEnumerator getter builds a bundle path and asset
 * name, then returns an unstarted coroutine from one of five private loaders, whose last yielded
 * value is a ResourceLoad* result. The Sprite getters pick among inspector sprites by index, enum,
 * flag or count.
 */
using UnityEngine;
using System.Collections;
using AssetBundles;

/// <summary>
/// Result of a sprite load: the last value yielded by SpriteLoadAsset. LoadCompleted is true only
/// when the bundle gave a non-null sprite; otherwise LoadImage keeps the fallback passed to the
/// loader, which may be null.
/// </summary>
public class ResourceLoadResponse
{
	public bool LoadCompleted = false;
	public Sprite LoadImage = null;
}
/// <summary>
/// Material counterpart of ResourceLoadResponse, filled by MaterialLoadAsset with the same success
/// and fallback rules.
/// </summary>
public class ResourceLoadMaterial
{
	public bool LoadCompleted = false;
	public Material LoadMaterial = null;
}
/// <summary>
/// Texture counterpart, filled by TextureLoadAsset.
/// </summary>
public class ResourceLoadTexture
{
	public bool LoadCompleted = false;
	public Texture LoadTexture = null;
}
/// <summary>
/// Prefab counterpart, filled by ParticleLoadAsset.
/// </summary>
public class ResourceLoadParticle
{
	public bool LoadCompleted = false;
	public GameObject LoadParticle = null;
}
/// <summary>
/// Audio counterpart, filled by AudioClipLoadAsset; on failure LoadAudioClip is always null,
/// because that loader takes no fallback.
/// </summary>
public class ResourceLoadAudioClip
{
	public bool LoadCompleted = false;
	public AudioClip LoadAudioClip = null;
}

/// <summary>
/// Only the object that is the singleton Instance survives Awake; the others are destroyed, so
/// there is one set of inspector-assigned sprites for the whole run.
/// </summary>
public class NLResourceManager : Singleton<NLResourceManager>
{
	//Resourceデーターサイズが大きい場合、ゲーム開始時に一括で読み込むと
	//処理落ちなどの問題がある為、初期化関数で決まったリソースのみ読み込む

	//プリロードするスプライトアセットデータ
	private PreLoadSpriteAssets preloadSprites;

	//----------------------------------------
	//初期化関数で読み込むリソース
	//Initial series loaded in resources
	//----------------------------------------
	//没イメージアイコン
	[SerializeField]
	protected Sprite noImageIcon;
	//空Slotイメージアイコン
	[SerializeField]
	protected Sprite emptyImageIcon;
	//Plusスロット付加イメージアイコン
	[SerializeField]
	protected Sprite plusImageIcon;
	//イベントバナー
	[SerializeField]
	protected Sprite eventBannerImage;
	//キャラのデフォルトマテリアル
	[SerializeField]
	protected Material slammerDefaultMaterial;
	//特定キャラがいない場合のプレイヤークラブテクスチャ
	[SerializeField]
	private Texture emptyPlayerTexture;
	//特定キャラがいない場合のエネミークラブテクスチャ
	[SerializeField]
	private Texture emptyEnemyTexture;
	//----------------------------------------
	//アプリ立ち上げ時に読み込むリソース
	//Resources to read at application launch
	//----------------------------------------
	//戦闘中バトル時タイプアイコン
	[SerializeField]
	private Sprite[] typeIconImages;
	//戦闘中バトル時属性アイコン
	[SerializeField]
	private Sprite[] attributeIconImages;
	//金の報酬アイコン
	[SerializeField]
	private Sprite goldImageIcon;
	//プレミアムジュエルの報酬アイコン
	[SerializeField]
	private Sprite diamondImageIcon;
	//友達ポイントの報酬アイコン
	[SerializeField]
	private Sprite friendPointImageIcon;
	//ミッション完了
	[SerializeField]
	private Sprite missionCompleteImageIcon;
	//ミッション未完了
	[SerializeField]
	private Sprite missionNotCompleteImageIcon;
	//カプセルイメージアイコン
	[SerializeField]
	private Sprite capsuleImage;
	//レアなカプセルイメージアイコン
	[SerializeField]
	private Sprite capsuleRareImage;
	//超レアなカプセルイメージアイコン
	[SerializeField]
	private Sprite capsuleSuperRareImage;
	//戦闘中ワードイメージ 1
	[SerializeField]
	private Sprite battleWord_Baki;
	//戦闘中ワードイメージ 2
	[SerializeField]
	private Sprite battleWord_Doka;
	//戦闘中ワードイメージ 3
	[SerializeField]
	private Sprite battleWord_Zudon;
	//戦闘中ワードイメージ 4
	[SerializeField]
	private Sprite battleWord_Dogaga;
	//戦闘中ワードイメージ 5
	[SerializeField]
	private Sprite battleWord_Gusha;
	//戦闘中ワードイメージ 6
	[SerializeField]
	private Sprite battleWord_Dogon;
	//戦闘中リバースイメージ
	[SerializeField]
	private Sprite reverseImage;
	//戦闘中コンボイメージ
	[SerializeField]
	private Sprite[] comboNumber;
	//ガチャボタンイメージ デフォルト　
	[SerializeField]
	private Sprite gachaDefaultButtonImage;
	//ガチャボタンイメージ　通常1連
	[SerializeField]
	private Sprite gachaNormalButton1;
	//ガチャボタンイメージ　通常10連
	[SerializeField]
	private Sprite gachaNormalButton10;
	//ガチャボタンイメージ　PUガチャ1連
	[SerializeField]
	private Sprite gachaDiaButton1;
	//ガチャボタンイメージ　PUガチャ10連
	[SerializeField]
	private Sprite gachaDiaButton10;

	/// <summary>
	/// Set true only at the very end of a successful InitialResourceLoad. Initialize and the start
	/// of every InitialResourceLoad reset it to false.
	/// </summary>
	private bool resourceLoadCompleted = false;


	//イベントバナーのイメージ
	public Sprite EventBannerImage
	{
		get { return eventBannerImage; }
	}

	//キャラのデフォルトマテリアル
	public Material SlammerDefaultMaterial
	{
		get { return slammerDefaultMaterial; }
	}

	public Texture EmptyPlayerTexture
	{
		get { return emptyPlayerTexture; }
	}

	public Texture EmptyEnemyTexture
	{
		get { return emptyEnemyTexture; }
	}

	public Sprite BattleWord_Baki
	{
		get { return battleWord_Baki; }
	}

	public Sprite BattleWord_Doka
	{
		get { return battleWord_Doka; }
	}

	public Sprite BattleWord_Zudon
	{
		get { return battleWord_Zudon; }
	}

	public Sprite BattleWord_Dogaga
	{
		get { return battleWord_Dogaga; }
	}

	public Sprite BattleWord_Gusha
	{
		get { return battleWord_Gusha; }
	}

	public Sprite BattleWord_Dogon
	{
		get { return battleWord_Dogon; }
	}

	public Sprite ReverseImage
	{
		get { return reverseImage; }
	}

	/// <summary>
	/// Runs before the object is used: any copy that is not Instance, for example one placed in a
	/// later scene, is destroyed, and the survivor is kept through scene loads.
	/// </summary>
	void Awake()
	{
		//複数起動の場合破棄
		if(this != Instance) {
			Destroy(this.gameObject);
			// Returns so that a destroyed duplicate does not also mark itself DontDestroyOnLoad.
			return;
		}
		//シーン遷移を行ってもシーンにオブジェクトを保つ
		DontDestroyOnLoad(this.gameObject);
	}

	//----------------------------------------
	//外部情報の取得
	//------------------//----------------------

	//Resource読み込みステータス
	public bool ResourceLoadCompleted
	{
		// Lets callers poll until InitialResourceLoad has finished; it stays false if that
		// coroutine exits early on a failed load.
		get { return resourceLoadCompleted; }
	}

	//空スロットアイコン
	public Sprite EmptyIcon
	{
		get { return emptyImageIcon; }
	}

	//Plusアイコン
	public Sprite PlusIcon
	{
		get { return plusImageIcon; }
	}
	
	//初期化
	public void Initialize()
	{
		//ロード情報初期化
		resourceLoadCompleted = false;
	}

	
	/// <summary>
	/// Must be run with StartCoroutine. It loads the PreLoadSpriteAssets object, builds its lookup
	/// dictionary, then raises the completion flag. Either failure exit leaves preloadSprites
	/// unusable for GetSlammerIcon and the flag false.
	/// </summary>
	public IEnumerator InitialResourceLoad()
	{
		float time = NLDebug.StartTime();

		//ロード情報初期化
		resourceLoadCompleted = false;

		//初期化時共通で使うリソースのみ読み込む
		AssetBundleLoadOperationLocalAsset resourceRequest = LocalAssetLoader.Instance.LoadAsset<PreLoadSpriteAssets>("resource/preloadsprites", "PreLoadSpriteAssets");
		// No request object means nothing can be awaited, so the coroutine ends with the flag
		// still false.
		if(resourceRequest == null) {
			yield break;
		}
		
		// Waits inside this coroutine until the bundle operation finishes; GetAsset is only
		// meaningful afterwards.
		yield return StartCoroutine(resourceRequest);
		preloadSprites = resourceRequest.GetAsset<PreLoadSpriteAssets>();
		// A null asset ends the load here, before the bundle is unloaded and before the flag is
		// set.
		if(preloadSprites == null) {
			NLDebug.Log("PreLoadSpriteAssets Asset Load Null");
			yield break;
		}
		// The bundle is released once the asset reference is held in preloadSprites.
		LocalAssetLoader.Instance.UnloadAsset("resource/preloadsprites");
		NLDebug.Log("PreLoadSpriteAssets Asset Load Complete");

		//取り出し用Dictionaryの作成
		preloadSprites.SettingDictionary();

		//ロード情報初期化
		resourceLoadCompleted = true;
		// Logs the time elapsed since the StartTime call at the top of the coroutine.
		NLDebug.ElapsedTime(time, "Resource LoadTime");

	}

	//----------------------------------------
	//外部で呼ばれるロード関数
	//画像ロード用
	private IEnumerator SpriteLoadAsset(string assetbundleName, string assetName, Sprite defaultImage = null)
	{
		// The response starts as not completed but already holding the fallback sprite, so every
		// early exit yields the fallback.
		ResourceLoadResponse response = new ResourceLoadResponse();
		response.LoadCompleted = false;
		response.LoadImage = defaultImage;

		// A null request cannot be waited on; the fallback response is yielded as the last value,
		// then the coroutine ends.
		AssetBundleLoadOperationLocalAsset request = LocalAssetLoader.Instance.LoadAsset<Sprite>(assetbundleName, assetName);
		if(request == null) {
			NLDebug.Log("Sprite Asset Load Request Null");
			yield return response;
			yield break;
		}
		
		// Nested coroutine: this loader resumes only after the bundle operation completes.
		yield return StartCoroutine(request);
		Sprite image = request.GetAsset<Sprite>();
		if(image == null) {
			NLDebug.Log("Sprite Asset Load Null");
			yield return response;
			yield break;
		}
		// Reached only with a non-null sprite; the bundle is unloaded after its asset has been
		// taken out.
		LocalAssetLoader.Instance.UnloadAsset(assetbundleName);

		//ロード完了処理
		response.LoadCompleted = true;
		response.LoadImage = image;

		// The last value yielded; a caller that iterates this enumerator reads the response from
		// its final Current.
		yield return response;
	}

	//マテリアルロード用
	private IEnumerator MaterialLoadAsset(string assetbundleName, string assetName, Material defaultMaterial)
	{
		// Same flow as SpriteLoadAsset, but for a Material: fallback first, early yield on a null
		// request or asset, unload and success flag only on a real load.
		ResourceLoadMaterial response = new ResourceLoadMaterial();
		response.LoadCompleted = false;
		response.LoadMaterial = defaultMaterial;

		AssetBundleLoadOperationLocalAsset request = LocalAssetLoader.Instance.LoadAsset<Material>(assetbundleName, assetName);
		if(request == null) {
			NLDebug.Log("Material Asset Load Request Null");
			yield return response;
			yield break;
		}
		
		yield return StartCoroutine(request);
		Material material = request.GetAsset<Material>();
		if(material == null) {
			NLDebug.Log("Material Asset Load Null");
			yield return response;
			yield break;
		}
		LocalAssetLoader.Instance.UnloadAsset(assetbundleName);

		//ロード完了処理
		response.LoadCompleted = true;
		response.LoadMaterial = material;

		yield return response;
	}

	//テクスチャロード用
	private IEnumerator TextureLoadAsset(string assetbundleName, string assetName, Texture defaultTexture) {
		// Same flow for a Texture; the asset name is added to the null-asset log line to show
		// which texture was missing.
		ResourceLoadTexture response = new ResourceLoadTexture();
		response.LoadCompleted = false;
		response.LoadTexture = defaultTexture;

		AssetBundleLoadOperationLocalAsset request = LocalAssetLoader.Instance.LoadAsset<Texture>(assetbundleName, assetName);
		if(request == null) {
			NLDebug.Log("Texture Asset Load Request Null");
			yield return response;
			yield break;
		}
		
		yield return StartCoroutine(request);
		Texture texture = request.GetAsset<Texture>();
		if(texture == null) {
			NLDebug.Log("Texture Asset Load Null "+ assetName);
			yield return response;
			yield break;
		}
		LocalAssetLoader.Instance.UnloadAsset(assetbundleName);

		//ロード完了処理
		response.LoadCompleted = true;
		response.LoadTexture = texture;

		yield return response;
	}

	//パーティクルロード用
	private IEnumerator ParticleLoadAsset(string assetbundleName, string assetName, GameObject defaultParticle) {
		// Same flow for a GameObject prefab; the result is the prefab asset itself, not an
		// instance in the scene.
		ResourceLoadParticle response = new ResourceLoadParticle();
		response.LoadCompleted = false;
		response.LoadParticle = defaultParticle;

		AssetBundleLoadOperationLocalAsset request = LocalAssetLoader.Instance.LoadAsset<GameObject>(assetbundleName, assetName);
		if(request == null) {
			NLDebug.Log("Particle Asset Load Request Null");
			yield return response;
			yield break;
		}
		
		yield return StartCoroutine(request);
		GameObject particle = request.GetAsset<GameObject>();
		if(particle == null) {
			NLDebug.Log("Particle Asset Load Null " + assetName);
			yield return response;
			yield break;
		}
		LocalAssetLoader.Instance.UnloadAsset(assetbundleName);

		//ロード完了処理
		response.LoadCompleted = true;
		response.LoadParticle = particle;

		yield return response;
	}

	//オーディオクリップロード用
	private IEnumerator AudioClipLoadAsset(string assetbundleName, string assetName) {
		// Same flow for an AudioClip, except that there is no fallback parameter, so a failed load
		// always yields a null clip.
		ResourceLoadAudioClip response = new ResourceLoadAudioClip();
		response.LoadCompleted = false;
		response.LoadAudioClip = null;

		AssetBundleLoadOperationLocalAsset request = LocalAssetLoader.Instance.LoadAsset<AudioClip>(assetbundleName, assetName);
		if(request == null) {
			NLDebug.Log("AudioClip Asset Load Request Null");
			yield return response;
			yield break;
		}

		yield return StartCoroutine(request);
		AudioClip clip = request.GetAsset<AudioClip>();
		if(clip == null) {
			NLDebug.Log("AudioClip Asset Load Null " + assetName);
			yield return response;
			yield break;
		}
		LocalAssetLoader.Instance.UnloadAsset(assetbundleName);
		//ロード完了処理
		response.LoadCompleted = true;
		response.LoadAudioClip = clip;
		yield return response;
	}



	//----------------------------------------
	//キャラクターアイコン
	//inID 取得キャラクターのID
	//----------------------------------------
	public Sprite GetSlammerIcon(int id) {
		// Before InitialResourceLoad has succeeded there is no sprite set to search, so the
		// no-image icon is returned.
		if(preloadSprites == null) {
			return noImageIcon;
		}
		//キャラクター情報取得
		string SlammerIconImageName = System.String.Format("iconimage{0}", id.ToString());

		//覚えているアイコンデータ取得
		Sprite image = preloadSprites.GetSlammerIcon(SlammerIconImageName);

		// Example: id 12 looks up "iconimage12"; if the preloaded set has no sprite under that
		// key, the no-image icon is returned instead of null.
		if(image == null) {
			//エラーの場合は没を返す
			return noImageIcon;
		}

		return image;
	}

	//----------------------------------------
	//キャラクターが戦闘中になる際に
	//このキャラクターを表すイメージ
	//----------------------------------------
	public IEnumerator GetSlammerBattleIcon(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("slammer/battleicon/battleiconimage{0}", id.ToString());
		// Bundle path and asset name share the numbered stem: id 5 gives bundle
		// "slammer/battleicon/battleiconimage5" and asset "battleiconimage5". No fallback sprite
		// is passed, so a failure yields a null image.
		string AssetName = System.String.Format("battleiconimage{0}", id.ToString());
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, AssetName);
	}

	//----------------------------------------
	// HelpImageの読み込み
	// inAssetName 読み込みAssetName
	//----------------------------------------
	public IEnumerator GetHelpImage(string assetName) {
		// The asset name is used as is as the last segment of the bundle path, so "help/x" must
		// hold an asset named "x".
		string AssetbundleName = System.String.Format("help/{0}", assetName);
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, assetName);
	}

	//----------------------------------------
	//キャラクターのキャラ詳細画面でのイメージ
	//----------------------------------------
	public IEnumerator GetSlammerImage(int id) {
		//キャラクター情報取得

		string AssetbundleName = System.String.Format("slammer/character/character{0}", id.ToString());
		// id 3 gives bundle "slammer/character/character3" and asset "character3".
		string AssetName = System.String.Format("character{0}", id.ToString());
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, AssetName);
	}

	//----------------------------------------
	//ガチャキャンバナーロード
	//ガチャに応じたバナー
	//----------------------------------------
	public IEnumerator GetGachaBannerImage(int id) {
		//ガチャキャンバナー
		string AssetbundleName = System.String.Format("gacha/banner/gacha{0}", id.ToString());
		// id 2 gives bundle "gacha/banner/gacha2" and asset "gacha2".
		string AssetName = System.String.Format("gacha{0}", id.ToString());
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, AssetName);
	}
	//----------------------------------------
	//ガチャキャンバナーロード
	//ガチャに応じたバナー
	//----------------------------------------
	public IEnumerator GetGachaPickUpBannerImage(int id) {
		//ガチャキャンバナー
		string AssetbundleName = System.String.Format("gacha/pickupbanner/pickupgacha{0}", id.ToString());
		// Same pattern as GetGachaBannerImage under "gacha/pickupbanner", with the "pickupgacha"
		// prefix.
		string AssetName = System.String.Format("pickupgacha{0}", id.ToString());
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, AssetName);
	}
	//----------------------------------------
	//ガチャのレア演出
	//----------------------------------------
	public IEnumerator GetGachaRareImage() {
		// Fixed bundle and asset with no id; a failed load yields a null sprite.
		return SpriteLoadAsset("gacha/gacha_bg_rare1", "gacha_bg_rare1");
	}

	//----------------------------------------
	//ホーム画面背景画像
	//----------------------------------------
	public IEnumerator GetMainHomeBackgroundImage() {
		// Fixed bundle and asset for the home background; no fallback is passed.
		return SpriteLoadAsset("home/bg_home_mainbg", "bg_home_mainbg");
	}

	//----------------------------------------
	//イベントバナーのロード
	//バナーの外部参照情報に合致したものを返す
	//----------------------------------------
	public IEnumerator GetEventBannerImage(int id) {
		//イベントバナー
		string AssetbundleName = System.String.Format("event/banner/event{0}", id.ToString());
		// Unlike the other sprite getters, this one passes the inspector event banner as the
		// fallback, so a missing event bundle still yields a usable image, with LoadCompleted
		// false.
		string AssetName = System.String.Format("event{0}", id.ToString());
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, AssetName, eventBannerImage);
	}

	//戦闘中の敵クラブマテリアル
	public IEnumerator GetEnemyMaterial(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("slammer/material/enemy/enemymaterial{0}", id.ToString());
		// Falls back to the shared default character material, read through Instance, when the
		// enemy material cannot be loaded.
		string AssetName = System.String.Format("enemymaterial{0}", id.ToString());
		//アセットバンドルロード
		return MaterialLoadAsset(AssetbundleName, AssetName, Instance.SlammerDefaultMaterial);
	}

	//戦闘中の自クラブマテリアル
	public IEnumerator GetPlayerMaterial(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("slammer/material/player/playermaterial{0}", id.ToString());
		// Same as GetEnemyMaterial but under the "player" folder and prefix.
		string AssetName = System.String.Format("playermaterial{0}", id.ToString());
		//アセットバンドルロード
		return MaterialLoadAsset(AssetbundleName, AssetName, Instance.SlammerDefaultMaterial);
	}

	public IEnumerator GetCoinSlammerMaterialTexture(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("slammer/texture/coin/cointexture{0}", id.ToString());
		// Coin textures fall back to the empty enemy texture, not the player one.
		string AssetName = System.String.Format("cointexture{0}", id.ToString());
		//アセットバンドルロード
		return TextureLoadAsset(AssetbundleName, AssetName, emptyEnemyTexture);
	}

	//戦闘中の敵クラブテクスチャ
	public IEnumerator GetEnemyMaterialTexture(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("slammer/texture/enemy/enemytexture{0}", id.ToString());
		// Falls back to the empty enemy texture.
		string AssetName = System.String.Format("enemytexture{0}", id.ToString());
		//アセットバンドルロード
		return TextureLoadAsset(AssetbundleName, AssetName, emptyEnemyTexture);
	}

	//戦闘中の自クラブテクスチャ
	public IEnumerator GetPlayerMaterialTexture(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("slammer/texture/player/playertexture{0}", id.ToString());
		// Falls back to the empty player texture.
		string AssetName = System.String.Format("playertexture{0}", id.ToString());
		//アセットバンドルロード
		return TextureLoadAsset(AssetbundleName, AssetName, emptyPlayerTexture);
	}

	//パーティクルテクスチャ
	public IEnumerator GetParticleTexture(string assetName) {
		// No fallback: a missing particle texture yields null with LoadCompleted false.
		string AssetbundleName = System.String.Format("battle/particles/texture/{0}", assetName);
		//アセットバンドルロード
		return TextureLoadAsset(AssetbundleName, assetName, null);
	}

	//パーティクルマテリアル
	public IEnumerator GetParticleMaterial(string assetName) {
		// No fallback material is passed.
		string AssetbundleName = System.String.Format("battle/particles/material/{0}", assetName);
		//アセットバンドルロード
		return MaterialLoadAsset(AssetbundleName, assetName, null);
	}

	//パーティクルプレハブ
	public IEnumerator GetParticlePrefab(string assetName) {
		// No fallback prefab is passed.
		string AssetbundleName = System.String.Format("battle/particles/prefab/{0}", assetName);
		//アセットバンドルロード
		return ParticleLoadAsset(AssetbundleName, assetName, null);
	}

	//戦闘の背景
	public IEnumerator GetBattleBackgroundTexture(string assetName) {
		// Full-background texture from "battle/bg"; the sprite version below reads the
		// "battle/bg/top" subfolder instead.
		string AssetbundleName = System.String.Format("battle/bg/{0}", assetName);
		//アセットバンドルロード
		return TextureLoadAsset(AssetbundleName, assetName, null);
	}
	//戦闘の背景の天
	public IEnumerator GetBattleBackgroundSprite(string assetName) {
		// Loads a Sprite, not a Texture, from the "top" subfolder.
		string AssetbundleName = System.String.Format("battle/bg/top/{0}", assetName);
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, assetName);
	}

	//BGM
	public IEnumerator GetBGMAudioClip(string assetName) {
		// Each audio getter differs only in folder: bgm, se, jingle or voice.
		string AssetbundleName = System.String.Format("audio/bgm/{0}", assetName);
		//アセットバンドルロード
		return AudioClipLoadAsset(AssetbundleName, assetName);
	}

	//SE
	public IEnumerator GetSEAudioClip(string assetName) {
		// Sound-effect clips come from "audio/se".
		string AssetbundleName = System.String.Format("audio/se/{0}", assetName);
		//アセットバンドルロード
		return AudioClipLoadAsset(AssetbundleName, assetName);
	}
	//Jingle
	public IEnumerator GetJingleAudioClip(string assetName) {
		// Jingle clips come from "audio/jingle".
		string AssetbundleName = System.String.Format("audio/jingle/{0}", assetName);
		//アセットバンドルロード
		return AudioClipLoadAsset(AssetbundleName, assetName);
	}
	//Voice
	public IEnumerator GetVoiceAudioClip(string assetName) {
		// Voice clips come from "audio/voice".
		string AssetbundleName = System.String.Format("audio/voice/{0}", assetName);
		//アセットバンドルロード
		return AudioClipLoadAsset(AssetbundleName, assetName);
	}

	//パフォーマー立ち絵
	public IEnumerator GetPerformerImage(int id) {
		//キャラクター情報取得
		string AssetbundleName = System.String.Format("scenario/performer/performer{0}", id.ToString());
		// id 4 gives bundle "scenario/performer/performer4" and asset "performer4".
		string AssetName = System.String.Format("performer{0}", id.ToString());
		//アセットバンドルロード
		return SpriteLoadAsset(AssetbundleName, AssetName);
	}

	//----------------------------------------
	//クラッシュクラブユニット情報
	//----------------------------------------
	//タイプアイコン
	//タイプidをもとにタイプのアイコンを取得する
	public Sprite GetUnitTypeIconImage(int unitType) {
		Sprite image = null;
		// The type id is used directly as an array index; a value at or past the array length
		// returns null.
		if(typeIconImages.Length > unitType) {
			image = typeIconImages[unitType];
		}
		return image;
	}

	//属性アイコン
	//属性情報をもとにタイプのアイコンを取得する
	public Sprite GetAttributeIconImage(int attribute) {
		Sprite image = null;
		// Same index rule as the type icons: with 5 attribute sprites, attribute 5 or more returns
		// null.
		if(attributeIconImages.Length > attribute) {
			image = attributeIconImages[attribute];
		}
		return image;
	}

	//----------------------------------------
	//報酬情報
	//----------------------------------------
	public Sprite GetRewardIconImage(PresentTypes presentType) {
		Sprite image = null;
		// Only Money, Diamond and FriendPoint have icons; any other PresentTypes value returns
		// null.
		switch(presentType) {
		case PresentTypes.Money:
			image = goldImageIcon;
			break;
		case PresentTypes.Diamond:
			image = diamondImageIcon;
			break;
		case PresentTypes.FriendPoint:
			image = friendPointImageIcon;
			break;
		}
		return image;
	}

	//----------------------------------------
	//ミッション情報
	//----------------------------------------
	public Sprite GetMissionIconImage(bool completed) {
		// Picks one of two fixed icons by completion state.
		if(completed) {
			return missionCompleteImageIcon;
		}
		return missionNotCompleteImageIcon;
	}

	//----------------------------------------
	//ガチャカプセル画像
	//----------------------------------------
	public Sprite GetCapsuleImage(int rarity) {
		//レアリティが3はレア、4以上は超レア
		if(rarity == 3) {
			// Rarity 3 gives the rare capsule, 4 and above the super-rare one, and every value
			// below 3, including 0 or negative, the normal capsule.
			return capsuleRareImage;
		} else if( rarity > 3) {
			return capsuleSuperRareImage;
		}
		return capsuleImage;
	}

	//----------------------------------------
	//バトルワードスプライト
	//----------------------------------------
	public Sprite GetWordSprite(int wordNo) {
		Sprite wordImage = null;
		// Word numbers run 1 to 6.
		switch(wordNo) {
		case 1:
			wordImage = BattleWord_Baki;
			break;
		case 2:
			wordImage = BattleWord_Doka;
			break;
		case 3:
			wordImage = BattleWord_Zudon;
			break;
		case 4:
			wordImage = BattleWord_Dogaga;
			break;
		case 5:
			wordImage = BattleWord_Gusha;
			break;
		case 6:
			wordImage = BattleWord_Dogon;
			break;
		// Any number outside 1 to 6, such as 0 or 7, falls back to the first word sprite instead
		// of returning null.
		default:
			wordImage = BattleWord_Baki;
			break;
		}
		return wordImage;
	}

	//----------------------------------------
	//コンボ数スプライト
	//----------------------------------------
	public Sprite GetComboNumber(int comboNo) {
		Sprite numberImage = null;
		// The combo count is the array index, so index 0 is a valid entry; a count at or past the
		// array length returns null.
		if(comboNumber.Length > comboNo) {
			numberImage = comboNumber[comboNo];
		}
		return numberImage;
	}

	//----------------------------------------
	//ガチャボタンイメージ
	//----------------------------------------
	public Sprite GetGachaButtonImage(GachaData gachaData) {
		// The default button is returned for null data and for any lottery count other than 1 or
		// 10.
		Sprite image = gachaDefaultButtonImage;
		if(gachaData == null) {
			return image;
		}
		// The gacha kind picks the image set and the count picks the button: a diamond gacha with
		// count 10 gets the diamond 10-draw button, while count 5 keeps the default.
		if(gachaData.IsDiaGacha) {
			//ダイヤガチャ
			if(gachaData.LotteryCount == 1) {
				image = gachaDiaButton1;
			} else if(gachaData.LotteryCount == 10) {
				image = gachaDiaButton10;
			}
		} else {
			//通常ガチャ
			if(gachaData.LotteryCount == 1) {
				image = gachaNormalButton1;
			} else if(gachaData.LotteryCount == 10) {
				image = gachaNormalButton10;
			}
		}

		return image;
	}
}
