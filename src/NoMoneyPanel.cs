/*
 * Shows the not-enough-currency dialog. BringIn shows Buy and Cancel on the main menu or a lone OK
 * elsewhere, fills the localized hint and opens the panel on the second mask.
 */
using UnityEngine;
using EZData;

public class NoMoneyPanel : MonoSingleton<NoMoneyPanel>
{
    public NguiRootContext View;
    public NoMoneyContext Context;
    void Awake()
    {
        Context = new NoMoneyContext();
        View.SetContext(Context);
    }

    public void BringIn(bool isMainMenu, PriceType priceType)
    {
        if (isMainMenu)
        {
            Context.BtnBuy = true;//buy
            Context.BtnCancel = true;//cancel
            Context.BtnOK = false;//OK
        }
        else
        {
            Context.BtnBuy = false;//buy
            Context.BtnCancel = false;//cancel
            Context.BtnOK = true;//OK
        }

        // The price type's enum name is itself a localization key, so PriceType.diamond looks up
        // diamond.
        Context.NoMoneyHint = LanguageManager.inst.GetValue("NoMoneyHint", LanguageManager.inst.GetValue(priceType.ToString()));
        MonoSingleton<PageControl>.inst.BringNoMoneyPanel(true);
    }

    public override void Release()
    {
    }
}
