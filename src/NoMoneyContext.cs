/*
 * Holds the bindable state of the not-enough-currency dialog: a hint text and three flags, set by
 * NoMoneyPanel.BringIn, that show either Buy and Cancel or a lone OK. Cancel closes the dialog
 * through PageControl; Buy closes it and then opens the IAP panel.
 */
using UnityEngine;
using EZData;

[Schema]
public class NoMoneyContext : Context
{
    /// <summary>
    /// Filled from LanguageManager by NoMoneyPanel.BringIn.
    /// </summary>
    private readonly Property<string> _privateNoMoneyHintProperty = new Property<string>();
    [Binding]
    public string NoMoneyHint
    {
        get
        {
            return NoMoneyHintProperty.GetValue();
        }
        set
        {
            NoMoneyHintProperty.SetValue(value);
        }
    }
    public Property<string> NoMoneyHintProperty
    {
        get
        {
            return _privateNoMoneyHintProperty;
        }
    }

    /// <summary>
    /// BringIn always sets BtnBuy and BtnCancel to the same value and BtnOK to the opposite.
    /// </summary>
    private readonly Property<bool> _privateBtnCancelProperty = new Property<bool>();
    [Binding]
    public bool BtnCancel
    {
        get
        {
            return BtnCancelProperty.GetValue();
        }
        set
        {
            BtnCancelProperty.SetValue(value);
        }
    }
    public Property<bool> BtnCancelProperty
    {
        get
        {
            return _privateBtnCancelProperty;
        }
    }

    private readonly Property<bool> _privateBtnBuyProperty = new Property<bool>();
    [Binding]
    public bool BtnBuy
    {
        get
        {
            return BtnBuyProperty.GetValue();
        }
        set
        {
            BtnBuyProperty.SetValue(value);
        }
    }
    public Property<bool> BtnBuyProperty
    {
        get
        {
            return _privateBtnBuyProperty;
        }
    }

    private readonly Property<bool> _privateBtnOKProperty = new Property<bool>();
    [Binding]
    public bool BtnOK
    {
        get
        {
            return BtnOKProperty.GetValue();
        }
        set
        {
            BtnOKProperty.SetValue(value);
        }
    }
    public Property<bool> BtnOKProperty
    {
        get
        {
            return _privateBtnOKProperty;
        }
    }

    //Func
    public void OnClick_Cancel()
    {
        MonoSingleton<PageControl>.inst.BringNoMoneyPanel(false);
    }

    public void OnClick_Buy()
    {
        // Closing first lets PageControl restore the panel saved under the second mask; the IAP
        // panel then opens on the first mask and becomes the last panel.
        MonoSingleton<PageControl>.inst.BringNoMoneyPanel(false);
        MonoSingleton<PageControl>.inst.BringIAPPanel(true);
    }
}
