/*
 * Holds one purchase option's price, amount and id, shows them on two labels, and on an NGUI click
 * passes the id to the callback given in Setup.
 */
using UnityEngine;
using System;

public class PurchaseItem : MonoBehaviour
{
    public UILabel amountLabel;
    public UILabel priceLabel;

    int amount;
    float price;
    string id;
    Action<string> clickCallback;

    // Use this for initialization
    void Start()
    {

    }

    public void Setup(float price, int amount, string id, Action<string> clickCallback)
    {
        this.price = price;
        this.amount = amount;
        this.id = id;
        this.clickCallback = clickCallback;

        Repaint();
    }

    void OnClick()
    {
        Debug.Log("Clicked");
        if (clickCallback != null)
        {
            clickCallback(id);
        }
    }

    void Repaint()
    {
        // The ##,##0 format groups thousands, so 12500 shows as 12,500 and 0 as 0.
        amountLabel.text = amount.ToString("##,##0");
        priceLabel.text = "$" + price;
    }
}
