/// <summary>
/// Fields of a shop item: index, name, buy type, two costs and amount.
/// </summary>
public class ShopItemProperties
{
    public int m_index;
    public string m_name;
    public int m_buyType;
    public float m_buyCostKr;
    public float m_buyCostEn;
    public long m_amount;
}
