/*
 * Holds one banner row's data. Index is matched against a scroll row number, the constructor sets
 * only the first gacha button, and SetButton2GachaData adds an optional second one.
 */
using System;
using UnityEngine;

[Serializable]
public class BannerListNodeData
{
    public int Index;
    public int Id;
    public int BadgeCount;
    public GachaData button1GachaData;
    public GachaData button2GachaData;
    public Sprite BannerSprite; 

    public BannerListNodeData(int index, int id, int badge, Sprite imageSprite, GachaData gachaData1)
    {
        this.Index = index;
        this.Id = id;
        this.BadgeCount = badge;
        this.BannerSprite = imageSprite;
        this.button1GachaData = gachaData1;
        this.button2GachaData = null;
    }

    public void SetButton2GachaData(GachaData gachaData)
    {
        button2GachaData = gachaData;
    }
}
