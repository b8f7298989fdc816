using System;

/// <summary>
/// ダイヤ商品の行データ
/// Index places the row in the list (0 is the first row); Id is the product id (商品マスタ product_id),
/// Price the price in yen that the monthly cap counts, Point the diamonds it brings.
/// </summary>
[Serializable]
public class PurchaseListNodeData
{
	public int Index;
	public int Id;
	public string Name;
	public int Price;
	public int Point;

	public PurchaseListNodeData(int index, int id, string name, int price, int point)
	{
		this.Index = index;
		this.Id = id;
		this.Name = name;
		this.Price = price;
		this.Point = point;
	}
}
