using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商品マスタ
/// A diamond pack in the shop: price in yen, point = diamonds granted.
/// </summary>
public class Entity_ProductMaster : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int product_id;
		public string name;
		public int price;
		public int point;
	}
}
