/*
 * Holds one premium-currency transaction record: a string GUID and an integer amount, each
 * reported through OnDataChanged when set and copied to and from the container under GUID_KEY and
 * AMOUNT_KEY.
 */
using SimpleJSON;

public class PremiumCurrencyTransaction : PlayerDataSerializable
{
    private const string GUID_KEY = "GUID_KEY";
    private const string AMOUNT_KEY = "AMOUNT_KEY";

    private string guid;
    private int amount;

    public PremiumCurrencyTransaction()
    {
    }


    public PremiumCurrencyTransaction(JSONNode node, string key) : base(node, key)
    {
    }

    public string Guid
    {
        get => guid;
        set
        {
            guid = value;
            OnDataChanged(GUID_KEY, guid);
        }
    }

    public int Amount
    {
        get => amount;
        set
        {
            amount = value;
            OnDataChanged(AMOUNT_KEY, amount);
        }
    }

    protected override void InitWithDefaults()
    {
        // A new record has an empty GUID and a zero amount until the setters or a load fill them
        // in.
        guid = string.Empty;
        amount = 0;
    }

    protected override void GetDataToCloud()
    {
        AddToContainer(GUID_KEY, guid);
        AddToContainer(AMOUNT_KEY, amount);
    }

    protected override void ReadCloudData()
    {
        guid = Get(GUID_KEY, guid);
        amount = Get(AMOUNT_KEY, amount);
    }
}
