/*
 * Fills one reused banner row from a BannerListNodeData and shows up to two gacha buttons, whose
 * ids are reported through the shared node selection event. The row clears its fields on reset or
 * when it is given no data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reused banner row; Id holds the banner id or, during a button tap, that button's draw id, which
/// the selection callback then reads.
/// </summary>
public class BannerListNodeController : NodeController
{
    public Image BannerImage;
    public Image BadgeIconImage;
    [SerializeField]
    private RectTransform button1;
    [SerializeField]
    private RectTransform button2;
    [SerializeField]
    private Image button1Image;
    [SerializeField]
    private Image button2Image;

    public int? Id;
    public int? button1Id;
    public int? button2Id;

    public override void UpdateItem(int rowCount)
    {
        base.UpdateItem(rowCount);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public override void Reset()
    {
        // Reset clears the banner id and sprite but leaves the button ids and button images as
        // they were.
        base.Reset();

        Id = null;
        BannerImage.sprite = null;
    }

    public void CellTapped()
    {
        OnNodeSelected();
    }

    public void Button1Tapped()
    {
        // Id is set before notifying, so the listener sees the tapped button's id and not
        // the banner id; the banner id is put back afterwards.
        int? bannerId = Id;
        Id = button1Id;
        OnNodeSelected();
        Id = bannerId;
    }

    public void Button2Tapped()
    {
        // This is the same swap as Button1Tapped, using the second button's id.
        int? bannerId = Id;
        Id = button2Id;
        OnNodeSelected();
        Id = bannerId;
    }

    public void UpdateItem(int rowCount, BannerListNodeData data)
    {
        base.UpdateItem(rowCount);

        // A null entry comes from a failed Index lookup; every field and both buttons are cleared
        // so no earlier banner shows through.
        if (data == null)
        {
            Id = null;
            button1Id = null;
            button2Id = null;
            BannerImage.sprite = null;
            button1.gameObject.SetActive(false);
            button2.gameObject.SetActive(false);
            button1Image.sprite = null;
            button2Image.sprite = null;
        }
        else
        {
            Id = data.Id;
            BannerImage.sprite = data.BannerSprite;
            // Both buttons start hidden and are shown only when their gacha data exists, so a
            // reused row never keeps a stale button.
            button1.gameObject.SetActive(false);

            if (data.button1GachaData != null)
            {
                button1Id = data.button1GachaData.GachaID;
                button1Image.sprite = NLResourceManager.Instance.GetGachaButtonImage(data.button1GachaData);
                button1.gameObject.SetActive(true);

                // A lone first button sits at x 0; when there is a second button it moves to x
                // -202 to make room. The second button's position is not set here.
                if(data.button2GachaData == null)
                {
                    button1.SetAnchoredPositionX(0);
                }
                else
                {
                    button1.SetAnchoredPositionX(-202);
                }
            }

            button2.gameObject.SetActive(false);

            if (data.button2GachaData != null)
            {
                button2Id = data.button2GachaData.GachaID;
                button2Image.sprite = NLResourceManager.Instance.GetGachaButtonImage(data.button2GachaData);
                button2.gameObject.SetActive(true);
            }
        }
    }

    public void SetImage(Sprite image)
    {
        BannerImage.sprite = image;
    }
}
