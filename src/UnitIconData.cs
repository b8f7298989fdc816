/// <summary>
/// ユニットアイコン一覧の1件分
/// Changing SelectNumber, SelectOver or Disable flags the data (IsUpdate), so the icon showing it
/// (IconController) refreshes itself on its next Update.
/// </summary>
public class UnitIconData
{
	private UnitData unit;
	private int? selectNumber;
	private bool selectOver;
	private bool disable;
	private bool isDeckMember;

	public UnitIconData(UnitData unit, bool isDeckMember)
	{
		this.unit = unit;
		this.isDeckMember = isDeckMember;
	}

	/// <summary>
	/// ユニット
	/// </summary>
	public UnitData Unit { get { return unit; } }

	/// <summary>
	/// 選択番号 (1 から。未選択は null)
	/// </summary>
	public int? SelectNumber
	{
		get { return selectNumber; }
		set
		{
			selectNumber = value;
			IsUpdate = true;
		}
	}

	/// <summary>
	/// 選択上限に達しているか
	/// </summary>
	public bool SelectOver
	{
		get { return selectOver; }
		set
		{
			selectOver = value;
			IsUpdate = true;
		}
	}

	/// <summary>
	/// 選択不可か
	/// </summary>
	public bool Disable
	{
		get { return disable; }
		set
		{
			disable = value;
			IsUpdate = true;
		}
	}

	/// <summary>
	/// 表示の更新が必要か (アイコンが反映したら false に戻す)
	/// </summary>
	public bool IsUpdate { get; set; }

	/// <summary>
	/// デッキに入っているか
	/// </summary>
	public bool IsDeckMember { get { return isDeckMember; } }

	/// <summary>
	/// その画面で選択不可か: 売却・合成素材にはロック中とデッキのユニットは使えない。
	/// 合体のベースにはレベル最大のユニット、進化のベースには進化先の無いユニットは使えない
	/// </summary>
	public bool SetIconDisable(ContentTypes contentType)
	{
		switch (contentType)
		{
			case ContentTypes.SellSlammer:
			case ContentTypes.MixedSelect:
				return unit.Locked || isDeckMember;
			case ContentTypes.MixedBaseSelect:
				return unit.IsLevelMax();
			case ContentTypes.EvolutionBaseSelect:
				return Singleton<DataManager>.Instance.GetEvolutionValueOfBaseId(unit.UnitID) == null;
			default:
				return false;
		}
	}

	/// <summary>
	/// 選択番号順 (未選択は後ろ)
	/// </summary>
	public static int CompareBySelectNumber(UnitIconData x, UnitIconData y)
	{
		int a = x.SelectNumber.HasValue ? x.SelectNumber.Value : int.MaxValue;
		int b = y.SelectNumber.HasValue ? y.SelectNumber.Value : int.MaxValue;
		return a.CompareTo(b);
	}
}
