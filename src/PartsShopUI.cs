/*
 * Each time the panel is shown, it reloads the shop list for the last chosen part type and scrolls
 * to the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartsShopUI : MonoBehaviour {
    public ScrollRect scrollRect;
    public Shop shop;
    void OnEnable()
    {
        shop.DropDownPartsType(Shop.lastindex);
        ResetsScrollBar();
    }

    public void ResetsScrollBar()
    {
        scrollRect.verticalNormalizedPosition = 1f;
    }
}
