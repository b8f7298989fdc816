using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダイヤ商品の行
/// Shows one product (name, diamonds, price); Id and Price are null on an empty row. Tapping the row
/// (its button) selects it.
/// </summary>
public class PurchaseListNodeController : NodeController
{
	[SerializeField]
	private Text nameText;

	[SerializeField]
	private Text pointText;

	[SerializeField]
	private Text priceText;

	public int? Id;
	public int? Price;

	public override void Reset()
	{
		base.Reset();

		Id = null;
		Price = null;
		nameText.text = "";
		pointText.text = "";
		priceText.text = "";
	}

	public void UpdateItem(int rowCount, PurchaseListNodeData data)
	{
		base.UpdateItem(rowCount);

		if (data == null)
		{
			Id = null;
			Price = null;
			nameText.text = "";
			pointText.text = "";
			priceText.text = "";
		}
		else
		{
			Id = data.Id;
			Price = data.Price;
			nameText.text = data.Name;
			pointText.text = string.Format("ダイヤ×{0}", data.Point);
			priceText.text = string.Format("¥{0:#,0}", data.Price);
		}
	}
}
