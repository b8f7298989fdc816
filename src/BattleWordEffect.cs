/*
 * Shows one word sprite in a battle effect and destroys its own GameObject once FinishEffect is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleWordEffect : MonoBehaviour
{
    [SerializeField]
    private Image image;

    public void SetWordSprite(Sprite sprite)
    {
        if (image)
        {
            image.sprite = sprite;
            image.enabled = sprite != null;
        }
    }

    public void FinishEffect()
    {
        Destroy(gameObject);
    }
}
