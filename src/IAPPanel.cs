/*
 * Builds the in-app purchase list. IAPPanel makes an IAPPanelContext in Awake and binds it to the
 * view. Start then adds one IAPItemContext for each product id in IAPManager, filled from the
 * matching IAPItem in LoadData. Each item's Click_Buy sends its stored id to IAPManager.Purchase,
 * and the close handler asks PageControl to hide the panel.
 */
using UnityEngine;
using EZData;

public class IAPItemContext : Context
{
	/// <summary>
	/// Product id that Click_Buy passes to IAPManager.Purchase. It is a plain field, not a bound
	/// property, so the view does not display it.
	/// </summary>
	public string iapId;
	private readonly Property<int> _privateAmountProperty = new Property<int>();
	public Property<int> AmountProperty
	{
		get { return _privateAmountProperty; }
	}
	public int Amount
	{
		get { return AmountProperty.GetValue(); }
		set { AmountProperty.SetValue(value);}
	}

	private readonly Property<string> _privatePriceTypeProperty = new Property<string>();
	public Property<string> PriceTypeProperty
	{
		get { return _privatePriceTypeProperty; }
	}
	public string PriceType
	{
		get { return PriceTypeProperty.GetValue(); }
		set { PriceTypeProperty.SetValue(value);}
	}

	private readonly Property<string> _privateIconNameProperty = new Property<string>();
	public Property<string> IconNameProperty
	{
		get { return _privateIconNameProperty; }
	}
	public string IconName
	{
		get { return IconNameProperty.GetValue(); }
		set { IconNameProperty.SetValue(value);}
	}

	private readonly Property<string> _privatePriceProperty = new Property<string>();
	public Property<string> PriceProperty
	{
		get { return _privatePriceProperty; }
	}
	public string Price
	{
		get { return PriceProperty.GetValue(); }
		set { PriceProperty.SetValue(value);}
	}

	public void Click_Buy()
	{
		MonoSingleton<IAPManager>.inst.Purchase(iapId);
	}
}

public class IAPPanelContext : Context
{
	private readonly Collection<IAPItemContext> _privateIAPItemCollection = new Collection<IAPItemContext>();
	public Collection<IAPItemContext> IAPItemCollection
	{
		get { return _privateIAPItemCollection; }
	}

	public void OnClick_Close()
	{
		MonoSingleton<PageControl>.inst.BringIAPPanel(false);
	}
}

public class IAPPanel : MonoBehaviour 
{
	public NguiRootContext View;
	public IAPPanelContext Context;
	
	void Awake()
	{
		Context = new IAPPanelContext();
		View.SetContext(Context);
	}
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	string[] diamondIconNames = new string[3] {"iap_zuanshi1", "iap_zuanshi2", "iap_zuanshi3"};
	int[] diamondAmounts = new int[3] {10, 80, 200};

	string[] goldIconNames = new string[3] {"iap_huangjin1", "iap_huangjin2", "iap_huangjin3"};
	int[] goldAmounts = new int[3] {500, 4000, 20000};

	float[] prices = new float[3] {0.99f, 4.99f, 9.99f};

	void Init()
	{
		// Items appear in the same order as IAPManager.iapIds.
		foreach(string iapId in MonoSingleton<IAPManager>.inst.iapIds)
		{
			IAPItem iapItem = MonoSingleton<LoadData>.inst.GetIAPItem(iapId);

			IAPItemContext context = new IAPItemContext();
			// The id is taken from the loaded item rather than from the loop variable, so it is
			// whatever LoadData stored for that product.
			context.iapId = iapItem.productIdentifier;

			context.Amount = iapItem.amount;
			// Only the diamond type gets the first sprite name; every other price type falls to
			// the second one.
			context.PriceType = iapItem.priceType==PriceType.diamond?"small_zuanshi":"small_huangjing";
			context.IconName =  iapItem.iconName;
			// Builds the price by plain string concatenation, so a price of 4.99 shows as "$4.99"
			// with no currency or locale formatting.
			context.Price = "$"+iapItem.price;

			Context.IAPItemCollection.Add(context);
		}
	}
}
